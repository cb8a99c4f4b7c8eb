/*
 * Plays a fire sound where it spawns, kills the player on contact, and removes itself when an
 * object named WaterParticle enters its trigger.
 */
using UnityEngine;

public class Fire : MonoBehaviour {
	private void Start() {
		Instantiate(Resources.Load<GameObject>(SoundData.GameFire), transform.position, transform.rotation);
	}

	private void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.name == "Player") {
			col.gameObject.GetComponent<PlayerController>().KillPlayer("Fire");
		}

		if(col.gameObject.name == "WaterParticle") {
			Destroy(gameObject);
		}
	}
}
