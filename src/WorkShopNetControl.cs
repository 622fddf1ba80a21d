/*
 * Pairs each workshop prop request with its reply. A Request method builds the payload, keeps it
 * in a field and sends it through WorkShopNet. The matching response handler, registered in Start,
 * uses that payload to update local resources, props and the workshop queue, then refreshes the
 * queue UI and fires a callback. Each kind keeps only one payload field, so a second request of
 * the same kind sent before the reply replaces the first. The produce and cancel callbacks fire
 * once and are cleared; the finish callback stays set.
 */
using UnityEngine;
using LitJson;

public class WorkShopNetControl : MonoBehaviour
{
    public VoidDelegate onPropProduce;
    NetData_WorkShopPropProduce _netData_PropProduce;

    NetData_WorkShopPropFinish _netData_PropFinish;
    int _netData_SpeedGold;

    public VoidDelegate onPropFinish;

    NetData_WorkShopPropCancel _netData_PropCancel;
    public VoidDelegate onPropCancel;

    void Start()
    {
        // Handlers are registered by method name, so renaming ResponsePropProduce or the other two
        // breaks the link without a compile error.
        NetworkUtil.RegisterResponseMethod((int)NetworkProtocol.PROTOCOL_WORKSHOP_CREATE_PROP_RESPONSE, SERVER_TYPE.ROOM, this, "ResponsePropProduce");
        NetworkUtil.RegisterResponseMethod((int)NetworkProtocol.PROTOCOL_WORKSHOP_FINISH_PROP_RESPONSE, SERVER_TYPE.ROOM, this, "ResponsePropProduceFinish");
        NetworkUtil.RegisterResponseMethod((int)NetworkProtocol.PROTOCOL_WORKSHOP_CANCEL_POP_RESPONSE, SERVER_TYPE.ROOM, this, "ResponsePropProduceCancel");
    }

    #region  制造道具

    //制造道具请求
    public void RequestPropProduce(string instanceid, int type, int num)
    {
        NetData_WorkShopPropProduce produceData = new NetData_WorkShopPropProduce();
        produceData.instance_id = instanceid; //设施ID,非templateId
        produceData.type = type;   //道具ID,非templaterId
        produceData.num = num;  //道具数量
        _netData_PropProduce = produceData;
        WorkShopNet.NetPropProduce(produceData);
    }

    void ResponsePropProduce(JsonData data)
    {
        // A res_code of 0 means success. Any other code goes to the message box error handler, and
        // nothing local changes.
        int res_code = JsonUtil.GetKeyToInt(data, "res_code");
        if (res_code == 0)
        {
            #region 本地数据修改
            if (_netData_PropProduce != null)
            {
                WorkShopPropBaseData propInfo = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetWorkShopPropDataById(_netData_PropProduce.type);
                // Costs are charged locally only after the server confirms. Crystal and the skill
                // book stack each drop by the per-unit cost times the count; for example, 50
                // crystal each for 3 props takes 150.
                User.m_resource.crystal.currentValue -= propInfo.m_Crystal * _netData_PropProduce.num;
                PropsInfo honor = User.m_props.GetPropsInfoByTemplateId(UserProps.KSkillBookId);
                // Without a skill book stack, nothing is deducted for that cost.
                if (honor != null)
                    User.m_props.UpdatePropsCountByTemplateId(UserProps.KSkillBookId, honor.propsNum - propInfo.m_Honor * _netData_PropProduce.num);
                // Queue entries are built from the reply together with the kept request.
                User.m_userWorkShopData.AnylizePropProduceJsonData(data, _netData_PropProduce);
                User.m_userWorkShopData.RefreshWorkQueueUIData();
                // Cleared so that a repeated reply finds no payload and only logs.
                _netData_PropProduce = null;
                if (onPropProduce != null) //发出制造道具通知
                {
                    onPropProduce();
                    // Cleared after firing, so callers must set it again before each request.
                    onPropProduce = null;
                }
            }
            else
            {
                Debug.Log("WorkShopNetControl:ResponsePropProduce:保存的数据存储异常");
            }
            #endregion
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(res_code);
        }
    }
    #endregion

    #region  道具生产完成

    //道具生产完成请求
    public void RequestPropProduceFinish(string instanceid, int id, int gold)
    {
        NetData_WorkShopPropFinish finishData = new NetData_WorkShopPropFinish();
        finishData.instance_id = instanceid; //设施ID,非templateId
        finishData.id = id;   //队列ID,
        finishData.gold = gold;  //是否消耗金币，0代表不消耗，1代表消耗
        _netData_PropFinish = finishData;
        WorkShopNet.NetPropProduceFinish(finishData);
    }

    /// <summary>
    /// Stores the gold price used if the reply confirms a gold finish. The three-argument form
    /// keeps whatever price was stored last.
    /// </summary>
    public void RequestPropProduceFinish(string instanceid, int id, int gold, int speedGold)
    {
        _netData_SpeedGold = speedGold;
        RequestPropProduceFinish(instanceid, id, gold);
    }

