/*
 * Places the Lever and Trigger objects at the LPos and TPos offsets from this object and sets
 * their z angle and x scale from inspector values. Start applies this once, and ApplySettings can
 * be called again after the values change.
 */
using UnityEngine;

public class BridgeMain : MonoBehaviour {
	public Vector3 LPos;
	public float LRot;
	public float LSc;
	public Vector3 TPos;
	public float TRot;
	public float TSc;
	public GameObject Lever;
	public GameObject Trigger;

	public void ApplySettings() {
		Lever.transform.position = transform.position + LPos;
		Lever.transform.localEulerAngles = new Vector3(0, 0, LRot);
		Lever.transform.localScale = new Vector3(LSc, 1, 1);
		Trigger.transform.position = transform.position + TPos;
		Trigger.transform.localEulerAngles = new Vector3(0, 0, TRot);
		Trigger.transform.localScale = new Vector3(TSc, 1, 1);
	}

	private void Start() {
		ApplySettings();
	}
}
