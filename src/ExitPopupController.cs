/*
 * Handles the exit popup's commands. "Yes" quits, and "No" restores the main screen and full music
 * volume, then hides the popup. Music is muted whenever the popup is enabled.
 */
using UnityEngine;

public class ExitPopupController : MonoBehaviour
{
    public AudioSource Music;
    public GameObject MainScreen;


    public void Click(string command)
    {
        // Any other command string does nothing.
        switch (command)
        {
            case "Yes":
                Application.Quit();
                break;
            case "No":
                Instantiate(Resources.Load(SoundData.GameKingJump1));
                MainScreen.SetActive(true);
                Music.volume = 1f;
                gameObject.SetActive(false);
                break;
        }
    }

    void OnEnable()
    {
        Music.volume = 0f;
    }
}
