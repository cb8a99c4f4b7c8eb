/*
 * Toggles an elevator between raised and lowered, moving ColliderPlatform up or down by Height
 * over a quarter second and setting the Active animator flag to match. Hits during play go through
 * Switch, and Ready blocks further toggles for half a second. ActiveAtStart makes Start toggle
 * once at once, so the platform begins raised.
 */
using UnityEngine;
using System.Collections;

public class Elevator : MonoBehaviour 
{
    bool Ready;
    public bool Activated;
    public bool ActiveAtStart;
    Animator anim;

    public float Height;

    public GameObject ColliderPlatform;

	void Start () 
    {
        Ready = true;
        anim = GetComponent<Animator>();
        if (ActiveAtStart)
            StartCoroutine(Switch());
	}

    public void RaycastHit()
    {
        if (LevelController.IsPlaying && !LevelController.Paused && Ready)
        {
            StartCoroutine(Switch());
        }
    }

    IEnumerator Switch()
    {
        Ready = false;
        Instantiate(Resources.Load(SoundData.GameRampSwitch));

        if (!Activated)
        {
            anim.SetBool("Active", true);
            Activated = true;
            iTween.MoveBy(ColliderPlatform, iTween.Hash("y", Height, "easetype", "linear", "time", 0.25f));
        }
        else
        {
            anim.SetBool("Active", false);
            Activated = false;
            iTween.MoveBy(ColliderPlatform, iTween.Hash("y", -Height, "easetype", "linear", "time", 0.25f));
        }
        yield return new WaitForSeconds(0.5f);
        Ready = true;
    }
}
