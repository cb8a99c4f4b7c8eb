/*
 * Places the Hook, Platform and Destination objects at the HPos, PPos and DPos offsets from this
 * object, in Start or whenever ApplySettings is called again.
 */
using UnityEngine;

public class PlatformMain : MonoBehaviour {
	public Vector3 HPos;
	public Vector3 PPos;
	public Vector3 DPos;

	public GameObject Hook;
	public GameObject Platform;
	public GameObject Destination;

	public void ApplySettings() {
		Hook.transform.position = transform.position + HPos;
		Platform.transform.position = transform.position + PPos;
		Destination.transform.position = transform.position + DPos;
	}

	private void Start() {
		ApplySettings();
	}
}
