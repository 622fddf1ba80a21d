/*
 * Splits a count of seconds into days, hours, minutes and seconds, and formats durations as text,
 * taking the unit suffixes from ResStrData by ResStr_Index. Init fills the instance fields, which
 * SmartToString, DateToString and DateToStringNotSecond read, so Init must run before them. The
 * two static formatters work on a raw second count and need no instance.
 */
using UnityEngine;
/// <summary>
/// 文件说明:DateT.cs
/// 功能说明:时间日期结构
///           在某些系统上计时最小单位可能只有1秒甚至1分钟 不要使用毫秒级别精度
/// </summary>
public class DateT
{
    public const long MINUTE_SECONDS = 60; //60秒
    /// <summary>
    /// 3600 and 86400 seconds; every split below divides by these, largest unit first.
    /// </summary>
    public const long HOUR_SECONDS = MINUTE_SECONDS * 60; //1小时的秒数
    public const long DAY_SECONDS = HOUR_SECONDS * 24; //1天的秒数

    //天
    public long m_day;

    //小时
    public long m_hour;

    //分
    public long m_minute;

    //秒
    public long m_second;

    //秒
    public long m_seconds;

    public DateT()
    {
    }

    /// <summary>
    /// Takes off whole units largest first, subtracting each one; 90061 gives 1 day, 1 hour, 1
    /// minute and 1 second, while m_seconds keeps the original total.
    /// </summary>
    public void Init(long second)
    {
        m_seconds = second;
        m_day = second/DAY_SECONDS;
        second -= m_day*DAY_SECONDS;
        m_hour = second/HOUR_SECONDS;
        second -= m_hour*HOUR_SECONDS;
        m_minute = second/MINUTE_SECONDS;
        second -= m_minute*MINUTE_SECONDS;
        m_second = second;
    }

    //智能显示
    public string SmartToString()
    {
        // Once there is a day count, seconds are left out of the display.
        if (this.m_day == 0)
        {
            return DateToString();
        }
        else
        {
            return DateToStringNotSecond();
        }
    }

    /// <summary>
    /// Appends only the non-zero units, largest first; a zero duration returns an empty string.
    /// Since add is empty, the parts are joined with nothing between them.
    /// </summary>
    public string DateToString()
    {
        string str = string.Empty;
        string add = string.Empty;
        if (m_day != 0)
        {
            str += m_day + ResStrData.GetString(ResStr_Index.ST_TIME_DAY);
        }

        if (m_hour != 0)
        {
            if (!string.IsNullOrEmpty(str))
            {
                str += add;
            }
            str += m_hour + ResStrData.GetString(ResStr_Index.ST_TIME_HOUR);
        }

        if (m_minute != 0)
        {
            if (!string.IsNullOrEmpty(str))
            {
                str += add;
            }
            str += m_minute + ResStrData.GetString(ResStr_Index.ST_TIME_MINUTE);
        }

        if (m_second != 0)
        {
            if (!string.IsNullOrEmpty(str))
            {
                str += add;
            }
            str += m_second + ResStrData.GetString(ResStr_Index.ST_TIME_SECOND);
        }
        return str;
    }

    /// <summary>
    /// Same as DateToString but without seconds, so 45 seconds alone yields an empty string.
    /// </summary>
    public string DateToStringNotSecond()
    {
        string str = string.Empty;
        string add = string.Empty;
        if (m_day != 0)
        {
            str += m_day + ResStrData.GetString(ResStr_Index.ST_TIME_DAY);
        }

        if (m_hour != 0)
        {
            if (!string.IsNullOrEmpty(str))
            {
                str += add;
            }
            str += m_hour + ResStrData.GetString(ResStr_Index.ST_TIME_HOUR);
        }

        if (m_minute != 0)
        {
            if (!string.IsNullOrEmpty(str))
            {
                str += add;
            }
            str += m_minute + ResStrData.GetString(ResStr_Index.ST_TIME_MINUTE);
        }
        return str;
    }

    /// <summary>
    /// Each step uses %= to keep the remainder for the next unit, and numbers are padded by D2, so
    /// 3725 prints 01 hour, 02 minute, 05 second texts. D2 pads but never truncates, so 100 days
    /// prints 100. Zero or negative input returns an empty string.
    /// </summary>
    public static string DateToLongString(long time)
    {
        string str_time = string.Empty;

        if (time >= DAY_SECONDS)
        {
            str_time = string.Format("{0:D2}{1}", time / DAY_SECONDS, ResStrData.GetString(ResStr_Index.ST_TIME_DAY));
            time %= DAY_SECONDS;
        }
        if (time >= HOUR_SECONDS)
        {
            str_time = string.Format("{0}{1:D2}{2}", str_time, time / HOUR_SECONDS, ResStrData.GetString(ResStr_Index.ST_TIME_HOUR));
            time %= HOUR_SECONDS;
        }
        if (time >= MINUTE_SECONDS)
        {
            str_time = string.Format("{0}{1:D2}{2}", str_time, time / MINUTE_SECONDS, ResStrData.GetString(ResStr_Index.ST_TIME_MINUTE));
            time %= MINUTE_SECONDS;
        }
        if (time > 0)
        {
            str_time = string.Format("{0}{1:D2}{2}", str_time, time, ResStrData.GetString(ResStr_Index.ST_TIME_SECOND));
        }

        return str_time;
    }

    /// <summary>
    /// Shows at most two units: the largest one that fits and the next one down, and the lower one
    /// is dropped when it is zero. Example: 90061 gives 1 day 1 hour, 3600 gives 1 hour, and zero
    /// or less falls through to ST_TIME_NONE. Numbers are not padded.
    /// </summary>
    public static string DateToShortString(long time)
    {
        if (time >= DAY_SECONDS)
        {
            long day = time / DAY_SECONDS;
            long hour = (time % DAY_SECONDS) / HOUR_SECONDS;
            if (hour == 0)
            {
                return string.Format("{0}{1}", day, ResStrData.GetString(ResStr_Index.ST_TIME_DAY));
            }
            return string.Format("{0}{1}{2}{3}", day, ResStrData.GetString(ResStr_Index.ST_TIME_DAY), hour, ResStrData.GetString(ResStr_Index.ST_TIME_HOUR));
        }
        else if (time >= HOUR_SECONDS)
        {
            long hour = time / HOUR_SECONDS;
            long minute = (time % HOUR_SECONDS) / MINUTE_SECONDS;
            if (minute == 0)
            {
                return string.Format("{0}{1}", hour, ResStrData.GetString(ResStr_Index.ST_TIME_HOUR));
            }
            return string.Format("{0}{1}{2}{3}", hour, ResStrData.GetString(ResStr_Index.ST_TIME_HOUR), minute, ResStrData.GetString(ResStr_Index.ST_TIME_MINUTE));
        }
        else if (time >= MINUTE_SECONDS)
        {
            long minute = time / MINUTE_SECONDS;
            long second = (time % MINUTE_SECONDS);
            if (second == 0)
            {
                return string.Format("{0}{1}", minute, ResStrData.GetString(ResStr_Index.ST_TIME_MINUTE));
            }
            return string.Format("{0}{1}{2}{3}", minute, ResStrData.GetString(ResStr_Index.ST_TIME_MINUTE), second, ResStrData.GetString(ResStr_Index.ST_TIME_SECOND));
        }
        else if (time > 0)
        {
            return string.Format("{0}{1}", time, ResStrData.GetString(ResStr_Index.ST_TIME_SECOND));
        }
        return ResStrData.GetString(ResStr_Index.ST_TIME_NONE);
    }
}
