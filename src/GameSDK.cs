using System;
using UnityEngine;

/// <summary>
/// Device and formatting helpers of the hall: pad detection, time texts and the VIP level worked
/// out from the VIP points (Player.m_Coin6).
/// </summary>
public static class GameSDK
{
    /// <summary>
    /// Tablets and phones: no window mode there, so the full-screen choice is not offered.
    /// </summary>
    public static bool IsPad()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }

    /// <summary>
    /// A span of seconds as "mm:ss", or "h:mm:ss" from an hour on.
    /// </summary>
    public static string GetTime2(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        if (seconds >= 3600)
        {
            return string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }
        return string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
    }

    /// <summary>
    /// When a match starts, seen from the server's now (both in server seconds): "today 20:00",
    /// "tomorrow 20:00" or "12-25 20:00".
    /// </summary>
    public static string GetDateTimeString(string now, string time)
    {
        DateTime n = DateTimeOffset.FromUnixTimeSeconds(long.Parse(now)).LocalDateTime;
        DateTime t = DateTimeOffset.FromUnixTimeSeconds(long.Parse(time)).LocalDateTime;
        int days = (t.Date - n.Date).Days;
        if (days == 0)
        {
            return ConstString.Constring.strToday + " " + t.ToString("HH:mm");
        }
        if (days == 1)
        {
            return ConstString.Constring.strTomorrow + " " + t.ToString("HH:mm");
        }
        return t.ToString("MM-dd HH:mm");
    }

    /// <summary>
    /// Fine VIP level: 0 below 100 points, then one level each time the points double, at most 24.
    /// </summary>
    public static int GetVIPLevel(long coin6)
    {
        int level = 0;
        for (long need = 100; coin6 >= need && level < 24; need *= 2)
        {
            level++;
        }
        return level;
    }

    /// <summary>
    /// VIP rank shown as the "lv" badge: every five fine levels make a rank (the fine level's
    /// remainder gives the stars).
    /// </summary>
    public static int GetVipLevelByCoin6(long coin6)
    {
        return GetVIPLevel(coin6) / 5;
    }
}
