/*
 * Resume button for the pause menu, which animates in when enabled. A click or the Escape key
 * plays every pause-menu tween in reverse, restores game time and shows Activate. A quarter second
 * later it clears LevelController.Paused and hides Deactivate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameResumeButton : MonoBehaviour
{
    public GameObject Activate;
    public GameObject Deactivate;
    private TweenRotation _tr;
    private TweenScale _ts;

    public Texture2D Pressed;
    public Texture2D Normal;

    public PauseMenuClouds Pmc;
    public GameObject[] Buttons;

    public TweenAlpha Background;
    public TweenPosition[] Clouds;
    public GameObject TitleText;

    void OnPress(bool isDown)
    {
        GetComponent<UITexture>().mainTexture = isDown ? Pressed : Normal;
    }

    void OnEnable()
    {
        _tr = GetComponent<TweenRotation>();
        _ts = GetComponent<TweenScale>();
        _tr.from = new Vector3(0, 0, Random.Range(-60f, 60f));
        _tr.to = Vector3.zero;
        _tr.PlayForward();
        _ts.from = Vector3.zero;
        _ts.to = new Vector3(1, 1, 1);
        _ts.PlayForward();
    }

    void Update()
    {
        // Update runs only while this object is active, so Escape resumes only while the pause
        // menu is shown.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnClick();
        }
    }

    public void OnClick()
    {
        Instantiate(Resources.Load(SoundData.UIButtonClick));
        TitleText.SetActive(false);
        StartCoroutine(Resume());
    }

    IEnumerator Resume()
    {
        _ts.PlayReverse();
        _tr.PlayReverse();
        foreach (TweenPosition t in Clouds)
        {
            t.PlayReverse();
        }
        Background.PlayReverse();
        foreach (GameObject b in Buttons)
        {
            b.GetComponent<TweenRotation>().PlayReverse();
            b.GetComponent<TweenScale>().PlayReverse();
        }
        // Time is restored before the wait because the 0.25-second WaitForSeconds counts scaled
        // time and would not elapse at a time scale of 0.
        Time.timeScale = Beldedor.InGameTimeScale;
        Activate.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        // Paused stays true until the reverse animations have had their quarter second.
        LevelController.Paused = false;
        Deactivate.SetActive(false);
    }
}
