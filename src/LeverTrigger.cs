using UnityEngine;
using System.Collections;

/// <summary>
/// Lever that flips its animation and switches the linked bridge.
/// </summary>
public class LeverTrigger : MonoBehaviour {
	public GameObject TriggerObject;

	private bool _ready;
	private bool _activated;
	private Animator _anim;
	public bool ActiveOnStart;
	private GameObject _switchSound;
	//Что будет с конкретным триггером
	public void RaycastHit() {
		// Hits during the lever's 0.75 s lockout are ignored, as the bridge ignores them during
		// its own.
		if(!_ready) return;
		StartCoroutine(Switch());
		// A TriggerObject with no Bridge only flips the lever.
		if(TriggerObject.GetComponent<Bridge>() != null) StartCoroutine(TriggerObject.GetComponent<Bridge>().Switch());
	}
	// Use this for initialization
	void Start () {
		_anim = GetComponent<Animator>();
		_ready = true;
		_switchSound = Resources.Load<GameObject>(SoundData.GameLeverActivate);
		if(ActiveOnStart) StartCoroutine(Switch());
	}

	//Переключатель рычага
	public IEnumerator Switch() {
		_ready = false;
		Instantiate(_switchSound, transform.position, transform.rotation);
		if(!_activated) {
			_anim.SetBool("Active", true);
			_activated = true;
		}
		else {
			_anim.SetBool("Active", false);
			_activated = false;
		}
		yield return new WaitForSeconds(0.75f);
		_ready = true;
	}
}
