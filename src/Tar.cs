using UnityEngine;
using System.Collections;

/// <summary>
/// Halves the player's speed while it stays in the tar.
/// </summary>
public class Tar : MonoBehaviour {
	private bool _slowing;
	private PlayerController _playerController;

	private PlayerController Player {
		get {
			if(_playerController == null) _playerController = FindObjectOfType<PlayerController>();
			return _playerController;
		}
	}
	
	/// <summary>
	/// Slows only while touched, so a patch the player is not in leaves another's slowing be.
	/// </summary>
	void LateUpdate () {
		if (Player == null) return;
		if (_slowing) Player.SpeedFactor = 0.5f;
	}

	private IEnumerator ReturnSpeed() {
		// Slowing stops 0.05 s after the last stay event; while in contact it is set again at
		// once.
		yield return new WaitForSeconds(0.05f);
		_slowing = false;
		Player.SpeedFactor = 1;
	}

	private void OnTriggerStay2D(Collider2D col) {
		if(col.gameObject.name == "Player" && !_slowing) {
			_slowing = true;
			StartCoroutine(ReturnSpeed());
		}
	}
}
