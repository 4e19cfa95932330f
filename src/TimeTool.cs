/*
 * Returns Unix-epoch milliseconds: GetTime for now, and the others for local midnight today plus
 * 0, 1, 3 or 7 days, so a deadline saved today compares directly with a later GetTime.
 */
using System;

/// <summary>
/// 时间工具，时间均为1970年起的毫秒数
/// </summary>
public class TimeTool
{
    public static long GetTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// 今天0点
    /// </summary>
    public static long GetTodayTime()
    {
        return GetDay(0);
    }

    public static long GetTomorrowTime()
    {
        return GetDay(1);
    }

    public static long GetThreeDay()
    {
        return GetDay(3);
    }

    public static long GetSevenDay()
    {
        return GetDay(7);
    }

    private static long GetDay(int days)
    {
        return new DateTimeOffset(DateTime.Today.AddDays(days)).ToUnixTimeMilliseconds();
    }
}
