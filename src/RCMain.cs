/*
 * Places Platform and Destination at the PPos and DPos offsets from this object.
 */
using UnityEngine;

public class RCMain : MonoBehaviour {
	public Vector3 PPos;
	public Vector3 DPos;

	public GameObject Platform;
	public GameObject Destination;

	public void ApplySettings() {
		Platform.transform.position = transform.position + PPos;
		Destination.transform.position = transform.position + DPos;
	}

	private void Start() {
		// Outside the Editor scene the destination marker's sprite is removed, so it shows only
		// while editing.
		if(Application.loadedLevelName != "Editor") Destroy(Destination.GetComponent<SpriteRenderer>());
		ApplySettings();
	}
}
