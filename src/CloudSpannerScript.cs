/*
 * Spawns a random cloud prefab at the spawner's x position, a random y between minY and maxY, and
 * z = 5. The first spawn comes after firstSpawnAfter seconds. Each spawn then reschedules itself
 * at a random interval.
 */
using UnityEngine;

[System.Serializable]
public class CloudSpannerScript : MonoBehaviour
{
	// Prefabs
	public GameObject[] clouds;

	public float maxY;
	public float minY;

	public float firstSpawnAfter;
	public float spawnEvery;

	public CloudSpannerScript()
	{
		firstSpawnAfter = 1;
		spawnEvery = 5;
	}

	public virtual void Start()
	{
		Invoke("SpanningClouds", firstSpawnAfter);
	}

	public virtual void SpanningClouds()
	{
		// The int overload of Range excludes its maximum, so the wait is a whole 3 to 7 seconds.
		// The constructor's 5 only lasts until the first spawn.
		spawnEvery = UnityEngine.Random.Range(3, 8);
		// Rescheduling happens before Instantiate, so the chain keeps going even if the spawn call
		// throws.
		Invoke("SpanningClouds", spawnEvery);
		Instantiate(clouds[UnityEngine.Random.Range(0, clouds.Length)], new Vector3(transform.position.x, UnityEngine.Random.Range(minY, maxY), 5f), Quaternion.identity);
	}

}
