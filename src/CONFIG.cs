/*
 * Holds process-wide settings as static fields and fills the device- and build-dependent ones once
 * at startup. ConfigData runs the private getters in a fixed order. Platform comes first, because
 * FileManager picks and caches its config folder from PLATFORM. The package version comes before
 * the resource version, because GetVersiton falls back to PKG_VERSTION. Each getter fills its
 * field only while it is still null (negative for PLATFORM), and later calls return the cached
 * value.
 */
using UnityEngine;

public class CONFIG {

    //是否关闭网络
    public static bool CLOSE_NET_WORK = false;

    //是否不开启技能
    public static bool IS_NOT_PAUSE_SKILL = false;

    //用了什么设备打的包
    public const bool DEVICE_IPAD = false;
    //播放视频
    public const bool IS_PLAY_MOVIE = false;
    //不使用tickTime的方法
    public static bool NOT_USE_TICK = false;

    public static bool GUIDE_DEBUG = false;

    //用于获取时间判断当前帧数的时间值
    public static bool S_isUseTickTime = false;

    //  平台类型
    public const int PLAYTFORM_IPAD = 0;
    public const int PLAYTFORM_IPHONE = 0;
    public const int PLAYTFORM_ANDROID = 0;
    public static int PLATFORM = -1;
    public const int PLAYTFORM_EDIT = 0;

    // FPS
    public const int FPS_COUNT = 60;

    //客户端对战斗的特效简化
    public const bool BATTLE_USE_HEIGHT_MODE = true;


    //版本号
    public static string PKG_VERSTION = null;
    public static string VERSION = null;
    public static string CHANL = null;
    public static string DEVICE_ID = null;
    public static string MD5 = "testMd5";
    public static string PHONE_UA = "testUa";
    public static string PHN = "testPhoneNumber";
    public static string SYSTEM_VERSION = "SYSTEM_VERSION";

    //角色//暂时不用
    public static int LOGIN_ROLE = 0;

    public static bool IS_SHOW_NEWBIE = false;
    //游戏暂停后的timescale相关
    public const float GAME_PAUSE_TIME_SCALE = 0.000001f;
    //游戏tick时间
    public static int TICK_TIME = 165;               // 当游戏暂停后恢复的值
    //和服务器的心跳
    public const float CONNET_HEART_TIME = 5f;
    //每分钟同步资源
    public const float CONNET_SYNCRES_TIME = 60f;

    public static void ConfigData ()
    {
        GetPlatform();
        GetChangel();
        GetDeviceId();
        GetSystemVersion();
        GetPkgVersiton();
        GetVersiton();

    }

    /// <summary>
    /// Returns the per-frame step. In tick mode it scales TICK_TIME by timeScale: with the default
    /// 165 this gives 165 at normal speed, and 0 under GAME_PAUSE_TIME_SCALE, since 165 × 0.000001
    /// truncates to 0. Otherwise it returns deltaTime in ten-thousandths of a second, so 60 fps
    /// (deltaTime ≈ 0.0167) gives 166. NOT_USE_TICK forces the deltaTime branch even after
    /// SetDelTime.
    /// </summary>
    public static int GetDelTime ()
    {
        if (!NOT_USE_TICK && S_isUseTickTime)
        {
            return (int)(TICK_TIME * Time.timeScale);
        }
        return (int)(Time.deltaTime * 10000);

    }
    //用于lua中控制的
    public static void SetDelTime (int time)
    {
        // Setting a tick also turns tick mode on for GetDelTime; this method only ever turns it
        // on.
        TICK_TIME = time;
        S_isUseTickTime = true;
        UnityEngine.Debug.Log("tick time : " + TICK_TIME);
    }


    public static void ConFigFps ()
    {
        //设置帧频
        Application.targetFrameRate = FPS_COUNT;
    }
    private static string GetDeviceId ()
    {
        // On Android and every other non-iOS platform the id is EDIT_ID plus the local time in
        // milliseconds, so it changes on each launch unless DEVICE_ID was assigned beforehand.
        // Only the iPhone player asks the native layer.
        if (DEVICE_ID == null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                DEVICE_ID = LocalDeviceId.EDIT_ID + ServerTimeUtil.GetInstance().GetLocalTimeMs();

            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                DEVICE_ID = IOSUtil.GetUniqueDeviceIdentifier();
                Debug.Log("DEVICE_ID = " + DEVICE_ID);
            }
            else
            {
                DEVICE_ID = LocalDeviceId.EDIT_ID + ServerTimeUtil.GetInstance().GetLocalTimeMs();

            }
        }
        Debug.Log("DEVICE_ID = " + DEVICE_ID);
        return DEVICE_ID;
    }
    private static int GetPlatform ()
    {
        // Codes: 2 is Android. On the iPhone player, 0 means a screen width that is an exact
        // multiple of 1024 (e.g. 2048) and 1 means any other width (e.g. 750). 3 is everything
        // else, including the editor, and FileManager treats 3 as the desktop case.
        if (PLATFORM < 0)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                PLATFORM = 2;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if ((Screen.width) % 1024 == 0)
                {
                    PLATFORM = 0;
                }
                else
                {
                    PLATFORM = 1;
                }
            }
            else
            {
                PLATFORM = 3;

            }
        }
        return PLATFORM;

    }


    private static string GetSystemVersion ()
    {
        if (SYSTEM_VERSION == null)
        {
            SYSTEM_VERSION = SystemInfo.operatingSystem;
        }
        return SYSTEM_VERSION;

    }

    private static string GetPkgVersiton ()
    {
        // Only Android and iPhone assign a version before the prefix is added. Elsewhere
        // PKG_VERSTION is still null, and string concatenation treats null as empty, giving just
        // "v".
        if (PKG_VERSTION == null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                PKG_VERSTION = GetAndroidVersion();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PKG_VERSTION = GetIosVerstion();
            }
            PKG_VERSTION = "v" + PKG_VERSTION;
        }
        Debug.Log("VERSTION = " + PKG_VERSTION);
        return PKG_VERSTION;
    }


    private static string GetVersiton ()
    {
        if (VERSION == null)
        {

            // A version recorded under VERSION_UPDATE in the global config wins; without one, the
            // resource version equals the package version, so GetPkgVersiton must run first.
            string downloadVersion = FileManager.GetGlobalConfig(CONFIG_KEY.VERSION_UPDATE);
            if (downloadVersion != null)
            {
                VERSION = downloadVersion;
            }
            else
            {
                VERSION = PKG_VERSTION;
            }
        }

        Debug.Log("RES_VERSION = " + VERSION);

        return VERSION;
    }

    private static string GetChangel ()
    {
        if (CHANL == null)
        {

            // The channel string is the whole text of the "changel" text resource, read once and
            // then cached.
            TextAsset txt = ResManager.GetInstance().LoadResToObj(RES_FUNC_TYPE.TOOLS, RES_TYPE.TEXT, "changel") as TextAsset;
            CHANL = txt.text;

        }
        Debug.Log("CHANL = " + CHANL);
        return CHANL;
    }

    private static string GetIosVerstion ()
    {

        return "1.0.0";
    }

    private static string GetAndroidVersion ()
    {

        return "1.0.0";
    }

}

/// <summary>
/// Values CONFIG.PLATFORM takes: 1 is an iPhone player whose screen width is no multiple of 1024.
/// </summary>
public class PLATFORM_DEFINED
{
    public const int IOS_DLYD = 1;
}
