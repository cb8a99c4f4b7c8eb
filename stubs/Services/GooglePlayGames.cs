// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): a local
// player who is signed in as soon as sign-in is asked for. Achievement progress and best scores are
// kept in PlayGamesPlatform.Instance (AchievementProgress, BestScores) for a run or a test.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class Achievement
    {
        public string Id { get; set; }
        public bool IsUnlocked { get; set; }
        public bool IsIncremental { get; set; }
        public int CurrentSteps { get; set; }
        public int TotalSteps { get; set; }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;

        private readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();

        /// <summary>Highest percent reported per achievement id (100 = unlocked).</summary>
        public readonly Dictionary<string, double> AchievementProgress = new Dictionary<string, double>();

        /// <summary>Best score reported per leaderboard id.</summary>
        public readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();

        /// <summary>How many times each UI was asked for.</summary>
        public int AchievementsUIShown { get; private set; }
        public int LeaderboardUIShown { get; private set; }

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlayGamesPlatform();
                }
                return _instance;
            }
        }

        /// <summary>Makes the platform Social.Active and returns it.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Debug.Log("[PlayGames] Activate");
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        public bool IsAuthenticated()
        {
            return _localUser.authenticated;
        }

        public void SignOut()
        {
            _localUser.SignOut();
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!_localUser.authenticated)
            {
                Debug.Log("[PlayGames] ReportProgress " + achievementID + " " + progress + " refused: signed out");
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }

            double kept;
            if (!AchievementProgress.TryGetValue(achievementID, out kept) || progress > kept)
            {
                AchievementProgress[achievementID] = progress;
            }
            Debug.Log("[PlayGames] ReportProgress " + achievementID + " " + progress
                + " (kept " + AchievementProgress[achievementID] + ")");
            if (callback != null)
            {
                callback(true);
            }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_localUser.authenticated)
            {
                Debug.Log("[PlayGames] ReportScore " + board + " " + score + " refused: signed out");
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }

            long best;
            if (!BestScores.TryGetValue(board, out best) || score > best)
            {
                BestScores[board] = score;
            }
            Debug.Log("[PlayGames] ReportScore " + board + " " + score + " (best " + BestScores[board] + ")");
            if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>The achievement as an incremental one of 10000 steps, or null if never reported.</summary>
        public Achievement GetAchievement(string achievementId)
        {
            double percent;
            if (achievementId == null || !AchievementProgress.TryGetValue(achievementId, out percent))
            {
                return null;
            }

            var achievement = new Achievement();
            achievement.Id = achievementId;
            achievement.IsUnlocked = percent >= 100;
            achievement.IsIncremental = true;
            achievement.TotalSteps = 10000;
            // Unlike the real plugin, where steps come from the achievement's own definition, this
            // stub builds the steps from the highest percent kept. A kept 37.5 gives round(37.5 ×
            // 100) = 3750 of 10000 steps, and 100 or more marks it unlocked.
            achievement.CurrentSteps = (int)Math.Round(percent * 100);
            return achievement;
        }

        public void ShowAchievementsUI()
        {
            // This stub only counts and logs, and no achievements screen opens, unlike the real
            // plugin.
            AchievementsUIShown++;
            Debug.Log("[PlayGames] ShowAchievementsUI (" + AchievementsUIShown + ")");
        }

        public void ShowLeaderboardUI()
        {
            LeaderboardUIShown++;
            Debug.Log("[PlayGames] ShowLeaderboardUI (" + LeaderboardUIShown + ")");
        }

        private class PlayGamesLocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            /// <summary>
            /// This stub always reports true because no sign-in flow runs. The real plugin can
            /// report false when sign-in fails.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("[PlayGames] Authenticate -> signed in");
                if (callback != null)
                {
                    callback(true);
                }
            }

            public void SignOut()
            {
                authenticated = false;
                Debug.Log("[PlayGames] SignOut");
            }
        }
    }
}
