/*
 * On scene start, loads saves, settings and game data, activates Container, stores BuildNumber and
 * tracks analytics, then initializes play services once that setup is done.
 */
using UnityEngine;

public class Beldedor : MonoBehaviour
{
	public string BuildNumber;

    public static float InGameTimeScale 	= 0.85f;

	public GameObject Container;

    void Start()
    {
        InitGame();

        PlayServicesController.Init();
    }

    void InitGame()
    {
        SavesManager.LoadAll();
        Container.SetActive(true);
        GameController.LoadSettings();
        GameController.LoadGameData();
        GameController.SaveGameData();
        TextData.Init();
		SavesManager.SetString("buildNumber", BuildNumber);

        AnalyticsManager.TrackStart();
    }
}
