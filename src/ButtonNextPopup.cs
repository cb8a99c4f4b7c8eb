/*
 * Button that advances PopupsRoot to its next queued popup and shows the pressed texture while
 * held. After each accepted click it ignores further clicks for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonNextPopup : MonoBehaviour
{

    public PopupsRoot Popups;
    private bool _clicked = false;
    public Texture2D Normal;
    public Texture2D Pressed;
    void OnPress(bool isDown)
    {
        GetComponent<UITexture>().mainTexture = isDown ? Pressed : Normal;
    }

    void OnClick()
    {
        if(!_clicked)
            StartCoroutine(Click());
    }

    IEnumerator Click()
    {
        _clicked = true;
        Instantiate(Resources.Load(SoundData.UIButtonClick));
        Popups.NextPopup();
        // WaitForSeconds counts scaled time, so the one-second lock lasts longer when
        // Time.timeScale is below 1.
        yield return new WaitForSeconds(1f);
        _clicked = false;
    }
}
