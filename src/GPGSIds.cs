/// <summary>
/// Generated static Ids for Google Play Games Services.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Every constant is a plain string, so the compiler cannot tell an achievement id from a
    /// leaderboard id; the prefix in each name is the only marker of its kind.
    /// </summary>
    public const string achievement_scubadiver = "CgkIiK6jrrwPEAIQCQ";
    public const string achievement_marathon_runner = "CgkIiK6jrrwPEAIQAw";
    public const string achievement_crocodilestamer = "CgkIiK6jrrwPEAIQAg";
    public const string achievement_radiation = "CgkIiK6jrrwPEAIQCg";
    public const string achievement_bellringer = "CgkIiK6jrrwPEAIQCw";
    public const string achievement_lucky_guy = "CgkIiK6jrrwPEAIQBQ";
    public const string achievement_crash_test_passed = "CgkIiK6jrrwPEAIQBg";
    /// <summary>
    /// This is the only leaderboard id here; every other constant is an achievement id.
    /// </summary>
    public const string leaderboard_distance_in_survival_mode = "CgkIiK6jrrwPEAIQAA";
    public const string achievement_scoutman = "CgkIiK6jrrwPEAIQCA";
    public const string achievement_rookie = "CgkIiK6jrrwPEAIQAQ";
    public const string achievement_brave_pilot = "CgkIiK6jrrwPEAIQBw";
}