    void ResponsePropProduceFinish(JsonData data)
    {
        int res_code = JsonUtil.GetKeyToInt(data, "res_code");
        if (res_code == 0)
        {
            #region 本地数据修改
            int bhave = JsonUtil.GetKeyToInt(data, "bhave");
            //道具产出
            string instid = JsonUtil.GetKeyToString(data, "instid");
            int useId = JsonUtil.GetKeyToInt(data, "type");
            int value = JsonUtil.GetKeyToInt(data, "value");
            // The produced props are added from the reply itself, whether or not a finish payload
            // was kept.
            User.m_props.AddProps(instid, useId, value);//数据产出

            if (_netData_PropFinish != null)
            {
                // Gold is deducted only for a finish requested with gold set to 1.
                if (_netData_PropFinish.gold == 1)
                {
                    User.m_resource.gold.currentValue -= _netData_SpeedGold;
                }
                User.m_userWorkShopData.RemovePropQueueDataById(_netData_PropFinish.id);
            }
            // When bhave is 1, the reply's id, nowtime and endtime start the next queue entry.
            // Server time is set first so that UpdateTime measures against the reply's clock.
            if (bhave == 1)
            {
                int nextId = JsonUtil.GetKeyToInt(data, "id");
                long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
                long endTime = JsonUtil.GetKeyToLong(data, "endtime");

                ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
                WorkShopPropQueueData propQueueData = User.m_userWorkShopData.GetPropQueueDataById(nextId);
                propQueueData.m_EndTime = endTime;
                propQueueData.m_Status = (int)QueueProduceStatus.TECHUSING;
                propQueueData.UpdateTime();
            }
            else if (bhave == 2)
            {
            }
            #endregion
            User.m_userWorkShopData.RefreshWorkQueueUIData();
            if (onPropFinish != null)
            {
                // Not cleared, so it fires on every later successful finish.
                onPropFinish();
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(res_code);
        }
    }
    #endregion

    #region  取消生产道具
    //取消生产道具请求
    public void RequestPropProduceCancel(string instanceid, int id)
    {
        NetData_WorkShopPropCancel cancelData = new NetData_WorkShopPropCancel();
        cancelData.instance_id = instanceid; //设施ID,非templateId
        cancelData.id = id;   //队列ID,
        _netData_PropCancel = cancelData;
        WorkShopNet.NetPropProduceCancel(cancelData);
    }

    void ResponsePropProduceCancel(JsonData data)
    {
        int res_code = JsonUtil.GetKeyToInt(data, "res_code");
        if (res_code == (int)ResponseCode.RESPONSE_SUCCESS)
        {
            #region 本地数据修改

            int bhave = JsonUtil.GetKeyToInt(data, "bhave");

            //生产道具材料返还 判断队列生产进度
            if (_netData_PropCancel != null)
            {
                WorkShopPropQueueData propQueueData = User.m_userWorkShopData.GetPropQueueDataById(_netData_PropCancel.id);
                // The refund fraction is remaining time over total time: 40 of 100 seconds left
                // gives 0.4.
                float factotTime = (float)propQueueData.m_RemainingTime / (float)propQueueData.m_TotalTime;

                WorkShopPropBaseData propInfo = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetWorkShopPropDataById(propQueueData.m_PropId);
                // Refunds round up: 33 crystal each for 2 props at 0.4 gives 26.4, returned as 27.
                User.m_resource.crystal.currentValue += Mathf.CeilToInt(propInfo.m_Crystal * propQueueData.m_Count * factotTime);
                PropsInfo honor = User.m_props.GetPropsInfoByTemplateId(UserProps.KSkillBookId);
                // An order that took the last ones dropped the stack, which then gets nothing back.
                if (honor != null)
                    User.m_props.UpdatePropsCountByTemplateId(UserProps.KSkillBookId, honor.propsNum + Mathf.CeilToInt(propInfo.m_Honor * propQueueData.m_Count * factotTime));
                // Removed only after the refund, which reads the entry's count, times and prop id.
                User.m_userWorkShopData.RemovePropQueueDataById(_netData_PropCancel.id);
            }
            if (bhave == 1)
            {
                int nextId = JsonUtil.GetKeyToInt(data, "id");
                long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
                long endTime = JsonUtil.GetKeyToLong(data, "endtime");

                ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
                WorkShopPropQueueData propQueueData = User.m_userWorkShopData.GetPropQueueDataById(nextId);
                propQueueData.m_EndTime = endTime;
                propQueueData.m_Status = (int)QueueProduceStatus.TECHUSING;
                propQueueData.UpdateTime();
            }
            else if (bhave == 2)
            {
            }
            #endregion
            User.m_userWorkShopData.RefreshWorkQueueUIData();
            if (onPropCancel != null)
            {
                onPropCancel();
                onPropCancel = null;
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(res_code);
        }
    }
    #endregion
}
