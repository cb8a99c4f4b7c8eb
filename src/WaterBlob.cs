/*
 * Spawns a copy of WaterBlobs at this object's position and rotation when it hits something faster
 * than 3 units per second.
 */
using UnityEngine;

public class WaterBlob : MonoBehaviour {
	public GameObject WaterBlobs;
	public float LifeTime;

	void OnCollisionEnter2D (Collision2D col) {
		if (WaterBlobs != null)
		{
			if (GetComponent<Rigidbody2D>().velocity.magnitude > 3)
			{
				Instantiate(WaterBlobs, transform.position, transform.rotation);
			}
		}

	}
}
