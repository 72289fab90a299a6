/*
 * Removes a danger object when a bullet clone or the sword enters its trigger. Before it is
 * destroyed, it plays a death sound, spawns particles and a points text at its position, and tells
 * the "GeneralScripts" object about the kill.
 */
using UnityEngine;

[System.Serializable]
public class DangerObject : MonoBehaviour
{
    private Transform myTransform;

    public GameObject Particles_dangerObjectDie;

    public GameObject text_dangerObjectKillPoints;

    public virtual void Start()
    {
        myTransform = transform;
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        // The names are matched exactly. "(Clone)" is the suffix Unity gives instantiated copies,
        // so only spawned Bullet1 instances and an object named exactly "Sword" count as hits.
        if (collision.transform.name == "Bullet1(Clone)" || collision.transform.name == "Sword")
        {
            // GameObject.Find returns null if no object has this name, and the BroadcastMessage
            // call would then throw before the kill is recorded.
            GameObject.Find("Sounds").BroadcastMessage("Play_DangerObjectDieSound");
            Instantiate(Particles_dangerObjectDie, myTransform.position, Quaternion.identity);
            Instantiate(text_dangerObjectKillPoints, myTransform.position, myTransform.rotation);
            GameObject.Find("GeneralScripts").BroadcastMessage("PlayerKilledADangerObject");
            Destroy(gameObject);
        }
    }
}
