/*
 * Kills the player with the WoodSpikes cause on any collision with the object named Player.
 */
using UnityEngine;

public class Spikes2 : MonoBehaviour {
	private void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.name == "Player") {
			col.gameObject.GetComponent<PlayerController>().KillPlayer("WoodSpikes");
		}
	}
}
