using System;

public static class DateTimeUtils
{
    /// <summary>
    /// The current time in whole seconds since 1970 (UTC), as saved by LivesManager.
    /// </summary>
    public static int GetCurrentTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
