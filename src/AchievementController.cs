/*
 * Keeps per-achievement progress in a shared static array, saves it under "AProgress_<id>" keys
 * and syncs it with Google Play Games. Gameplay code calls AddProgress. Update then unlocks each
 * entry that has reached its goal, queues an "[A]<id>" popup on a FinishPopups object when one
 * exists, and marks the entry -1 so it fires once. Both sync passes retry every frame until the
 * player is signed in, then run once.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;

public class AchievementController : MonoBehaviour {

	public static int ACount = 10; //Achievements amount
	/// <summary>
	/// Sized from ACount at type initialization and indexed in parallel with the goals and the
	/// three id arrays. A value of -1 means the achievement is already unlocked.
	/// </summary>
	public static int[] AProgress = new int[ACount];
	public static readonly int[] AchievementGoals = {
		1, 50, 1000, 5, 50, 1, 1, 100, 100, 1
	};

	public static readonly string[] SteamAchievementIds = {
		"rookie", "crocodiles_tamer", "marathon_runner",
		"lucky_guy", "crash_test_passed", "brave_pilot",
		"scout_man", "scuba_diver", "radiation", "bell_ringer"
	};

	public static readonly string[] SteamStatsIds = {
		"stat_level", "deactivated_traps", "total_meters_passed",
		"go_from_crowd", "hit_wall", "", "", "go_to_water", "go_to_acid", ""
	};

	public static readonly string[] GooglePlayAchievementIds = {
		"YOUR_GP_ACHIEVEMENT_ID_0", "YOUR_GP_ACHIEVEMENT_ID_1", "YOUR_GP_ACHIEVEMENT_ID_2",
		"YOUR_GP_ACHIEVEMENT_ID_3", "YOUR_GP_ACHIEVEMENT_ID_4", "YOUR_GP_ACHIEVEMENT_ID_5",
		"YOUR_GP_ACHIEVEMENT_ID_6", "YOUR_GP_ACHIEVEMENT_ID_7", "YOUR_GP_ACHIEVEMENT_ID_8",
		"YOUR_GP_ACHIEVEMENT_ID_9"
	};

	bool _localAchievementsChecked;
	bool _googleAchievementsChecked;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		if (PlayServicesController.IsLoggedIn)
		{
			CheckLocalAchievements();
		}
	}

	void Update()
	{
		if (!_localAchievementsChecked)
		{
			CheckLocalAchievements();
		}

		if (!_googleAchievementsChecked)
		{
			CheckGooglePlayAchievements();
		}

		for (int i = 0; i < ACount; i++) {
			if (AProgress[i] < AchievementGoals[i] || AProgress[i] == -1)
				continue;

			TryUnlockAchievement(i);
			GameObject popupsGO = GameObject.Find("FinishPopups");

			if (popupsGO != null)
			{
				PopupsRoot popupsRoot = popupsGO.GetComponent<PopupsRoot>();

				if (popupsRoot != null)
				{
					popupsRoot.AddToQueue("[A]" + i);
				}
			}

			// The -1 mark is saved with the rest, so AddProgress and later frames skip this entry.
			AProgress[i] = -1;
			SaveAchievementData();
		}
	}

	public static void AddProgress(int id, int count)
	{
		// Ignores unlocked entries. id must lie in 0..ACount-1.
		if (AProgress[id] != -1)
		{
			AProgress[id] += count;
			Debug.Log("Achievement_" + id + ": " + AProgress[id]);
			SaveAchievementData();
		}
	}

	public static void SaveAchievementData() {
		for (int i = 0; i < ACount; i++)
		{
			SavesManager.SetInt("AProgress_" + i, AProgress[i]);
		}
	}

	void CheckLocalAchievements()
	{
		if (!PlayServicesController.IsLoggedIn)
			return;

		_localAchievementsChecked = true;

		for (int i = 0; i < AchievementController.ACount; i++)
		{
			int progress = SavesManager.GetInt("AProgress_" + i, 0);

			// Entries that are reached or marked -1 unlock online. Below the goal, achievements
			// with a goal above 1 report the saved count instead, e.g. 30 for 30 of 50.
			if (AchievementController.AchievementGoals[i] <= progress || progress == -1)
			{
				TryUnlockAchievement(i);
			} 
			else if (AchievementController.AchievementGoals[i] > 1)
			{
				PlayServicesController.ReportAchievements(AchievementController.GooglePlayAchievementIds[i], progress);
			}
		}
	}

	void TryUnlockAchievement(int i)
	{
		if (!PlayServicesController.IsLoggedIn)
			return;

		PlayServicesController.ReportAchievements(AchievementController.GooglePlayAchievementIds[i], -1);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			return;
		}

		CheckGooglePlayAchievements();
	}

	void CheckGooglePlayAchievements()
	{
		if (!PlayServicesController.IsLoggedIn)
			return;

		for (int i = 0; i < AchievementController.ACount; i++) {
			double progress = (double)AchievementController.AProgress[i] / AchievementController.AchievementGoals[i];
			if (progress < 1 && AchievementController.AProgress[i] != -1)
			{
				var achievement = GooglePlayGames.PlayGamesPlatform.Instance.GetAchievement(AchievementController.GooglePlayAchievementIds[i]);

				// Ids the platform does not return keep their local progress.
				if (achievement == null)
				{
					continue;
				}

				Debug.Log("gp_achievement:" + achievement.Id);

				double onlineProgress = 0;

				if (achievement.IsUnlocked)
				{
					onlineProgress = 100;
				}

				if (achievement.IsIncremental)
				{
					onlineProgress = (double)achievement.CurrentSteps / achievement.TotalSteps;
				}

				// The local count is replaced by the online fraction times the goal: 25 of 50
				// steps on a goal of 1000 gives 500.
				AchievementController.AProgress[i] = Mathf.RoundToInt((float)onlineProgress * AchievementController.AchievementGoals[i]);
			}
		}

		// Set only after a signed-in pass, so Update keeps retrying until sign-in.
		_googleAchievementsChecked = true;
	}
}
