/*
 * When hit while the level is playing and unpaused, plays the bellows sound and animation and
 * enables Trigger; Ready is never reset, so this happens at most once.
 */
using UnityEngine;

public class Bellows : MonoBehaviour
{
    public GameObject Trigger;

    Animator anim;
    bool Ready = true;

	void Start ()
    {
        anim = GetComponent<Animator>();
	}

    public void RaycastHit()
    {
        if (LevelController.IsPlaying && !LevelController.Paused && Ready)
        {
            Ready = false;
            Instantiate(Resources.Load<GameObject>(SoundData.GameBellowsActivate), transform.position, transform.rotation);
            anim.SetBool("Activated", true);
            Trigger.SetActive(true);
        }
    }
}
