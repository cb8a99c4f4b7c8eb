using UnityEngine;
using System.Collections;

/// <summary>
/// Grabs an "Environment"-tagged, non-kinematic body under the pointer and pulls it toward the
/// pointer through a kinematic dragger body joined by a RelativeJoint2D.
/// </summary>
public class DragRigidbody2D : MonoBehaviour
{

	private RelativeJoint2D _joint; // The relative joint that pulls the grabbed object
	private Camera _camera; // The camera
	private RaycastHit2D _rayHit; // Casts a ray at the mouse position to find any grabbable relative joint connected objects

    private GameObject trail;
	
	// Joint configurations
	public float Drag = 10f;
	public float AngularDrag = 5f;
	
	
	private bool _ready = true; // Is this script ready to drag an object
    private bool _touch; // Is mouse button is being pressed

	void Start()
	{
		_camera = gameObject.GetComponent<Camera>(); // Set the camera
	}
	
	void Update()
	{
		// The press is checked every frame while held, but _ready stays false during a drag, so a
		// held button starts only one grab.
		if (Input.GetMouseButton(0) && _ready)
		{
            // Cast a ray at the mouse position
            if (LevelController.Paused) return;
            if (!LevelController.IsPlaying) return;
			_rayHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero); 	//casts a ray at mouse point

            // A zero-direction ray only reports a collider that contains the point itself.
            if (_rayHit.collider == null)
				return; // Return if the raycast isn't hitting anything
            if (_rayHit.collider.name == "Bell")
                return;

            // Pickup sounds play before the tag and body checks, so they can play even when the
            // object is then refused.
            if (_rayHit.collider.name == "Backet")
                Instantiate(Resources.Load<GameObject>(SoundData.GameBacketPickup));
           
            if (_rayHit.collider.name == "Rock")
                Instantiate(Resources.Load<GameObject>(SoundData.GameRockPickup));

            if (_rayHit.collider.name == "Jar")
                Instantiate(Resources.Load<GameObject>(SoundData.GameJarPickup));
          
            if (_rayHit.collider.name == "Watermelon" || _rayHit.collider.name == "Pumpkin" || _rayHit.collider.name == "Cabbage")
                Instantiate(Resources.Load<GameObject>(SoundData.GameVegetablePickup));

            if (_rayHit.collider.tag != "Environment")
                return;
            if (!_rayHit.collider.GetComponent<Rigidbody2D>() || _rayHit.collider.GetComponent<Rigidbody2D>().isKinematic)
                return;
            // The dragger object is created once and reused for every later grab.
            if (!_joint) 
			{ // If there is no joint
				GameObject go = new GameObject("[Rigidbody2D_dragger]"); // Create a new gameobject
				go.AddComponent<Rigidbody2D>(); // Add a rigidbody
				Rigidbody2D r = go.GetComponent<Rigidbody2D>(); // Get the rigidbody
				_joint = go.AddComponent<RelativeJoint2D>(); // Add the relative joint
				// A low correction scale makes the joint pull softly, so the object trails the
				// pointer instead of snapping to it.
				_joint.correctionScale = 0.1f; // Set the joint correction scale
				r.isKinematic = true; // Set the rigidbody to kinematic
			}
			
			_joint.transform.position = _rayHit.point; // Set the joint position
			_joint.linearOffset = new Vector2(0f, 0f); // Reset the joint linear offset
			
			_joint.connectedBody = _rayHit.collider.GetComponent<Rigidbody2D>(); // Get the rigidbody2d that the raycast has hit

            // With auto-configure off, the zero offset set above is kept, so the joint pulls the
            // body onto the dragger.
            _joint.autoConfigureOffset = false; // Set the joint to disable auto-configure

		    trail = (GameObject)Instantiate(Resources.Load("Particles/DragTrail"));
            trail.name = "DragTrail";
		    trail.transform.parent = _rayHit.collider.gameObject.transform;
            trail.transform.localPosition = Vector3.zero;

		    _touch = true;
			StartCoroutine(DragObject()); // Start dragging the object
		}

	    // Release clears the touch flag, which ends the drag loop, even when the trail went with a
	    // destroyed object.
	    if (!_ready && Input.GetMouseButtonUp(0))
	    {
			_ready = true;
	        _touch = false;
	        if (trail)
	        {
	            trail.GetComponent<ParticleSystem>().Stop();
	            Destroy(trail, 0.5f);
	        }
	    }
	}
	
	/// <summary>
	/// Raises the body's drag for the length of the grab and puts the old values back on release.
	/// </summary>
	private IEnumerator DragObject()
	{
        if (_ready)
        {
            // Check if the dragger is ready to drag something
            _ready = false; // We are not ready - we are dragging something
            float oldDrag = _joint.connectedBody.drag; // Holds the original rigidbody drag
            float oldAngDrag = _joint.connectedBody.angularDrag; // Holds the original ridigbody angular drag
            _joint.connectedBody.drag = Drag; // Set the rigidbody drag
            _joint.connectedBody.angularDrag = AngularDrag; // Set the rigidbody angular drag

            while (_touch)
            {
                // Keep following the pointer while it is held
                Vector2 newPos = _camera.ScreenToWorldPoint(Input.mousePosition); // Get the mouse position

                _joint.transform.position = new Vector2(newPos.x, newPos.y); // Move the dragger
                yield return new WaitForEndOfFrame(); // Wait for the frame to render
            }

            // The grabbed body may have been destroyed during the drag, for example by a trap.
            if (_joint.connectedBody)
            {
                // Reset the rigidbody and its connected body
                _joint.connectedBody.drag = oldDrag;
                _joint.connectedBody.angularDrag = oldAngDrag;
                _joint.connectedBody = null;
            }
        }
	}
}
