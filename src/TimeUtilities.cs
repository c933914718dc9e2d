/*
 * Static helpers that turn a duration in seconds into display strings of several fixed layouts,
 * most of them built from TimeSpan components.
 */
using UnityEngine;
using System;

public static class TimeUtilities 
{
    public const string DateFormat = "MM/dd/yyyy HH:mm:ss";
    const string hourSuffix = " hours";
    const string minutesSuffix = " minutes";
    const string secondsSuffix = " seconds";
    const float hourDivider = 3600;
    const float minutesDivider = 60;

    public static string TimeToString(float timeInSeconds)
    {
        // The thresholds are strict: 5400 gives "1.50 hours", but exactly 3600 gives "60.00
        // minutes" and exactly 60 gives "60 seconds".
        if (timeInSeconds / hourDivider > 1f)
            return (timeInSeconds / hourDivider).ToString("0.00") + hourSuffix;
        else if (timeInSeconds / minutesDivider > 1f)
            return (timeInSeconds / minutesDivider).ToString("0.00") + minutesSuffix;
        else
            return timeInSeconds.ToString("0") + secondsSuffix;
    }

    public static string SecondsToHoursMinutes(float seconds)
    {   
        TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
        // TimeSpan.Hours only runs from 0 to 23, so whole days are dropped: 90000 seconds formats
        // as "01h 00m 00s".
        return string.Format("{0:D2}h {1:D2}m {2:D2}s", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    }

    public static string SecondsToHoursMinutesColomn(float seconds)
    {   
        TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    }

    public static string SecondsToMinuesSeconds(float seconds)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
        // Hours are dropped as well: 3725 seconds gives "02:05".
        return string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);

    }

    public static string ToBattleTimerFormat(float seconds)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
        // Milliseconds divided by 10 gives hundredths, e.g. 65.25 seconds formats as "01:05.25".
        return string.Format("{0:D2}:{1:D2}.{2:D2}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds/10);
    }

    public static string ToWinBattleFormat(float seconds)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
        return string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
    }
}
