/*
 * Static helpers shared by building panels. They find buildings of the current City by instance id
 * or type, compute production speed and the durations derived from it, and turn reward records
 * into display data or add them to the player's resources and props. They also map resource and
 * building types to atlas sprite names. GetBuildingProduceSpeed writes the three NORMALIZE_*
 * fields as a side effect, so each holds the speed last computed for a building of its type.
 * Reward handling treats any reward type code outside the named cases as an item id and picks tank
 * or prop by its digit count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection.Emit;

public class UITools
{
    private static Dictionary<string, int> s_TankIndexDictionary;


    /// <summary>
    /// These three fields hold the last speed multiplier computed for a tank school, a refit
    /// factory and a science school. Each stays 1.0 until GetBuildingProduceSpeed runs for a
    /// building of that type with VIP info available.
    /// </summary>
    public static float NORMALIZE_TANKSPEED = 1.0f;
    public static float NORMALIZE_REFITSPEED = 1.0f;
    public static float NORMALIZE_TECHSPEED = 1.0f;
    /// <summary>
    /// 实例化NeedItems
    /// </summary>
    /// <param name="table">填充容器</param>
    /// <param name="item">注入注塑</param>
    /// <param name="count">数量</param>
    /// <param name="showBuy">是否显示购买按钮</param>
    /// <returns>需求数组</returns>
	public static NeedItem[] InstantiateNeedItem(UITable table, NeedItem item, int count,bool showBuy)
    {
        // When no template is given, the shared NeedItem prefab is loaded from Resources and used
        // as the clone source.
        if (item == null)
        {
            GameObject obj = Resources.Load("UI/Common/NeedItem") as GameObject;
            item = obj.GetComponent<NeedItem>();
        }

        NeedItem[] needItems = new NeedItem[count];
        for (int i = 0; i < count; i++)
        {
            // Each clone is parented under the table, and the table is repositioned once after all
            // are added. A count of zero yields an empty array.
            GameObject go = NGUITools.AddChild(table.gameObject, item.gameObject);
            needItems[i] = go.GetComponent<NeedItem>();
            needItems[i].IsShowBuyButton(showBuy);
        }
        table.Reposition();
        return needItems;
    }

    public static BuildingData GetBuildingData(string buildInstandId)
    {
        // Returns null when there is no City, no building list or no building whose instance id
        // matches. The first match wins.
        if (City.s_instance == null)
        {
            return null;
        }
        IList<Building> buildingLst = City.s_instance.GetAllExistBuilding();
        BuildingData data = null;
        if (buildingLst != null)
        {
            for (int i = 0; i < buildingLst.Count; i++)
            {
                if (buildingLst[i].m_data.m_instanceId == buildInstandId)
                {
                    data = buildingLst[i].m_data;
                    break;
                }
            }
        }
        return data;
    }

    public static Building[] GetBuildingArray(BUILDING_TYPE type)
    {
        if (City.s_instance == null)
        {
            return null;
        }
        // Returns null only when no City exists. Otherwise it returns an array, which is empty
        // when no building has the requested type.
        List<Building> buildingLst = new List<Building>();
        IList<Building> allBuildingLst = City.s_instance.GetAllExistBuilding();
        if (allBuildingLst != null)
        {
            for (int i = 0; i < allBuildingLst.Count; i++)
            {
                if (allBuildingLst[i].m_data.m_type == type)
                {
                    buildingLst.Add(allBuildingLst[i]);
                }
            }
        }
        if (buildingLst != null)
        {
            return buildingLst.ToArray();
        }
        return null;
    }
    //刷新某设施的的速度力加成
    public static void RefreshBuildingSpeedUp(string buildInstId)
    {
        // What matters here is GetBuildingProduceSpeed's side effect on the NORMALIZE_* fields.
        // The returned value is discarded.
        float speedPerSecond = GetBuildingProduceSpeed(buildInstId);
    }

    public static float GetBuildingProduceSpeed(string buildInstId)
    {
        // Stays 1.0 when the building is not found, and in that case no NORMALIZE_* field is
        // touched.
        float speedPerSecond = 1.0f;

        //基于建筑的速度力加成
        BuildingData data = GetBuildingData(buildInstId);
        int buildLevel = 1;
        if (data != null)
        {
            buildLevel = data.m_level;
            // Each level adds 5%: level 4 gives 1 + 0.05 * 4 = 1.2.
            speedPerSecond = 1.0f * (1.0f + 0.05f * buildLevel);

            //基于vip的速度力加成
            VipInfo vipInfo = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip);
            if (vipInfo != null)
            {
                // Only these three building types get a VIP bonus. All others keep the level-based
                // speed.
                switch (data.m_type)
                {
                    case BUILDING_TYPE.TANK_SCHOOL:
                        // VIP bonuses are in ten-thousandths. A createTankSpeed of 2500 gives a
                        // factor of 1.25, so a level 4 tank school runs at 1.2 * 1.25 = 1.5.
                        speedPerSecond *= 1 + vipInfo.createTankSpeed / 10000f;
                        NORMALIZE_TANKSPEED = speedPerSecond;
                        break;
                    case BUILDING_TYPE.CHANGE_FACTORY:
                        speedPerSecond *= 1 + vipInfo.refitTankSpeed / 10000f;
                        NORMALIZE_REFITSPEED = speedPerSecond;
                        break;
                    case BUILDING_TYPE.SCIENCE_SCHOOL:
                        speedPerSecond *= 1 + vipInfo.researchRate / 10000f;
                        NORMALIZE_TECHSPEED = speedPerSecond;
                        break;
                    default:
                        break;
                }
            }
        }
        return speedPerSecond;
    }

    public static int GetTankCreateTotalTime(string buildInstId, int createTime, int count)
    {
        float speedPerSecond = GetBuildingProduceSpeed(buildInstId);
        // count * createTime is multiplied as integers before the float division, and the result
        // rounds up. Three tanks of 10 seconds at speed 1.2 give 30 / 1.2 = 25. One tank of 10
        // gives 8.33, which becomes 9.
        int totalTime = Mathf.CeilToInt(count * createTime / speedPerSecond);
        return totalTime;
    }

    public static int GetTechUpgradeTotalTime(string buildInstId, int upgradeTime)
    {
        float speedPerSecond = GetBuildingProduceSpeed(buildInstId);
        // Rounded up the same way: 100 at speed 1.5 gives 66.67, which becomes 67.
        int totalTime = Mathf.CeilToInt(upgradeTime / speedPerSecond);
        return totalTime;
    }

    public static void GetRewardInfo(RewardBaseData baseData, out string rewardName, out int rewardCount, out RewardUIType rewardType,out object obj)
    {
        // These defaults keep the outputs usable for unmatched codes: an empty name, the record's
        // value as count, Normal type and a plain non-null object.
        rewardName = string.Empty;
        rewardCount = baseData.value;
        rewardType = RewardUIType.Normal;
        obj = new object();
        switch (baseData.rewardType)
        {
            case (int)RewardType.Crystal:
                rewardName = ResStrData.GetString(ResStr_Index.ST_RES_CRYSTAL);
                break;
            case (int)RewardType.Iron:
                rewardName = ResStrData.GetString(ResStr_Index.ST_RES_IRON);
                break;
            case (int)RewardType.Oil:
                rewardName = ResStrData.GetString(ResStr_Index.ST_RES_OIL);
                break;
            case (int)RewardType.Lead:
                rewardName = ResStrData.GetString(ResStr_Index.ST_RES_LEAD);
                break;
            case (int)RewardType.Titanium:
                rewardName = ResStrData.GetString(ResStr_Index.ST_RES_TITANIUM);
                break;
            case (int)RewardType.Gold:
                rewardName = ResStrData.GetString(ResStr_Index.ST_TEXT_GOLD);
                break;
            case (int)RewardType.Physical:
                // The Physical and Military names are literal strings rather than ResStrData
                // lookups. Honour and Item leave the name empty.
                rewardName = "体力";
                break;
            case (int)RewardType.Honour:
                break;
            case (int)RewardType.Military:
                rewardName = "军功";
                break;
            case (int)RewardType.Exp:
                rewardName = ResStrData.GetString(ResStr_Index.ST_TEXT_EXP);
                break;
            case (int)RewardType.Item:
                break;
            case (int)RewardType.Reputation:
                rewardName = ResStrData.GetString(ResStr_Index.ST_TEXT_PRESTIGE);
                break;
            default:
                // Any code that matches no named case is taken as an item id. A four-digit id is
                // looked up as a tank and a six-digit id as a prop; any other length keeps the
                // defaults. The defaults also stay when the lookup returns null.
                int instId = baseData.rewardType;
                //如果是坦克通过从BuildBaseDataUitl查询相应数据
                if (instId.ToString().Length == 4)
                {
                    TankPropertyInfo info = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(instId);
                    if (info != null)
                    {
                        rewardName = info.TankName;
                        rewardType = RewardUIType.Tank;
                        // obj then carries the looked-up template, so the caller can read tank or
                        // prop details according to rewardType.
                        obj = info;
                    }
                }
                //如果是道具则从BuildBaseDataUtil查询相应数据
                else if (instId.ToString().Length == 6)
                {
                    PropsTemplate info = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetPropsInfoById(instId);
                    if (info != null)
                    {
                        rewardName = info.name;
                        rewardType = RewardUIType.Prop;
                        obj = info;
                    }
                }
                break;
        }
    }

    public static void AddRewardToUser(RewardBaseData baseData, object instandId = null)
    {
        // Resource rewards add the value to the matching User field. Honour and Item change
        // nothing.
        switch (baseData.rewardType)
        {
            case (int)RewardType.Crystal:
                User.m_resource.crystal.currentValue += baseData.value;
                break;
            case (int)RewardType.Iron:
                User.m_resource.iron.currentValue += baseData.value;
                break;
            case (int)RewardType.Oil:
                User.m_resource.oil.currentValue += baseData.value;
                break;
            case (int)RewardType.Lead:
                User.m_resource.lead.currentValue += baseData.value;
                break;
            case (int)RewardType.Titanium:
                User.m_resource.titanium.currentValue += baseData.value;
                break;
            case (int)RewardType.Gold:
                User.m_resource.gold.currentValue += baseData.value;
                break;
            case (int)RewardType.Physical:
                User.m_resource.physical += baseData.value;
                break;
            case (int)RewardType.Honour:
                break;
            case (int)RewardType.Military:
                User.m_resource.military += baseData.value;
                break;
            case (int)RewardType.Exp:
                User.m_playerInfo.exp += baseData.value;
                break;
            case (int)RewardType.Item:
                break;
            case (int)RewardType.Reputation:
                User.m_resource.prestige += baseData.value;
                break;
            default:
                // Unmatched codes are treated as item ids by digit count, as in GetRewardInfo.
                int instId = baseData.rewardType;
                //坦克有4位数实例id
                if (instId.ToString().Length == 4)
                {
                    // Four-digit ids change the tank count directly by the reward value.
                    User.m_userTankData.ChangeTankCount(instId, baseData.value);
                }
                //道具有6位数实例id
                else if (instId.ToString().Length == 6)
                {
                    // A non-empty instance id on the record overrides the instandId argument. With
                    // neither, no prop is added.
                    if (!string.IsNullOrEmpty(baseData.m_instanceId))
                    {
                        instandId = baseData.m_instanceId;
                    }
                    if (instandId != null)
                    {
                        // An existing prop stack with that instance id is increased. Otherwise a
                        // new entry is created with the instance id, the template id and the
                        // count.
                        PropsInfo info = User.m_props.GetPropsInfoById(instandId.ToString());
                        if (info != null)
                        {
                            info.propsNum += baseData.value;
                        }
                        else
                        {
                            User.m_props.AddProps(instandId.ToString(), instId, baseData.value);
                        }
                    }
                }
                break;
        }
    }

    public static string GetSpriteNameFromRescourceType(ResourceType type)
    {
        // Casts the enum to int, because GetNguiAtlasResourecsSpriteName switches on int codes of
        // ResourceType.
        return UITools.GetNguiAtlasResourecsSpriteName((int)type);
    }

    public static string GetNguiAtlasResourecsSpriteName(int etype)
    {
        // Types without a sprite return an empty string. These are Physical, Honour, Military,
        // Item and any unmatched value.
        string resName = string.Empty;
        switch (etype)
        {
            case (int)ResourceType.Crystal:
                resName = "7011";
                break;
            case (int)ResourceType.Iron:
                resName = "7012";
                break;
            case (int)ResourceType.Oil:
                resName = "7013";
                break;
            case (int)ResourceType.Lead:
                resName = "7014";
                break;
            case (int)ResourceType.Titanium:
                resName = "7015";
                break;
            case (int)ResourceType.Gold:
                resName = "gold";
                break;
            case (int)ResourceType.Physical:
                resName = string.Empty;
                break;
            case (int)ResourceType.Honour:
                break;
            case (int)ResourceType.Military:
                break;
            case (int)ResourceType.Exp:
                resName = "ui_battle_exp";
                break;
            case (int)ResourceType.Item:
                break;
            case (int)ResourceType.Reputation:
                resName = "ui_battle_shengwang";
                break;
        }
        return resName;
    }

    public static string GetNguiAtlasBuildSpriteName(BUILDING_TYPE buildType)
    {
        // Unmatched building types and the two resource-point types yield an empty sprite name.
        string spriteName = string.Empty;
        switch (buildType)
        {
            case BUILDING_TYPE.COMMAND_POST:
                spriteName = "2001";
                break;
            case BUILDING_TYPE.ARMY_GROUP:
                spriteName = "2002";
                break;
            case BUILDING_TYPE.SCIENCE_SCHOOL:
                spriteName = "2003";
                break;
            case BUILDING_TYPE.BATTLE_CENTER:
                spriteName = "2004";
                break;
            case BUILDING_TYPE.STORE_HOUSE:
                spriteName = "2005";
                break;
            case BUILDING_TYPE.DOWN_STORE:
                spriteName = "2006";
                break;
            case BUILDING_TYPE.DEVICE_FACTORY:
                spriteName = "2007";
                break;
            case BUILDING_TYPE.ARMY_SCHOOL:
                spriteName = "2008";
                break;
            case BUILDING_TYPE.CRYSTAL_FACTORY:
                spriteName = "2009";
                break;
            case BUILDING_TYPE.TANK_SCHOOL:
                spriteName = "2010";
                break;
            case BUILDING_TYPE.CHANGE_FACTORY:
                spriteName = "2011";
                break;
            case BUILDING_TYPE.IRON_FATCORY:
                spriteName = "2012";
                break;
            case BUILDING_TYPE.OIL_WELL:
                spriteName = "2013";
                break;
            case BUILDING_TYPE.LEAD_FATCORY:
                spriteName = "2014";
                break;
            case BUILDING_TYPE.TAI_FATCORY:
                spriteName = "2015";
                break;
            case BUILDING_TYPE.NOMAO_RESOURCE:
                spriteName = string.Empty;
                break;
            case BUILDING_TYPE.TAI_RESOURCE:
                spriteName = string.Empty;
                break;
            default:
                break;
        }
        spriteName = string.Format("{0}", spriteName);
        return spriteName;
    }
    /// <summary>
    /// 设施速度加成以及生产队列前置设施信息的刷新
    /// </summary>
    public static void RefreshBuildingExitData()
    {
        // Collects the instance ids of tank schools, science schools and device factories, so each
        // queue owner learns which of its buildings exist.
        List<string> s_tank = new List<string>();
        List<string> s_tech = new List<string>();
        List<string> s_work = new List<string>();

        // Requires City.s_instance to exist.
        IList<Building> buildingLst = City.s_instance.GetAllExistBuilding();
        if (buildingLst != null)
        {
            for (int i = 0; i < buildingLst.Count; i++)
            {
                if (buildingLst[i].m_data.m_type == BUILDING_TYPE.TANK_SCHOOL)
                {
                    s_tank.Add(buildingLst[i].m_data.m_instanceId);
                }
                else if (buildingLst[i].m_data.m_type == BUILDING_TYPE.SCIENCE_SCHOOL)
                {
                    s_tech.Add(buildingLst[i].m_data.m_instanceId);
                }
                else if (buildingLst[i].m_data.m_type == BUILDING_TYPE.DEVICE_FACTORY)
                {
                    s_work.Add(buildingLst[i].m_data.m_instanceId);
                }
            }
        }
        // Each refresh runs only when at least one building of that type was found. With none, the
        // previously stored ids are left in place.
        if (s_tank.Count > 0)
        {
            User.m_userTankData.RefreshTankFactoryInstId(s_tank.ToArray());
        }
        if (s_tech.Count > 0)
        {
            User.m_userTechnologyData.RefreshTechFactoryInstId(s_tech.ToArray());
        }
        if (s_work.Count > 0)
        {
            User.m_userWorkShopData.RefreshWorkShopInstId(s_work.ToArray());
        }
    }

    public static int GetProductTypeById(string id)
    {
        // Inverse of the resource sprite mapping for the five resources from Crystal to Titanium.
        // Any other id returns 0.
        string spriteName = id;
        int type = 0;
        switch (spriteName)
        {
            case "7011"://晶矿
                type = (int)ResourceType.Crystal;
                break;
            case "7012"://铁矿
                type = (int)ResourceType.Iron;
                break;
            case "7013"://石油
                type = (int)ResourceType.Oil;
                break;
            case "7014"://铅矿
                type = (int)ResourceType.Lead;
                break;
            case "7015"://钛矿
                type = (int)ResourceType.Titanium;
                break;
            default:
                break;
        }
        return type;
    }
}
