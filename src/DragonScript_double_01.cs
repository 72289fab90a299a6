/*
 * Controls player one's dragon in the two-player mode. Tapped sets its vertical speed to zero and
 * then pushes it up, unless it is already at y 4.5 or higher. Touching a trigger tagged "Enemy"
 * sets player1Dead and calls GameOver on MainGame2Player. It then hides the dragon, plays the
 * death sound, spawns particles, and destroys it. The static flag is reset in every Awake, so it
 * only describes the current scene.
 */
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
        // The scene must have an object named "MainGame2Player" with this component, because Find
        // returns null when none exists.
        mainGame2PlayerScript = (MainGame2Player)GameObject.Find("MainGame2Player").GetComponent(typeof(MainGame2Player));
    }

    public virtual void Start()
    {
        particles = (GameObject)Resources.Load("Particles_PlayerDies");
    }

    public virtual void Tapped()
    {
        if (transform.position.y >= 4.5f) return;

        // Setting vertical velocity to zero first means each tap gives the same lift, however fast
        // the dragon was falling.
        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
        rigidbody2D.AddForce(Vector2.up * force);
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            // The flag is set before GameOver, so GameOver can already read that player one died.
            player1Dead = true;
            mainGame2PlayerScript.GameOver();
            gameObject.collider2D.enabled = false;
            renderer.enabled = false;
            sounds.PlayDeadSound();
            Instantiate(particles, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
