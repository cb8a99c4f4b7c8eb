/*
 * Holds game-wide settings and progress in static fields and moves them to and from SavesManager.
 * LoadSettings and LoadGameData fill the fields from saves, with defaults for a first run, and
 * LoadGameData also asks the page for its base URL and locale. SaveSettings and SaveGameData write
 * the fields back, and SaveGameData also pushes season 1 progress to Arena when logged in.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	
	public static int OptSound;
	public static int OptLangId = 0;

	public static string S1Gifts;
	public static string S2Gifts;

	public static string ShareUrl = "https://share.example/social/king/";
	public static int[] SeasonLevels = { 100, 20 };
	public static int S1LevelsCompleted;
	public static int S2LevelsCompleted;

	public static string LoadSceneName;
	public static string LoadLevelName;
	public static string LoadMenuState;

	public static int ScreenProportionsId;
	public static float ScreenDiagonal;

	public static void LoadSettings () {
		QualitySettings.vSyncCount = 0;

		//Desktop loadscene and menu state
		LoadSceneName = "Menu";
		LoadMenuState = "Main";

		ScreenProportionsId = GetScreenProportionsId();
		// Diagonal in inches: 1920×1080 at 96 dpi gives about 2203 / 96 ≈ 22.9. Screen.dpi is 0
		// when unknown, which makes this value infinite.
		ScreenDiagonal = Mathf.Sqrt((float)Screen.width * Screen.width + (float)Screen.height * Screen.height) / Screen.dpi;

		OptSound = SavesManager.GetInt("OptSound", 1);
		OptLangId = SavesManager.GetInt("OptLangId", 0);
		// A stored sound option of 1 plays at full volume and 0 mutes.
		AudioListener.volume = OptSound;
	}

	public static void SaveSettings () {
		SavesManager.SetInt("OptSound", OptSound);
		SavesManager.SetInt("OptLangId", OptLangId);
	}

	public static void LoadGameData () {
		
		S1LevelsCompleted = SavesManager.GetInt("Season1LevelsCompleted", 0);
		S2LevelsCompleted = SavesManager.GetInt("Season2LevelsCompleted", 0);
		ArenaPlug.GetBaseUrl();
		ArenaPlug.GetLocale();
		// Each season defaults to a five-character string when nothing is saved.
		S1Gifts = SavesManager.GetString("S1Gifts", "00000");
		S2Gifts = SavesManager.GetString("S2Gifts", "00000");

		for (int i = 0; i < AchievementController.ACount; i++)
		{
			// Overwrites in-memory achievement progress with the saved values, 0 when absent.
			AchievementController.AProgress[i] = SavesManager.GetInt("AProgress_" + i, 0);
		}
	}

	public static void SaveGameData () {
		SavesManager.SetInt("Season1LevelsCompleted", S1LevelsCompleted);
		SavesManager.SetInt("Season2LevelsCompleted", S2LevelsCompleted);
		SavesManager.SetString("S1Gifts", S1Gifts);
		SavesManager.SetString("S2Gifts", S2Gifts);

		if (ArenaPlug.IsLoggedIn)
		{
			ArenaPlug.SaveData(S1LevelsCompleted);
		}
	}

	private static int GetScreenProportionsId() //Screen exact proportions calculator for textures
	{
		float rProportions;
		Resolution screenResolution = Screen.currentResolution;
		// Width over height. 1024×768 ≈ 1.333 gives 4:3, 1280×800 = 1.6 gives 16:10, and 1920×1080
		// ≈ 1.778 gives 16:9 under the 1.78 bound.
		rProportions = (float)screenResolution.width/Screen.currentResolution.height;
		if (rProportions < 1.34f)
		{
			return (int)Utils.ScreenProportions.p4X3;
		} 
		else if (rProportions < 1.51f) 
		{
			return (int)Utils.ScreenProportions.p3X2;
		} 
		else if (rProportions < 1.61f) 
		{
			return (int)Utils.ScreenProportions.p16X10;
		} 
		else if (rProportions < 1.78f) 
		{
			return (int)Utils.ScreenProportions.p16X9;
		} 
		else if (rProportions < 3f) 
		{
			return -1;
		} 
		return (int)Utils.ScreenProportions.pOther;
	}
}
