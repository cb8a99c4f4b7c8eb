// Stand-in for the DevToDev analytics SDK: nothing is sent anywhere; every event is logged and kept
// in DevToDev.Analytics.Events so a run or a test can read it back.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace DevToDev
{
    public enum AccrualType
    {
        Earned,
        Purchased
    }

    public class CustomEventParams
    {
        private readonly Dictionary<string, object> _params = new Dictionary<string, object>();

        /// <summary>The params added so far, by name.</summary>
        public Dictionary<string, object> Params
        {
            get { return _params; }
        }

        public void AddParam(string key, int value)
        {
            _params[key] = value;
        }

        public void AddParam(string key, long value)
        {
            _params[key] = value;
        }

        public void AddParam(string key, double value)
        {
            _params[key] = value;
        }

        public void AddParam(string key, string value)
        {
            _params[key] = value;
        }
    }

    public static class Analytics
    {
        /// <summary>Every event in the order it came: name and a copy of its params.</summary>
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events =
            new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void CustomEvent(string eventName, CustomEventParams eventParams)
        {
            var parameters = eventParams != null
                ? new Dictionary<string, object>(eventParams.Params)
                : new Dictionary<string, object>();
            Keep(eventName, parameters);
        }

        public static void LevelUp(int level)
        {
            var parameters = new Dictionary<string, object>();
            parameters["level"] = level;
            Keep("LevelUp", parameters);
        }

        public static void CurrencyAccrual(int amount, string currencyName, AccrualType accrualType)
        {
            var parameters = new Dictionary<string, object>();
            parameters["amount"] = amount;
            parameters["currency"] = currencyName;
            parameters["type"] = accrualType;
            Keep("CurrencyAccrual", parameters);
        }

        private static void Keep(string eventName, Dictionary<string, object> parameters)
        {
            Events.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, parameters));
            Debug.Log("[DevToDev] " + eventName + " " + Describe(parameters));
        }

        private static string Describe(Dictionary<string, object> parameters)
        {
            var text = new StringBuilder("{");
            foreach (var pair in parameters)
            {
                if (text.Length > 1)
                {
                    text.Append(", ");
                }
                text.Append(pair.Key).Append('=').Append(pair.Value);
            }
            return text.Append('}').ToString();
        }
    }
}
