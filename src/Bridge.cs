/*
 * Turns a bridge with iTween each time Switch runs, alternating between local z 0 and local z of
 * localScale.x times 90, so a mirrored bridge with x scale -1 turns to -90. Each switch plays a
 * move sound, and the turn to 0 also plays an impact sound when it finishes. Start loads both
 * sounds and can switch once at once. _ready ignores further switches for 0.75 s, and the
 * SurvivalMode scene uses shorter tween times with the same lockout.
 */
using UnityEngine;
using System.Collections;

public class Bridge : MonoBehaviour {
	private bool _ready;
	private bool _activated;
	public float Speed;
	public bool ActiveOnStart;
	private GameObject _moveSound;
	private GameObject _stopSound;
	private float _rot;

	// Use this for initialization
	void Start () {
		_ready = true;
		_moveSound = Resources.Load<GameObject>(SoundData.GameBridgeMove);
		_stopSound = Resources.Load<GameObject>(SoundData.GameBridgeImpact);

	    if(ActiveOnStart) StartCoroutine(Switch());
	}

	private void StopSound() {
		Instantiate(_stopSound, transform.position, transform.rotation);
	}

	public IEnumerator Switch() {
		if(_ready){
			_ready = false;
			Instantiate(_moveSound, transform.position, transform.rotation);

			if(Application.loadedLevelName != "SurvivalMode") {
				if(!_activated) {
					_activated = true;
					// StopSound is named as the iTween oncomplete callback, so the impact sound
					// plays only after the turn to 0 ends, never on the turn back.
					iTween.RotateTo(gameObject, iTween.Hash("z", 0, "easetype", "easeInQuad", "time", 1f, "islocal", true, "oncomplete", "StopSound"));
				}
				else {
					_activated = false;
					iTween.RotateTo(gameObject, iTween.Hash("z", transform.localScale.x * 90, "easetype", "easeInQuad", "time", 0.75f, "islocal", true));
				}
		
				yield return new WaitForSeconds(0.75f);
			}
			else {
				if(!_activated) {
					_activated = true;
					iTween.RotateTo(gameObject, iTween.Hash("z", 0, "easetype", "easeInQuad", "time", 0.4f, "islocal", true, "oncomplete", "StopSound"));
				}
				else {
					_activated = false;
					iTween.RotateTo(gameObject, iTween.Hash("z", transform.localScale.x * 90, "easetype", "easeInQuad", "time", 0.2f, "islocal", true));
				}
		
				yield return new WaitForSeconds(0.75f);
			}

			_ready = true;
		}
		yield return null;
	}
}
