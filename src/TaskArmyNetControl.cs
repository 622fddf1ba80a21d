/*
 * Sends army requests to the room server and applies the replies to the client's User state. The
 * requests cover marching to a base, queue operations such as speed-up or recall, saving the
 * defence formation, repairing tanks, and sending, updating and configuring garrisons. Each
 * Request method builds a small NetData object and keeps it, along with any gold or repair cost,
 * in a field before handing it to TaskArmyNet. The Response method registered for it in Start
 * reads res_code and uses that stored request to adjust tank counts, resources and queue lists.
 * UserTaskExecuteData holds the three queue lists parsed from server JSON, and its timer pass
 * calls back into this control when a countdown ends.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Reply handlers are registered in Start by method name as strings, so renaming a Response method
/// silently breaks its registration, and no reply can be handled before Start has run.
/// </summary>
public class TaskArmyNetControl : MonoBehaviour
{

    #region PVM

    /// <summary>
    /// Fired once after a successful march reply and then cleared, so a caller must set it again
    /// before each march request.
    /// </summary>
    public VoidDelegate onPVNBattle;
    /// <summary>
    /// Last march request; the reply reads its formation back to take the sent tanks out of the
    /// player's stock.
    /// </summary>
    private NetData_BattlePVM _netData_BattlePvm;

    #endregion PVM

    #region TroopsUpdate

    /// <summary>
    /// The request matched to the troops reply being handled; a reply replaces it with the oldest
    /// pending entry when one exists.
    /// </summary>
    private NetData_TroopsUpdate _netData_TroopsUpdate;
    /// <summary>
    /// Requests sent but not yet answered, in send order; each reply is paired with the head of
    /// this queue, so replies must arrive in the same order.
    /// </summary>
    private Queue<NetData_TroopsUpdate> _pendingTroopsUpdates = new Queue<NetData_TroopsUpdate>();

    /// <summary>
    /// Gold cost of the latest speed-up, shared by troop updates and garrison updates; it is
    /// deducted only when the matching reply's request has opt 1.
    /// </summary>
    private int _netData_SpeedUpGold = 0;
    /// <summary>
    /// Not cleared after firing, unlike the one-shot callbacks here, so it runs on every successful
    /// troops reply and every reply with result 128.
    /// </summary>
    public VoidDelegate onTroopsUpdate;
    /// <summary>
    /// Fired once after a successful formation save, then cleared.
    /// </summary>
    public VoidDelegate onSaveFormation;
    #endregion TroopsUpdate

    #region SaveFormation

    /// <summary>
    /// The whole formation passed to the last save request, empty slots included, so the reply can
    /// write every slot back; set to null after a successful save.
    /// </summary>
    private TankFormationData[] _netData_SaveFormation;

    #endregion SaveFormation

    #region RepairTank
    /// <summary>
    /// Last repair request; cleared after a successful reply.
    /// </summary>
    private NetData_RepairTank _netData_RepairTank;

    /// <summary>
    /// Cost passed with the repair request; it is taken from crystal or gold, by the request type,
    /// only after the reply succeeds.
    /// </summary>
    private int _repairValue;
    /// <summary>
    /// Receives the res_code of the repair reply, whether it succeeded or not, and is then cleared.
    /// </summary>
    public IntDelegate onRepairTank;
    #endregion RepairTank

    public VoidDelegate onGarrison;
    /// <summary>
    /// Last garrison dispatch; its tanks are subtracted from stock when the reply succeeds.
    /// </summary>
    private NetData_BattlePVM _netData_Garrison;

    #region UpdateGarrison

    /// <summary>
    /// Kept after firing, so it runs on every successful garrison queue reply.
    /// </summary>
    public VoidDelegate onUpdateGarrison;
    private NetData_TroopsUpdate _netData_UpdateGarrison;
    /// <summary>
    /// Garrison update requests awaiting replies, paired in send order like the troops queue.
    /// </summary>
    private Queue<NetData_TroopsUpdate> _pendingGarrisonUpdates = new Queue<NetData_TroopsUpdate>();

    #endregion

    #region GarrionOption

    public VoidDelegate onGarrisonOption;
    /// <summary>
    /// Last option request; only its type is read back, and only after success.
    /// </summary>
    private NetData_TroopsUpdate _netData_GarrisonOption;

    #endregion

    #region GarrisonStatus

    /// <summary>
    /// Receives the opt of the status request after a successful reply; it is not cleared.
    /// </summary>
    public IntDelegate onGarrisonStatus;
    private NetData_TroopsUpdate _netData_GarrisonStatus;

    #endregion


    void Start()
    {
        // Army replies are bound here; the buy-physical reply is bound separately in BuyPhysical.
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.PVM_BATTLE_RESPONSE, SERVER_TYPE.ROOM, this, "ResponsePVMBattle");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.TROOPS_UPDATE_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseTroopsUpdate");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARMY_SAVEFORMATION_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseSaveFormation");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARMY_REPAIRTANK_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseRepairTank");

        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARMY_GARRISON_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseGarrison");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARMY_GARRISONQUEUE_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseUpdateGarrison");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARMY_GARRISONOPTION_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseGarrisonOption");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARMY_GARRISONUPDATE_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseGarrisonStatusSet");
    }

    #region 交易相关

    public void BuyPhysical()
    {
        // Registers its reply handler on every call, using the overload without a server type,
        // then sends a request with no payload.
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.BUY_PHYSICAL_RESPONSE, this, "handleBuyBuyPhysicalResponse");
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.BUY_PHYSICAL, SERVER_TYPE.ROOM, null, 1, ResStrData.GetString(ResTextType.CONNECTING));
        NetworkUtil.SendData(requestData);
    }
    private void handleBuyBuyPhysicalResponse(JsonData data)
    {
        // Only a zero result changes anything; other results are ignored here without a message.
        int result = NetworkUtil.GetResCode(data);
        if (result == 0)
        {
            // The purchase count is raised before it is used as the price multiplier.
            User.m_playerInfo.buyPhysical = User.m_playerInfo.buyPhysical + 1;
            // Cost is the new purchase count times 5, clamped at 0. Example: buyPhysical 2 becomes
            // 3, so gold 100 becomes 100 - 15 = 85; with only 10 gold it becomes 0.
            User.m_resource.gold.currentValue = (long)Mathf.Clamp((User.m_resource.gold.currentValue - (User.m_playerInfo.buyPhysical * 5)), 0, User.m_resource.gold.currentValue);
            // Each purchase adds a fixed 5 physical.
            User.m_resource.physical += 5;
        }
    }

    #endregion

    /// <summary>
    /// 军队行军
    /// </summary>
    public void RequestPVMBattle(int baseId, TankFormationData[] data)
    {
        // Builds the march request: target base plus the formation entries that hold a tank.
        NetData_BattlePVM netdata = new NetData_BattlePVM();
        netdata.baseid = baseId;
        System.Collections.Generic.List<NetData_FormationData> list = new System.Collections.Generic.List<NetData_FormationData>();
        foreach (TankFormationData tankFormationData in data)
        {
            // Slots with TankId 0 are empty and are left out of the request.
            if (tankFormationData.TankId != 0)
            {
                list.Add(tankFormationData.NewCloneNetData());
            }
        }
        netdata.amy = list.ToArray();
        // Stored before sending so the reply handler can subtract exactly the tanks that were
        // sent.
        _netData_BattlePvm = netdata;
        TaskArmyNet.NetBattlePVM(netdata);
    }
    private void ResponsePVMBattle(JsonData data)
    {
        int result = JsonUtil.GetKeyToInt(data, "res_code");

        if (result == 0)
        {
            // The successful reply is parsed as a new queue and added to the running army list.
            User.m_userTaskExecuteData.AnylizeArmyQueueJsonData(data);
            // Each march costs one physical.
            User.m_resource.physical -= 1;

            if (_netData_BattlePvm != null)
            {
                for (int i = 0; i < _netData_BattlePvm.amy.Length; i++)
                {
                    // Each sent entry's cnt is subtracted; for example, cnt 20 of template 5
                    // lowers template 5's stock by 20.
                    User.m_userTankData.ChangeTankCount(_netData_BattlePvm.amy[i].tempid, _netData_BattlePvm.amy[i].cnt * -1);
                }
            }

            if (onPVNBattle != null)
            {
                onPVNBattle();
                // One-shot: cleared right after it runs.
                onPVNBattle = null;
            }
        }
        else if (result == 141)
        {
            // Result 141 shows a fixed message instead of the generic error box.
            MessageControl.Instance.m_MessageBoxContent.ShowNotEnoughMessage("目标已经被占领，请重新选取目标");
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(result);
        }
    }

    /// <summary>
    /// 军队操作
    /// </summary>
    public void RequestTroopsUpdate(int queueId, int opt)
    {
        // A plain queue operation; the overload with gold must be used when the operation costs
        // gold.
        NetData_TroopsUpdate netdata = new NetData_TroopsUpdate();
        netdata.queueid = queueId;
        netdata.opt = opt;

        // Also kept as the current request, so a reply that finds the pending queue empty falls
        // back to it.
        _netData_TroopsUpdate = netdata;
        _pendingTroopsUpdates.Enqueue(netdata);

        TaskArmyNet.NetTroopsUpdate(netdata);
    }
    public void RequestTroopsUpdate(int queueId, int opt, int gold)
    {
        // The gold amount is stored before sending, because the response only deducts it for opt 1
        // (speed-up). Only one pending gold amount is tracked at a time: a second request before the
        // reply overwrites it.
        _netData_SpeedUpGold = gold;
        // The gold field is set before this call, so the reply sees it whenever it handles this
        // request.
        RequestTroopsUpdate(queueId, opt);
    }
    private void ResponseTroopsUpdate(JsonData data)
    {
        int result = JsonUtil.GetKeyToInt(data, "res_code");

        // The reply is matched to the oldest pending request, not to an id in the reply. If the queue
        // is already gone locally, the whole response is skipped, including error messages.
        if (_pendingTroopsUpdates.Count > 0)
        {
            _netData_TroopsUpdate = _pendingTroopsUpdates.Dequeue();
        }
        ArmyQueueData armyQueueData = User.m_userTaskExecuteData.GetArmyQueueDataById(_netData_TroopsUpdate.queueid);
        if (armyQueueData != null)
        {
            // The stage is read before the reply changes anything, so the later checks use the
            // queue's stage at the time of the request.
            int _stage = armyQueueData.Stage;
            if (result == 0)
            {
                if (_netData_TroopsUpdate.opt == 1)
                {
                    // Only a speed-up (opt 1) charges the stored gold amount.
                    User.m_resource.gold.currentValue -= _netData_SpeedUpGold;
                }
                int queueId = JsonUtil.GetKeyToInt(data, "queueid");
                // A reply queueid of 0 removes the queue locally; any other id refreshes the queue
                // in place from the reply.
                if (queueId == 0)
                {//撤军，移除该军队
                    // Only a queue that was in stage 3 gives its tanks back to stock and shows the
                    // return message.
                    if (_stage == 3)
                    { //归队回收军队
                        for (int i = 0; i < armyQueueData.armyDataList.Count; ++i)
                        {
                            User.m_userTankData.ChangeTankCount(armyQueueData.armyDataList[i].TankId, armyQueueData.armyDataList[i].Count);
                        }

                        MessageControl.Instance.m_MessageBoxContent.ShowTankQueueBackMessage();
                    }

                    User.m_userTaskExecuteData.RemoveArmyQueueDataById(_netData_TroopsUpdate.queueid);

                    // Each reward entry is both added to the player and collected for a single
                    // reward popup.
                    if (data.Contains("reward"))
                    {
                        List<RewardBaseData> rewardList = new List<RewardBaseData>();
                        JsonData rewardData = JsonUtil.GetKeyToJsondata(data, "reward");
                        for (int i = 0; i < rewardData.Count; ++i)
                        {
                            int rewardType = JsonUtil.GetKeyToInt(rewardData[i], "type");
                            int rewardValue = JsonUtil.GetKeyToInt(rewardData[i], "value");
                            string rewardInstance = JsonUtil.GetKeyToString(rewardData[i], "inst");
                            RewardBaseData reward = new RewardBaseData();
                            reward.rewardType = rewardType;
                            reward.value = rewardValue;
                            reward.m_instanceId = rewardInstance;
                            rewardList.Add(reward);
                            UITools.AddRewardToUser(reward);
                        }
                        MessageControl.Instance.ShowRewardTipUI(rewardList, "获得奖励");
                    }
                }
                else
                {//刷新队列数据
                    // Re-parses the reply and copies it onto the existing queue with that id.
                    User.m_userTaskExecuteData.AnylizeUpdateArmyQueueJsonData(data);
                }

                // Runs for both removal and refresh replies whenever the reply lists repaired
                // tanks.
                if (data.Contains("repairdie"))
                {
                    JsonData j = JsonUtil.GetKeyToJsondata(data, "repairdie");
                    User.m_userTankData.AnylizeRepairTankJsonData(j);

                }

                if (onTroopsUpdate != null)
                {
                    onTroopsUpdate();
                }
            }
            else if (result == 128)
            {
                // Result 128 drops the local queue and still fires onTroopsUpdate, without an
                // error message.
                if (_netData_TroopsUpdate != null)
                {
                    User.m_userTaskExecuteData.RemoveArmyQueueDataById(_netData_TroopsUpdate.queueid);
                }

                if (onTroopsUpdate != null)
                {
                    onTroopsUpdate();
                }
            }
            else
            {
                MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(result);
            }
            // A request on a stage 1 queue triggers a mail sync whatever the result was.
            if (_stage == 1)
            {
                NetManager.Instance.MailSystemNet.RequestMailSyn( 2, 0,0,0 );
            }
        }
    }

    #region 设置军队布防

    /// <summary>
    /// 保存布防
    /// </summary>
    public void RequestSaveFormation(TankFormationData[] dataArr)
    {
        // Kept as given, including empty slots, so the reply can write every slot into the defence
        // formation.
        _netData_SaveFormation = dataArr;

        NetData_SaveFormation netdata = new NetData_SaveFormation();

        System.Collections.Generic.List<NetData_FormationData> list = new System.Collections.Generic.List<NetData_FormationData>();
        foreach (TankFormationData tankFormationData in dataArr)
        {
            // As in the march request, TankId 0 slots are left out of what is sent.
            if (tankFormationData.TankId != 0)
            {
                list.Add(tankFormationData.NewCloneNetData());
            }
        }
        netdata.amy = list.ToArray();

        TaskArmyNet.NetSaveFormation(netdata);
    }
    private void ResponseSaveFormation(JsonData data)
    {
        int result = JsonUtil.GetKeyToInt(data, "res_code");

        if (result == 0)
        {
            // Writes slot, tank and count for every stored slot, so empty slots are cleared on the
            // client too.
            for (int i = 0; i < _netData_SaveFormation.Length; ++i)
            {
                Debug.Log(_netData_SaveFormation[i].Slot + "  " + _netData_SaveFormation[i].TankId);
                User.m_userTankData.SetDefendFormationData(_netData_SaveFormation[i].Slot, _netData_SaveFormation[i].TankId, _netData_SaveFormation[i].Count);
            }
            _netData_SaveFormation = null;

            if (onSaveFormation != null)
            {
                onSaveFormation();
                onSaveFormation = null;
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(result);
        }
    }

    #endregion

    #region 修理坦克

    public void RequestRepairTank(int ball, int type, int tempid, int repair)
    {
        // Stored before sending because the reply does not carry the cost to deduct.
        _repairValue = repair;

        NetData_RepairTank netdata = new NetData_RepairTank();
        netdata.bAll = ball;
        netdata.type = type;
        netdata.tempid = tempid;

        _netData_RepairTank = netdata;

        TaskArmyNet.NetRepairTank(netdata);
    }
    private void ResponseRepairTank(JsonData data)
    {
        int result = JsonUtil.GetKeyToInt(data, "res_code");

        if (result == 0)
        {
            if (_netData_RepairTank != null)
            {
                // Type 0 charges crystal, type 1 charges gold, and any other type charges nothing.
                if (_netData_RepairTank.type == 0)
                {
                    User.m_resource.crystal.currentValue -= _repairValue;
                }
                else if (_netData_RepairTank.type == 1)
                {
                    User.m_resource.gold.currentValue -= _repairValue;
                }

                // Single repair (bAll 0): the repaired count for that template goes back to stock,
                // and its repair entry is removed.
                if (_netData_RepairTank.bAll == 0)
                {
                    TankFormationData repairData = User.m_userTankData.GetRepairTankDataById(_netData_RepairTank.tempid);
                    // For example, a repair entry of 8 for template 3 adds 8 to template 3's
                    // stock.
                    User.m_userTankData.ChangeTankCount(_netData_RepairTank.tempid, repairData.Count);
                    User.m_userTankData.RemoveRepairTankDataById(_netData_RepairTank.tempid);
                }
                else if (_netData_RepairTank.bAll == 1)
                {
                    // Repair all (bAll 1): every repair entry is returned to stock, then the
                    // repair list is emptied.
                    for (int i = 0; i < User.m_userTankData.RepairTankDataList.Count; ++i)
                    {
                        TankFormationData repairData = User.m_userTankData.RepairTankDataList[i];
                        User.m_userTankData.ChangeTankCount(repairData.TankId, repairData.Count);
                    }
                    User.m_userTankData.ClearRepairTankData();
                }

                _netData_RepairTank = null;
            }
            else
            {
                Debug.LogError("TaskArmyNetControl：ResponseRepairTank：数据保存错误！");
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(result);
        }

        // Fires after both success and failure so the caller can close its UI; it receives the
        // result code.
        if (onRepairTank != null)
        {
            onRepairTank(result);
            onRepairTank = null;
        }
    }

    #endregion

    #region 驻军

    public void RequestGarrison(int baseId, TankFormationData[] dataArr)
    {
        //设置队伍成员
        System.Collections.Generic.List<NetData_FormationData> list = new System.Collections.Generic.List<NetData_FormationData>();
        // Empty slots (TankId 0) are not sent.
        foreach (TankFormationData tankFormationData in dataArr)
        {
            if (tankFormationData.TankId != 0)
            {
                list.Add(tankFormationData.NewCloneNetData());
            }
        }

        // Reuses the march request type, since a garrison dispatch needs the same base id and
        // formation.
        _netData_Garrison = new NetData_BattlePVM();
        _netData_Garrison.baseid = baseId;
        _netData_Garrison.amy = list.ToArray();

        TaskArmyNet.NetGarrison(_netData_Garrison);


    }

    private void ResponseGarrison(JsonData data)
    {
        int result = JsonUtil.GetKeyToInt(data, "res_code");

        if (result == 0)
        {
            // The successful reply's troops object is parsed into the garrison list.
            JsonData garrisonData = JsonUtil.GetKeyToJsondata(data, "troops");
            User.m_userTaskExecuteData.AnylizeGarrisonJsonData(garrisonData);

            if (_netData_Garrison != null)
            {
                for (int i = 0; i < _netData_Garrison.amy.Length; i++)
                {
                    // Subtracts each dispatched count from stock, as the march reply does.
                    User.m_userTankData.ChangeTankCount(_netData_Garrison.amy[i].tempid, _netData_Garrison.amy[i].cnt * -1);
                }
            }

            if (onGarrison != null)
            {
                onGarrison();
                onGarrison = null;
            }

        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(result);
        }
    }

    #endregion

    #region 更新驻军信息

    public void RequestUpdateGarrion(int queueId, int type, int opt, int gold)
    {
        // Also kept as the current request, which is the fallback when no pending entry is queued.
        _netData_UpdateGarrison = new NetData_TroopsUpdate();
        _netData_UpdateGarrison.queueid = queueId;
        _netData_UpdateGarrison.type = type;
        _netData_UpdateGarrison.opt = opt;
        // Shares the speed-up gold field with troop updates, so whichever request was sent last
        // sets the amount.
        _netData_SpeedUpGold = gold;
        _pendingGarrisonUpdates.Enqueue(_netData_UpdateGarrison);
        TaskArmyNet.NetUpdateGarrion(_netData_UpdateGarrison);
    }
    private void ResponseUpdateGarrison(JsonData data)
    {
        int result = JsonUtil.GetKeyToInt(data, "res_code");

        // The reply is matched to the oldest pending request. The garrison is looked up before the
        // result is checked; a missing queue gives stage 0.
        if (_pendingGarrisonUpdates.Count > 0)
        {
            _netData_UpdateGarrison = _pendingGarrisonUpdates.Dequeue();
        }
        // Looks the queue up in the garrison list, not the army list.
        ArmyQueueData param = User.m_userTaskExecuteData.GetGarrisonData(_netData_UpdateGarrison.queueid);
        int _stage = param != null ? param.Stage : 0;


        if (result == 0)
        {
            JsonData queueData = JsonUtil.GetKeyToJsondata(data, "troops");

            if (_netData_UpdateGarrison.opt == 1)
            {
                // Opt 1 charges the stored gold, as in troop updates.
                User.m_resource.gold.currentValue -= _netData_SpeedUpGold;
            }

            // Unlike troop replies, the queue id is read from the nested troops object.
            int queueId = JsonUtil.GetKeyToInt(queueData, "queueid");
            if (queueId == 0)
            {//撤军，移除该军队
                // Garrison queues return their tanks on stage 4, where army queues use stage 3.
                if (_stage == 4)
                { //归队回收军队
                    for (int i = 0; i < param.armyDataList.Count; ++i)
                    {
                        User.m_userTankData.ChangeTankCount(param.armyDataList[i].TankId, param.armyDataList[i].Count);
                    }

                    MessageControl.Instance.m_MessageBoxContent.ShowTankQueueBackMessage();

                }
                // The entry is removed whether or not tanks were returned.
                User.m_userTaskExecuteData.RemoveGarrisonData(_netData_UpdateGarrison.queueid);
            }
            else
            {//刷新队列数据
                //设置部队驻守data
                User.m_userTaskExecuteData.AnylizeUpdateGarrisonJsonData(queueData);
            }

            // Fires on every successful reply and is not cleared.
            if (onUpdateGarrison != null)
            {
                onUpdateGarrison();
            }

        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(result);
        }
    }

    #endregion

    #region 驻军设置

    public void RequestGarrionOption(int type)
    {
        // Only type is filled; queueid and opt stay 0.
        _netData_GarrisonOption = new NetData_TroopsUpdate();
        _netData_GarrisonOption.type = type;
        TaskArmyNet.NetGarrionOption(_netData_GarrisonOption);
    }
    private void ResponseGarrisonOption(JsonData data)
    {
        int result = JsonUtil.GetKeyToInt(data, "res_code");

        if (result == 0)
        {
            if (_netData_GarrisonOption != null)
            {
                // The stored type becomes the garrison setting only once the server accepts it.
                User.m_userTaskExecuteData.m_GarrisonSetting = _netData_GarrisonOption.type;
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(result);
        }

        // Fires on success and failure, then is cleared.
        if (onGarrisonOption != null)
        {
            onGarrisonOption();
            onGarrisonOption = null;
        }
    }
    #endregion

    #region 设置驻军状态

    public void RequestGarrionStatusSet(int queueId, int type, int opt)
    {
        _netData_GarrisonStatus = new NetData_TroopsUpdate();
        _netData_GarrisonStatus.queueid = queueId;
        _netData_GarrisonStatus.type = type;
        _netData_GarrisonStatus.opt = opt;
        TaskArmyNet.NetGarrionStatusSet(_netData_GarrisonStatus);
    }
    private void ResponseGarrisonStatusSet(JsonData data)
    {
        int result = JsonUtil.GetKeyToInt(data, "res_code");

        if (result == 0)
        {
            if (_netData_GarrisonStatus != null)
            {
                // Searched in the list of garrisons the player sent to others.
                ArmyQueueData queueData = User.m_userTaskExecuteData.GetMyGarrisonQueueData(_netData_GarrisonStatus.queueid);
                switch (_netData_GarrisonStatus.opt)
                {
                    // Opt 0 removes the garrison; 1 and 2 set its stage to 3 and 2; any other opt
                    // changes nothing but still fires the callback.
                    case 0:
                        //Cancel_tag|Back
                        User.m_userTaskExecuteData.RemoveMyGarrisonById(queueData.ququeId);
                        break;
                    case 1:
                        //Approvement
                        queueData.Stage = 3; //审批通过
                        break;
                    case 2:
                        //Rejection
                        queueData.Stage = 2; //审批拒绝
                        break;
                }
            }
            if (onGarrisonStatus != null)
            {
                // The opt lets the caller tell which action succeeded.
                onGarrisonStatus(_netData_GarrisonStatus.opt);
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(result);
        }
    }

    #endregion
}

/// <summary>
/// Sent for both marches and garrison dispatches; neither request sets auto, so it stays false.
/// </summary>
public class NetData_BattlePVM
{
    public int baseid;
    public bool auto;
    public NetData_FormationData[] amy;
}

/// <summary>
/// Field names match the JSON keys tempid, cnt and slot that the queue parser reads back.
/// </summary>
public class NetData_FormationData
{
    public int tempid;
    public int cnt;
    public int slot;
}

/// <summary>
/// Each request fills only the fields it needs; the option request sets type alone.
/// </summary>
public class NetData_TroopsUpdate
{
    public int queueid;
    public int opt;
    public int type;
}

/// <summary>
/// Carries only the filled formation slots.
/// </summary>
public class NetData_SaveFormation
{
    public NetData_FormationData[] amy;
}

/// <summary>
/// The repair reply reads bAll and type to choose which stock and resource to change.
/// </summary>
public class NetData_RepairTank
{
    public int bAll;     // 全部   0单个
    public int type;     // crys 0   gold 1
    public int tempid;   // if 单修  坦克模板ID
}
/// <summary>
/// 任务执行类
/// </summary>
public class UserTaskExecuteData
{
    private int _queueCount = 0;


    //出征类
    private System.Collections.Generic.List<ArmyQueueData> _armyQueueDataList = new System.Collections.Generic.List<ArmyQueueData>();
    //布防类
    private System.Collections.Generic.List<ArmyQueueData> _garrisonQueueDataList = new System.Collections.Generic.List<ArmyQueueData>();
    /// <summary>
    /// Starts at 1 and is replaced by the type of each accepted option request.
    /// </summary>
    public int m_GarrisonSetting = 1;

    //自己派遣其他玩家或NPC的驻防
    private System.Collections.Generic.List<ArmyQueueData> _myGarrisonQueueDataList = new System.Collections.Generic.List<ArmyQueueData>();

    /// <summary>
    /// Counts the march list through the property, which recreates the list when it is null.
    /// </summary>
    public int m_QueueCount
    {
        get { return ArmyQueueDataList.Count; }
    }

    /// <summary>
    /// 获取主战斗界面以及战斗详情界面的军队队列数据
    /// </summary>
    public ArmyQueueData GetMianUIShowData(out int num, out int maxNum)
    {
        // Returns the first running (status 0) army queue or null; num is the total army queue
        // count, and maxNum is always 0 here.
        ArmyQueueData res = null;
        num = _armyQueueDataList.Count;
        maxNum = 0;
        for (int i = 0; i < _armyQueueDataList.Count; i++)
        {
            if (_armyQueueDataList[i].status == 0)
            {
                res = _armyQueueDataList[i];
                break;
            }
        }
        return res;
    }

    #region 出征队列

    #region 出征队列相关

    public System.Collections.Generic.List<ArmyQueueData> ArmyQueueDataList
    {
        get
        {
            // Lazily recreates the list so callers never get null.
            if (_armyQueueDataList == null)
            {
                _armyQueueDataList = new System.Collections.Generic.List<ArmyQueueData>();
            }
            return _armyQueueDataList;
        }
    }

    /// <summary>
    /// 获取出征队列数据
    /// </summary>
    public ArmyQueueData GetArmyQueueDataById(int queueId)
    {
        // Returns null for an unknown id as well as for a missing list.
        if (_armyQueueDataList == null)
        {
            return null;
        }

        ArmyQueueData queueData = null;
        for (int i = 0; i < _armyQueueDataList.Count; ++i)
        {
            if (_armyQueueDataList[i].ququeId == queueId)
            {
                queueData = _armyQueueDataList[i];
                break;
            }
        }
        return queueData;
    }
    /// <summary>
    /// 移除出征队列数据
    /// </summary>
    public void RemoveArmyQueueDataById(int queueId)
    {
        // Unknown ids are ignored.
        ArmyQueueData param = GetArmyQueueDataById(queueId);
        if (param != null)
        {
            _armyQueueDataList.Remove(param);
        }
        param = null;
    }
    /// <summary>
    /// 获取执行队列（包括：出征类、布防出征类）
    /// </summary>
    public int GetExecuteCount()
    {
        // Counts only the march list; garrison queues are not included.
        return _armyQueueDataList.Count;
    }
    /// <summary>
    /// 更新队列数据（时间）
    /// </summary>
    public void UpdateArmyQueueData()
    {
        //刷新出征队列倒计时
        for (int i = 0; i < _armyQueueDataList.Count; ++i)
        {
            ArmyQueueData queueData = _armyQueueDataList[i];
            // Only running queues (status 0) are ticked; finished or waiting ones are skipped.
            if (queueData.status == 0)
            {
                // UpdateTime returns false only on the pass where the countdown reaches zero, and
                // it sets status 2 then, so each expiry sends one request; the queue is skipped
                // afterwards until a reply re-initialises it.
                bool isUpdateMsg = queueData.UpdateTime();
                if (!isUpdateMsg)
                {
                    // March and Exit queues both send opt 0 when they expire; queues of other
                    // types send nothing.
                    if (queueData.taskArmyType == TaskArmyItem.TaskArmyType.March)
                    {
                        NetManager.Instance.TaskArmyNet.RequestTroopsUpdate(queueData.ququeId, 0);
                    }
                    else if (queueData.taskArmyType == TaskArmyItem.TaskArmyType.Exit)
                    {
                        NetManager.Instance.TaskArmyNet.RequestTroopsUpdate(queueData.ququeId, 0);
                    }
                }
            }
        }

        //刷新布防队列倒计时
        for (int i = 0; i < _garrisonQueueDataList.Count; ++i)
        {
            ArmyQueueData queueData = _garrisonQueueDataList[i];
            if (queueData.status == 0)
            {
                bool isUpdateMsg = queueData.UpdateTime();
                if (!isUpdateMsg)
                {
                    // Garrison queues ask for an update when March or Other expires.
                    if (queueData.taskArmyType == TaskArmyItem.TaskArmyType.March)
                    {
                        // Sends queue id with type, opt and gold all 0; the zero gold still
                        // overwrites the shared speed-up amount.
                        NetManager.Instance.TaskArmyNet.RequestUpdateGarrion(queueData.ququeId, 0, 0, 0);
                    }
                    else if (queueData.taskArmyType == TaskArmyItem.TaskArmyType.Other)
                    {
                        NetManager.Instance.TaskArmyNet.RequestUpdateGarrion(queueData.ququeId, 0, 0, 0);
                    }
                }
            }
        }
    }

    #endregion 以上是队列相关

    #endregion


    #region 布防队列

    /// <summary>
    /// 部防信息
    /// </summary>
    public System.Collections.Generic.List<ArmyQueueData> GarrisonQueueDataList
    {
        get { return _garrisonQueueDataList; }
    }

    /// <summary>
    /// 获取布防数据
    /// </summary>
    public ArmyQueueData GetGarrisonData(int queueId)
    {
        // Find returns the first queue with this id, or null when there is none.
        ArmyQueueData res = _garrisonQueueDataList.Find(delegate(ArmyQueueData s)
        {
            return s.ququeId == queueId;
        });
        return res;
    }
    /// <summary>
    /// 移除布防数据
    /// </summary>
    public void RemoveGarrisonData(int queueId)
    {
        ArmyQueueData param = GetGarrisonData(queueId);
        if (param != null)
        {

            _garrisonQueueDataList.Remove(param);
        }
    }

    /// <summary>
    /// 解析布防数据
    /// </summary>
    public void AnylizeAllGarrisonJsonData(JsonData data)
    {
        // Replaces the whole list, so entries not in the new data are dropped.
        _garrisonQueueDataList = new System.Collections.Generic.List<ArmyQueueData>();
        if (data != null)
        {
            for (int i = 0; i < data.Count; ++i)
            {
                JsonData jd = data[i];
                AnylizeGarrisonJsonData(jd);
            }
        }

    }
    public void AnylizeGarrisonJsonData(JsonData data)
    {
        if (data != null)
        {
            ArmyQueueData queueData = AnyLizeSingleArmyJsonData(data);
            // Type 1 marks the entry as a garrison queue.
            queueData.m_QueueType = 1;
            _garrisonQueueDataList.Add(queueData);
        }
    }

    public void AnylizeUpdateGarrisonJsonData(JsonData data)
    {
        if (data != null)
        {
            ArmyQueueData queueData = AnyLizeSingleArmyJsonData(data);
            if (queueData != null)
            {
                // Copies the parsed values onto the stored entry, so references held elsewhere see
                // the update.
                ArmyQueueData oldQueuedata = GetGarrisonData(queueData.ququeId);
                oldQueuedata.Init(queueData);
            }
        }
    }

    #endregion

    #region 玩家自己派遣的驻军

    //我的驻防列表
    public List<ArmyQueueData> m_MyGarrisonQueueDataList
    {
        get { return _myGarrisonQueueDataList; }
    }
    public int m_MyGarrisonCount
    {
        get { return _myGarrisonQueueDataList.Count; }
    }

    /// <summary>
    /// 根据queueId获取ArmyQueueData
    /// </summary>
    public ArmyQueueData GetMyGarrisonQueueData(int queueId)
    {
        // The loop does not stop at a match, so with duplicate ids the last one is returned.
        ArmyQueueData queueData = null;
        for (int i = 0; i < _myGarrisonQueueDataList.Count; ++i)
        {
            if (_myGarrisonQueueDataList[i].ququeId == queueId)
            {
                queueData = _myGarrisonQueueDataList[i];
            }
        }
        return queueData;
    }

    /// <summary>
    /// 根据queueId移除ArmyQueueData
    /// </summary>
    public void RemoveMyGarrisonById(int queueId)
    {
        ArmyQueueData data = GetMyGarrisonQueueData(queueId);
        // Also covers a null result: Contains is false when no entry matched.
        if (_myGarrisonQueueDataList.Contains(data))
        {
            _myGarrisonQueueDataList.Remove(data);
        }
    }

    public void AnylizeAllMyGarrisonJsonData(JsonData data)
    {
        // Full reload: the old list is discarded before parsing.
        _myGarrisonQueueDataList = new System.Collections.Generic.List<ArmyQueueData>();
        if (data != null)
        {
            for (int i = 0; i < data.Count; ++i)
            {
                JsonData jd = data[i];
                AnylizeMyGarrisonJsonData(jd);
            }
        }
    }

    public void AnylizeMyGarrisonJsonData(JsonData data)
    {
        if (data != null)
        {
            ArmyQueueData queueData = AnyLizeSingleArmyJsonData(data);
            // Type 2 marks the entry as one of the player's own garrisons.
            queueData.m_QueueType = 2;
            _myGarrisonQueueDataList.Add(queueData);
        }
    }

    #endregion

    #region //以下为公共的操作

    /// <summary>
    /// 解析出征类的队列组数据
    /// </summary>
    /// <param name="data"></param>
    public void AnylizeArmyQueueGroupJsonData(JsonData data)
    {
        // Full reload of the march list from an array of queue objects.
        _armyQueueDataList = new System.Collections.Generic.List<ArmyQueueData>();
        if (data != null)
        {
            for (int i = 0; i < data.Count; ++i)
            {
                JsonData jd = data[i];
                AnylizeArmyQueueJsonData(jd);
            }
        }
    }

    /// <summary>
    /// 解析出征类的队列数据
    /// </summary>
    /// <param name="data"></param>
    public void AnylizeArmyQueueJsonData(JsonData data)
    {
        if (data != null)
        {
            ArmyQueueData queueData = AnyLizeSingleArmyJsonData(data);
            // New queues start running (status 0) with type 0.
            queueData.status = 0;
            queueData.m_QueueType = 0;
            _armyQueueDataList.Add(queueData);
        }
    }
    /// <summary>
    /// 解析出征类更新的队列数据
    /// </summary>
    /// <param name="data"></param>
    public void AnylizeUpdateArmyQueueJsonData(JsonData data)
    {
        if (data != null)
        {
            // The parsed values are copied onto the queue already in the list, found by id; an id
            // not in the list is ignored.
            ArmyQueueData oldQueueDataD = AnyLizeSingleArmyJsonData(data);
            if (oldQueueDataD != null)
            {
                ArmyQueueData newQueueData = GetArmyQueueDataById(oldQueueDataD.ququeId);
                if (newQueueData != null)
                {
                    newQueueData.Init(oldQueueDataD);
                }
            }
        }
    }


    /// <summary>
    /// 解析队列单个部队信息
    /// </summary>
    /// <param name="queueData"></param>
    private ArmyQueueData AnyLizeSingleArmyJsonData(JsonData queueData)
    {
        int queueId = JsonUtil.GetKeyToInt(queueData, "queueid");
        // A queueid that reads as 0 yields null instead of a queue.
        if (queueId == 0)
        {
            return null;
        }
        int stage = JsonUtil.GetKeyToInt(queueData, "stage");
        long endTime = JsonUtil.GetKeyToLong(queueData, "endtime");
        int totalTime = JsonUtil.GetKeyToInt(queueData, "maxtime");

        int load = JsonUtil.GetKeyToInt(queueData, "load");
        int maxgive = 0;
        // maxgather is optional and defaults to 0.
        if (queueData.Contains("maxgather"))
        {
            maxgive = JsonUtil.GetKeyToInt(queueData, "maxgather");
        }
        string targetName = JsonUtil.GetKeyToString(queueData, "name");
        int targetLevel = JsonUtil.GetKeyToInt(queueData, "level");
        int posX = JsonUtil.GetKeyToInt(queueData, "x");
        int posY = JsonUtil.GetKeyToInt(queueData, "y");


        ArmyQueueData res = new ArmyQueueData();
        res.ququeId = queueId;
        res.Stage = stage;
        res.endTime = endTime;
        res.totalTime = totalTime;

        res.load = load;
        res.maxgive = maxgive;
        res.targetName = targetName;
        res.targetLevel = targetLevel;
        res.posX = posX;
        res.posY = posY;
        res.status = 0;

        res.armyDataList = new System.Collections.Generic.List<TankFormationData>();

        //兵力信息
        JsonData amyData = null;
        // Tank entries are read from amy when present, otherwise from troops; with neither, the
        // list stays empty.
        if (queueData.Contains("amy"))
        {
            amyData = JsonUtil.GetKeyToJsondata(queueData, "amy");
        }
        else if (queueData.Contains("troops"))
        {
            amyData = JsonUtil.GetKeyToJsondata(queueData, "troops");
        }
        if (amyData != null)
        {
            for (int i = 0; i < amyData.Count; ++i)
            {
                JsonData subData = amyData[i];
                int _tempid = JsonUtil.GetKeyToInt(subData, "tempid");
                int _cnt = JsonUtil.GetKeyToInt(subData, "cnt");
                int _slot = JsonUtil.GetKeyToInt(subData, "slot");

                TankFormationData data = new TankFormationData();
                data.TankId = _tempid;
                data.Count = _cnt;
                data.Slot = _slot;
                res.armyDataList.Add(data);
            }
        }
       
        return res;
    }

    #endregion 公用函数
}
/// <summary>
/// 士兵队列数据
/// </summary>
public class ArmyQueueData
{
    /// <summary>
    /// Kept in step with the stage by the Stage setter.
    /// </summary>
    public TaskArmyItem.TaskArmyType taskArmyType = TaskArmyItem.TaskArmyType.March;

    public int m_QueueType = 0; // 0 出征  1驻军  2异军

    /// <summary>
    /// 本队列ID
    /// </summary>
    public int ququeId = 0;

    //stage 0初始状态，1开拔，2去程/还攻，3战斗/布防，4返回
    private int stage = 0;

    /// <summary>
    /// 队列结束时间（开始时间和总时间之和）
    /// </summary>
    public long endTime = 0;

    /// <summary>
    /// 队列总时间
    /// </summary>
    public int totalTime = 0;

    /// <summary>
    /// 总兵力队列（Tank的队列）
    /// </summary>
    public System.Collections.Generic.List<TankFormationData> armyDataList = new System.Collections.Generic.List<TankFormationData>();

    /// <summary>
    /// 负重
    /// </summary>
    public int load = 0; // 负重

    /// <summary>
    /// 总产量
    /// </summary>
    public int maxgive = 0;

    /// <summary>
    /// //目标名称
    /// </summary>
    public string targetName = "";
    /// <summary>
    /// //目标等级
    /// </summary>
    public int targetLevel = 0;
    /// <summary>
    /// 坐标X
    /// </summary>
    public int posX = 0;
    /// <summary>
    /// 坐标Y
    /// </summary>
    public int posY = 0;

    /// <summary>
    /// Filled by UpdateTime; it is only as current as the last tick.
    /// </summary>
    private int remainingTime = 0;

    /// <summary>
    /// 改队列数据状态
    /// </summary>
    public int status = 2;  //0:进行中  1:通讯中  2:已完成

    /// <summary>
    /// 刷新计时器
    /// </summary>
    public void Init(ArmyQueueData data)
    {
        // Goes through the Stage setter so taskArmyType follows the new stage.
        Stage = data.stage;
        endTime = data.endTime;
        totalTime = data.totalTime;

        load = data.load;
        maxgive = data.maxgive;
        targetName = data.targetName;
        targetLevel = data.targetLevel;
        posX = data.posX;
        posY = data.posY;

        // Re-initialising resumes the countdown even if the queue had finished.
        status = 0;

        // Runs before armyDataList is replaced; the timer does not depend on the tank list.
        UpdateTime();

        // Takes the parsed list itself, not a copy of its entries.
        armyDataList = data.armyDataList;
    }

    public int Stage
    {
        get { return stage; }
        set
        {
            stage = value;
            // Enum.ToObject accepts any integer, so a stage with no matching member still produces
            // a value.
            taskArmyType = (TaskArmyItem.TaskArmyType)System.Enum.ToObject(typeof(TaskArmyItem.TaskArmyType), stage);
        }
    }

    /// <summary>
    /// 队列剩余时间
    /// </summary>
    public int RemainingTime
    {
        get
        {
            // While a reply is awaited (status 1) and no time is left, the full total time is
            // shown instead of 0.
            if (status == 1 && remainingTime == 0)
            {
                remainingTime = totalTime;
            }
            return remainingTime;
        }
    }

    public bool UpdateTime()
    {
        if (status == 0 && endTime != 0)
        {
            // The remaining time to endTime comes from the server clock utility and is truncated
            // to int.
            remainingTime = (int)ServerTimeUtil.GetInstance().GetLengTime(endTime);

            // Zero or less ends the queue: the time is clamped to 0, status becomes 2, and false
            // tells the caller to request an update.
            if (remainingTime <= 0)
            {
                remainingTime = 0;
                status = 2;
                return false;
            }
        }
        // Also returns true for queues that are not running or have no end time, so those never
        // trigger a request.
        return true;
    }
}
