// Stand-in for the Unity Analytics SDK (UnityEngine.Analytics): nothing is sent anywhere; the user id
// and every event are logged and kept in Analytics.UserId / Analytics.Events for a run or a test.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled,
        TooManyItems,
        SizeLimitReached,
        TooManyRequests,
        InvalidData,
        UnsupportedPlatform
    }

    public static class Analytics
    {
        /// <summary>The last id given to SetUserId, or null.</summary>
        public static string UserId { get; private set; }

        /// <summary>Every event in the order it came: name and a copy of its params.</summary>
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events =
            new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void SetUserId(string userId)
        {
            UserId = userId;
            Debug.Log("[UnityAnalytics] SetUserId " + userId);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parameters = eventData != null
                ? new Dictionary<string, object>(eventData)
                : new Dictionary<string, object>();
            Keep(customEventName, parameters);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            var parameters = new Dictionary<string, object>();
            parameters["productId"] = productId;
            parameters["amount"] = amount;
            parameters["currency"] = currency;
            Keep("Transaction", parameters);
            return AnalyticsResult.Ok;
        }

        private static void Keep(string eventName, Dictionary<string, object> parameters)
        {
            Events.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, parameters));
            var text = new StringBuilder("[UnityAnalytics] ").Append(eventName).Append(" {");
            bool first = true;
            foreach (var pair in parameters)
            {
                if (!first)
                {
                    text.Append(", ");
                }
                text.Append(pair.Key).Append('=').Append(pair.Value);
                first = false;
            }
            Debug.Log(text.Append('}').ToString());
        }
    }
}
