/*
 * Keeps this object on the rope node that holds a crate, and on the first hit cuts the rope. It
 * plays a sound, bursts rope particles at the node, destroys itself and removes the crate's
 * HingeJoint2D so the crate can fall. In the Editor scene, Start removes its own Rigidbody2D and
 * BoxCollider2D.
 */
using UnityEngine;

public class RopeCrate : MonoBehaviour 
{
    public Rigidbody2D Crate;
    public Transform ConnectedNode;
    bool Activated;

	void Start () 
    {
        if (Application.loadedLevelName == "Editor")
        {
            Destroy(GetComponent<Rigidbody2D>());
            Destroy(GetComponent<BoxCollider2D>());
        }
	}

    void Update()
    {
        transform.position = ConnectedNode.position;
        transform.rotation = ConnectedNode.rotation;
    }

    public void RaycastHit()
    {
        if (!Activated)
        {
            Instantiate(Resources.Load<GameObject>(SoundData.GameRopeCrateActivate), transform.position, transform.rotation);
            Instantiate(Resources.Load("Particles/RopePartsBurst"), ConnectedNode.position, ConnectedNode.rotation);
            Destroy(gameObject);
            Destroy(Crate.gameObject.GetComponent<HingeJoint2D>());
            Activated = true;
        }
    }
}
