/*
 * Wraps two native functions linked into the iOS player. On any other platform each wrapper skips
 * the native call and returns the fixed string "IOS".
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOSUtil
{
    [DllImport("__Internal")]
    static extern string _GetUniqueDeviceIdentifier();
    [DllImport("__Internal")]
    static extern string _GetPassportURL();

    public static string GetUniqueDeviceIdentifier()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GetUniqueDeviceIdentifier();
        }
        else
        {
            return "IOS";
        }
    }

    public static string GetPassportURL()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GetPassportURL();
        }
        else
        {
            return "IOS";
        }
    }
}
