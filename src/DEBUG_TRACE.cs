/*
 * Gathers debug switches and a logging helper in static members. When DEBUG_NET_COMMAND is set,
 * NetWorkManager answers requests with canned data after DEBUG_NET_REPOSE_TIME seconds instead of
 * calling the server. The static flags can be flipped at run time, for instance from DebugConfig's
 * toggles, while the const ones are fixed at compile time.
 */
using UnityEngine;

public class DEBUG_TRACE
{

    // 快速战斗
    public static bool IS_QUICKLY_ATTACK = false;

    //是保存操作序列
    public const bool IS_SAVE_GAME_EVENT_LIST = true;
    // 客户端的模拟网络返回的时间
    public const float DEBUG_NET_REPOSE_TIME = 0.2f;
    // 客户端的模拟网络返回
    public static bool DEBUG_NET_COMMAND = false;
    // 战差沙恒时用的坦克数据
    public static bool GAME_USE_LOCAL_TANK_DATA = false;
    // 检验Excel格
    public static bool READ_EXCEL_STATE = false;
    //能让正式服 或者内网打出 6 6 效果
    public static bool DEBUG_BLL_USE_66 = false;
    //让战差不连接网络
    public static bool DEBUG_BATTLE_NOT_NET = false;
    public static bool DEBUG_NOT_OPEN_BUFF = false;

    public static bool IS_HAVE_DEMO_BATTLE = false;
    public const bool TANK_GUN_NUMBER_ONE = false;
    public const bool GAME_NOT_COUNT_FPS_TICE = false;

    public static bool DEBUG_BALL_NAME_TEXT = true;
    public static bool IS_TEST_JUAN_XIAN =  true;

    public static void Log (object message)
    {
        Debug.Log(message);
    }
    public static void WriteLog (string message)
    {

    }
    public static void WriteLogFile ()
    {
    }

}
