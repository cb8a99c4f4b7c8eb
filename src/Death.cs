/*
 * Runs an enemy that bobs 0.1 units up and down each second until it dies. It kills the player
 * shortly after the player enters its trigger, and Die can kill it instead. _alive ends the bob
 * loop, while _active lets only the first of those two events happen, so after one of them the
 * other is ignored.
 */
using UnityEngine;
using System.Collections;

public class Death : MonoBehaviour {
	public GameObject SlashParticle;
	private Animator _anim;
	private bool _active = true;
	private bool _alive = true;
	// Use this for initialization
	void Start () {
		TweenUp();
		_anim = GetComponent<Animator>();
	}

	private void TweenUp() {
		if(_alive) {
			// TweenUp and TweenDown start each other through oncomplete, forming an endless loop
			// that stops at the next turn once _alive is false.
			iTween.MoveBy(gameObject, iTween.Hash("y", 0.1f, "time", 1f, "oncomplete", "TweenDown", "easetype", "linear"));
		}
	}

	private void TweenDown() {
		if(_alive) {
			iTween.MoveBy(gameObject, iTween.Hash("y", -0.1f, "time", 1f, "oncomplete", "TweenUp", "easetype", "linear"));
		}
	}

	public void Die() {
		if(_active) {
			_alive = false;
			_active = false;
			_anim.SetInteger("State", 1);
			iTween.MoveBy(gameObject, iTween.Hash("y", 0.75f, "speed", 0.1f));
			StartCoroutine(Destroy());
		}
	}

	private void OnBecameVisible() {
		Instantiate(Resources.Load<GameObject>(SoundData.GameDeathAppears));
	}

	private void OnTriggerEnter2D(Collider2D col) {
		if(col.name == "Player" && _active) {
			_active = false;
			StartCoroutine(KillPlayer(col));
			Instantiate(SlashParticle, transform.position - new Vector3(0.75f, 0), transform.rotation);
			_anim.SetInteger("State", 2);
		}
	}

	private IEnumerator KillPlayer(Collider2D col) {
		// The 0.15 s wait puts the slash particle and animation state 2, set in OnTriggerEnter2D,
		// before the player is killed.
		yield return new WaitForSeconds(0.15f);
		col.gameObject.GetComponent<PlayerController>().KillPlayer("Death");
	}

	private IEnumerator Destroy() {
		Instantiate(Resources.Load<GameObject>(SoundData.GameDeathDie));
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}
}
