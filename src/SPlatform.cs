/*
 * Outside the Editor scene, moves the platform back and forth between its start and Destination at
 * speed 2 without end. A click pauses it for 1.5 s, and clicks during a pause are ignored.
 */
using UnityEngine;
using System.Collections;

public class SPlatform : MonoBehaviour {
	public Transform Destination;
	private bool _ready = true;
	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName != "Editor")iTween.MoveTo(gameObject, iTween.Hash("x", Destination.position.x, "y", Destination.position.y, "speed", 2f, "easetype", "linear", "looptype", "pingPong"));
	}

	IEnumerator Pause() {
		_ready = false;
		iTween.Pause(gameObject);
		yield return new WaitForSeconds(1.5f);
		iTween.Resume(gameObject);
		_ready = true;
	}

	private void OnMouseDown() {
		if(_ready) {
			StartCoroutine(Pause());
		}
	}
}
