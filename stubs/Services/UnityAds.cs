// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad is shown. After Initialize every
// placement is ready; Show answers with StandInResult on the next frame and is kept in Shows.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>What every ad shown after Initialize reports. Only a test changes it.</summary>
        public static ShowResult StandInResult = ShowResult.Finished;

        /// <summary>The placement id of every Show call, in order.</summary>
        public static readonly List<string> Shows = new List<string>();

        /// <summary>What Initialize was given.</summary>
        public static string GameId { get; private set; }
        public static bool TestMode { get; private set; }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            GameId = gameId;
            TestMode = testMode;
            isInitialized = true;
            Debug.Log("[UnityAds] Initialize " + gameId + " testMode=" + testMode);
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Shows.Add(placementId);
            ShowResult result = IsReady(placementId) ? StandInResult : ShowResult.Failed;
            Debug.Log("[UnityAds] Show " + placementId + " -> " + result + " next frame");

            Action<ShowResult> callback = options != null ? options.resultCallback : null;
            if (callback != null)
            {
                Engine.Post(() => callback(result));
            }
        }
    }
}
