/*
 * Destroys its own object once its audio clip's full length has passed.
 */
using UnityEngine;

[System.Serializable]
public class AudioDestroy : MonoBehaviour
{
    public virtual void Start()
    {
        Destroy(gameObject, audio.clip.length);
    }
}
