/*
 * When an object named Backet or HookCrate enters, hangs it under the hook and sends the platform
 * to Destination's height while the rope moves down 0.5 units. _ready lets this happen only once.
 */
using UnityEngine;

public class PlatformHook : MonoBehaviour {
	public Transform Platform, Destination;
	public GameObject Rope;
	private GameObject _platformMoveSound;

	private bool _ready = true;

	private void Update() {
		// Destination follows the platform's x each frame, so the later MoveTo changes only the
		// platform's y.
		Destination.position = new Vector3(Platform.position.x, Destination.position.y, Destination.position.z);
	}
	
	private void OnTriggerEnter2D(Collider2D col) {
		if(_ready) {
			if(col.gameObject.name == "Backet" || col.gameObject.name == "HookCrate") {
				Instantiate(Resources.Load(SoundData.GamePlatformMove), Platform.position, Platform.rotation);
				Instantiate(Resources.Load<GameObject>(SoundData.GameBacketConnect));

				_ready = false;
				// The collider is disabled and the Rigidbody2D removed so physics stops moving the
				// object once it is parented 0.46 units below the hook.
				col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
				Destroy(col.gameObject.GetComponent<Rigidbody2D>());
				col.transform.position = transform.position + new Vector3(0, -0.46f);
				col.transform.rotation = transform.rotation;
				col.transform.parent = transform;
				iTween.MoveTo(Platform.gameObject, iTween.Hash("y", Destination.position.y, "speed", 1f, "oncomplete", "DestroySound"));
				iTween.MoveBy(Rope, iTween.Hash("y", -0.5f, "easetype", "easeInOutQuart", "time", 1.5f));
			}
		}
	}
}
