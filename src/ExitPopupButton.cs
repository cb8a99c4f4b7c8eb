/*
 * Swaps its texture while pressed. On click it plays a sound and sends its own object name to the
 * controller as the command.
 */
using UnityEngine;

public class ExitPopupButton : MonoBehaviour
{
    public Texture2D Pressed;

    public Texture2D Normal;

    public ExitPopupController Controller;


    private void OnPress(bool isDown)
    {
        GetComponent<UITexture>().mainTexture = isDown ? Pressed : Normal;
    }

    void OnClick()
    {
        Instantiate(Resources.Load(SoundData.UIButtonClick));
        Controller.Click(name);
    }
}
