/*
 * When enabled, fades the object's alpha from 0 to To, which defaults to 0.3.
 */
using UnityEngine;

public class TweenPauseBackground : MonoBehaviour
{
    private TweenAlpha _ta;
    public float To = 0.3f;

    void OnEnable()
    {
        _ta = GetComponent<TweenAlpha>();
        _ta.from = 0;
        _ta.to = To;
        _ta.PlayForward();
    }
}
