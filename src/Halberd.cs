/*
 * Swings the halberd to a local z rotation of 90 and back to 0 on alternate clicks or Switch
 * calls, using a half-second easeInCubic tween. Each swing clears Ready and Cooldown restores it
 * after 0.75 seconds, so calls in between are ignored.
 */
using UnityEngine;
using System.Collections;

public class Halberd : MonoBehaviour
{    
    bool Activated;
    
    public float Speed;
    float rot;

    bool Ready = true;

    void OnMouseDown()
    {
	    Switch();
    }

    IEnumerator Cooldown()
    {
        yield return new WaitForSeconds(0.75f);
        Ready = true;
    }

    public void Switch()
    {
	    if (Ready)
	    {
		    if (!Activated)
		    {
			    Activated = true;
			    iTween.RotateTo(gameObject, iTween.Hash("z", 90, "easetype", "easeInCubic", "time", 0.5f, "islocal", true));
		    }
		    else
		    {
			    Activated = false;
			    iTween.RotateTo(gameObject, iTween.Hash("z", 0, "easetype", "easeInCubic", "time", 0.5f, "islocal", true));
		    }
		    Ready = false;
		    StartCoroutine(Cooldown());
	    }
    }
}
