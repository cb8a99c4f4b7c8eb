/*
 * Button that logs a next_level analytics action and plays a click sound. It then loads the
 * season's following level, or returns to the season-select menu.
 */
using System;
using UnityEngine;

public class GameNextLevelButton : MonoBehaviour {
    public Texture2D Pressed;
    public Texture2D Normal;
    void OnPress(bool isDown)
    {
        GetComponent<UITexture>().mainTexture = isDown ? Pressed : Normal;
    }

    void OnClick()
    {
        AnalyticsManager.TrackLevelCompletedPopupAction("next_level", GameController.LoadLevelName);
        Instantiate(Resources.Load(SoundData.UIButtonClick));
        // LoadLevelName has the form "season-level". For "2-5", seasonId is 2 and levelId is 5,
        // and levelId is compared with SeasonLevels[1]. If they are equal the menu opens;
        // otherwise "2-6" is loaded.
        int seasonId = Int32.Parse(GameController.LoadLevelName.Split('-')[0]);
        int levelId = Int32.Parse(GameController.LoadLevelName.Split('-')[1]);
        string levelToLoad;
        if (GameController.SeasonLevels[seasonId-1] != levelId)
        {
            levelToLoad = "Level";
            GameController.LoadLevelName =  seasonId + "-" + (levelId + 1);
        }
        else
        {
            levelToLoad = "Menu";
            GameController.LoadMenuState = "SeasonSelect";
        }
        Application.LoadLevel(levelToLoad);
    }
}
