/*
 * Starts survival mode for SeasonId only when the saved TargetKey value is at least
 * TargetKeyValue; otherwise a click does nothing.
 */
using UnityEngine;

public class SurvivalSeasonSelect : MonoBehaviour 
{
    public int SeasonId;

    public string TargetKey;
    public int TargetKeyValue;

    private void OnClick()
    {
        if (SavesManager.GetInt(TargetKey, 0) >= TargetKeyValue)
        {
            LevelController.SeasonId = SeasonId;
            Application.LoadLevel("SurvivalMode");
        }
    }
}
