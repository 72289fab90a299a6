// Stand-in for the Unity engine (UnityEngine), continued: the values, components and services that
// the game scripts call. Screen and world share x and y; a frame is 1/60 s.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
        /// <summary>
        /// Unlike Unity, which projects the point through the camera's view, this stub takes the
        /// screen x and y as world x and y, starts the ray at the camera's z and always points it
        /// along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
    }

    // A 3D box collider: the box is its object's position and this size.
    public class Collider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        // As a force over one 0.02 s physics step.
        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public class Texture : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        public void Play() => Console.WriteLine("AudioSource.Play: " + name);
        void Awake() { if (playOnAwake) Play(); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s in this stub, while in Unity it is the measured length of the last frame
        /// and changes from frame to frame.
        /// </summary>
        public const float deltaTime = 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int targetFrameRate;

        // The scene is built at the end of the frame.
        public static void LoadLevel(string name)
        {
            Console.WriteLine("Application.LoadLevel: " + name);
            Engine.levelToLoad = name;
        }

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    // Stand-in for the platform's leaderboard service behind Social.
    public static class Social
    {
        public static void ShowLeaderboardUI() => Console.WriteLine("Social.ShowLeaderboardUI: leaderboards shown");
    }

    // Kept in a plain file, a line a key: name, i or s, value; in memory when no file is given.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        internal static void Open(string file)
        {
            values.Clear();
            path = file;
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
                values[line[0]] = line[1] == "i" ? int.Parse(line[2]) : line[2];
        }

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        static void Set(string key, object value)
        {
            values[key] = value;
            if (path != null)
                File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets what is down for one frame; the engine clears it at the frame's end.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<int> buttonsDown = new HashSet<int>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Physics
    {
        // The nearest active 3D collider whose box holds the ray's x and y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit
            {
                collider = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.collider)
                    .Where(c => c != null && c.enabled && Math.Abs(ray.origin.x - c.transform.position.x) <= c.size.x / 2
                        && Math.Abs(ray.origin.y - c.transform.position.y) <= c.size.y / 2)
                    .OrderBy(c => c.transform.position.z).FirstOrDefault()
            };
            return hitInfo.collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Starts at zero in this stub, so nothing falls until a script sets it; a new Unity
        /// project starts with (0, -9.81).
        /// </summary>
        public static Vector2 gravity;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var prefab) ? prefab : null;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Unity's float Range can return max itself; this one, built on NextDouble, stays just
        /// below it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
