/*
 * Swings a pendulum forever between 89 and -89 degrees on z with iTween, and each 1.2 s swing
 * restarts the sound created in Init. In the Level scene the start waits
 * LevelController.InitDelay. RaycastHit freezes the swing and silences the sound with pitch 0 for
 * 1.5 s. While it is frozen, touching the player only stuns; otherwise the touch kills, and the
 * collider is removed so that happens once.
 */
using UnityEngine;
using System.Collections;

public class Pendulum : MonoBehaviour {
	AudioSource _audioSource;
	private bool _ready = true;
	private void Start () {
		if(Application.loadedLevelName == "Level") {
			Invoke("Init", LevelController.InitDelay);
		}
		else {
			Init();
		}
	}

	private void Init() {
		// The first move is by speed rather than time, so its length depends on the starting
		// angle. RotateToRight and RotateToLeft then start each other through oncomplete.
		iTween.RotateTo(gameObject, iTween.Hash("z", 89f, "speed", 100f, "easetype", "easeInOutQuart", "oncomplete", "RotateToRight"));
		GameObject sound = (GameObject)Instantiate(Resources.Load(SoundData.GamePendulum), transform.position, transform.rotation);
		_audioSource = sound.GetComponent<AudioSource>();
	}

	private void RotateToRight() {
		iTween.RotateTo(gameObject, iTween.Hash("z", -89f, "easetype", "easeInOutQuart", "time", 1.2f, "oncomplete", "RotateToLeft"));
		_audioSource.Play();
	}

	private void RotateToLeft() {
		iTween.RotateTo(gameObject, iTween.Hash("z", 89f, "easetype", "easeInOutQuart", "time", 1.2f, "oncomplete", "RotateToRight"));
		_audioSource.Play();
	}

	private IEnumerator Pause() {
		_ready = false;
		iTween.Pause(gameObject);
		_audioSource.pitch = 0;
		yield return new WaitForSeconds(1.5f);
		_audioSource.pitch = 1;
		iTween.Resume(gameObject);
		_ready = true;
	}

	public void RaycastHit() {
		if(_ready) {
			StartCoroutine(Pause());
		}
	}
	
	private void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.name == "Player") {
			if(!_ready) {
				StartCoroutine(col.gameObject.GetComponent<PlayerController>().Stun());
			}
			else {
				col.gameObject.GetComponent<PlayerController>().KillPlayer("Pendulum");
				Destroy(GetComponent<PolygonCollider2D>());
			}
		}
	}
}
