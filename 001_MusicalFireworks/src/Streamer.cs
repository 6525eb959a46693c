using UnityEngine;

/// <summary>
/// A rising firework: climbs until it reaches targetElevation, then bursts.
/// </summary>
public class Streamer : MonoBehaviour
{
	// Out of reach by default, so the streamer rises until it is removed.
	public float targetElevation = float.MaxValue;
	public float speed = 20f;
	public GameObject burstPrefab;

	void Update()
	{
		transform.position += Vector3.up * speed * Time.deltaTime;

		if (transform.position.y >= targetElevation)
		{
			Die(true);
		}
	}

	/// <summary>
	/// Removes the streamer, first spawning its burst where it is if burst is true.
	/// </summary>
	public void Die(bool burst)
	{
		if (burst && burstPrefab != null)
		{
			Instantiate(burstPrefab, transform.position, Quaternion.identity);
		}
		Destroy(gameObject);
	}
}
