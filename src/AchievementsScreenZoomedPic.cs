/*
 * Drives one flipping zoomed achievement picture: the front shows the achievement image, and the
 * back shows its title, description and progress. UpdateData resets it to the front and fills it
 * for Asm.SelectedAchievement. A click while Asm.Ready rotates it 180 degrees and swaps faces
 * halfway while Ready is held false. FrontSide is flipped at click time and read by
 * AchievementsScreenZoom.Hide.
 */
using UnityEngine;
using System.Collections;

public class AchievementsScreenZoomedPic : MonoBehaviour
{
    public AchievementsScreenMain Asm;
    public Texture2D Front;
    public Texture2D Back;
    public bool FrontSide;
    public GameObject LinkedPic;

    public UITexture AchievementImage;
    public UILabel AchievementTitle;
    public UILabel AchievementDescription;
    public UILabel AchievementProgress;

    private UITexture _thisUiTexture;
    void OnEnable()
    {

        // The texture is cached here, so UpdateData needs the object to have been enabled at least
        // once.
        _thisUiTexture = GetComponent<UITexture>();
        FrontSide = true;
        _thisUiTexture.mainTexture = Front;
        AchievementImage.enabled = true;
        AchievementTitle.enabled = false;
        AchievementDescription.enabled = false;
        AchievementProgress.enabled = false;
    }

    public void UpdateData()
    {
        // Clears any flip rotation left over from showing the back.
        transform.localEulerAngles = Vector3.zero;
        _thisUiTexture.mainTexture = Front;
        AchievementImage.enabled = true;
        AchievementTitle.enabled = false;
        AchievementDescription.enabled = false;
        AchievementProgress.enabled = false;
        FrontSide = true;

        if (AchievementController.AProgress[Asm.SelectedAchievement] == -1)
        {
            AchievementImage.mainTexture = Resources.Load<Texture2D>("Images/UI/AchievementImages/" + Asm.SelectedAchievement.ToString());
        }
        else
        {
            AchievementImage.mainTexture = Resources.Load<Texture2D>("Images/UI/AchievementImages/" + Asm.SelectedAchievement.ToString() + "s");
        }

        // Text keys join the id and OptLangId, so id 3 with language 1 gives %A3_NAME%_1.
        var key = "%A" + Asm.SelectedAchievement.ToString() + "_NAME%_" + GameController.OptLangId.ToString();
        
        AchievementTitle.text = TextData.Data[key];

        key = "%A" + Asm.SelectedAchievement.ToString() + "_DESCRIPTION%_" + GameController.OptLangId.ToString();

        AchievementDescription.text = TextData.Data[key];


        // Progress reads value/goal, but a progress of -1 shows goal/goal. With goal 10, progress
        // 4 gives 4/10 and -1 gives 10/10.
        key = AchievementController.AProgress[Asm.SelectedAchievement] == -1 ? AchievementController.AchievementGoals[Asm.SelectedAchievement].ToString() : AchievementController.AProgress[Asm.SelectedAchievement].ToString();


        key += "/";

        key += AchievementController.AchievementGoals[Asm.SelectedAchievement].ToString();

        AchievementProgress.text = key;
    }
    
   
   void OnClick()
    {
        if (Asm.Ready)
        {
            
            // FrontSide flips before the tween starts, so it names the face being turned to.
            if (FrontSide)
            {
                FrontSide = false;
                StartCoroutine(TweenToBack());
            }
            else
            {
                FrontSide = true;
                StartCoroutine(TweenToFront());
            }
        }
    }
    private IEnumerator TweenToBack()
    {
        Asm.Ready = false;
        Instantiate(Resources.Load(SoundData.UIMenuAchievementTurn));

        var tweenRotation = GetComponent<TweenRotation>();

        tweenRotation.from = Vector3.zero;
        tweenRotation.to = new Vector3(0, -180, 0);
        tweenRotation.duration = .5f;
        tweenRotation.ResetToBeginning();
        tweenRotation.PlayForward();

        
        // Halfway through the 0.5 s turn the picture is edge-on, so the face is swapped there
        // unseen. Ready returns only after the full turn.
        yield return new WaitForSeconds(.25f);
        AchievementImage.enabled = false;
        AchievementTitle.enabled = true;
        AchievementDescription.enabled = true;

        AchievementProgress.enabled = true;
        _thisUiTexture.mainTexture = Back;

        yield return new WaitForSeconds(.25f);

        Asm.Ready = true;
    }
    private IEnumerator TweenToFront()
    {
        Asm.Ready = false;
        Instantiate(Resources.Load(SoundData.UIMenuAchievementTurn));

        var tweenRotation = GetComponent<TweenRotation>();

        tweenRotation.from = new Vector3(0, -180, 0);
        tweenRotation.to = Vector3.zero;
        tweenRotation.duration = .5f;
        tweenRotation.ResetToBeginning();
        tweenRotation.PlayForward();


        // Same midpoint swap as TweenToBack, in reverse.
        yield return new WaitForSeconds(.25f);

        _thisUiTexture.mainTexture = Front;
        AchievementImage.enabled = true;
        AchievementTitle.enabled = false;
        AchievementDescription.enabled = false;
        AchievementProgress.enabled = false;

        yield return new WaitForSeconds(.25f);

        Asm.Ready = true;
    }
}
