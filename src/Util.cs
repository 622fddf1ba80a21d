/*
 * Static helpers used across the game: string substitution, number and time formatting for
 * display, conversion between seconds and integer ticks scaled by 10000, Unix-time conversion,
 * reflection into a field dictionary, point-in-bounds testing, resource checks against the current
 * user, and child cleanup. The methods share no state except the read-only UnixEpoch, and none
 * depends on call order. CanBuild reads the global User resources and the prestige config at call
 * time.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using System;


/// <summary>
/// 对象定位相关
/// </summary>
public class Util : MonoBehaviour
{
    /// <summary>
    /// 移动对象
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="toPosition"></param>
    /// <param name="time"></param>
    public static void MoveObjectTo(GameObject obj, Vector3 toPosition, float time)
    {
        if (obj == null)
        {
            DEBUG_TRACE.Log("ERROR:move obj is null!!!");
        }
    }



    /// <summary>
    /// Replaces only the first %, and only when the next character is s, so "Hello %s!" with "Tom"
    /// becomes "Hello Tom!". A % at the very end, or a first % followed by another letter, leaves
    /// the string unchanged even if a later %s exists.
    /// </summary>
    public static string GetString(string str,string str_1)
    {
        int index = str.IndexOf("%");
        DEBUG_TRACE.Log("index = " + index+"length = "+str.Length);
        if (index >= 0 && index < str.Length-1)
        {

            string formart = str.Substring(index + 1, 1);
            if (formart != null && formart.Equals("s"))
            {
               string end= str.Substring(index + 2);
                DEBUG_TRACE.Log("end = " + end);
                string befor=str.Substring(0, index);
                DEBUG_TRACE.Log("befor = " + befor);
                str = befor+str_1+end;
            }
        }
        return str;
    }

    /// <summary>
    /// game time to tick time
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
	public static int ToTickTime(float time)
	{
		// The cast truncates toward zero, so 0.5 becomes 5000 and ToGameTime(5000) gives 0.5 back.
		// Times beyond int.MaxValue / 10000, about 214748 seconds, do not fit in the result.
		int temp_time = (int)(time * 10000);
		return temp_time ;
	}
	/// <summary>
	/// tick time to gam  time
	/// </summary>
	/// <param name="tickTime"></param>
	/// <returns></returns>
	public static float ToGameTime(int tickTime)
	{
		float temp_time = tickTime * 1.0f /10000;
		return temp_time;
	}

    public static bool IsInclude(Vector2 point,Bounds boud)
    {
        // Compares only x and y, ignoring the bounds' z, and uses strict inequalities, so a point
        // lying exactly on an edge counts as outside.
        if(point.x>boud.min.x)
        {
            if(point.x<boud.max.x)
            {
                if(point.y>boud.min.y)
                {
                    if(point.y<boud.max.y)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 将对象反射转换成Dictionary
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static System.Collections.IDictionary ConvertStructToDictionary(object obj)
    {

        // Throws NullReferenceException for a null obj. GetFields with no flags returns public
        // fields only, so private fields and properties are left out. The keys are field names and
        // the values are the boxed field values.
        Type pType = obj.GetType();
        System.Collections.IDictionary idic = new Dictionary<object, object>();
        FieldInfo[] pFields = pType.GetFields();
        foreach (FieldInfo f in pFields)
        {
            idic.Add(f.Name, f.GetValue(obj));
        }
        return idic;
    }

    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    public static long GetCurrentUnixTimestampMillis()
    {
        // The cast drops the fractional part of the elapsed time, so the timestamp is rounded down
        // toward the epoch.
        return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
    }

    public static DateTime DateTimeFromUnixTimestampMillis(long millis)
    {
        return UnixEpoch.AddMilliseconds(millis);
    }

    public static long GetCurrentUnixTimestampSeconds()
    {
        return (long)(DateTime.UtcNow - UnixEpoch).TotalSeconds;
    }

    public static DateTime DateTimeFromUnixTimestampSeconds(long seconds)
    {
        return UnixEpoch.AddSeconds(seconds);
    }


    /// <summary>
    /// 根据赏金猎人等级获得文字颜色
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static string GetColorStringByLevel(int level)
	{
		string str = string.Empty;
		// Levels 1 to 5 map to five different hex strings, and any other level falls back to the
		// level-1 string.
		switch(level)
		{
		case 1:
			str = "FFFFFF";
			break;
		case 2:
			str = "2AFF8C";
			break;
		case 3:
			str = "149CFF";
			break;
		case 4:
			str = "FC00EC";
			break;
		case 5:
			str = "FC692E";
			break;
		default:
			str = "FFFFFF";
			break;
		}
		return str;
	}

    public static SERVER_RESCODE ConvertIntToSERVER_RESCODE(int code)
    {
        // Enum.ToObject does not check that code is a defined member, so an unknown code yields an
        // unnamed enum value rather than an error.
        return (SERVER_RESCODE)System.Enum.ToObject(typeof(SERVER_RESCODE), code);
    }

    /// <summary>
    /// 将钱转成string
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string ConvertIntToKMGString(long num)
    {
        // Keeps the three leading digits, inserts a point after the digits above the unit, and
        // truncates the rest. For example, 1234 gives "1.23K", 12345 gives "12.3K" and 123456
        // gives "123K", while 1000 gives "1K" because ##.## drops trailing zeros. Values under
        // 1000 return unchanged, and values with 13 or more digits show only the digits above
        // twelve, so 1234567890123 gives "1T".
        string numStr = num.ToString();
        int length = numStr.Length;
        if (length < 4)
        {
            return numStr;
        }
        else if (length < 7)
        {
            int index = length - 3;
            string str = numStr.Substring(0, 3);
            if (index < 3)
            {
                str = str.Insert(index, ".");
            }
            numStr = string.Format("{0:##.##}K", float.Parse(str));
        }
        else if (length < 10)
        {
            int index = length - 6;
            string str = numStr.Substring(0, 3);
            if (index < 3)
            {
                str = str.Insert(index, ".");
            }
            numStr = string.Format("{0:##.##}M", float.Parse(str));
        }
        else if (length < 13)
        {
            int index = length - 9;
            string str = numStr.Substring(0, 3);
            if (index < 3)
            {
                str = str.Insert(index, ".");
            }
            numStr = string.Format("{0:##.##}G", float.Parse(str));
        }
        else
        {
            string str = numStr.Substring(0, length - 12);
            numStr = string.Format("{0}T", str);
        }
        return numStr;
    }

    /// <summary>
    /// 将时间转换成字符串
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string ConvertIntToHMSString(int time)
    {
        // Shows at most the two largest non-zero units and skips zero ones, so 90061 seconds gives
        // "1d1h" and 3605 gives "1h5s". Only 0 gives "0s"; a negative time has no positive part
        // and yields an empty string.
        int displayCount = 0;
        string str = string.Empty;
        if (time == 0)
        {
            str = "0s";
        }
        else
        {
            string dText = "{0}d";
            string hText = "{0}h";
            string mText = "{0}m";
            string sText = "{0}s";
            TimeSpan ts = new TimeSpan(0, 0, time);
            if (ts.Days > 0)
            {
                str = string.Format(dText, ts.Days);
                displayCount++;
            }
            if (displayCount < 2 && ts.Hours > 0)
            {
                str += string.Format(hText, ts.Hours);
                displayCount++;
            }
            if (displayCount < 2 && ts.Minutes > 0)
            {
                str += string.Format(mText, ts.Minutes);
                displayCount++;
            }
            if (displayCount < 2 && ts.Seconds > 0)
            {
                str += string.Format(sText, ts.Seconds);
                displayCount++;
            }
        }
        return str;
    }

    /// <summary>
    /// 建造界面专用颜色判断
    /// </summary>
    /// <param name="needLevel"></param>
    /// <param name="needReputation"></param>
    /// <param name="needIron"></param>
    /// <param name="needOil"></param>
    /// <param name="needLead"></param>
    /// <param name="needTitanium"></param>
    /// <param name="needCrystal"></param>
    /// <param name="userLevel"></param>
    /// <returns></returns>
    public static bool CanBuild(int needLevel, int needReputation, long needIron, long needOil, long needLead, long needTitanium, long needCrystal, int userLevel)
    {
        // A need of -1 disables that check, and a userLevel of -1 disables the level check too. A
        // need equal to the current amount passes. Reputation is the prestige level derived from
        // the user's prestige value, not the raw value.
        int reputation = PrestigeUpgradeConfig.Instance.GetPrestigeLevel(User.m_resource.prestige);
        long ironNum = User.m_resource.iron.currentValue;
        long oilNum = User.m_resource.oil.currentValue;
        long leadNum = User.m_resource.lead.currentValue;
        long titaniumNum = User.m_resource.titanium.currentValue;
        long crystalNum = User.m_resource.crystal.currentValue;
        bool isUp = true;
        //判断科技界面的状态
        //判断文字的状态
        if ((needLevel != -1 && userLevel != -1 && (needLevel > userLevel)) || (needReputation != -1 && (needReputation > reputation)) || (needIron != -1 && (needIron > ironNum)) || (needOil != -1 && (needOil > oilNum)) || (needLead != -1 && (needLead > leadNum)) || (needTitanium != -1 && (needTitanium > titaniumNum)) || (needCrystal != -1 && (needCrystal > crystalNum))) 
        {
            isUp = false; 
        }

        return isUp;
    }

    /// <summary>
    /// convert the total long time to mail time : MM/dd HH:mm
    /// </summary>
    /// <param name="totalTime"></param>
    /// <returns></returns>
    public static string ConvertLongTimeToMailTime(int totalTime)
    {
        // The format uses a 24-hour clock with two-digit fields.
        return ServerTimeUtil.GetDateTimeFrom1970(totalTime).ToString("MM/dd HH:mm");
    }

    /// <summary>
    /// 获得阵型中最大威力值和最大耐久
    /// </summary>
    /// <param name="dataList"></param>
    /// <param name="power"></param>
    /// <param name="res"></param>
    public static void GetFormationMaxPowerAndRes(TankFormationData[] dataList, ref int power, ref int res)
    {
        // Adds onto the values passed in without resetting them, so callers must pass zeros to get
        // a fresh total. A null list or null entries add nothing.
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Length; i++)
            {
                if (dataList[i] != null)
                {
                    power += (int)dataList[i].m_FightPower;
                    res += dataList[i].m_MaxRes;
                }
            }
        }
    }

    public static string ColorToHxString(Color c)
    {
        int i = 0;
        // Packs the colour as RRGGBBAA. "{0:X8}" keeps the leading zeros, so the string is
        // always 8 characters.
        i |= Mathf.RoundToInt(c.r * 255) << 24;
        i |= Mathf.RoundToInt(c.g * 255) << 16;
        i |= Mathf.RoundToInt(c.b * 255) << 8;
        i |= Mathf.RoundToInt(c.a * 255);
        // COLOR_DEFINE.ORANGE gives FF9000FF. A red of 128 or more sets the sign bit, but X8
        // prints the two's-complement bits, so the output still has 8 digits.
        return string.Format("{0:X8}",i);
    }

    /// <summary>
    /// 销毁所有子类
    /// </summary>
    /// <param name="tr"></param>
    public static void DestoryChilds(Transform tr)
    {
        // Destroy only takes effect after the current frame's update, so childCount and the child
        // indices stay fixed during the loop and every child is destroyed.
        for (int i = 0; i < tr.childCount; i++)
        {
            Destroy(tr.GetChild(i).gameObject);
        }
    }

}
