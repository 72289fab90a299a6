/*
 * Removes its GameObject half a second after the object starts, so each spawned instance cleans
 * itself up.
 */
using System;
using System.Xml.Serialization;

[System.Serializable]
public class ParicleDestroyScript : UnityEngine.MonoBehaviour {
    public ParicleDestroyScript() {
    }
    public virtual void Start() {
        UnityEngine.Object.Destroy(gameObject, 0.5f);
    }
    public virtual void Main() {
    }
}
