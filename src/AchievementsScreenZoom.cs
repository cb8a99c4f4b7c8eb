/*
 * Animates the zoomed achievement picture out of its grid tile and back. OnEnable plays a sound,
 * hides the page label's parent and grows SelectedZoomedObj from StartZoomPosition to the centre.
 * Hide shows the achievement's page again, turns the picture to its front if needed and shrinks it
 * toward its tile. It then deactivates this object and sets Ready.
 */
using System.Collections;
using UnityEngine;

public class AchievementsScreenZoom : MonoBehaviour
{
    public AchievementsScreenMain Asm;

    void OnEnable()
    {
        Instantiate(Resources.Load(SoundData.UIMenuAchievementOpen));
        
        Asm.Page.parent.gameObject.SetActive(false);

        var tweenPosition = Asm.SelectedZoomedObj.GetComponent<TweenPosition>();
        var tweenScale = Asm.SelectedZoomedObj.GetComponent<TweenScale>();
        
        Asm.SelectedZoomedObj.GetComponent<AchievementsScreenZoomedPic>().UpdateData();

        // The picture grows from the tile's own position at scale 0.3 to full size at the centre.
        tweenPosition.from = Asm.StartZoomPosition;
        tweenPosition.to = Vector3.zero;

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();

        tweenScale.from = new Vector3(.3f,.3f);
        tweenScale.to = new Vector3(1f, 1f);

        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
    }
    void OnDisable()
    {
        Asm.Page.parent.gameObject.SetActive(true);
    }
    public IEnumerator Hide()
    {

        Instantiate(Resources.Load(SoundData.UIMenuAchievementClose));

        Asm.Ready = false;
        var tweenPosition = Asm.SelectedZoomedObj.GetComponent<TweenPosition>();
        var tweenScale = Asm.SelectedZoomedObj.GetComponent<TweenScale>();

        // Returns to the page holding the selected achievement, which can differ from the page
        // zoomed from once MoveZoomedPic has moved across pages.
        Asm.SelectedPage = GetPage(Asm.SelectedAchievement);
        Asm.Page.parent.gameObject.SetActive(true);
       
        Asm.Page.text = (Asm.SelectedPage + 1).ToString();
        Asm.Pages[Asm.SelectedPage].SetActive(true);

        // The page is put back at the centre, since a page slid away by MovePages keeps its x
        // offset.
        Asm.Pages[Asm.SelectedPage].transform.localPosition = Vector3.zero;
       
        Asm.Pages[Asm.SelectedPage].GetComponent<AchievementsScreenPage>().TweenStart();
        

        tweenPosition.from = Vector3.zero;
        tweenPosition.to = Asm.Achievements[Asm.SelectedAchievement].transform.localPosition;

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();

        tweenScale.from = new Vector3(1f, 1f);
        tweenScale.to = new Vector3(.2985f, .2985f);

        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();

        // A picture showing its back turns 180 degrees over 0.25 s. At 0.125 s, when it is
        // edge-on, the front texture and image are swapped in.
        if (!Asm.SelectedZoomedObj.GetComponent<AchievementsScreenZoomedPic>().FrontSide)
        {
            var tweenRotation = Asm.SelectedZoomedObj.GetComponent<TweenRotation>();
            tweenRotation.from = new Vector3(0, -180, 0);
            tweenRotation.to = Vector3.zero;
            tweenRotation.duration = .25f;
            tweenRotation.ResetToBeginning();
            tweenRotation.PlayForward();

            yield return new WaitForSeconds(.125f);

            Asm.SelectedZoomedObj.GetComponent<UITexture>().mainTexture = Asm.SelectedZoomedObj.GetComponent<AchievementsScreenZoomedPic>().Front;

            var zoomedPic = Asm.SelectedZoomedObj.GetComponent<AchievementsScreenZoomedPic>();

            zoomedPic.AchievementImage.enabled = true;
            zoomedPic.AchievementDescription.enabled = false;
            zoomedPic.AchievementProgress.enabled = false;
            zoomedPic.AchievementTitle.enabled = false;
        }

        yield return new WaitForSeconds(.5f);
        
        

        gameObject.SetActive(false);
        Asm.Ready = true;
    }

    /// <summary>
    /// Ids 0 to 7 sit on page 0 and ids 8 and above on page 1, so 8 gives 1 and 7 gives 0.
    /// </summary>
    public int GetPage(int achievementId)
    {
        return achievementId >=  8 ? 1 : 0;
    }
}
