/*
 * Highlights the indicator at newId and dims all the others; an id out of range dims every one.
 */
using UnityEngine;

public class ScrollIndicator2 : MonoBehaviour
{
    public Texture2D Activated;
    public Texture2D Deactivated;
    public UITexture[] Indicators;

    private void OnEnable()
    {
    }
    public void UpdateIndicator(int newId)
    {
        for (var i = 0; i < Indicators.Length; i++)
        {
            Indicators[i].mainTexture = i == newId ? Activated : Deactivated;
        }
    }
}
