using System;

public static class TimeUtils
{
    /// <summary>
    /// Seconds as mm:ss, or hh:mm:ss from an hour up; e.g. 75 gives "01:15", 3725 gives "01:02:05".
    /// </summary>
    public static string GetFormatCountDownStr(double seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(Math.Floor(seconds));
        if (time.TotalHours >= 1)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
        return string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
    }
}
