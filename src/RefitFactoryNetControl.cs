/*
 * Sends the refit factory's create, finish and cancel requests and applies the server's replies to
 * the local user data. Each Request method stores its payload in a field before sending. The
 * matching Response method, registered by name in Awake, reads that field to know which building,
 * queue and tank the reply concerns. Successful replies update the creating queue, tank counts,
 * resources and server time in User, then call the feature's callback. A reply that finds its
 * field null logs an error instead of changing user data.
 */
using System;
using System.Linq;
using UnityEngine;
using LitJson;
public class RefitFactoryNetControl : MonoBehaviour
{
    /// <summary>
    /// Called once after a successful create reply and then cleared; RefitContent sets it before
    /// each request.
    /// </summary>
    public VoidDelegate OnTankCreate;

    /// <summary>
    /// Pending create payload; the create reply can only be applied while this is set.
    /// </summary>
    NetData_TankCreate _netData_TankCreate;

    /// <summary>
    /// Not cleared after use. RefitFactoryUI sets it in OnEnable and clears it in OnDisable.
    /// </summary>
    public VoidDelegate OnCreateFinish;

    NetData_TankCreateFinish _netData_TankCreateFinish;

    /// <summary>
    /// Gold deducted on a successful finish when the payload's gold flag is 1; only the
    /// two-argument overload sets it.
    /// </summary>
    int _netData_SpeedUpGold;

    /// <summary>
    /// Called once after a successful cancel reply and then cleared.
    /// </summary>
    public VoidDelegate onTankCreateCancel;

    NetData_TankCreateFinish _netData_CreateCancel;

