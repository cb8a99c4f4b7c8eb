/*
 * On the first click outside the Editor scene, moves the platform horizontally to Destination at
 * speed 2 and sets its Active animation.
 */
using UnityEngine;

public class RCPlatform : MonoBehaviour {
	public Transform Destination;
	public Animator Anim;

	private bool _canUse = true;
	
	void Update () {
		// Destination is kept at the platform's y, so the move never changes the platform's
		// height.
		Destination.position = new Vector3(Destination.position.x, transform.position.y, Destination.position.z);
	}

	private void OnMouseDown() {
		if(_canUse && Application.loadedLevelName != "Editor") {
			_canUse = false;
			Anim.SetBool("Active", true);
			iTween.MoveTo(gameObject, iTween.Hash("x", Destination.position.x, "speed", 2f, "easetype", "linear"));
		}
	}
}
