/*
 * Button that returns to the Menu scene. It animates in when enabled. On click it logs a page
 * view, resets time to 1 and charges a life when leaving from pause. It then chooses the menu
 * state to open and loads Menu. It also declares MenuButtomType, which GameRestartButton uses as
 * well.
 */
using UnityEngine;

public class GameToMenuButton : MonoBehaviour
{
    public Texture2D Pressed;
    public Texture2D Normal;
    private TweenRotation _tr;
    private TweenScale _ts;
    public bool BackToLevelSelect;
    /// <summary>
    /// The context the button sits in, which decides the analytics call and whether a life is
    /// charged.
    /// </summary>
    public enum MenuButtomType
    {
        LevelPause,
        LevelLose,
        LevelFinish,
        Default,
    }
    public MenuButtomType ButtonType = MenuButtomType.Default;

    void OnEnable()
    {
        _tr = GetComponent<TweenRotation>();
        _ts = GetComponent<TweenScale>();
        if (_tr && _ts)
        {
            _tr.from = new Vector3(0, 0, Random.Range(-60f, 60f));
            _tr.to = Vector3.zero;
            _tr.PlayForward();
            _ts.from = Vector3.zero;
            _ts.to = new Vector3(1, 1, 1);
            _ts.PlayForward();
        }
    }

    void OnPress(bool isDown)
    {
        GetComponent<UITexture>().mainTexture = isDown ? Pressed : Normal;
    }

    void OnClick()
    {
        ArenaPlug.TrackPageView("runningking/game_screen/back_to_menu");
        Instantiate(Resources.Load(SoundData.UIButtonClick));
        // The menu runs at a time scale of 1, whereas restart and resume use
        // Beldedor.InGameTimeScale.
        Time.timeScale = 1;
        if (ButtonType == MenuButtomType.LevelPause && LivesManager.Instance.Lives > 0)
        {
            LivesManager.Instance.Lives -= 1;
        }
        string menuState;
        // From the Level scene with BackToLevelSelect set, a LoadLevelName of "3-7" gives
        // "Season3". From any other scene it gives "Survival", and without the flag it gives
        // "Main".
        if (BackToLevelSelect)
        {
            if (Application.loadedLevelName == "Level")
            {
                menuState = ("Season" + GameController.LoadLevelName.Split('-')[0]);

                // Only the lose and finish contexts are logged here. Pause and Default are not.
                switch (ButtonType)
                {
                    case MenuButtomType.LevelLose:
                        AnalyticsManager.TrackLevelFailedPopupAction("go_to_menu", GameController.LoadLevelName);
                        break;
                    case MenuButtomType.LevelFinish:
                        AnalyticsManager.TrackLevelCompletedPopupAction("go_to_menu", GameController.LoadLevelName);
                        break;
                }
            }
            else
            {
                menuState = "Survival";
            }
        }
        else
        {
            menuState = "Main";
        }
        GameController.LoadMenuState = menuState;
        Application.LoadLevel("Menu");
    }
}
