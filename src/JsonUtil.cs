/*
 * Reads typed values from a LitJson JsonData object by key, checking Contains first. The int,
 * long, float and string getters log an error and throw NullReferenceException when the key is
 * missing. GetKeyToJsondata only logs a warning and returns null, so its callers must check for
 * null.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 从JsonData中按键读取数据
/// </summary>
public class JsonUtil
{
    public const bool debug_log = false;

    public static int GetKeyToInt(JsonData data, string key)
    {
        int value = 0;
        if (data.Contains(key))
        {
            value = (int)data[key];
        }
        else
        {
            Debug.Log("Error : this key \"" + key + "\" not exist!");
            throw new System.NullReferenceException("Error : this key \"" + key + "\" not exist!");
        }
        return value;
    }

    public static long GetKeyToLong(JsonData data, string key)
    {
        long value = 0;
        if (data.Contains(key))
        {
            // LitJson keeps a number that fits in 32 bits as an int and a larger one as a long, so
            // the stored kind is tested before casting. Either way, the result widens to long.
            if (data[key].IsInt)
            {
                value = (int)data[key];
            }
            else
            {
                value = (long)data[key];
            }
        }
        else
        {
            Debug.Log("Error : this key \"" + key + "\" not exist!");
            throw new System.NullReferenceException("Error : this key \"" + key + "\" not exist!");
        }
        return value;
    }

    /// <summary>
    /// 整数值除以10000转成小数
    /// </summary>
    public static float GetKeyToFloat(JsonData data, string key)
    {
        float value = 0f;
        if (data.Contains(key))
        {
            // Stored values are integers scaled by 10000, the same scale as
            // CONST_DATA.TANK_DATA_BIT_NUMBER, so 12500 becomes 1.25 and 3 becomes 0.0003.
            value = (int)data[key] / 10000f;
        }
        else
        {
            Debug.Log("Error : this key \"" + key + "\" not exist!");
            throw new System.NullReferenceException("Error : this key \"" + key + "\" not exist!");
        }
        return value;
    }

    public static string GetKeyToString(JsonData data, string key)
    {
        string value = string.Empty;
        if (data.Contains(key))
        {
            value = (string)data[key];
        }
        else
        {
            Debug.Log("Error : this key \"" + key + "\" not exist!");
            throw new System.NullReferenceException("Error : this key \"" + key + "\" not exist!");
        }
        return value;
    }

    public static JsonData GetKeyToJsondata(JsonData data, string key)
    {
        JsonData value = null;
        if (data.Contains(key))
        {
            value = data[key];
        }
        else
        {
            Debug.LogWarning("Error : this key \"" + key + "\" not exist!");
        }
        return value;
    }
}
