// Stand-in for the Yandex AppMetrica SDK: nothing is sent anywhere; every reported event is logged
// and kept in AppMetrica.Events for a run or a test.
using System.Collections.Generic;
using System.Text;

public interface IYandexAppMetrica
{
    void ReportEvent(string message, IDictionary<string, object> parameters);
}

/// <summary>Only a type here: the game names it in ConfigUpdateHandler and never builds one.</summary>
public class YandexAppMetricaConfig
{
}

public static class AppMetrica
{
    private static readonly IYandexAppMetrica _instance = new Reporter();

    /// <summary>Every event in the order it came: name and a copy of its params.</summary>
    public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events =
        new List<KeyValuePair<string, Dictionary<string, object>>>();

    public static IYandexAppMetrica Instance
    {
        get { return _instance; }
    }

    private class Reporter : IYandexAppMetrica
    {
        public void ReportEvent(string message, IDictionary<string, object> parameters)
        {
            var kept = parameters != null
                ? new Dictionary<string, object>(parameters)
                : new Dictionary<string, object>();
            Events.Add(new KeyValuePair<string, Dictionary<string, object>>(message, kept));

            var text = new StringBuilder("[AppMetrica] ReportEvent ").Append(message).Append(" {");
            bool first = true;
            foreach (var pair in kept)
            {
                if (!first)
                {
                    text.Append(", ");
                }
                text.Append(pair.Key).Append('=').Append(pair.Value);
                first = false;
            }
            UnityEngine.Debug.Log(text.Append('}').ToString());
        }
    }
}
