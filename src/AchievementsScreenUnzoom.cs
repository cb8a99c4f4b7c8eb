/*
 * Close control of the zoomed view: it acts on one click per activation, clears Zoomed so that
 * drags turn pages again, and runs Asz.Hide.
 */
using UnityEngine;

public class AchievementsScreenUnzoom : MonoBehaviour {

    public AchievementsScreenZoom Asz;
    public AchievementsScreenMain Asm;

    private bool _clicked;

    void OnEnable()
    {
        _clicked = false;
    }
    void OnClick()
    {
        if (!_clicked && Asm.Ready)
        {
            _clicked = true;
            Asm.Zoomed = false;
            StartCoroutine (Asz.Hide());
        }
    }
}
