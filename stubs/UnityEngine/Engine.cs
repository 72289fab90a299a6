// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the game scripts in
// src/ and the example host call, behaving as Unity does where the scripts rely on it. Engine is the
// host's side of it: scenes, prefabs, frames and the contacts that the host delivers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Scene builders by name, in build order (the index that OnLevelWasLoaded gets).
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        // Every object in the scene, children included; prefabs are kept out until instantiated.
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static double now;
        internal static string levelToLoad;
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();

        class Timer { public double due; public Action run; public Component owner; }

        // A new start: no scene, no time, PlayerPrefs kept in the file at prefsPath (in memory when null).
        public static void Reset(string prefsPath)
        {
            scenes.Clear(); resources.Clear(); objects.Clear(); destroying.Clear(); timers.Clear();
            quit = false; now = 0; levelToLoad = null;
            Physics2D.gravity = new Vector2(0, -9.81f);
            PlayerPrefs.Open(prefsPath);
            AndroidDevice.Reset();
            StoreBilling.Reset();
        }

        // Takes a built object and its children out of the scene: a prefab, for Instantiate and Resources.
        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children) Prefab(child.gameObject);
            return prefab;
        }

        // Destroys all but DontDestroyOnLoad objects, builds the named scene whole, then wakes it.
        public static void LoadScene(string name)
        {
            foreach (var g in objects.ToArray()) if (!g.Root().keep) Remove(g);
            int before = objects.Count;
            scenes[name]();
            foreach (var g in objects.Skip(before).Where(g => g.transform.parent == null).ToArray()) Wake(g);
        }

        public static void Frame()
        {
            StartNew();
            foreach (var c in Running()) if (c.started) Send(c, "Update", null);
            foreach (var t in timers.Where(t => t.due <= now + 1e-4).ToArray())
            {
                timers.Remove(t);
                if ((object)t.owner == null || !t.owner.destroyed) Guard(t.run);
            }
            foreach (var g in objects.Where(g => g.activeInHierarchy).ToArray())
            {
                var body = g.rigidbody2D;
                if (body == null) continue;
                // Every body here gets gravity in full, with no gravity scale or drag as Unity's
                // Rigidbody2D has, and nothing stops a body: contacts come only from Contact.
                body.velocity += Physics2D.gravity * Time.deltaTime;
                g.transform.position += body.velocity * Time.deltaTime;
            }
            Input.buttonsDown.Clear(); Input.keysDown.Clear(); Input.touches.Clear();
            foreach (var g in destroying.ToArray()) Remove(g);
            destroying.Clear();
            if (levelToLoad != null)
            {
                var level = levelToLoad;
                levelToLoad = null;
                LoadScene(level);
                int index = scenes.Keys.ToList().IndexOf(level);
                foreach (var g in objects.ToArray()) foreach (var c in g.components.ToArray()) Send(c, "OnLevelWasLoaded", index);
            }
            now += Time.deltaTime;
        }

        // Two objects touched: trigger messages where either 2D collider is a trigger, collision
        // messages else; OnTriggerEnter between 3D colliders. Disabled colliders touch nothing.
        public static void Contact(GameObject a, GameObject b)
        {
            StartNew();
            Collider2D a2 = a.collider2D, b2 = b.collider2D;
            if (a2 != null && b2 != null)
            {
                if (!a2.enabled || !b2.enabled) return;
                if (a2.isTrigger || b2.isTrigger) { SendAll(a, "OnTriggerEnter2D", b2); SendAll(b, "OnTriggerEnter2D", a2); }
                else { SendAll(a, "OnCollisionEnter2D", new Collision2D { gameObject = b }); SendAll(b, "OnCollisionEnter2D", new Collision2D { gameObject = a }); }
            }
            else if (a.collider != null && b.collider != null) { SendAll(a, "OnTriggerEnter", b.collider); SendAll(b, "OnTriggerEnter", a.collider); }
        }

        // Start comes before a script's first Update or contact.
        static void StartNew()
        {
            foreach (var c in Running()) if (!c.started) { c.started = true; Send(c, "Start", null); }
        }

        static IEnumerable<Component> Running() =>
            objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray())
                .Where(c => c.awoken && (!(c is Behaviour b) || b.enabled));

        static void SendAll(GameObject g, string method, object arg)
        {
            foreach (var c in g.components.ToArray()) Send(c, method, arg);
        }

        // Calls a message on a component, as Unity does; one that returns IEnumerator runs as a coroutine.
        internal static bool Send(Component c, string method, object arg)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return false;
            Guard(() =>
            {
                if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator routine) Run(c, routine);
            });
            return true;
        }

        internal static bool Broadcast(GameObject g, string method, object arg)
        {
            if (!g.activeInHierarchy) return false;
            bool received = false;
            foreach (var c in g.components.ToArray()) received |= Send(c, method, arg);
            foreach (var child in g.transform.children.ToArray()) received |= Broadcast(child.gameObject, method, arg);
            return received;
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine(e is TargetInvocationException ? e.InnerException : e); }
        }

        internal static void Later(float seconds, Action run, Component owner) =>
            timers.Add(new Timer { due = now + seconds, run = run, owner = owner });

        internal static void Run(Component owner, IEnumerator routine)
        {
            // Unlike Unity, a yield of null from a coroutine stepped during Update resumes in that
            // same frame, since its timer is already due when timers are checked; and a coroutine
            // stops only when its owner is destroyed, not, as in Unity, when its object is
            // deactivated.
            if (routine.MoveNext())
                Later(routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => Run(owner, routine), owner);
        }

        // Awake for each component of an active object, once, and down to its active children.
        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) if (!c.awoken) { c.awoken = true; Send(c, "Awake", null); }
            foreach (var child in g.transform.children.ToArray()) Wake(child.gameObject);
        }

        static void Remove(GameObject g)
        {
            foreach (var child in g.transform.children.ToArray()) Remove(child.gameObject);
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = Clone(original, null, position - original.transform.position);
            clone.name = original.name + "(Clone)";
            clone.transform.rotation = rotation;
            Wake(clone);
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent, Vector3 shift)
        {
            var g = new GameObject(original.name) { tag = original.tag };
            g.SetActiveSelf(original.activeSelf);
            g.transform.parent = parent;
            g.transform.position = original.transform.position + shift;
            g.transform.localScale = original.transform.localScale;
            g.transform.rotation = original.transform.rotation;
            foreach (var c in original.components) if (!(c is Transform)) g.AddComponent(c.Copy());
            foreach (var child in original.transform.children) Clone(child.gameObject, g.transform, shift);
            return g;
        }
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0)
        {
            // Destroy casts to GameObject, so passing a component throws InvalidCastException
            // here, where Unity destroys that component alone.
            if (t <= 0) Engine.destroying.Add((GameObject)obj);
            else Engine.Later(t, () => Engine.destroying.Add((GameObject)obj), null);
        }

        /// <summary>
        /// A component passed here throws InvalidCastException, where Unity keeps the component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate((GameObject)original, position, rotation);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal void SetActiveSelf(bool value) => activeSelf = value;
        internal GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

        /// <summary>
        /// Only an exact name matches here; Unity also takes a path through the hierarchy written
        /// with '/'.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent when activity changes here, as Unity would send.
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // The host's way to put a component, with its fields set as a scene file would, on the object.
        public T AddComponent<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Collider collider => GetComponent<Collider>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public AudioSource audio => GetComponent<AudioSource>();

        public void BroadcastMessage(string methodName, object parameter = null)
        {
            if (!Engine.Broadcast(this, methodName, parameter))
                Console.WriteLine("BroadcastMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Renderer renderer => gameObject.renderer;
        public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
        public Collider2D collider2D => gameObject.collider2D;
        public AudioSource audio => gameObject.audio;

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) =>
            Engine.Later(time, () => Engine.Send(this, methodName, null), this);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Later(time, () => { Engine.Send(this, methodName, null); InvokeRepeating(methodName, repeatRate, repeatRate); }, this);

        public void StartCoroutine_Auto(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world position: moving a parent leaves its children where they are, unlike
        /// Unity, where children move with their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
    }
}
