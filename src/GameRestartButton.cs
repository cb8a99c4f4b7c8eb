/*
 * Restart button that animates in when enabled. On click it logs analytics according to ButtonType
 * and charges a life when restarting from pause. It then either opens the get-lives popup when no
 * lives remain, or restores game time and reloads the current scene.
 */
using UnityEngine;

public class GameRestartButton : MonoBehaviour
{
    public Texture2D Pressed;
    public Texture2D Normal;
    private TweenRotation _tr;
    private TweenScale _ts;

    public GameToMenuButton.MenuButtomType ButtonType = GameToMenuButton.MenuButtomType.Default;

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
        switch(ButtonType)
        {
            case GameToMenuButton.MenuButtomType.LevelFinish:
                AnalyticsManager.TrackLevelCompletedPopupAction("restart", GameController.LoadLevelName);
                break;
            case GameToMenuButton.MenuButtomType.LevelLose:
                AnalyticsManager.TrackLevelFailedPopupAction("restart", GameController.LoadLevelName);
                break;
            // A restart from pause costs one life, never going below zero. Restarts from the
            // finish and lose popups are only logged.
            case GameToMenuButton.MenuButtomType.LevelPause:
                if (LivesManager.Instance.Lives > 0)
                {
                    LivesManager.Instance.Lives -= 1;
                }
                break;
        }
        // This check runs after the deduction, so a pause restart with one life left arrives here
        // at zero and shows the popup instead of reloading.
        if (LivesManager.Instance.Lives <= 0)
        {
            UIGetLivesPopup.Show("fail_popup");
            return;
        }

        // Time.timeScale is not reset by a scene load, so it is set back to the in-game value
        // before reloading.
        Time.timeScale = Beldedor.InGameTimeScale;
        Instantiate(Resources.Load(SoundData.UIButtonClick));
        Application.LoadLevel(Application.loadedLevelName);
    }
}
