/*
 * Toggles a ramp between two angles, rotating AxisCollider locally to z 36 when activating and
 * back to z 9 when deactivating. Each switch plays the preloaded sound and sets the Active
 * animator flag. Start shows the active animation if the ramp begins activated, but it leaves
 * AxisCollider where it was placed.
 */
using UnityEngine;
using System.Collections;

public class Ramp : MonoBehaviour
{
    public bool Activated;

    public Transform AxisCollider;

    Animator anim;
    /// <summary>
    /// Cleared at the start of Switch and restored half a second later, so hits inside that window
    /// are ignored.
    /// </summary>
    bool Ready;

    float speed = 11; 
    float rot;

    GameObject SwitchStateSound;

    void Start()
    {
        SwitchStateSound = Resources.Load<GameObject>(SoundData.GameRampSwitch);
        anim = GetComponent<Animator>();
        if (Activated)
        {
            anim.SetBool("Active", true);
        }
        Ready = true;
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
        Instantiate(SwitchStateSound, transform.position, transform.rotation);
        if (!Activated)
        {
            anim.SetBool("Active", true);
            iTween.RotateTo(AxisCollider.gameObject, iTween.Hash("z", 36f, "speed", 100f, "islocal", true, "easetype", iTween.EaseType.linear));
            Activated = true;
        }
        else
        {
            iTween.RotateTo(AxisCollider.gameObject, iTween.Hash("z", 9f, "speed", 100f, "islocal", true, "easetype", iTween.EaseType.linear));
            anim.SetBool("Active", false);
            Activated = false;
        }
        yield return new WaitForSeconds(0.5f);
        Ready = true;
    }
}
