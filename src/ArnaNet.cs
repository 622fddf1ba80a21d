/*
 * Sends arena requests to the room server and turns the replies into player, rank-list, formation,
 * report, prop and gold state. Awake registers each Response* method by name for its reply code,
 * so the network layer calls them when the matching answer arrives. Most Start* methods store
 * their callback in the single shared m_callBack, so only the most recent pending callback
 * survives if requests overlap. Saving the defence formation instead uses onSaveFormation and
 * caches the submitted array in _netData_SaveFormation until the reply confirms it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ArnaNet : MonoBehaviour {

    public ArnaMenu m_menu;

    /// <summary>
    /// Shared by every request except the formation save; each Start* call overwrites it, and the
    /// matching Response* method reads it.
    /// </summary>
    VoidDelegate m_callBack;
    public VoidDelegate onSaveFormation;

    /// <summary>
    /// Holds the full slot array from the last StartSetDefance call, so ResponseSetDefance can
    /// apply it locally once the server accepts it.
    /// </summary>
    private TankFormationData[] _netData_SaveFormation;

    public void StartGetData(VoidDelegate callBack)  // 获取竞技场信息
    {
        
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.ARNA_GET_DATA, SERVER_TYPE.ROOM, null, 3, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
       
        // The callback is stored after the send; the reply is handled later by the registered
        // ResponseGetData.
        m_callBack = callBack;
    }

    public void ResponseGetData(JsonData data)
    {
        int resCode = NetworkUtil.GetResCode(data);
        if (resCode == 0)
        {
            // selfData is the battle UI's own instance, updated field by field. The uid comes from
            // the local player info, not from the reply.
            RankMemberData selfData = m_menu.m_battleUI.m_selfData;
            JsonData meData = JsonUtil.GetKeyToJsondata(data,"meData");
            selfData.m_name = JsonUtil.GetKeyToString(meData, "name");
            selfData.m_uid = User.m_playerInfo.uid;
            selfData.m_level = JsonUtil.GetKeyToInt(meData, "level");
            selfData.m_powerBattle = JsonUtil.GetKeyToLong(meData, "battle_power");
            selfData.m_rank = JsonUtil.GetKeyToInt(meData, "rank");
            selfData.m_integral = JsonUtil.GetKeyToInt(meData, "integral");
            selfData.m_lastRank = JsonUtil.GetKeyToInt(meData, "last_rank");
            selfData.m_onwin = JsonUtil.GetKeyToInt(meData, "onwin");
			selfData.m_daynum = JsonUtil.GetKeyToInt(meData, "daynum");
			selfData.m_cdTime = JsonUtil.GetKeyToInt(meData, "cd_time");
            m_menu.m_battleUI.m_selfData = selfData;
            // The defence army under "tk_info" goes to ProDefanceArmyData, which skips a null
            // node.
            JsonData defanceData = JsonUtil.GetKeyToJsondata(meData, "tk_info");
            ProDefanceArmyData(defanceData);

            JsonData rankData = JsonUtil.GetKeyToJsondata(data, "rkDataArr");
            // If "rkDataArr" is not an array, the previous m_listData is left as it was.
            if (rankData.IsArray)
            {
                m_menu.m_battleUI.m_listData = null;
                m_menu.m_battleUI.m_listData = new RankMemberData[rankData.Count];
                for (int i = 0; i < rankData.Count; i++)
                {
                    JsonData itemData = rankData[i];
                    m_menu.m_battleUI.m_listData[i] = new RankMemberData();
                    m_menu.m_battleUI.m_listData[i].m_name = JsonUtil.GetKeyToString(itemData, "name");
                    m_menu.m_battleUI.m_listData[i].m_uid = JsonUtil.GetKeyToString(itemData, "uid");
                    m_menu.m_battleUI.m_listData[i].m_level = JsonUtil.GetKeyToInt(itemData, "level");
                    m_menu.m_battleUI.m_listData[i].m_powerBattle = JsonUtil.GetKeyToLong(itemData, "battle_power");
                    m_menu.m_battleUI.m_listData[i].m_rank = JsonUtil.GetKeyToInt(itemData, "rank");
                    // m_index records the entry's position in the server array, not its rank.
                    m_menu.m_battleUI.m_listData[i].m_index = i;
                }
            }
            
            // The callback runs only when resCode is 0; on any other code nothing is updated and
            // nothing is called.
            m_callBack();
        }
    }

    /// <summary>
    /// Every slot is cached for the local update, but only slots with a nonzero TankId are sent.
    /// For example, 5 slots with 2 empty send 3 entries in amy, while all 5 are written back on
    /// success.
    /// </summary>
    public void StartSetDefance(TankFormationData[] dataArr,VoidDelegate callBack) // 设置防守阵型
    {
        onSaveFormation = callBack;
        _netData_SaveFormation = dataArr;

        NetData_SaveFormation formationData = new NetData_SaveFormation();
        List<NetData_FormationData> newData = new List<NetData_FormationData>();
        foreach(TankFormationData item in dataArr)
        {
            if (item.TankId != 0)
                newData.Add(item.NewCloneNetData());
        }
        formationData.amy = newData.ToArray();
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.ARNA_SET_DEFANCE, SERVER_TYPE.ROOM, formationData,  ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
        
    }

    public void ResponseSetDefance(JsonData data)
    {
        // The result code is read straight from the "res_code" key here, not through
        // NetworkUtil.GetResCode.
        int resCode = JsonUtil.GetKeyToInt(data, "res_code");
        if (resCode == 0)
        {
            for (int i = 0; i < _netData_SaveFormation.Length; i++)
            {
                User.m_userTankData.SetDefendPvpData(_netData_SaveFormation[i].Slot, _netData_SaveFormation[i].TankId, _netData_SaveFormation[i].Count);
            }
            // The callback is cleared after it runs, so each save notifies only once. On failure
            // it is kept and an error message box is shown instead.
            if(onSaveFormation != null)
            {
                onSaveFormation.Invoke();
                onSaveFormation = null;
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resCode, null);
        }
    }

    public void StartGetReward(VoidDelegate callBack)  // 获取排名、获得积分
    {
        
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.ARNA_GET_REWARD, SERVER_TYPE.ROOM, null, 3, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
       
        m_callBack = callBack;
    }

    public void RepsonseGetReward(JsonData data)
    {
        int resCode = NetworkUtil.GetResCode(data);
        if (resCode == 0)
        {
            JsonData lastRewardData = JsonUtil.GetKeyToJsondata(data,"last_reward");
            // Each "last_reward" entry updates one prop, keyed by "inst", with its type and value.
            for (int i = 0; i < lastRewardData.Count;i++ )
            {
                JsonData iemData = lastRewardData[i];
                string key = JsonUtil.GetKeyToString(iemData,"inst");
                int type = JsonUtil.GetKeyToInt(iemData,"type");
                int val = JsonUtil.GetKeyToInt(iemData, "value");
                User.m_props.UpdateProps(key,type,val);
            }
            
        }
    }

    public void StartGetReportData(VoidDelegate callBack)  // 获取竞技场战报信息
    {
        
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.ARNA_GET_REPORT, SERVER_TYPE.ROOM, null, 3, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
       
        m_callBack = callBack;
    }

    public void ResponseGetReportData(JsonData data)
    {
        int resCode = NetworkUtil.GetResCode(data);
        if (resCode == 0)
        {
            JsonData jjcBattleLogList = JsonUtil.GetKeyToJsondata(data, "dataarr");
            User.m_userMailData.AnylizeJjcReacordAllJsonData(jjcBattleLogList, 1);
        }
        // Unlike the other handlers, this callback runs whatever the result code is; the report
        // list is parsed only on success.
        m_callBack();
    }

    public void StartReadReport(VoidDelegate callBack,int queueid)  // 设置已读
    {

        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.ARNA_READ_REPORT, SERVER_TYPE.ROOM, new NetCmd_ReadJJcRecord(), 3, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));

        m_callBack = callBack;
    }

    public void ResponseReadReport(JsonData data)
    {
        int resCode = NetworkUtil.GetResCode(data);
        if (resCode == 0)
        {
            m_callBack();
        }
    }

    public void StartRemoveCd(VoidDelegate callBack)  // 移除竞技场CD
    {
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.ARNA_REMOVE_CD, SERVER_TYPE.ROOM, null, 3, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));

        m_callBack = callBack;
    }

    /// <summary>
    /// Only the gold total from the server is applied, then the stored callback is called.
    /// </summary>
    public void ResponseRemoveCd(JsonData data)
    {
        int resCode = NetworkUtil.GetResCode(data);
        if (resCode == 0)
        {
            int gold = JsonUtil.GetKeyToInt(data, "gold");
            // The server value is assigned, not added, so the local gold total becomes exactly the
            // returned figure.
            User.m_resource.gold.currentValue = gold;
            m_callBack();
        }
    }

    void Awake()
    {
        // Handlers are looked up by name, so each string must match the method's spelling exactly,
        // as in "RepsonseGetReward".
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARNA_GET_DATA_RESPONSE, this, "ResponseGetData");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARNA_SET_DEFANCE_RESPONSE, this, "ResponseSetDefance");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARNA_RANK_LIST_RESPONSE, this, "ResponsetRankData");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARNA_GET_REWARD_RESPONSE, this, "RepsonseGetReward");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARNA_GET_REPORT_RESPONSE, this, "ResponseGetReportData");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARNA_READ_REPORT_RESPONSE, this, "ResponseReadReport");
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.ARNA_REMOVE_CD_RESPONSE, this, "ResponseRemoveCd");
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    void ProDefanceArmyData(JsonData data)
    {
        // Only a non-null defence node is passed on for parsing.
        if (data != null)
        {
            User.m_userTankData.AnylizeDefendPvpJsonData(data);
        }
    }

}
