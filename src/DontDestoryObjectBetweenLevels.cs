/*
 * Keeps its game object alive across scene loads; this is set up in Awake.
 */
using UnityEngine;

[System.Serializable]
public class DontDestoryObjectBetweenLevels : MonoBehaviour
{
    public virtual void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }
}
