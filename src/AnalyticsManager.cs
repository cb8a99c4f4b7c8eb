/*
 * Builds named analytics events with level, attempt and lives context and sends each through
 * TrackCustomEvent to DevToDev, Unity Analytics and AppMetrica. Level events key a per-level
 * attempt counter in PlayerPrefs by the "season-level" string, which GetLevelByData also turns
 * into a single number. Only TrackStartLevel and TrackSurvivalEnd advance their counters, so the
 * fail, success and post-action events report the count left by the latest start. TrackIap sets
 * the saved depositor flag that later events read.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;
using DevToDev;

public static class AnalyticsManager
{
    private const string GAME_ID = "";
    private const string DEPOSITOR_SAVE_KEY = "isdepositor";

    /// <summary>
    /// Total levels completed across both seasons, e.g. 12 + 3 gives 15.
    /// </summary>
    private static int PlayerLevel
    {
        get
        {
            return GameController.S1LevelsCompleted + GameController.S2LevelsCompleted;
        }
    }

    private static bool IsDepositor
    {
        get
        {
            // Set to 1 by TrackIap; when nothing is saved it reads as 0.
            return SavesManager.GetInt(DEPOSITOR_SAVE_KEY, 0) > 0;
        }
    }

    public static void TrackStart()
    {
        // Tags later Unity Analytics events with the id from Utils.UserId.
        UnityEngine.Analytics.Analytics.SetUserId(Utils.UserId);
    }

    public static void TrackStartLevel(string level)
    {
        // Reads the count before this start, then stores it plus one: the first start reports 0
        // and leaves 1. LivesManager.Instance must exist here and in the other level and survival
        // events.
        int attempts = PlayerPrefs.GetInt("level_attempts" + level);
        string name = "level_start";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("level", GetLevelByData(level));
        parameters.Add("attempts", attempts);
        parameters.Add("lives", LivesManager.Instance.Lives);
        TrackCustomEvent(name, parameters);
        PlayerPrefs.SetInt("level_attempts" + level, attempts + 1);
    }

    public static void TrackLevelFailed(string level)
    {
        int attempts = PlayerPrefs.GetInt("level_attempts" + level);
        string name = "level_failded";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("level", GetLevelByData(level));
        parameters.Add("attempts", attempts); //Номер попытки игрока
        parameters.Add("lives", LivesManager.Instance.Lives);
        TrackCustomEvent(name, parameters);
    }

    public static void TrackLevelCompleted(string level)
    {
        // Read only: completion does not advance the counter, so it still holds the value stored
        // at start.
        int attempts = PlayerPrefs.GetInt("level_attempts" + level);
        string name = "level_succeed";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("level", GetLevelByData(level));
        parameters.Add("attempts", attempts); //Номер попытки игрока
        parameters.Add("lives", LivesManager.Instance.Lives);
        TrackCustomEvent(name, parameters);

        // Also reports the numeric level to DevToDev as a level-up, e.g. 107 for "2-7".
        DevToDev.Analytics.LevelUp(GetLevelByData(level));
    }

    public static void TrackLevelCompletedPopupAction(string action, string level)
    {
        int attempts = PlayerPrefs.GetInt("level_attempts" + level);
        string name = "level_succeed_postAction";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("level", GetLevelByData(level));
        parameters.Add("attempts", attempts); //Номер попытки игрока
        parameters.Add("lives", LivesManager.Instance.Lives);
        parameters.Add("action", action);
        TrackCustomEvent(name, parameters);
    }

    public static void TrackLevelFailedPopupAction(string action, string level)
    {
        int attempts = PlayerPrefs.GetInt("level_attempts" + level);
        string name = "level_failed_postAction";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("level", GetLevelByData(level));
        // Reports one less than the stored count, e.g. 0 after a single start.
        attempts = attempts - 1;
        parameters.Add("attempts", attempts); //Номер попытки игрока
        parameters.Add("lives", LivesManager.Instance.Lives);
        parameters.Add("action", action);
        TrackCustomEvent(name, parameters);
    }

    public static void TrackSurvivalEnd(int distance)
    {
        int attempts = PlayerPrefs.GetInt("survival_attemtps");
        string name = "survival";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        //номер которого пробежал игрок
        parameters.Add("distance", distance);
        //кол-во пройденных уровней
        parameters.Add("level", PlayerLevel);
        // Like the level counter, this reports the runs before this one, and the counter is then
        // advanced.
        parameters.Add("attempts", attempts);
        parameters.Add("lives", LivesManager.Instance.Lives);
        TrackCustomEvent(name, parameters);
        PlayerPrefs.SetInt("survival_attemtps", attempts + 1);
    }

    public static void TrackOpenDonateWindow(string from)
    {
        string name = "open_donate";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("from", from);
        //Кол-во пройденных уровней
        parameters.Add("level", PlayerLevel);
        // The level here is the combined count from PlayerLevel, not the level being played.
        TrackCustomEvent(name, parameters);
    }

    public static void TrackRewardVideo(bool success)
    {
        string name = "video_reward";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        //Закончил или нет
        parameters.Add("finished", success);
        //Кол-во пройденных уровней
        parameters.Add("level", PlayerLevel);
        //Является ли задонатившимся
        parameters.Add("depositor", IsDepositor);
        TrackCustomEvent(name, parameters);
    }

    public static void TrackRateUs(int rateUsViewNumber)
    {
        string name = "rate_us";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        //Сколько раз всего игрок отображался рейт ас
        parameters.Add("quantity_of_view", rateUsViewNumber);
        //Кол-во пройденных уровней
        parameters.Add("level", PlayerLevel);
        //Является ли задонатившимся
        parameters.Add("depositor", IsDepositor);
        TrackCustomEvent(name, parameters);
    }

    public static void TrackIap(string productId, decimal price, string currency)
    {
        // Any tracked purchase marks the player a depositor for all later video and rate-us
        // events.
        SavesManager.SetInt(DEPOSITOR_SAVE_KEY, 1);
        UnityEngine.Analytics.Analytics.Transaction(productId, price, currency);
    }

    public static void TrackCustomEvent(string name, Dictionary<string, object> parameters)
    {
        // DevToDev needs its own parameter object, so values are converted first. The other two
        // services take the dictionary as is.
        DevToDev.Analytics.CustomEvent(name, ToDevToDevParams(parameters));
        UnityEngine.Analytics.Analytics.CustomEvent(name, parameters);
        // Every event reaches the three services in this order, and a throw in an earlier call
        // stops the later ones.
        AppMetrica.Instance.ReportEvent(name, parameters);
    }

    private static int GetLevelByData(string levelData)
    {
        try
        {
            // Expects "season-id". "1-7" gives 7, while "2-7" or any other season gives 107. A
            // missing dash, a non-numeric part or a null string lands in the catch and returns -1.
            int id = int.Parse(levelData.Split('-')[1]);
            int season = int.Parse(levelData.Split('-')[0]);
            if (season == 1)
            {
                return id;
            }
            else
            {
                return id + 100;
            }
        }
        catch (System.Exception)
        {
            return -1;
        }
    }

    public static CustomEventParams ToDevToDevParams(Dictionary<string, object> dictionary)
    {
        CustomEventParams customEventParams = new CustomEventParams();
        foreach (KeyValuePair<string, object> kvp in dictionary)
        {
            // Values must be non-null, since GetType runs on each one.
            var valueType = kvp.Value.GetType();
            var typeCode = System.Type.GetTypeCode(valueType);

            // Types with no case, such as float or decimal, are left out of the DevToDev event but
            // still reach the other services.
            switch (typeCode)
            {
                case System.TypeCode.Int16:
                case System.TypeCode.Int32:
                    customEventParams.AddParam(kvp.Key, (int)kvp.Value);
                    break;
                case System.TypeCode.Int64:
                    customEventParams.AddParam(kvp.Key, (long)kvp.Value);
                    break;
                case System.TypeCode.Double:
                    customEventParams.AddParam(kvp.Key, (double)kvp.Value);
                    break;
                case System.TypeCode.Boolean:
                    // Booleans are sent as 1 or 0, so finished = true sends 1.
                    int convertedBool = 0;
                    bool boolValue = (bool)kvp.Value;
                    if (boolValue)
                    {
                        convertedBool = 1;
                    }
                    customEventParams.AddParam(kvp.Key, convertedBool);
                    break;
                case System.TypeCode.String:
                    customEventParams.AddParam(kvp.Key, kvp.Value.ToString());
                    break;
            }
        }
        return customEventParams;
    }
}
