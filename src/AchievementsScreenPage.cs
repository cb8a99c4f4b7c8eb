/*
 * Fades a page from alpha 0 to 1 when MovePages or AchievementsScreenZoom.Hide shows it.
 */
using UnityEngine;

public class AchievementsScreenPage : MonoBehaviour {
    

	public void TweenStart()
    {
        TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();

        tweenAlpha.from = 0;
        tweenAlpha.to = 1;
        
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();

    }
}
