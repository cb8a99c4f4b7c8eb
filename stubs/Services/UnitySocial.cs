// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): only the
// interfaces the game uses; Social forwards to the active platform, which is the Google Play Games
// stand-in unless something else is set.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        private static ISocialPlatform _active;

        /// <summary>The platform everything goes to; PlayGamesPlatform.Instance until set.</summary>
        public static ISocialPlatform Active
        {
            get { return _active ?? GooglePlayGames.PlayGamesPlatform.Instance; }
            set { _active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}
