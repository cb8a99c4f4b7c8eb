/*
 * Places Platform and Destination at the PPos and DPos offsets from this object, in Start or
 * whenever ApplySettings is called.
 */
using UnityEngine;

public class SPlatformMain : MonoBehaviour {
	public Vector3 DPos;
	public Vector3 PPos;
	public GameObject Platform;
	public GameObject Destination;
	
	public void ApplySettings() {
		Platform.transform.position = transform.position + PPos;
		Destination.transform.position = transform.position + DPos;
	}

	private void Start() {
		ApplySettings();
	}
}
