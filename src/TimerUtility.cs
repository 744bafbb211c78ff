using System;

/// <summary>
/// Timers kept as a start time and a duration, both in file-time ticks (100 ns, as
/// DateTime.ToFileTime gives; file time is UTC).
/// </summary>
public static class TimerUtility
{
    /// <summary>
    /// Time left until a_startFileTime + a_duration; negative once that has passed.
    /// </summary>
    public static TimeSpan GetRemainingTimeSpan(long a_startFileTime, long a_duration)
    {
        return TimeSpan.FromTicks(a_startFileTime + a_duration - DateTime.UtcNow.ToFileTime());
    }

    /// <summary>
    /// Time since a_startFileTime in periods of a_duration: 0.5 half way through the first period,
    /// 2.4 after two whole periods and 0.4 of the third.
    /// </summary>
    public static float GetTimerPercentage(long a_startFileTime, long a_duration)
    {
        return (float)((double)(DateTime.UtcNow.ToFileTime() - a_startFileTime) / a_duration);
    }
}
