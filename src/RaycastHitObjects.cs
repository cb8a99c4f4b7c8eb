/*
 * On each left mouse press, finds every 2D collider under the pointer and forwards the press to
 * the interactive component on each hit object.
 */
using UnityEngine;

public class RaycastHitObjects : MonoBehaviour
{
	// Update is called once per frame
	void Update () 
	{
		// A zero direction makes RaycastAll return the colliders overlapping the pointer's world
		// point.
		if(Input.GetMouseButtonDown(0))
		{
			//ray cast for 2d does not use game object
			CheckHits(Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero));
		}
	}
	
	void CheckHits(RaycastHit2D[] hits)
	{
		foreach(RaycastHit2D hitObj in hits)
		{
			// Only the first matching type in this order is notified, so an object with both
			// Elevator and Ramp gets just the Elevator call.
			if (hitObj.transform.GetComponent<Elevator>())
			{
				hitObj.transform.GetComponent<Elevator>().RaycastHit();
			}
			else if (hitObj.transform.GetComponent<Ramp>())
			{
				hitObj.transform.GetComponent<Ramp>().RaycastHit();
			}
			else if (hitObj.transform.GetComponent<RopeCrate>())
			{
				hitObj.transform.GetComponent<RopeCrate>().RaycastHit();
			}
			else if (hitObj.transform.GetComponent<Bellows>())
			{
				hitObj.transform.GetComponent<Bellows>().RaycastHit();
			}
			else if (hitObj.transform.GetComponent<LeverTrigger>())
			{
				hitObj.transform.GetComponent<LeverTrigger>().RaycastHit();
			}
			else if (hitObj.transform.GetComponent<Bell>())
			{
				hitObj.transform.GetComponent<Bell>().RaycastHit();
			}
			else if (hitObj.transform.GetComponent<Pendulum>())
			{
				hitObj.transform.GetComponent<Pendulum>().RaycastHit();
			}
		}
	}
}
