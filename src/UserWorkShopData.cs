/*
 * Holds the player's workshop production queue as parsed from server JSON, along with the workshop
 * building instance ids whose count is used as the factory count. AnylizeAllPropQueueJsonData
 * replaces the whole queue and then caches the producing entry and count through
 * RefreshWorkQueueUIData. AnylizePropProduceJsonData appends one entry and leaves that cache
 * untouched. GetCanProduceCount only returns the cached values, so it matches the queue as of the
 * last refresh. UpdateTechQueueTime advances the timers and asks the server to finish entries
 * whose time has run out.
 */
using System.Collections.Generic;
using LitJson;

public class UserWorkShopData
{

    private List<WorkShopPropData> m_WorkShopPropDataList = new List<WorkShopPropData>();

    private List<WorkShopPropQueueData> m_WorkShopPropQueueDataList = new List<WorkShopPropQueueData>();

    /// <summary>
    /// Set by RefreshWorkShopInstId; its length becomes _workFactoryNum, which GetCanProduceCount
    /// reports as the maximum.
    /// </summary>
    private string[] _workShopInstIdArr = null;

    //正在生产的队列
    private WorkShopPropQueueData _minQueueData = null;

    //已经存在的队列数量
    private int _queueNum = 0;

    //工厂数量
    private int _workFactoryNum = 0;

    public UserWorkShopData()
    {

    }

    /// <summary>
    /// Returns the first entry in m_WorkShopPropDataList with a matching m_Id, or null when none
    /// matches.
    /// </summary>
    public WorkShopPropData GetWorkShowPropDataById(int id)
    {
        return m_WorkShopPropDataList.Find(s => { return s.m_Id == id; });
    }

    /// <summary>
    /// Returns the first entry with status 0 (producing), or null when the queue is empty or
    /// nothing is producing.
    /// </summary>
    public WorkShopPropQueueData GetWorkdingQueueData()
    {
        if (m_WorkShopPropQueueDataList.Count > 0)
        {
            return m_WorkShopPropQueueDataList.Find(s => { return s.m_Status == 0; });
        }
        return null;
    }

    public void RefreshWorkShopInstId(string[] dataArr)
    {
        // The count is reset before the array is read, so a null array leaves zero factories.
        _workFactoryNum = 0;
        _workShopInstIdArr = dataArr;
        if (_workShopInstIdArr != null)
        {
            _workFactoryNum = _workShopInstIdArr.Length;
        }
    }

    /// <summary>
    /// _queueNum is 1 when any entry is producing and 0 otherwise, even when several entries have
    /// status 0. The lock covers only this method's own reads.
    /// </summary>
    public void RefreshWorkQueueUIData()
    {
        lock (m_WorkShopPropQueueDataList)
        {
            _queueNum = 0;
            _minQueueData = null;
            if (m_WorkShopPropQueueDataList.Count > 0)
            {
                _minQueueData = m_WorkShopPropQueueDataList.Find(s => { return s.m_Status == 0; });
            }

            if (_minQueueData != null)
            {
                _queueNum = 1;
            }
        }
    }

    /// <summary>
    /// 得到可以生产的数量
    /// </summary>
    /// <param name="num">已经生产的数量</param>
    /// <param name="maxNum">工厂数量</param>
    /// <returns></returns>
    public WorkShopPropQueueData GetCanProduceCount(out int num, out int maxNum)
    {
        // Both out values and the returned entry come from the last RefreshWorkQueueUIData call,
        // not from the list as it is now.
        num = _queueNum;
        maxNum = _workFactoryNum;

        return _minQueueData;
    }

    /// <summary>
    /// Returns the field itself rather than a copy, so callers see later parses and removals, and
    /// any changes they make land in this queue.
    /// </summary>
    public List<WorkShopPropQueueData> WorkShopPropQueueDataList
    {
        get
        {
            return m_WorkShopPropQueueDataList;
        }
    }

