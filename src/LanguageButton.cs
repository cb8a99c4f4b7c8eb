/*
 * Each click steps the language id through 0, 1 and 2. It tells every listed text to switch, logs
 * the change, shows the matching icon and saves settings.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour
{
    public UITexture LangIcon;

    public TextLoad[] Change;

    void Start()
    {
        LangIcon.mainTexture = Resources.Load<Texture>("Images/UI/Menu/Lang/" + GameController.OptLangId);
    }

    void OnClick()
    {
        GameController.OptLangId++;
        // After 2 the id wraps back to 0, so exactly three languages are cycled.
        if (GameController.OptLangId > 2)
        {
            GameController.OptLangId = 0;
        }
        foreach (var item in Change)
        {
            item.Switch();
        }
        ArenaPlug.TrackEvent("runningking/options","language",GameController.OptLangId.ToString(),"1");
        LangIcon.mainTexture = Resources.Load<Texture>("Images/UI/Menu/Lang/" + GameController.OptLangId);
        GameController.SaveSettings();
    }
}
