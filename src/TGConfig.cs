/*
 * Collects static game-rule helpers for the client: fixed prices and colours, UI panel ordering,
 * rank lookups, a byte-length check, and formulas for tank power, march time and time-to-gold.
 * Most of them read shared player state through User or load assets through ResManager, and the
 * class keeps no state of its own.
 */
using UnityEngine;
using System.Text;

public class TGConfig : MonoBehaviour {
    //客户端临时用
    public const int BuyWorkerNeedGold = 100;
    /// <summary>
    /// Indexed by attack type minus one, so Attack_type must be 1 to 4; any other value throws in
    /// GetTankPower.
    /// </summary>
    public static readonly float[] AttackTypeFactor = new float[] { 1.18f, 0.5f, 0.85f, 2 };
    public const int BuyPhysicalNeedGold = 5;
    public const int BuyPhysical = 5;
    public const int SkillResetNeedGold = 28;
    public const int MaxPhysical = 20;
    /// <summary>
    /// Colours are six hex digits, red-green-blue, with no leading '#'.
    /// </summary>
    public const string GreenColor = "70FF0A";
    public const string RedColor = "FE0000";
    public const string YellowColor = "FDC50A";
    public const string BlueColor = "40CEFE";
    public const string WhiteColor = "FFFFFF";

    /// <summary>
    /// 将panel设置到最顶层
    /// </summary>
    public static void SetPanelTop(UIPanel panel)
    {
        // Finds the highest depth among active panels, counting only depths above 0. A panel that
        // is not that top panel moves to max + 1, so depths 2, 5 and 3 with the panel at 3 give 6.
        // When depths tie, only the first panel found counts as top; if no depth exceeds 0, the
        // panel gets depth 1.
        UIPanel[] aPanels = NGUITools.FindActive<UIPanel>();
        int iTopDepth = 0;
        UIPanel maxPanel = null;
        if (aPanels != null&&aPanels.Length>0)
        {
            for (int i = 0; i < aPanels.Length; ++i)
            {
                if (aPanels[i].depth > iTopDepth)
                {
                    iTopDepth = aPanels[i].depth;
                    maxPanel = aPanels[i];
                }
            }
        }
        if (panel != maxPanel)
        {
            panel.depth = iTopDepth + 1;
        }
    }

    public static Texture GetUserRankTexture(int rank)
    {
        string resName = "rank/" + "rank_" + rank;
        return ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER, RES_TYPE.TEXTURE, resName);
    }

    public static bool CheckStringLengthIllegal(string str, int i)
    {
        // Returns true when the byte count fits within i. Counting uses Encoding.Default, so one
        // character may take several bytes: under UTF-8, "ab" counts 2 and one CJK character
        // counts 3.
        byte[] byteArr = Encoding.Default.GetBytes(str);
        int strlen = byteArr.Length;
        if (strlen <= i)
            return true;
        else
            return false;
    }



    public static string GetRankName(int medals)
    {
        string rankName = string.Empty;
        // An unknown medal count gives an empty name, not null.
        RankUpgrade rankInfo = RankUpgradeConfig.Instance.GetRankUpgrade(medals);
        if (rankInfo != null)
        {
            rankName = rankInfo.rankName;
        }

        return rankName;
    }

    public static float GetTankPower(TankPropertyInfo proInfo, TankCountData countData)
    {
        int basePower = proInfo.m_basePower;
        int attack = proInfo.Attack;
        int attackType = proInfo.Attack_type;
        // With no countData every addition is 0, leaving base power plus the weighted attack. For
        // example, base 1000, attack 200 and type 1 give 1000 + 236 = 1236. An Hp addition of 500
        // adds 50, and a precise addition of 0.05 adds 5.
        float Addition_Precise = countData != null ? countData.Addition_Precise : 0;
        float Addition_Dodge = countData != null ? countData.Addition_Dodge : 0;
        float Addition_Critical = countData != null ? countData.Addition_Critical : 0;
        float Addition_Armor = countData != null ? countData.Addition_Armor : 0;
        float Addition_CriticalAttack = countData != null ? countData.Addition_CriticalAttack : 0;
        float Addition_Ted = countData != null ? countData.Addition_Ted : 0;
        float Addition_Hp = countData != null ? countData.Addition_Hp : 0;
        float breakOut = countData != null ? countData.Addition_BreakOut : 0;
        float protect = countData != null ? countData.Addition_protect : 0;
        //攻击属性有两个值来影响战力 一个是攻击力 一个是攻击类型
        float attack_power = attack * AttackTypeFactor[attackType - 1] + Addition_Hp * 0.1f;

        float power = basePower + attack_power + (Addition_Precise + Addition_Dodge + Addition_Critical + Addition_Armor + Addition_CriticalAttack + Addition_Ted) * 100 + breakOut + protect;

        return power;
    }


    public static int GetArmyAttackTime(MapObjInfo mapInfo)
    {
        Vector2 userBasePostion = new Vector2(User.m_map.baseX, User.m_map.baseY);
        Vector2 targetPostion = new Vector2(mapInfo.x, mapInfo.y);
        // Example: distance 10, tech level 2 and vip 4 give a bonus of 0.1 + 0.2. Then (120 + 200)
        // / 1.3 = 246.15, which is truncated to 246.
        float distance = Vector2.Distance(userBasePostion, targetPostion);
        //加上科技后的速度百分比加成
        float skillAddSpeedNum = 0.05f * User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.speed).Level;
        //增加根据vip加成的速度百分比
        float vipAddSpeedNum = 0.05f * User.m_playerInfo.vip;
        //计算出需要时间的公式  120+距离x20 除与 （1+科技影响百分比+vip影响百分比 计算出的秒数
        float value = (120 + distance * 20) / (1 + skillAddSpeedNum + vipAddSpeedNum);
        return (int)value;
    }
    //根据矿石类型获取矿石名称
    //矿石枚举类型 1--晶石 2--铝石 3--钛石 4--铀石 5--气泡
    public static string GetResNameByType(int type)
    {
        // Types outside 1 to 5 return an empty string.
        string name = string.Empty;
        switch (type)
        {
            case 1:
                name = "水晶";
                break;
            case 2:
                name = "铝矿";
                break;
            case 3:
                name = "钛矿";
                break;
            case 4:
                name = "铀矿";
                break;
            case 5:
                name = "高能气";
                break;
        }
        return name;
    }

    public static string GetResNameByType(int resType,int sizeType)
    {
        string name = string.Empty;
        // Only size 3 maps types 1 to 5 to fixed strings; any other size or type returns an empty
        // string.
        if (sizeType == 3)//大型
        {
            switch (resType)
            {
                case 1:
                    name = "7006";
                    break;
                case 2:
                    name = "7007";
                    break;
                case 3:
                    name = "7008";
                    break;
                case 4:
                    name = "7009";
                    break;
                case 5:
                    name = "7010";
                    break;
            }
        }
        return name;
    }

    public static int ConvertRemainingTimeToGold(float time)
    {
        // Rounds up per started 60: 60 gives 1, 61 gives 2, 0 gives 0, and a negative time such as
        // -30 also gives 0.
        int gold = Mathf.CeilToInt(time/60f);
        return gold;
    }

}
