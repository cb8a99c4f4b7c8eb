/*
 * Tracks the King's x at its own height, showing the sprite while the King is above HeigthToShow
 * and hiding it once below.
 */
using UnityEngine;

public class FallArrow : MonoBehaviour 
{

	public SpriteRenderer ThisSpriteRenderer;
	public Transform King;
	public float HeigthToShow;

	void Update ()
	{
		transform.position = new Vector3(King.position.x, transform.position.y);

		if (King.transform.position.y > HeigthToShow && !ThisSpriteRenderer.enabled)
		{
			ThisSpriteRenderer.enabled = true;
		}
		else if (King.transform.position.y < HeigthToShow && ThisSpriteRenderer.enabled)
		{
			ThisSpriteRenderer.enabled = false;
		}
	}
}
