using System.Collections;
using UnityEngine;

/// <summary>
/// Brings the popup's title text in: it grows and fades in once the popup has slid in.
/// </summary>
public class TitleTextAnimation : MonoBehaviour
{
    public GameObject TitleText;

    public IEnumerator Animate()
    {
        var ts = TitleText.GetComponent<TweenScale>();
        var ta = TitleText.GetComponent<TweenAlpha>();
        ts.from = Vector3.zero;
        ts.to = new Vector3(1, 1, 1);
        ts.ResetToBeginning();
        ta.from = 0;
        ta.to = 1;
        ta.ResetToBeginning();
        yield return new WaitForSeconds(0.5f);
        ts.PlayForward();
        ta.PlayForward();
    }
}
