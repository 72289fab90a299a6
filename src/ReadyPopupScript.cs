/*
 * Holds global 2D gravity at zero while the popup is up. The first click destroys the popup,
 * spawns the spanner prefab at (6, 0, -5) and sets gravity to 30 downward. Because the gravity
 * setting is global, it affects every 2D body in the scene.
 */
using System;
using System.Xml.Serialization;

[System.Serializable]
public class ReadyPopupScript : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject spannerGameObject;
    public ReadyPopupScript() {
    }
    public virtual void Awake() {
        UnityEngine.Physics2D.gravity = new UnityEngine.Vector2(0f, 0f);
    }
    public virtual void Update() {
        if (UnityEngine.Input.GetMouseButtonDown(0)) {
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.Object.Instantiate(spannerGameObject, new UnityEngine.Vector3(6f, 0f, -5f), UnityEngine.Quaternion.identity);
            UnityEngine.Physics2D.gravity = new UnityEngine.Vector2(0f, -30f);
        }
    }
    public virtual void Main() {
    }
}
