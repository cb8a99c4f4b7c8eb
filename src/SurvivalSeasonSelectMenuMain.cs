/*
 * Shows each season's saved survival highscore, or 0 if none is saved, each time the menu is
 * enabled.
 */
using UnityEngine;

public class SurvivalSeasonSelectMenuMain : MonoBehaviour 
{
    public UILabel Season1Score;
    public UILabel Season2Score;

    private void OnEnable()
    {
        Season1Score.text = SavesManager.GetInt("S1SurvivalHighscore", 0).ToString();
        Season2Score.text = SavesManager.GetInt("S2SurvivalHighscore", 0).ToString();
    }
}
