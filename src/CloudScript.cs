/*
 * Moves a cloud left at a random speed and draws it at a random size, both picked once in Start.
 * When it passes x = -6 it wraps back to x = 6 at a new random height.
 */
using UnityEngine;

[System.Serializable]
public class CloudScript : MonoBehaviour
{
    public float randomSize;

    public float moveSpeed;

    public virtual void Start()
    {
        randomSize = UnityEngine.Random.Range(2f, 4f);
        moveSpeed = UnityEngine.Random.Range(1f, 1.5f);
    }

    public virtual void Update()
    {
        // Scale is set again every frame from randomSize, so changing that field in the inspector
        // takes effect at once.
        transform.localScale = new Vector3(randomSize, randomSize, 1f);
        Vector3 position = transform.position;
        position.x -= Time.deltaTime * moveSpeed;
        transform.position = position;

        // For example, a cloud at x = -6.02 is moved to x = 6 with a y from -3 up to 4.5.
        if (transform.position.x >= -6f) return;

        position = transform.position;
        position.y = UnityEngine.Random.Range(-3f, 4.5f);
        transform.position = position;

        position = transform.position;
        position.x = 6f;
        transform.position = position;
    }
}
