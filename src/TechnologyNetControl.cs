/*
 * Sends technology and building sync requests and applies the server's answers to the local user
 * data. Start registers four response handlers by method name. Each Request method hands its
 * payload to the network layer; finish and cancel also keep it in a field, and the matching
 * response reads that field to know which technology to remove from the queue. After a successful
 * response, each handler calls its VoidDelegate: the building-sync, upgrade and cancel callbacks
 * are cleared after one call, while the finish callback stays set. Technology responses with a
 * non-zero code go to the shared message box.
 */
using LitJson;
using UnityEngine;

public class TechnologyNetControl : MonoBehaviour
{

    #region LOGIC BUILDING

    public VoidDelegate onBuildingSyn;
    /// <summary>
    /// 通知建筑物数据请求
    /// </summary>
    public void RequestBuildingDataSyn()
    {
        TechnologyNet.NetBuildingDataSyn();
    }
    /// <summary>
    /// 接收请求回应
    /// </summary>
    /// <param name="data"></param>
    private void ResponseBuildingDataSyn(JsonData data)
    {
        //                通讯错误码	ec
        int res_code = JsonUtil.GetKeyToInt(data, "res_code");

        // Only a zero code replaces the research centre and workshop data, but the one-shot
        // callback below runs on either outcome.
        if (res_code == 0)
        {
            JsonData ResearchCenterData = JsonUtil.GetKeyToJsondata(data, "ResearchCenter");
            User.m_userTechnologyData.AnalyzeJsonData(ResearchCenterData);

            JsonData DeviceWorkshopData = JsonUtil.GetKeyToJsondata(data, "DeviceWorkshop");
            User.m_userWorkShopData.AnylizeAllPropQueueJsonData(DeviceWorkshopData);
        }
        if (onBuildingSyn != null)
        {
            onBuildingSyn();
            onBuildingSyn = null;
        }
    }


    #endregion

    #region LOGIC TECHNOLOGY

    /// <summary>
    /// 通知升级
    /// </summary>
    /// 
    public VoidDelegate OnTechnologyUpgrade;

    public void RequestTechnologyUpgrade(NetData_Technology netdata)
    {
        TechnologyNet.NetTechnologyUpgrade(netdata);
    }

    /// <summary>
    /// 科技升级回应
    /// </summary>
    /// <param name="data"></param>
    private void ResponseTechnologyUpdate(JsonData data)
    {
        //                通讯错误码	ec
        int res_code = JsonUtil.GetKeyToInt(data, "res_code");
        if (res_code == 0)
        {
            string instanceId = JsonUtil.GetKeyToString(data, "instance_id");
            int type = JsonUtil.GetKeyToInt(data, "type");
            int status = JsonUtil.GetKeyToInt(data, "status");
            long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
            long endTime = JsonUtil.GetKeyToLong(data, "endtime");
            // Server time is synced first so that later UpdateTime calls measure this entry's end
            // time against the server clock.
            ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);

            //添加科技队列
            UserTechQueueData techQueueData = new UserTechQueueData();
            // BuildingId and Type are set before FinishTime because its setter looks up the level
            // data by type and computes the total time from the building id.
            techQueueData.BuildingId = instanceId;
            techQueueData.Type = type;
            techQueueData.Status = status;
            techQueueData.FinishTime = endTime;
            User.m_userTechnologyData.AddUserTechQueueData(techQueueData);
            User.m_userTechnologyData.RefreshTechQueueUIData();

            //升级所需要扣除消耗
            UserTechLevelData level = User.m_userTechnologyData.GetTechLevelData(type);
            // The level has not risen yet, so TechBaseData still holds the next level's costs,
            // which are the ones deducted here.
            long iron = level.TechBaseData.m_NeedIron;
            long oil = level.TechBaseData.m_NeedOil;
            long lead = level.TechBaseData.m_NeedLead;
            long titanium = level.TechBaseData.m_NeedTitanium;
            long crystal = level.TechBaseData.m_NeedCrystal;
            int reputation = level.TechBaseData.m_Reputation;
            User.m_resource.iron.currentValue -= (int)iron;
            User.m_resource.oil.currentValue -= (int)oil;
            User.m_resource.lead.currentValue -= (int)lead;
            User.m_resource.titanium.currentValue -= (int)titanium;
            User.m_resource.crystal.currentValue -= (int)crystal;
            User.m_resource.prestige -= reputation;

            // Cleared after one call, so each upgrade request must install its callback again, as
            // SendTechUpgrade does.
            if (OnTechnologyUpgrade != null)
            {
                OnTechnologyUpgrade();
                OnTechnologyUpgrade = null;
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(res_code, null);
        }
    }

