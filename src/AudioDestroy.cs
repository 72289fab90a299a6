using UnityEngine;

[System.Serializable]
public class AudioDestroy : MonoBehaviour
{
    public virtual void Start()
    {
        Destroy(((Component)this).gameObject, ((Component)this).audio.clip.length);
    }
}
