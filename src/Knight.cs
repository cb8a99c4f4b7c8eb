using UnityEngine;

/// <summary>
/// Knight made of child parts; when touched or tapped it breaks into free-falling pieces.
/// </summary>
public class Knight : MonoBehaviour {
	private bool _ready = true;
	private void OnTriggerEnter2D(Collider2D col) {
		// Touching the player kills it but leaves _ready set, so a later tap can run Crash again.
		if(col.gameObject.name == "Player" && _ready) {
			col.gameObject.GetComponent<PlayerController>().KillPlayer("LostGold");
			Crash();
		}
	}

	private void Crash() {
		// Every child needs a Rigidbody2D, both colliders and a first child with a BoxCollider2D,
		// or this throws.
		foreach(Transform part in transform) {
			part.GetComponent<Rigidbody2D>().isKinematic = false;
			part.gameObject.GetComponent<CircleCollider2D>().enabled = true;
			part.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
			part.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2f, 2f), Random.Range(0f, 3f));
			part.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-30f, 30f);
			part.GetChild(0).gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}
		// Unparenting is a separate loop that always takes the first child, because changing
		// parent while iterating the transform would skip children.
		while(transform.childCount > 0) {
			transform.GetChild(0).parent = null;
		}
	}

	private void OnMouseDown() {
		if(_ready) {
			_ready = false;
			Crash();
		}
	}
}