    /// <summary>
    /// Linear scan on m_QueueId that returns the first match or null.
    /// </summary>
    public WorkShopPropQueueData GetPropQueueDataById(int id)
    {
        for (int i = 0; i < m_WorkShopPropQueueDataList.Count; i++)
        {
            if (m_WorkShopPropQueueDataList[i].m_QueueId == id)
            {
                return m_WorkShopPropQueueDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Removes only the first entry with this queue id. An unknown id leaves the list unchanged.
    /// </summary>
    public void RemovePropQueueDataById(int id)
    {
        WorkShopPropQueueData data = GetPropQueueDataById(id);
        if (data != null)
        {
            m_WorkShopPropQueueDataList.Remove(data);
            data = null;
        }
    }

    /// <summary>
    /// 获取等待的数量
    /// </summary>
    /// <param name="produceCount"></param>
    /// <param name="waitCount"></param>
    /// <returns></returns>
    public void GetWaitingCount(out int produceCount, out int waitCount)
    {
        // Status 2 (done) entries count toward neither total. For example, statuses 0, 1, 1, 2
        // give produceCount 1 and waitCount 2.
        produceCount = 0;
        waitCount = 0;
        for (int i = 0; i < m_WorkShopPropQueueDataList.Count; i++)
        {
            if (m_WorkShopPropQueueDataList[i].m_Status == 1)
            {
                waitCount++;
            }

            if (m_WorkShopPropQueueDataList[i].m_Status == 0)
            {
                produceCount++;
            }
        }
    }

    #region 道具解析

    public void AnylizeAllPropQueueJsonData(JsonData data)
    {
        // The list is cleared before parsing. Null data or a missing "proGroup" key therefore
        // leaves an empty queue, and the refresh at the end resets the cached values to none and
        // 0.
        m_WorkShopPropQueueDataList.Clear();
        if (data != null)
        {
            JsonData queueDataList = JsonUtil.GetKeyToJsondata(data, "proGroup");
            if (queueDataList != null)
            {
                for (int i = 0; i < queueDataList.Count; i++)
                {
                    JsonData propData = queueDataList[i];
                    // Null elements of the array are skipped, so the list can be shorter than the
                    // JSON array.
                    if (propData != null)
                    {
                        WorkShopPropQueueData propQueueData = AnylizePropQueueJsonData(propData);
                        m_WorkShopPropQueueDataList.Add(propQueueData);
                    }
                }
            }
        }

        //更新UI数据
        RefreshWorkQueueUIData();
    }

    /// <summary>
    /// Builds one entry from a produce response. Ids, status and end time come from the JSON; the
    /// prop type and count come from the request's net data. The entry is appended without calling
    /// RefreshWorkQueueUIData.
    /// </summary>
    public void AnylizePropProduceJsonData(JsonData data, NetData_WorkShopPropProduce netData)
    {
        if (data != null)
        {
            string id = JsonUtil.GetKeyToString(data, "instance_id");
            int queueId = JsonUtil.GetKeyToInt(data, "id");
            int status = JsonUtil.GetKeyToInt(data, "status");
            long nowtime = JsonUtil.GetKeyToLong(data, "nowtime");
            // Read with the long getter, as it is stored into a long.
            long endtime = JsonUtil.GetKeyToLong(data, "endtime");

            // The server clock is set before UpdateTime runs at the end, so the remaining time is
            // measured against this response's current time.
            ServerTimeUtil.GetInstance().SetServerLongTime(nowtime);

            WorkShopPropQueueData propQueueData = new WorkShopPropQueueData();
            propQueueData.m_BuildInstId = id;
            propQueueData.m_QueueId = queueId;
            propQueueData.m_PropId = netData.type;
            propQueueData.m_Status = status;
            propQueueData.m_EndTime = endtime;
            propQueueData.m_Count = netData.num;

            WorkShopPropBaseData propbaseData = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetWorkShopPropDataById(netData.type);
            propQueueData.PropInfo = propbaseData;
            // As in AnylizePropQueueJsonData, the whole order's time: one unit's time by the count.
            propQueueData.m_TotalTime = propbaseData.m_CreateTime * netData.num;
            // Remaining time starts at the full total. UpdateTime replaces it from the end time
            // only when the status is 0 and the end time is non-zero, so a waiting entry keeps the
            // full total.
            propQueueData.m_RemainingTime = propQueueData.m_TotalTime;
            propQueueData.UpdateTime();

            m_WorkShopPropQueueDataList.Add(propQueueData);
        }
    }

    /// <summary>
    /// Parses one entry of the full queue. No instance id is read here, so m_BuildInstId is the
    /// empty string for these entries.
    /// </summary>
    private WorkShopPropQueueData AnylizePropQueueJsonData(JsonData queueData)
    {
        int id = JsonUtil.GetKeyToInt(queueData, "id");
        int propId = JsonUtil.GetKeyToInt(queueData, "type");
        long finishTime = JsonUtil.GetKeyToLong(queueData, "finishTime");
        int num = JsonUtil.GetKeyToInt(queueData, "num");
        int status = JsonUtil.GetKeyToInt(queueData, "status");

        WorkShopPropQueueData propQueueData = new WorkShopPropQueueData();
        propQueueData.m_BuildInstId = string.Empty;
        propQueueData.m_QueueId = id;
        propQueueData.m_PropId = propId;
        propQueueData.m_EndTime = finishTime;
        propQueueData.m_Count = num;
        propQueueData.m_Status = status;

        WorkShopPropBaseData propbaseData = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetWorkShopPropDataById(propId);
        propQueueData.PropInfo = propbaseData;
        // One unit's create time multiplied by the count. For example, 30 × 4 gives m_TotalTime
        // 120.
        propQueueData.m_TotalTime = propbaseData.m_CreateTime * num;
        propQueueData.m_RemainingTime = propQueueData.m_TotalTime;
        propQueueData.UpdateTime();

        return propQueueData;
    }

    #endregion

    /// <summary>
    /// Only producing entries are updated. UpdateTime returns false only when it moves an entry to
    /// status 2, so the finish request with flag 0 goes out once per entry and later calls skip
    /// that entry.
    /// </summary>
    public void UpdateTechQueueTime()
    {
        for (int i = 0; i < m_WorkShopPropQueueDataList.Count; i++)
        {
            if (m_WorkShopPropQueueDataList[i].m_Status == 0)
            {
                bool b = m_WorkShopPropQueueDataList[i].UpdateTime();
                if (!b)
                {
                    NetManager.Instance.WorkShopNet.RequestPropProduceFinish(m_WorkShopPropQueueDataList[i].m_BuildInstId,
                        m_WorkShopPropQueueDataList[i].m_QueueId, 0);
                }
            }
        }
    }
}


/// <summary>
/// A prop id and count whose base data is looked up on first access.
/// </summary>
public class WorkShopPropData
{
    public int m_Id;
    public int m_Count;

    private WorkShopPropBaseData baseData;

    public WorkShopPropData()
    {

    }

    public WorkShopPropBaseData PropInfo
    {
        get
        {
            // The lookup result is cached on first read, so changing m_Id afterwards does not
            // change PropInfo.
            if (baseData == null)
            {
                baseData = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetWorkShopPropDataById(m_Id);
            }
            return baseData;
        }
    }
}

/// <summary>
/// WorkShopPropQueueData.m_Status: 0 producing, 1 waiting, 2 done.
/// </summary>
public enum QueueProduceStatus
{
    /// <summary>
    /// Only the producing value has a name; the code elsewhere compares m_Status with the raw
    /// integers.
    /// </summary>
    TECHUSING = 0,
}

/// <summary>
/// One production order: which prop, how many, its queue and building ids, its status and its
/// timing.
/// </summary>
public class WorkShopPropQueueData
{
    public string m_BuildInstId;

    public int m_QueueId;

    public int m_PropId;

    public int m_Count;

    /// <summary>
    /// A new entry counts as waiting until a parser or UpdateTime sets its status.
    /// </summary>
    public int m_Status = 1;

    /// <summary>
    /// Server time at which production ends. A value of 0 stops UpdateTime from counting down.
    /// </summary>
    public long m_EndTime;

    /// <summary>
    /// Whole-order duration, create time × count. The producing item uses it as the slider's
    /// denominator.
    /// </summary>
    public int m_TotalTime;

    public int m_RemainingTime;

    private WorkShopPropBaseData baseData;

    private PropsTemplate _templateData;

    public WorkShopPropQueueData()
    {

    }

    /// <summary>
    /// Parsers use the setter to supply base data they have already looked up. Otherwise the getter
    /// looks it up by m_PropId and caches the result.
    /// </summary>
    public WorkShopPropBaseData PropInfo
    {
        get
        {
            if (baseData == null)
            {
                baseData = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetWorkShopPropDataById(m_PropId);
            }
            return baseData;
        }
        set
        {
            baseData = value;
        }
    }

    /// <summary>
    /// Props template for m_PropId, fetched and cached on first read, like PropInfo.
    /// </summary>
    public PropsTemplate PropTemplateInfo
    {
        get
        {
            if (_templateData == null)
            {
                _templateData = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetPropsInfoById(m_PropId);
            }
            return _templateData;
        }
    }

    /// <summary>
    /// Returns true unless this call moved the entry to done. Remaining time comes from the time
    /// left until m_EndTime and is clamped at 0 when it runs out. Entries that are not producing,
    /// or that have no end time, are left as they are.
    /// </summary>
    public bool UpdateTime()
    {
        if (m_Status == 0 && m_EndTime != 0)
        {
            m_RemainingTime = (int)ServerTimeUtil.GetInstance().GetLengTime(m_EndTime);
            if (m_RemainingTime <= 0)
            {
                m_RemainingTime = 0;
                m_Status = 2;
                return false;
            }
        }
        return true;
    }
}
