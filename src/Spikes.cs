/*
 * Holds spikes still until the player's x is less than 10 units behind theirs, or past them. The
 * spikes then start the mechanism animation, rise 0.75 units with a sound and a flash, and stop
 * the animation after 2 s in all (0.5 + 0.25 + 1.25). Init waits LevelController.InitDelay before
 * finding the player, and Update does nothing until it has.
 */
using UnityEngine;
using System.Collections;

public class Spikes : MonoBehaviour {
	private bool _activated;
	public Animator Mechanism;
	private Transform _player;
	private bool _initialized;

	void Start () {
		Invoke("Init", LevelController.InitDelay);
		Debug.Log(LevelController.InitDelay);
	}

	private void Init() {
		Mechanism.speed = 0;
		_player = GameObject.Find("Player").transform;
		_initialized = true;
	}
	private IEnumerator Activate() {
		// _activated is set before the first yield, so Update starts this coroutine only once.
		_activated = true;
		Mechanism.speed = 1;
		yield return new WaitForSeconds(0.5f);
		Instantiate(Resources.Load<GameObject>(SoundData.GameSpikesActivate), transform.position,	transform.rotation);
		iTween.MoveBy(gameObject, iTween.Hash("y", 0.75f, "time", 0.8f));

		yield return new WaitForSeconds(0.25f);
		Instantiate(Resources.Load("Particles/Flash"), transform.position + new Vector3(0.38f, 0.36f),	transform.rotation);
		yield return new WaitForSeconds(1.25f);
		Mechanism.speed = 0;
	}

	private void Update() {
		if(_initialized && !_activated) {
			if(transform.position.x - _player.position.x < 10) {
				StartCoroutine(Activate());
			}
		}
	}

	private void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.name == "Player") {
			col.gameObject.GetComponent<PlayerController>().KillPlayer("Spikes");
		}
	}
}
