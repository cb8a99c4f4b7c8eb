/*
 * Swaps this button's texture to Pressed while it is held and back to Normal on release, and a
 * click shows TargetView and hides ThisView.
 */
using UnityEngine;

public class ComicsButton : MonoBehaviour
{
    public Texture2D Pressed;
    public Texture2D Normal;

    public GameObject ThisView;
    public GameObject TargetView;

    private void OnPress(bool isDown)
    {
        GetComponent<UITexture>().mainTexture = isDown ? Pressed : Normal;
    }

    private void OnClick()
    {
        TargetView.SetActive(true);
        ThisView.SetActive(false);
    }
}
