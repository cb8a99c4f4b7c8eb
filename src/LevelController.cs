/*
 * Runs one level or survival run. Start resets the shared state and time scale. Finish records the
 * highest level completed per season, saves, and queues the success popup. LostGame records a
 * survival score or costs a life before queueing the loss popup, and the static Paused, IsPlaying
 * and KingAlive flags are set here for other code to read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {

	//Time delay after the level loading
	public static float InitDelay = 2.1f;

	//The level state
	public static bool Paused, IsPlaying;

	public static int SeasonId;
	public static bool KingAlive;

	public PopupsRoot PopupsMain;

	public bool Survival;

	//Set level state
	void Start () {
		if (!Survival) {
			ArenaPlug.TrackPageView("runningking/level_" + GameController.LoadLevelName + "/start");
		}

		KingAlive = true;
		// The level opens paused; ResumeGame clears this and restores the in-game time scale.
		Paused = true;
		IsPlaying = true;

		Time.timeScale = Beldedor.InGameTimeScale;
		
		AnalyticsManager.TrackStartLevel(GameController.LoadLevelName);
	}

	//Pause/Resume functions
	public static void ResumeGame () {
		Paused = false;
		Time.timeScale = Beldedor.InGameTimeScale;
	}

	public static void PauseGame () {
		Paused = true;
		Time.timeScale = 0;
	}

	//The level is completed
	public void Finish () {

		if (!Survival) {
			ArenaPlug.TrackPageView("runningking/level_" + GameController.LoadLevelName + "/success");
		}

		// LoadLevelName is "season-level": "2-14" raises S2LevelsCompleted to 14 only if it was
		// lower, and other seasons change nothing.
		int level = int.Parse(GameController.LoadLevelName.Split('-')[1]);
		string season = GameController.LoadLevelName.Split('-')[0];
		switch (season)
		{
			case "1":
				if (level > GameController.S1LevelsCompleted)
				{
					GameController.S1LevelsCompleted = level;
				}
				break;
			case "2":
				if (level > GameController.S2LevelsCompleted)
				{
					GameController.S2LevelsCompleted = level;
				}
				break;
		}

		GameController.SaveGameData();
		// Runs after SaveGameData has written the new counts.
		SavesManager.SaveAll();
		AnalyticsManager.TrackLevelCompleted(GameController.LoadLevelName);

		PopupsMain.AddToQueue("[C]");
		StartCoroutine(PopupsMain.Begin());
	}

	//The level is uncompleted
	public void LostGame () {

		//ARENA TRACK EVENTS LOST GAME

		if (Survival)
		{
			// The survival score is the player's x position truncated toward zero. It is posted to
			// the leaderboard only on a new per-season best.
			int score = (int)(GameObject.Find("Player").transform.position.x);
			ArenaPlug.TrackEvent("runningking/survival", "finish", score.ToString(), "1");
			if (score > SavesManager.GetInt("S" + SeasonId + "SurvivalHighscore", 0))
			{
				SavesManager.SetInt("S" + SeasonId + "SurvivalHighscore", score);
				PlayServicesController.PostScoreToLeaderboard(score);
			}
			AnalyticsManager.TrackSurvivalEnd(score);
			SavesManager.SaveAll();
		} 
		else 
		{
			LivesManager.Instance.Lives -= 1;
			AnalyticsManager.TrackLevelFailed(GameController.LoadLevelName);
			ArenaPlug.TrackPageView("runningking/level_" + GameController.LoadLevelName + "/failed");
		}

		PopupsMain.RebuildQueueLostLevel();
		IsPlaying = false;
		GameCamera.IsMoving = false;
		PopupsMain.AddToQueue("[L]");
		StartCoroutine(PopupsMain.Begin());
	}

	/// <summary>
	/// Waits two scaled seconds, then reloads the current scene. Scaled time does not pass while
	/// PauseGame holds timeScale at 0.
	/// </summary>
	IEnumerator Restart () {

		if (!Survival)
		{
			ArenaPlug.TrackPageView("runningking/level_" + GameController.LoadLevelName + "/restart");
		}

		//Death display time
		yield return new WaitForSeconds(2);

		//Restart the level
		Application.LoadLevel(Application.loadedLevelName);
	}
}
