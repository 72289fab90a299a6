/*
 * Controls the single-player dragon. Each left mouse press plays a flap sound and pushes the
 * dragon up, unless it is dead or already at y 4.5 or higher. When it collides with an object
 * tagged "Enemy", it is hidden, stops colliding, spawns particles and plays the death sound. After
 * 0.75 seconds it calls GameOver, adds one to the stored death count, and is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DragonScript_single : MonoBehaviour
{
    public float force;

    private MainGame mainGameScript;

    private GameObject deadSound;

    private GameObject flyUpSound;

    private GameObject particles;

    private bool playerDead;

    public Sounds sounds;

    public DragonScript_single()
    {
        force = 5f;
    }

    public virtual void Start()
    {
        particles = (GameObject)Resources.Load("Particles_PlayerDies");
        // The scene needs an object named "MainGame" with that component, because Find returns
        // null otherwise.
        mainGameScript = (MainGame)GameObject.Find("MainGame").GetComponent("MainGame");
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (transform.position.y >= 4.5f || playerDead)
                return;

            sounds.PlayFlyUpSound();
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
            rigidbody2D.AddForce(Vector2.up * force);
        }
    }

    /// <summary>
    /// Unity runs a collision callback that returns IEnumerator as a coroutine, so the wait delays
    /// GameOver without stopping the frame.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            renderer.enabled = false;
            // While the object still exists during the wait, this flag keeps taps in Update from
            // pushing the hidden dragon.
            playerDead = true;
            gameObject.collider2D.enabled = false;
            Instantiate(particles, transform.position, Quaternion.identity);
            sounds.PlayDeadSound();
            yield return new WaitForSeconds(0.75f);
            mainGameScript.GameOver();
            // GetInt returns 0 for a missing key, so the first death stores 1.
            PlayerPrefs.SetInt("numberOfTimesDied", PlayerPrefs.GetInt("numberOfTimesDied") + 1);
            Destroy(gameObject);
        }
    }
}
