/*
 * Marks an achievement tile on the grid and opens its zoomed view. OnEnable picks the tile image
 * from the achievement's progress. OnClick records the selection on AchievementsScreenMain,
 * activates Zoom and fades the tile out over half a second while Ready is held false.
 */
using UnityEngine;
using System.Collections;

public class AchievementsScreenAClick : MonoBehaviour
{

    public GameObject Zoom;
    public GameObject ThisWidget;
    
    public AchievementsScreenMain Asm;

    private bool _clicked = false;

    void OnEnable()
    {
        _clicked = false;

        // The GameObject's name must parse as the achievement index. A progress of -1 loads the
        // plain image and any other value loads the name with an s suffix, so tile 4 loads 4s.
        if (AchievementController.AProgress[int.Parse(name)] == -1)
        {
            transform.GetChild(0).gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Images/UI/AchievementImages/" + name);
        }
        else
        {
            transform.GetChild(0).gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Images/UI/AchievementImages/" + name + "s");
        }
    }
    void OnClick()
    {
        if (!_clicked && Asm.Ready)
        {
            Asm.Zoomed = true;
            // These are set before Zoom is activated, because AchievementsScreenZoom.OnEnable
            // reads StartZoomPosition and, through UpdateData, SelectedAchievement.
            Asm.SelectedAchievement = int.Parse(gameObject.name);
            Asm.Ready = false;
            Asm.StartZoomPosition = transform.localPosition;
            _clicked = true;
            
            Zoom.SetActive(true);

            StartCoroutine(TweenAnimation());

        }
    }
    IEnumerator TweenAnimation()
    {
        Asm.Ready = false;

        TweenAlpha tweenAlpha = ThisWidget.GetComponent<TweenAlpha>();

        tweenAlpha.from = 1;
        tweenAlpha.to = 0;

        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();

        yield return new WaitForSeconds(.5f);

        ThisWidget.SetActive(false);
        Asm.Ready = true;
    }
}
