/*
 * When enabled, tweens the object from its current position to the To position.
 */
using UnityEngine;

public class PauseMenuClouds : MonoBehaviour
{
    private TweenPosition _tp;
    public Vector3 To;
    void OnEnable()
    {
        _tp = GetComponent<TweenPosition>();
        _tp.SetStartToCurrentValue();
        _tp.to = To;
        _tp.PlayForward();
    }
}
