/*
 * Wraps Google Play Games through Unity's Social API. Init activates the platform, Login signs in
 * and passes the result to an optional callback, and achievement progress and survival scores are
 * reported, with each outcome logged. Achievement progress becomes a percentage by finding the
 * id's position in AchievementController's id list and dividing by the goal at that same index.
 */
using System;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Google Play Games sign-in, achievements and the survival leaderboard.
/// </summary>
public static class PlayServicesController
{
    public static bool IsLoggedIn
    {
        get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
    }

    public static void Init()
    {
        PlayGamesPlatform.Activate();
    }

    public static void Login(bool silent, Action<bool> callback)
    {
        Social.localUser.Authenticate((bool success) =>
        {
            // A silent sign-in logs only when it succeeds, so a failed background attempt stays
            // quiet.
            if (!silent || success)
            {
                Debug.Log("Google Play sign-in: " + success);
            }
            if (callback != null)
            {
                callback(success);
            }
        });
    }

    public static void LogOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    /// <summary>
    /// A progress of -1 unlocks the achievement; another value reports that share of its goal.
    /// </summary>
    public static void ReportAchievements(string id, int progress)
    {
        // Stays at 100 for the unlock value -1.
        double percent = 100;
        if (progress != -1)
        {
            int i = Array.IndexOf(AchievementController.GooglePlayAchievementIds, id);
            // Ids and goals are matched by index, so both arrays must list achievements in the
            // same order; progress 3 with a goal of 10 gives 30.
            percent = 100.0 * progress / AchievementController.AchievementGoals[i];
        }
        Social.ReportProgress(id, percent, (bool success) => Debug.Log("Achievement " + id + " " + percent + "%: " + success));
    }

    public static void PostScoreToLeaderboard(int score)
    {
        Social.ReportScore(score, GPGSIds.leaderboard_distance_in_survival_mode, (bool success) => Debug.Log("Score " + score + ": " + success));
    }
}
