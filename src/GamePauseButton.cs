/*
 * Pause button that acts on a click or on the Escape key. If the game is not already paused, it
 * sets LevelController.Paused, stops game time and swaps the Activate and Deactivate objects.
 */
using UnityEngine;

public class GamePauseButton : MonoBehaviour {
    public Texture2D Pressed;
    public Texture2D Normal;
    public GameObject Activate;
    public GameObject Deactivate;

    void OnPress(bool isDown)
    {
        GetComponent<UITexture>().mainTexture = isDown ? Pressed : Normal;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnClick();
        }
    }

    public void OnClick()
    {
        if (!LevelController.Paused)
        {
            ArenaPlug.TrackPageView("runningking/game_screen/pause");
            Instantiate(Resources.Load(SoundData.UIButtonClick));
            LevelController.Paused = true;
            // A time scale of 0 halts scaled time until GameResumeButton or a restart sets it
            // back.
            Time.timeScale = 0;
            Activate.SetActive(true);
            Deactivate.SetActive(false);
        }
    }
}