    void Awake() 
    {
        // Handlers are passed as method-name strings, so these strings must match the method names
        // below.
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.REFIT_PRODUCE_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseRefitCreate");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.REFIT_FINISH_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseRefitCreateFinish");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.REFIT_CANCEL_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseRefitCreateCancel");
    }


    void Clear()
    {
        _netData_TankCreate = null;
        _netData_CreateCancel = null;
        _netData_TankCreateFinish = null;
    }
    
    /// <summary>
    /// 发送请求到服务器
    /// </summary>
    /// <param name="netData"></param>
    public void RequestTankCreate(NetData_TankCreate netData) 
    {
        _netData_TankCreate = netData;
        RefitFactoryNet.NetTankCreate(_netData_TankCreate);
    }
    // 回应
    public void ResponseRefitCreate(JsonData data) 
    {

        int resCode = JsonUtil.GetKeyToInt(data, "res_code");

        // A res_code of 0 means success; any other code goes to the message box to be reported.
        if (resCode == 0)
        {
            UserTankData userTankData = User.m_userTankData;

            string instId = JsonUtil.GetKeyToString(data, "instid");
            int status = JsonUtil.GetKeyToInt(data, "status");
            long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
            long endTime = JsonUtil.GetKeyToLong(data, "endtime");

            if (_netData_TankCreate != null)
            {
                
                // Server time is set first, before the new queue entry's UpdateTime call.
                ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
                TankCreatingQueueData queueData = new TankCreatingQueueData();
                queueData.BuildingInstId = _netData_TankCreate.instance_id;
                queueData.QueueInstId = instId;
                queueData.TankId = _netData_TankCreate.tempid;
                queueData.Count = _netData_TankCreate.cnt;
                queueData.Status = status;
                queueData.EndTime = endTime;
                queueData.UpdateTime();
                // Tagged with the CHANGE_FACTORY building type inside the shared creating-queue
                // list.
                queueData.m_BuildingType = BUILDING_TYPE.CHANGE_FACTORY;

                userTankData.TankCreatingQueueData.Add(queueData);

                TankPropertyInfo propertyInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_netData_TankCreate.tempid);

                // Each cost is the per-tank need times the count. For example, Need_iron 300 with
                // cnt 4 deducts 1200 iron.
                long ironCost = propertyInfo.Need_iron * _netData_TankCreate.cnt;
                long oilCost  = propertyInfo.Need_oil  * _netData_TankCreate.cnt;
                long leadCost = propertyInfo.Need_lead * _netData_TankCreate.cnt;
                long titanCost = propertyInfo.Need_titanium * _netData_TankCreate.cnt;
                // 计算并减去资源
                User.m_resource.iron.currentValue -= (int)ironCost;
                User.m_resource.oil.currentValue -= (int)oilCost;
                User.m_resource.lead.currentValue -= (int)leadCost;
                User.m_resource.titanium.currentValue -= (int)titanCost;

                if (OnTankCreate != null)
                {
                    // Cleared after running, so every create request must set it again.
                    OnTankCreate();
                    OnTankCreate = null;
                }
            }
            else
            {
                Debug.LogError(this.name + "-ResponseTankCreate:数据错误，本地数据丢失，无法处理网络回应！");
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resCode);
        }

        // Cleared on every path, so a later reply cannot reuse this payload.
        _netData_TankCreate = null;
    }

    public void RequestTankCreateFinish(NetData_TankCreateFinish netData) 
    {
        _netData_TankCreateFinish = netData;
        RefitFactoryNet.NetTankCreateFinish(_netData_TankCreateFinish);
    }

    /// <summary>
    /// Speed-up overload: stores the gold, which the reply deducts only if the payload's gold flag
    /// is 1.
    /// </summary>
    public void RequestTankCreateFinish(NetData_TankCreateFinish netData, int gold)
    {
        _netData_SpeedUpGold = gold;
        RequestTankCreateFinish(netData);
    }

    public void ResponseRefitCreateFinish(JsonData data)
    {
        int resCode = JsonUtil.GetKeyToInt(data, "res_code");

        if (resCode == 0)
        {
            UserTankData userTankData = User.m_userTankData;

            //是否有下一个
            int bhave = JsonUtil.GetKeyToInt(data, "bhave");

            if (_netData_TankCreateFinish != null)
            {
                if (_netData_TankCreateFinish.gold == 1)
                {
                    User.m_resource.gold.currentValue -= _netData_SpeedUpGold;
                }

                TankCreatingQueueData queueData = userTankData.GetQueueData(_netData_TankCreateFinish.instance_id, _netData_TankCreateFinish.instid);
                // Refitting converts tanks: Count tanks are removed from the type named by
                // Upgrade_id and added to TankId. For example, Count 5 moves 5 tanks from the
                // Upgrade_id type to the TankId type.
                userTankData.ChangeTankCount(queueData.TankPropertyInfo.Upgrade_id, queueData.Count * -1);
                userTankData.ChangeTankCount(queueData.TankId, queueData.Count);
                // The city army display is refreshed only when a City instance exists.
                if (City.s_instance != null)
                {
                    City.s_instance.m_army.ShowArmy();
                }

                // The finished entry is removed only after the counts change, because queueData is
                // read above.
                userTankData.RemoveCreateingQueueData(_netData_TankCreateFinish.instance_id, _netData_TankCreateFinish.instid);

                // When bhave is 1, the queue named by the reply's instid in this building gets
                // status 0, the new endtime and an UpdateTime call. When bhave is 2, nothing
                // changes here.
                if (bhave == 1)
                {
                    string queueId = JsonUtil.GetKeyToString(data, "instid");
                    
                    long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
                    long endTime = JsonUtil.GetKeyToLong(data, "endtime");

                    if (_netData_TankCreateFinish != null)                    {
                        
                        ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
                        TankCreatingQueueData c_queueData = userTankData.GetQueueData(_netData_TankCreateFinish.instance_id, queueId);
                        if (c_queueData != null)
                        {
                            c_queueData.Status = 0;
                            c_queueData.EndTime = endTime;
                            c_queueData.UpdateTime();
                        }
                        else
                        {
                            Debug.LogError(this.name + "-ResponseTankCreateFinish:数据错误，没有这个队列！");
                        }

                    }
                    else
                    {
                        Debug.LogError(this.name + "-ResponseTankCreateFinish:数据错误，本地数据丢失，无法处理网络回应！");
                    }
                }
                else if (bhave == 2)
                {
                }
            }
            else
            {
                Debug.LogError(this.name + "-ResponseTankCreateFinish:数据错误，本地数据丢失，无法处理网络回应！");
            }
            // Runs on every successful reply, even when the payload was missing, and is left set
            // afterwards.
            if (OnCreateFinish != null)
            {
                OnCreateFinish();
            }

        }
        else 
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resCode);
        }

        _netData_TankCreateFinish = null;
    }

    public void RequestTankCreateCancel(NetData_TankCreateFinish netData) 
    {
        _netData_CreateCancel = netData;
        RefitFactoryNet.NetTankCreateCancel(_netData_CreateCancel);
    }

    public void ResponseRefitCreateCancel(JsonData data)
    {
        int resCode = JsonUtil.GetKeyToInt(data, "res_code");

        if (resCode == 0)
        {
            UserTankData userTankData = User.m_userTankData;
            int bhave = JsonUtil.GetKeyToInt(data, "bhave");
            if (_netData_CreateCancel != null)
            {
                // 检查资源，退还资源

                TankCreatingQueueData queueData = userTankData.GetQueueData(_netData_CreateCancel.instance_id, _netData_CreateCancel.instid);
                // The refund is the unfinished share of the build time, rounded up. For example,
                // RemainingTime 30 of TotalTime 120 gives a rate of 0.25, so an iron cost of 1001
                // returns CeilToInt(250.25) = 251 iron.
                float remainTimeRate = (float)queueData.RemainingTime / (float)queueData.TotalTime;
                TankPropertyInfo propertyInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(queueData.TankId);

                long ironCost = propertyInfo.Need_iron * queueData.Count;
                long oilCost = propertyInfo.Need_oil * queueData.Count;
                long leadCost = propertyInfo.Need_lead * queueData.Count;
                long titanCost = propertyInfo.Need_titanium * queueData.Count;

                User.m_resource.iron.currentValue += Mathf.CeilToInt(ironCost * remainTimeRate);
                User.m_resource.oil.currentValue += Mathf.CeilToInt(oilCost * remainTimeRate);
                User.m_resource.lead.currentValue += Mathf.CeilToInt(leadCost * remainTimeRate);
                User.m_resource.titanium.currentValue += Mathf.CeilToInt(titanCost * remainTimeRate);

                // Removed only after the refund, because queueData supplies the times and count
                // used above.
                userTankData.RemoveCreateingQueueData(_netData_CreateCancel.instance_id, _netData_CreateCancel.instid);

                if (bhave == 0)
                {
                   
                }
                else if (bhave == 1)
                {
                    // As with finish, when bhave is 1 the reply's instid names a queue in this
                    // building, which gets status 0 and the new endtime.
                    string queueId = JsonUtil.GetKeyToString(data, "instid");

                    long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
                    long endTime = JsonUtil.GetKeyToLong(data, "endtime");

                    if (_netData_CreateCancel != null)                    {

                        ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
                        TankCreatingQueueData c_queueData = userTankData.GetQueueData(_netData_CreateCancel.instance_id, queueId);
                        if (c_queueData != null)
                        {
                            // Unlike finish, UpdateTime is not called here.
                            c_queueData.Status = 0;
                            c_queueData.EndTime = endTime;
                        }
                        else
                        {
                            Debug.LogError(this.name + "-ResponseTankCreateFinish:数据错误，没有这个队列！");
                        }

                    }
                    else
                    {
                        Debug.LogError(this.name + "-ResponseTankCreateFinish:数据错误，本地数据丢失，无法处理网络回应！");
                    }

                }
                else if (bhave == 2)
                {

                }

                // Called only on success with a stored payload, then cleared so each cancel must
                // set it again.
                if (onTankCreateCancel != null)
                {
                    onTankCreateCancel();
                    onTankCreateCancel = null;
                }
            }
            else
            {
                Debug.LogError(this.name + "-ResponseTankCreateCancel:数据错误，本地数据丢失，无法处理网络回应！");
            }

        }
        else 
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resCode);
        }
    }

    
}
