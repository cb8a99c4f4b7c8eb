/*
 * Parents the player to carpets and platforms it stands on, half a second after load, so it rides
 * them. Leaving any trigger unparents it, and landing kills it once a fall was marked fatal.
 */
using UnityEngine;

public class PlayerFallController : MonoBehaviour 
{
	public PlayerController Pl;
	public Transform Player;

	void OnTriggerExit2D(Collider2D col)
	{
		Player.parent = null;
	}

	void OnTriggerStay2D(Collider2D col)
	{

		if (col.gameObject.name == "Carpet" || col.gameObject.name == "SPlatform")
		{
			if(Time.timeSinceLevelLoad > 0.5f)
			{
				Debug.Log("Colliding");
				Player.parent = col.transform;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{

		if (col.gameObject.tag == "Level" || col.gameObject.tag == "EnvironmentC")
		{
			if (Pl.DieOnLanding)
			{
				Pl.KillPlayer("Fall");
			}
		}
	}

}
