/*
 * When the pause menu is enabled, it shows the current level name and picks one of several pause
 * texts at random through the label's TextLoad.
 */
using UnityEngine;

public class GamePauseMenu : MonoBehaviour
{
    public UILabel PauseText;
    public UILabel LevelName;

    void OnEnable()
    {
        LevelName.text = GameController.LoadLevelName;
        PauseText.gameObject.SetActive(true);
        if (PauseText != null)
        {
            if (PauseText.GetComponent<TextLoad>() != null)
            {
                // The integer Random.Range(0, 5) returns 0 to 4, which gives keys %PAUSE0% to
                // %PAUSE4%.
                PauseText.GetComponent<TextLoad>().Key = "%PAUSE" + Random.Range(0, 5) + "%";
                PauseText.GetComponent<TextLoad>().Switch();
            }
        }
    }
}
