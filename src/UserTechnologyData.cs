/*
 * Keeps the player's technology levels and upgrade queue on the client. AnalyzeJsonData rebuilds
 * both lists from the server's research centre data: one level entry per fixed key, then one queue
 * entry per item in the proGroup array. Network responses then add, remove and restart queue
 * entries, and RefreshTechQueueUIData recounts the running ones after such changes.
 * UpdateTechQueueTime recomputes countdowns for running entries and sends a finish request for
 * each one that has run out. Each level entry caches config rows from BuildBaseDataUtil, with
 * TechBaseData pointing at the next level's row until the top level is reached.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Config row for one technology at one level: required centre level and reputation, upgrade time
/// defaulting to 10, five resource costs, two buff entries and an icon id.
/// </summary>
public class TechnologyBaseData : MonoBehaviour
{
    public string m_TName;
    public int m_Type;
    public int m_Level;
    public int m_CenterLevel;           //所需科研中心等级
    public int m_Reputation;            //所需声望
    public int m_UpgradeTime = 10;      //升级时间
    public int m_NeedIron;              //铁矿消耗
    public int m_NeedOil;               //石油消耗
    public int m_NeedLead;              //铅矿消耗
    public int m_NeedTitanium;          //钛矿消耗
    public int m_NeedCrystal;           //水晶消耗
    public string m_BuffType;
    public int m_BuffValue;
    public string m_Bufftype2;
    public int m_BuffValue2;
    public string m_IconId;             //科技图标
}

public class UserTechnologyData
{
    /// <summary>
    /// Values equal the type ids that AnalyzeJsonData assigns as one plus each key's position in
    /// TECHLEVEL_KEY_ARR, for example iron is 1 for "ironore" and speed is 17.
    /// </summary>
    public enum TechType
    {
        breakout = 6,
        volume = 15,
        autorock = 12,
        rockcar = 11,
        titanuim = 10,
        speed = 17,
        selfgun = 8,
        bomb = 9,
        tank = 2,
        oil = 4,
        lead = 7,
        destroy = 5,
        exp = 16,
        gun = 3,
        iron = 1,
        crystal = 14,
        build = 13,
    }

    private List<UserTechLevelData> _userTechLevelDataList = new List<UserTechLevelData>();
    public List<UserTechLevelData> UserTechLevelDataList
    {
        get { return _userTechLevelDataList; }
    }

    string[] _techFactoryInstIdArr; //科技工厂的instId

    /// <summary>
    /// First running entry in list order, set by RefreshTechQueueUIData and returned by
    /// GetCanTechUpgradeCount.
    /// </summary>
    UserTechQueueData _minQueueData; //最少时间的队列
    int _queueNum = 0;				//队列数量
    int _techFactoryNum = 0;			//科技工厂数量

    /// <summary>
    /// Sums the levels of the eight listed tank-related types only; for example, tank 3, gun 2 and
    /// the others 0 gives 5.
    /// </summary>
    public int GetTankTechTotalLevel()
    {
        int TankLevel = 0;
        for (int i = 0; i < _userTechLevelDataList.Count; i++)
        {
            switch (_userTechLevelDataList[i].m_techType)
            {
                case TechType.tank:
                case TechType.gun:
                case TechType.destroy:
                case TechType.breakout:
                case TechType.selfgun:
                case TechType.bomb:
                case TechType.rockcar:
                case TechType.autorock:
                    TankLevel += _userTechLevelDataList[i].Level;
                    break;
            }
        }

        return TankLevel;
    }

    /// <summary>
    /// Both overloads return the first level entry whose eType matches, or null when none does.
    /// </summary>
    public UserTechLevelData GetTechLevelData(TechType type)
    {
        int iType = (int)type;
        UserTechLevelData userTechLevelData = _userTechLevelDataList.Find(delegate(UserTechLevelData s)
        {
            return s.eType == iType;
        });

        return userTechLevelData;
    }

    public UserTechLevelData GetTechLevelData(int type)
    {
        UserTechLevelData userTechLevelData = _userTechLevelDataList.Find(s => s.eType == type);

        return userTechLevelData;
    }

    /// <summary>
    /// 科技等级升级完成
    /// </summary>
    /// <param name="type"></param>
    public void TechLevelUpgradeFinish(int type)
    {
        UserTechLevelData userTechLevelData = GetTechLevelData(type);
        // At the top level nothing changes; otherwise the level rises and TechBaseData moves to
        // the following level's row.
        if (!userTechLevelData.m_IsMaxLevel)
        {
            userTechLevelData.Level++;
            userTechLevelData.RefreshBaseData();
        }
    }

    public void ClearData()
    {
        // Clears the lists in place, unlike AnalyzeJsonData, which swaps in new list objects.
        _userTechLevelDataList.Clear();
        _userTechQueueDataList.Clear();

    }

    /// <summary>
    /// 刷新科技工厂
    /// </summary>
    public void RefreshTechFactoryInstId(string[] dataArr)
    {
        _techFactoryNum = 0;
        _techFactoryInstIdArr = dataArr;
        // A null array leaves the factory count at 0.
        if (_techFactoryInstIdArr != null)
        {
            _techFactoryNum = _techFactoryInstIdArr.Length;
        }
    }
    /// <summary>
    /// 刷新科技队列数据，查找可用队列
    /// </summary>
    public void RefreshTechQueueUIData()
    {
        // Every running entry (status 0) is counted in _queueNum.
        lock (_userTechQueueDataList)
        {
            _queueNum = 0;
            _minQueueData = null;

            if (_userTechQueueDataList.Count > 0)
                _minQueueData = _userTechQueueDataList.Find(s => s.Status == 0);

            if (_minQueueData != null)
            {
                _queueNum = _userTechQueueDataList.FindAll(s => s.Status == 0).Count;
            }
        }
    }

    /// <summary>
    /// 获取正在升级(进行中，排队中)状态的队列数
    /// </summary>
    /// <returns></returns>
    public UserTechQueueData GetCanTechUpgradeCount(out int num, out int maxNum)
    {
        // Values are as of the last RefreshTechQueueUIData call and are not recounted here.
        num = _queueNum;
        maxNum = _techFactoryNum;
        return _minQueueData;

    }

    private List<UserTechQueueData> _userTechQueueDataList = new List<UserTechQueueData>();
    public List<UserTechQueueData> UserTechQueueDataList
    {
        get
        {
            return _userTechQueueDataList;
        }
    }

    public void AddUserTechQueueData(UserTechQueueData data)
    {
        _userTechQueueDataList.Add(data);
    }

    public void RemoveUserTechQueueData(int type)
    {
        // Removes only the first entry of that type and does nothing when none is found.
        int index = _userTechQueueDataList.FindIndex(s => s.Type == type);
        if (index >= 0 && index < _userTechLevelDataList.Count)
        {
            _userTechQueueDataList[index] = null;
            _userTechQueueDataList.RemoveAt(index);
        }
    }

    public UserTechQueueData GetUserTechQueueData(int type)
    {
        UserTechQueueData userTechQueueData = _userTechQueueDataList.Find(s => s.Type == type);
        return userTechQueueData;
    }

    /// <summary>
    /// 获取队列等待列表
    /// </summary>
    /// <returns></returns>
    public void GetWaitingCount(out int produceCount, out int waitCount)
    {
        // Status 1 counts as waiting and 0 as in progress; finished entries, status 2, are counted
        // in neither.
        produceCount = 0;
        waitCount = 0;
        for (int i = 0; i < _userTechQueueDataList.Count; i++)
        {
            if (_userTechQueueDataList[i].Status == 1)
            {
                waitCount = waitCount + 1;
            }
            if (_userTechQueueDataList[i].Status == 0)
            {
                produceCount = produceCount + 1;
            }
        }

    }

    //由于队列需要更新，所以这里统一更新他们的时间
    public void UpdateTechQueueTime()
    {
        // Only running entries are updated; the update that finds time up sets status 2, so each
        // expired entry sends a single finish request, with gold left at 0.
        for (int i = 0; i < _userTechQueueDataList.Count; i++)
        {
            if (_userTechQueueDataList[i].Status == 0)
            {
                //计算距离结束时间
                bool isFinish = _userTechQueueDataList[i].UpdateTime();
                if (!isFinish)
                {
                    NetData_TechnologyFinish data = new NetData_TechnologyFinish();
                    data.instance_id = _userTechQueueDataList[i].BuildingId;
                    data.type = _userTechQueueDataList[i].Type;
                    NetManager.Instance.TechnologyNet.RequestTechnologyFinish(data);
                }
            }
        }
    }

    /// <summary>
    /// 解析回包数据
    /// </summary>
    /// <param name="data"></param>
    public void AnalyzeJsonData(JsonData data)
    {
        //初始化科技等级数据
        _userTechLevelDataList = new List<UserTechLevelData>();
        JsonData levelData = JsonUtil.GetKeyToJsondata(data, "data");
        // Each key's position gives the type, so position 0 is type 1; a missing key is read
        // through JsonUtil like any other.
        for (int i = 0; i < TECHLEVEL_KEY_ARR.Length; i++)
            UserTechLevelDataListAdd(i + 1, JsonUtil.GetKeyToInt(levelData, TECHLEVEL_KEY_ARR[i]));

        _userTechQueueDataList = new List<UserTechQueueData>();
        JsonData queueDatás = JsonUtil.GetKeyToJsondata(data, "proGroup");
        // BuildingId is not set on these entries. Level data has been rebuilt by this point, so
        // the FinishTime setter can find it.
        for (int i = 0; i < queueDatás.Count; i++)
        {
            JsonData queueData = queueDatás[i];
            int type = JsonUtil.GetKeyToInt(queueData, "type");
            long finishTime = JsonUtil.GetKeyToLong(queueData, "finishTime");
            int status = JsonUtil.GetKeyToInt(queueData, "status");

            UserTechQueueData userTechQueueData = new UserTechQueueData();
            userTechQueueData.Type = type;
            userTechQueueData.Status = status;
            userTechQueueData.FinishTime = finishTime;

            _userTechQueueDataList.Add(userTechQueueData);
        }
        // Recounts running entries so the queue counts match the rebuilt list.
        RefreshTechQueueUIData();
    }

    /// <summary>
    /// Seventeen keys in type order; changing their order changes which type each server value is
    /// stored under.
    /// </summary>
    private string[] TECHLEVEL_KEY_ARR = new string[]{
        "ironore", "tank", "gun", "oil","destroyer","armor","leadore",
        "self_propelled","crack","titanium","rocket_sled","rocket_attack",
        "builder_time","crystal","cache","battle_exp","speed"};

    private void UserTechLevelDataListAdd(int type, int level)
    {
        // The type number is also used as the index.
        UserTechLevelData userTechLevelData = new UserTechLevelData(type, level, type);
        userTechLevelData.RefreshBaseData();
        _userTechLevelDataList.Add(userTechLevelData);
    }
}
public class UserTechLevelData
{
    /// <summary>
    /// Set by RefreshBaseData when no config row exists for the next level.
    /// </summary>
    public bool m_IsMaxLevel;
    private TechnologyBaseData techBaseData;
    public TechnologyBaseData TechBaseData { get { return techBaseData; } }
    private TechnologyBaseData currentBaseData;
    public TechnologyBaseData CurrentBaseData { get { return currentBaseData; } }

    private int type;
    private UserTechnologyData.TechType _techType = UserTechnologyData.TechType.autorock;
    public int eType
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
            // Enum.ToObject accepts any int, so a type without a named member is still stored as
            // that number.
            _techType = (UserTechnologyData.TechType)(int)Enum.ToObject(typeof(UserTechnologyData.TechType), type);
        }
    }

    public UserTechnologyData.TechType m_techType
    {
        get
        {
            return _techType;
        }
    }

    private int level;
    public int Level { get { return level; } set { level = value; } }
    private int index;
    public int Index { get { return index; } set { index = value; } }

    public UserTechLevelData()
    {

    }
    public UserTechLevelData(int _type, int _level, int _index)
    {
        eType = _type;
        level = _level;
        index = _index;
    }

    public void RefreshBaseData()
    {
        m_IsMaxLevel = false;
        // TechBaseData holds the next level's row, whose costs and time the upgrade needs;
        // CurrentBaseData holds the present level's row.
        techBaseData = BuildBaseDataUtil.Inst.m_TechnologyDataUtil.GetTechnologyData(type, level + 1);
        if (techBaseData == null)
        {
            // At the top level both fields point to the present level's row.
            m_IsMaxLevel = true;
            techBaseData = BuildBaseDataUtil.Inst.m_TechnologyDataUtil.GetTechnologyData(type, level);
            currentBaseData = techBaseData;
        }
        else
        {
            currentBaseData = BuildBaseDataUtil.Inst.m_TechnologyDataUtil.GetTechnologyData(type, level);
        }
    }
}

/// <summary>
/// 科技队列数据，对应网络模块
/// </summary>
public class UserTechQueueData
{

    private string buildingId;
    private int type;
    private int status;
    private long finishTime;

    /// <summary>
    /// Both times stay 0 until FinishTime is set while level data exists for this type.
    /// </summary>
    private int totalTime = 0;
    private int remainingTime = 0;

    public string BuildingId
    {
        get { return buildingId; }
        set { buildingId = value; }
    }
    public int Type
    {
        get { return type; }
        set { type = value; }
    }
    public int Status
    {
        get { return status; }
        set { status = value; }
    }
    public long FinishTime
    {
        get { return finishTime; }
        set
        {
            // Setting FinishTime resets totalTime and remainingTime, so Type, and BuildingId where
            // known, must be set before it.
            UserTechLevelData userTechLevelData = User.m_userTechnologyData.GetTechLevelData(type);
            if (userTechLevelData != null)
            {
                //加速后状态下，消耗时间
                totalTime = UITools.GetTechUpgradeTotalTime(buildingId, userTechLevelData.TechBaseData.m_UpgradeTime);
                remainingTime = totalTime;
            }
            finishTime = value;
        }
    }

    public int m_TotalTime
    {
        get
        {
            return this.totalTime;
        }
    }


    public int RemainingTime
    {
        get { return remainingTime; }
    }

    /// <summary>
    /// 计算剩余时间，如果结束了返回false
    /// </summary>
    public bool UpdateTime()
    {
        if (status == 0)
        {
            // Remaining time comes from the server clock measured against finishTime; entries that
            // are not running keep their last value.
            remainingTime = (int)ServerTimeUtil.GetInstance().GetLengTime(finishTime);
            if (remainingTime <= 0)
            {
                // Marks the entry finished so later updates skip it; the false return tells
                // UpdateTechQueueTime to request completion.
                status = 2;
                remainingTime = 0;
                return false;
            }
        }

        return true;
    }
}
