/*
 * Toggles the sound option between 0 and 1 and sets the global listener volume to match. It shows
 * the indicator when sound is off, logs the change and saves settings. At start the indicator
 * reflects the saved option.
 */
using UnityEngine;

public class SettingsSoundButton : MonoBehaviour
{
    public GameObject StateIndicator;
    void Start()
    {
        StateIndicator.SetActive(GameController.OptSound == 0);
    }
    void OnClick()
    {
        
        if (GameController.OptSound != 0)
        {
            ArenaPlug.TrackEvent("runningking/options", "sound", "off", "1");
            GameController.OptSound = 0;
            AudioListener.volume = 0;
            StateIndicator.SetActive(true);
        }
        else
        {
            ArenaPlug.TrackEvent("runningking/options", "sound", "on", "1");
            GameController.OptSound = 1;
            AudioListener.volume = 1;
            StateIndicator.SetActive(false);
        }
        GameController.SaveSettings();
    }
}
