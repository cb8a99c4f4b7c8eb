/*
 * Fills an achievement popup with the image and localized texts for an achievement id and slides
 * it in from x 1500 to 0 using its TweenPosition.
 */
using UnityEngine;

public class AchievementPopupInit : MonoBehaviour
{
    public UITexture AchievementImage;
    public UILabel AchievementName;
    public UILabel AchievementDescription;

    private TweenPosition _tp;


    public void Init(int id)
    {
        _tp = GetComponent<TweenPosition>();
        _tp.from = new Vector3(1500,0);
        _tp.to = new Vector3(0, 0);
        _tp.ResetToBeginning();
        _tp.PlayForward();
        AchievementImage.mainTexture = Resources.Load<Texture2D>("Images/UI/AchievementImages/" + id);
        // The text key joins the id with the language id, so id 3 reads "%A3_NAME%_" followed by
        // GameController.OptLangId.
        AchievementName.text = TextData.Data["%A" + id + "_NAME%_" + GameController.OptLangId];
        AchievementDescription.text = TextData.Data["%A" + id + "_POPUP%_" + GameController.OptLangId];
    }

}
