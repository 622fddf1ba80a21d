/*
 * Holds shared UI constants and type-to-text lookups: prefab names for UI effects, two static
 * counts, and switches that map an integer type to a label, a description from ResStrData or a
 * resource name. Each lookup returns an empty string for a type it does not list.
 */
using UnityEngine;

/// <summary>
/// 界面 特效预制体的名字
/// </summary>
public class UIEFFECT_NAME
{
    // 界面爆炸
    public const string KICKSCREEN = "s_kickscreen";

    // 界面强化
    public const string QIANGHUA = "s_qianghua";

    // 界面进化
    public const string JINHUA = "s_jinhua";

    // 界面分解
    public const string FENJIE = "s_fenjie";

    //点击按钮1
    public const string BUTTON1 = "s_button";

    //点击按钮2
    public const string BUTTON2 = "s_button2";

    //关卡通关
    public const string TONGGUAN = "s_tongguan";
}

/// <summary>
/// Static fields rather than const, so their values can be changed at runtime.
/// </summary>
public class CONFIG_DATA
{
    //银河系总数
    public static int s_galaxyNumber = 5;

    //引导最大条数
    public static int s_GuideNumber = 12;
}
public class UIStrConfig
{
    /// <summary>
    /// 根据类型 得到攻击类型字符串
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetAttackTypeByType( int type)
    {
        string str = string.Empty;
        // Handles types 1 to 4; any other value, including 0, matches no case and returns the
        // empty string.
        switch (type)
        {
            case 1:
            {
                str = "横排攻击";
            }
            break;
            //单一
            case 2:
            {
                str = "单一攻击";
            }
            break;
            //竖
            case 3:
            {
                str = "竖排攻击";
            }
            break;
            //全军
            case 4:
            {
                str = "全军攻击";
            }
            break;
        }
        return str;
    }

    /// <summary>
    /// Uses the same 1 to 4 numbering as GetAttackTypeByType, but the text comes from ResStrData,
    /// so it follows the string table rather than fixed literals.
    /// </summary>
    public static string GetAttackTypeDesByType(int type)
    {
        string str = string.Empty;
        switch (type)
        {
            case 1:
                {
                    str = ResStrData.GetString(ResStr_Index.ST_TANK_ATTACKGUN_INFO);
                }
                break;
            //单一
            case 2:
                {
                    str = ResStrData.GetString(ResStr_Index.ST_TANK_ATTACKARMOR_INFO);
                }
                break;
            //竖
            case 3:
                {
                    str = ResStrData.GetString(ResStr_Index.ST_TANK_ATTACKBURST_INFO);
                }
                break;
            //全军
            case 4:
                {
                    str = ResStrData.GetString(ResStr_Index.ST_TANK_ATTACKROCK_INFO);
                }
                break;
        }
        return str;
    }
    //获得tab图片名字
    public static string GetResNameByType(int type)
    {
        string strname = string.Empty;
        // Types 1 to 5 map to resource names; anything else gives an empty name.
        switch (type)
        {
            case 1:
                strname = "crystal";
                break;
            case 2:
                strname = "iron";
                break;
            case 3:
                strname = "oil";
                break;
            case 4:
                strname = "lead";
                break;
            case 5:
                strname = "titanium";
                break;
        }

        return strname;
    }
    
}
