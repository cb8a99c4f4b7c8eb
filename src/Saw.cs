/*
 * Spins a saw at RotationSpeed degrees per second around its own centre, plays its sound on Start,
 * and kills the player who touches its trigger.
 */
using UnityEngine;

public class Saw : MonoBehaviour {
	public float RotationSpeed;
	public SliderJoint2D Joint2D;
	private Transform _parent;
	private void Start() {
		_parent = transform.parent.parent;
		Instantiate(Resources.Load<GameObject>(SoundData.GameSaw), transform.position,	transform.rotation);
		// The slider joint's angle is fixed at 90 instead of being worked out automatically from
		// the bodies' positions.
		Joint2D.autoConfigureAngle = false;
		Joint2D.angle = 90;
	}

	private void Update() {
		transform.RotateAround(transform.position, Vector3.forward, RotationSpeed * Time.deltaTime);
	}

	private void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.name == "Player") {
			col.gameObject.GetComponent<PlayerController>().KillPlayer("Saw");
		}
	}
}
