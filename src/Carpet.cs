/*
 * On a click outside the Editor scene, moves once toward Destination's x and y at speed 1, and
 * later clicks are ignored.
 */
using UnityEngine;

public class Carpet : MonoBehaviour {
	public Transform Destination;

	private bool _ready = true;
	void OnMouseDown() {
		if(_ready && Application.loadedLevelName != "Editor") {
			_ready = false;
			iTween.MoveTo(gameObject, iTween.Hash("x", Destination.position.x, "y", Destination.position.y, "speed", 1f));
		}
	}
}
