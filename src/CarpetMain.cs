/*
 * Places Carpet and Destination at the CPos and DPos offsets from this object, in Start or
 * whenever ApplySettings is called.
 */
using UnityEngine;

public class CarpetMain : MonoBehaviour {
	public GameObject Carpet, Destination;
	
	public Vector3 CPos, DPos;
	

	public void ApplySettings() {
		Carpet.transform.position = transform.position + CPos;
		Destination.transform.position = transform.position + DPos;
	}

	private void Start() {
		ApplySettings();
	}
}