    /// <summary>
    /// Not cleared after firing, so it runs for every successful finish response while set,
    /// including those for finish requests sent by UpdateTechQueueTime.
    /// </summary>
    public VoidDelegate OnTechnologyFinish;
    /// <summary>
    /// Holds the single pending finish request; a second request before the response overwrites it,
    /// and the response handler clears it.
    /// </summary>
    NetData_TechnologyFinish _NetData_Finish;
    int _netData_SpeedUpGold;

    public void RequestTechnologyFinish(NetData_TechnologyFinish netdata)
    {
        _NetData_Finish = netdata;
        TechnologyNet.NetTechnologyFinish(netdata);
    }

    /// <summary>
    /// Stores the gold before sending so the response can deduct it when the request's gold flag is
    /// 1.
    /// </summary>
    public void RequestTechnologyFinish(NetData_TechnologyFinish netdata, int gold)
    {
        _netData_SpeedUpGold = gold;
        RequestTechnologyFinish(netdata);
    }

    /// <summary>
    /// 通知科技完成
    /// </summary>
    /// <param name="data"></param>
    private void ResponseTechnologyFinish(JsonData data)
    {
        //                通讯错误码	ec
        int res_code = JsonUtil.GetKeyToInt(data, "res_code");
        if (res_code == 0)
        {
            string instanceId = JsonUtil.GetKeyToString(data, "instance_id");
            int type = JsonUtil.GetKeyToInt(data, "type");
            // 0是直接完成,1是完成当前,队列里有下一个,2是队列里没有任务啦
            int bHave = JsonUtil.GetKeyToInt(data, "bhave");
            int status = JsonUtil.GetKeyToInt(data, "status");
            long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
            long endTime = JsonUtil.GetKeyToLong(data, "endtime");
            // Without the stored request the response cannot tell which entry to remove, so it
            // only logs an error.
            if (_NetData_Finish != null)
            {
                // Automatic finish requests from UpdateTechQueueTime leave gold at 0, so only
                // speed-ups charge gold.
                if (_NetData_Finish.gold == 1)//使用加速
                {
                    User.m_resource.gold.currentValue -= _netData_SpeedUpGold;
                }
                //移除队列状态，立即完成，
                User.m_userTechnologyData.RemoveUserTechQueueData(_NetData_Finish.type);
                // The entry is removed first, then the level rises and its base data moves on to
                // the next step.
                User.m_userTechnologyData.TechLevelUpgradeFinish(_NetData_Finish.type);

                // When bhave is 1, the server has started the next queued technology, named by the
                // response's type: its end time is reset, it becomes running and its remaining
                // time is recomputed at once.
                if (bHave == 1)
                {
                    ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
                    UserTechQueueData queueData = User.m_userTechnologyData.GetUserTechQueueData(type);
                    //下一个任务必然也为库里，直接同步队列
                    queueData.FinishTime = endTime;
                    queueData.Status = 0;
                    queueData.UpdateTime();
                }
                else if (bHave == 2)
                {
                    //删除队列，不需要动作了
                }

                //我们只需修改status，整体判定成功后 修改所有特定队列
                User.m_userTechnologyData.RefreshTechQueueUIData();
                // Tank fight power is recomputed after every successful finish that had a stored
                // request.
                User.m_userTankData.RefreshAllTankFightPower();
            }
            else
            {
                Debug.LogError(this.name + "-ResponseTechnologyFinish:数据错误，本地数据丢失，无法处理网络回应！");
            }
            if (OnTechnologyFinish != null)
            {
                OnTechnologyFinish();
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(res_code, null);
        }
        // Cleared on both success and error, so the next finish request starts without a stale
        // payload.
        _NetData_Finish = null;
    }

    /// <summary>
    /// 通知科技取消
    /// </summary>
    public VoidDelegate OnTechnologyCancel;
    NetData_Technology _NetData_Cancel;

    public void RequestTechnologyCancel(NetData_Technology netdata)
    {
        _NetData_Cancel = netdata;
        TechnologyNet.NetTechnologyCancel(netdata);
    }

    private void ResponseTechnologyCancel(JsonData data)
    {
        //                通讯错误码	ec
        int res_code = JsonUtil.GetKeyToInt(data, "res_code");
        if (res_code == 0)
        {
            string instanceId = JsonUtil.GetKeyToString(data, "instance_id");
            int type = JsonUtil.GetKeyToInt(data, "type");
            //0是直接完成,1是完成当前,队列里有下一个,2是队列里没有任务啦
            int bHave = JsonUtil.GetKeyToInt(data, "bhave");
            int status = JsonUtil.GetKeyToInt(data, "status");
            long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
            long endTime = JsonUtil.GetKeyToLong(data, "endtime");
            if (_NetData_Cancel != null)
            {
                //取消后退回资源 比例为剩余时间/总共时间
                UserTechQueueData queue = User.m_userTechnologyData.GetUserTechQueueData(_NetData_Cancel.type);
                // The refund share is the time still left over the total; for example, 60 left of
                // 240 gives 0.25, so an iron cost of 1000 returns 250.
                float scale = ((float)queue.RemainingTime) / ((float)queue.m_TotalTime);
                //取消后退回资源
                UserTechLevelData level = User.m_userTechnologyData.GetTechLevelData(_NetData_Cancel.type);
                long iron = level.TechBaseData.m_NeedIron;
                long oil = level.TechBaseData.m_NeedOil;
                long lead = level.TechBaseData.m_NeedLead;
                long titanium = level.TechBaseData.m_NeedTitanium;
                long crystal = level.TechBaseData.m_NeedCrystal;
                int reputation = level.TechBaseData.m_Reputation;
                // Each refund rounds up, so 333 × 0.25 = 83.25 returns 84.
                User.m_resource.iron.currentValue += Mathf.CeilToInt(iron * scale);
                User.m_resource.oil.currentValue += Mathf.CeilToInt(oil * scale);
                User.m_resource.lead.currentValue += Mathf.CeilToInt(lead * scale);
                User.m_resource.titanium.currentValue += Mathf.CeilToInt(titanium * scale);
                User.m_resource.crystal.currentValue += Mathf.CeilToInt(crystal * scale);
                User.m_resource.prestige += Mathf.CeilToInt(reputation * scale);

                //移除队列状态
                User.m_userTechnologyData.RemoveUserTechQueueData(_NetData_Cancel.type);
            }
            // Runs whether or not the stored request was found; the next entry gets the new end
            // time as in the finish handler, and a missing entry is skipped.
            if (bHave == 1)
            {
                ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
                UserTechQueueData qLocal = User.m_userTechnologyData.GetUserTechQueueData(type);

                if (qLocal != null)
                {
                    //下一个任务必然也为库里，直接同步队列
                    qLocal.FinishTime = endTime;
                    qLocal.Status = 0;
                    qLocal.UpdateTime();
                }
            }
            else if (bHave == 2)
            {
                //删除队列，不需要动作了
            }
            User.m_userTechnologyData.RefreshTechQueueUIData();

            if (OnTechnologyCancel != null)
            {
                OnTechnologyCancel();
                OnTechnologyCancel = null;
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(res_code, null);
        }
    }

    /// <summary>
    /// 通知科技加速
    /// </summary>
    public void RequestTechnologySpeedUp(NetData_Technology netdata)
    {
        TechnologyNet.NetTechnologySpeedUp(netdata);
    }

    /// <summary>
    /// Only reports a non-zero code to the message box; a success changes no data.
    /// </summary>
    private void ResponseTechnologySpeedUp(JsonData data)
    {
        //                通讯错误码	ec
        int res_code = JsonUtil.GetKeyToInt(data, "res_code");
        if (res_code == 0)
        {
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(res_code, null);
        }
    }

    #endregion
	
	private void Start()
    {
        // Handlers are private and named by string, so these names must match the method names
        // exactly.
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.BUILDINGDATASYN_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseBuildingDataSyn");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.TECHNOLOGY_UPGRADE_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseTechnologyUpdate");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.TECHNOLOGY_FINISH_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseTechnologyFinish");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.TECHNOLOGY_CANCEL_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseTechnologyCancel");
    }
}

#region NET TECHNOLOGY

/// <summary>
/// 科技网络操作
/// </summary>
public class NetData_Technology
{
    public string instance_id;  //所升级的科研中心id
    public int type; //科技编号
}

/// <summary>
/// 科技网络操作，完成网络操作
/// </summary>
public class NetData_TechnologyFinish
{
    public string instance_id;  //所升级的科研中心id
    public int type; //科技编号
    public int gold; //1使用加速，0不使用
}

#endregion
