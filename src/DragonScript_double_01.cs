using UnityEngine;

[System.Serializable]
public class DragonScript_double_01 : MonoBehaviour
{
    public float force;

    private GameObject deadSound;

    private GameObject flyUpSound;

    private GameObject particles;

    [System.NonSerialized]
    public static bool player1Dead;

    private Ray ray;

    private RaycastHit rayCastHit;

    public Sounds sounds;

    public MainGame2Player mainGame2PlayerScript;

    public DragonScript_double_01()
    {
        force = 5f;
    }

    public virtual void Awake()
    {
        player1Dead = false;
        mainGame2PlayerScript = (MainGame2Player)GameObject.Find("MainGame2Player").GetComponent(typeof(MainGame2Player));
    }

    public virtual void Start()
    {
        particles = (GameObject)Resources.Load("Particles_PlayerDies");
    }

    public virtual void Tapped()
    {
        if (((Component)this).transform.position.y >= 4.5f) return;

        ((Component)this).rigidbody2D.velocity = new Vector2(((Component)this).rigidbody2D.velocity.x, (float)0);
        ((Component)this).rigidbody2D.AddForce(Vector2.up * force);
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (((Component)other).gameObject.tag == "Enemy")
        {
            player1Dead = true;
            mainGame2PlayerScript.GameOver();
            ((Behaviour)((Component)this).gameObject.collider2D).enabled = false;
            ((Component)this).renderer.enabled = false;
            sounds.PlayDeadSound();
            Instantiate(particles, ((Component)this).transform.position, Quaternion.identity);
            Destroy(((Component)this).gameObject);
        }
    }
}
