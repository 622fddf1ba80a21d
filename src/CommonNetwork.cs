/*
 * Singleton front for room-server requests. Each request method stores its callback and sends a
 * command through NetworkUtil. The handler bound by name in Start then writes the reply into User
 * state and fires that callback. Requests that take an IntDelegate share m_callBack, so only one
 * can be pending and a newer request replaces the older one's callback. A heartbeat loop runs
 * alongside: StartSendHeart sends, RequestHeart refreshes server time, runs the command ids the
 * server lists and schedules the next beat. Focus changes toggle flags that Update consumes.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class CommonNetwork : MonoBehaviour {
	
    /// <summary>
    /// Callback for UseProps. It receives the result code and a dictionary that holds "props" and
    /// "tank" lists only when the reply carried them; on failure the dictionary is empty.
    /// </summary>
    public delegate void UsePropsDelegate (int res_code, Dictionary<string, object> responseData);
	
    /// <summary>
    /// Shared by server time, resource sync, buying props, buying build workers and recharge. Each
    /// request overwrites it, and each handler clears it after calling it.
    /// </summary>
    private IntDelegate m_callBack;
    /// <summary>
    /// Kept apart from m_callBack, so a UseProps reply does not consume or replace a pending
    /// IntDelegate.
    /// </summary>
    private UsePropsDelegate m_usePropsCallBack;
	
    /// <summary>
    /// m_isPause and m_isResume form a two-step toggle. OnApplicationFocus drives it and Update
    /// drains it.
    /// </summary>
    private bool m_isPause = false;
    private bool m_isResume = false;
	
    /// <summary>
    /// Set true by StartSendHeart and not reset anywhere in this class.
    /// </summary>
    public bool _isStartHeart = false;
	
    /// <summary>
    /// Raised when a server-time request goes out and lowered when its reply arrives, whether it
    /// succeeded or not.
    /// </summary>
    private bool m_isUpdateTimeIng = false;
	
    private static CommonNetwork s_instance;
	
    #region 公共方法
	
    /// <summary>
    /// Builds a host GameObject lazily on the first call and hands it to DonotDesotyObjs; later
    /// calls return the same component. Start, which registers the reply handlers, runs on the new
    /// component under Unity's lifecycle.
    /// </summary>
    public static CommonNetwork GetInstance ()
    {
        if (null == s_instance) {
            GameObject gameObj = new GameObject ();
            gameObj.name = "CommonNetwork";
            s_instance = gameObj.AddComponent<CommonNetwork> ();
            DonotDesotyObjs.GetInstance ().AddObj (gameObj);
        }
		
        return s_instance;
    }
	
    #endregion
	
    #region 服务器时间同步
	
    public void StartServerTime (IntDelegate callBack)
    {
        // With CLOSE_NET_WORK set, nothing is sent, the callback is not stored and it never fires.
        if (!CONFIG.CLOSE_NET_WORK) {
            m_callBack = callBack;
            m_isUpdateTimeIng = true;
            // When Building2dUIs exists, the request goes through SendData with the connecting and
            // network-error strings. Otherwise SendHideData sends it without them.
            if (Building2dUIs.s_instance != null) {
                NetworkRequestData requestData = new NetworkRequestData (NET_COMMAND.SERVER_TIME,
                                                                         SERVER_TYPE.ROOM, null, 3, ResStrData.GetString (ResTextType.CONNECTING),
                                                                         ResStrData.GetString (ResStr_Index.ST_MESSAGE_NETERROR_MSG));
                NetworkUtil.SendData (requestData);
            } else {
                NetworkUtil.SendHideData (NET_COMMAND.SERVER_TIME, null);
            }
        }
    }
	
	
    public void handleServerTimeResponse (JsonData data)
    {
        int resCode = NetworkUtil.GetResCode (data);
		
        // Only a zero code updates server time and fires the callback. On any other code the
        // callback stays stored until a later request replaces it.
        if (0 == resCode) {
            long serverTime = JsonUtil.GetKeyToLong (data, "time");
            ServerTimeUtil.GetInstance ().SetServerLongTime (serverTime);
		
            m_isUpdateTimeIng = false;
			
            if (null != m_callBack) {
                m_callBack (resCode);
                m_callBack = null;
            }
		
        } else {
            m_isUpdateTimeIng = false;
        }
    }
	
    public bool IsUpdateTimeIng ()
    {
        return false;
    }
    #endregion
    #region 心跳包

    /// <summary>
    /// Each beat stamps the current server time as clientTime and sends it silently. The next beat
    /// is scheduled by RequestHeart when a reply arrives, not here, so beats follow replies.
    /// </summary>
    public void StartSendHeart ()
    {
        _isStartHeart = true;

        NetCmd_heart item;

        item = new NetCmd_heart ();

        item.clientTime = ServerTimeUtil.GetInstance ().GetServerTime ();

        NetworkUtil.SendHideData (NET_COMMAND.CONNECT_HEART, item);
    }
    public void RequestHeart (JsonData data)
    {
        Debug.Log ("Request heart data.");
        int resCode = NetworkUtil.GetResCode (data);
		
        // On success the server clock is refreshed and each id in the cmdDatas array goes to
        // SendCmdData in order. For example, [SYNC_RESOURCE, TASK_LOAD] starts a resource sync and
        // then a task reload.
        if (0 == resCode) {
            long serverTime = JsonUtil.GetKeyToLong (data, "serverTime");
            ServerTimeUtil.GetInstance ().SetServerLongTime (serverTime);
			
            if(data.Contains("cmdDatas"))
            {
                JsonData cmdDatas = JsonUtil.GetKeyToJsondata(data,"cmdDatas");
                if(cmdDatas.IsArray && cmdDatas.Count > 0)
                {
                    for(int i = 0; i<cmdDatas.Count; i++)
                    {
                        int cmd = (int) cmdDatas[i];
                        SendCmdData(cmd);
                    }
                }
            }
        }
		else
		{
		}
		
		// Rescheduled whatever the result code, so a failing reply still keeps the heartbeat
		// going.
		Invoke("StartSendHeart",CONFIG.CONNET_HEART_TIME);
    }
	
    #endregion

    #region 全局同步资源
    /// <summary>
    /// A server-pushed sync passes a null callback, which also overwrites any IntDelegate a caller
    /// was waiting on in m_callBack.
    /// </summary>
    private void StartSyncResource ()
    {
        SyncResourceData (null);
    }
	
    public void SyncResourceData (IntDelegate callBack)
    {
        m_callBack = callBack;
		
        NetworkUtil.SendData (new NetworkRequestData (NET_COMMAND.SYNC_RESOURCE, SERVER_TYPE.ROOM, null, 
        	                                          1, ResStrData.GetString (ResTextType.CONNECTING)));
    }
	
    /// <summary>
    /// Every block is optional. A missing key leaves the matching User fields as they were, so a
    /// partial reply updates only what it carries.
    /// </summary>
    private void handleSyncResourceResponse (JsonData data)
    {
        int resCode = NetworkUtil.GetResCode (data);
		
        if (0 == resCode) {
            //系统服务器时间
            long nowTime = JsonUtil.GetKeyToLong (data, "nowtime");

            JsonData baseValue = JsonUtil.GetKeyToJsondata (data, "base_value");

            if (null != baseValue) {
                // The server keys ironore and leadore fill the iron and lead slots. physical is
                // read as an int and the others as longs.
                User.m_resource.crystal.currentValue = JsonUtil.GetKeyToLong (baseValue, "crystal");
                User.m_resource.iron.currentValue = JsonUtil.GetKeyToLong (baseValue, "ironore");
                User.m_resource.lead.currentValue = JsonUtil.GetKeyToLong (baseValue, "leadore");
                User.m_resource.titanium.currentValue = JsonUtil.GetKeyToLong (baseValue, "titanium");
                User.m_resource.oil.currentValue = JsonUtil.GetKeyToLong (baseValue, "oil");
                User.m_resource.physical = JsonUtil.GetKeyToInt (baseValue, "physical");
                User.m_resource.gold.currentValue = JsonUtil.GetKeyToLong (baseValue, "gold");
            }

            JsonData baseProduce = JsonUtil.GetKeyToJsondata (data, "base_produce");

            if (null != baseProduce) {
                // output, maxVaule and produceTime are filled per resource from three parallel
                // blocks that use the same keys as base_value. physical has no entry in these
                // three blocks.
                User.m_resource.crystal.output = JsonUtil.GetKeyToLong (baseProduce, "crystal");
                User.m_resource.iron.output = JsonUtil.GetKeyToLong (baseProduce, "ironore");
                User.m_resource.lead.output = JsonUtil.GetKeyToLong (baseProduce, "leadore");
                User.m_resource.titanium.output = JsonUtil.GetKeyToLong (baseProduce, "titanium");
                User.m_resource.oil.output = JsonUtil.GetKeyToLong (baseProduce, "oil");
                User.m_resource.gold.output = JsonUtil.GetKeyToLong (baseProduce, "gold");
            }

            JsonData baseCapacity = JsonUtil.GetKeyToJsondata (data, "base_capacity");

            if (null != baseCapacity) {
                User.m_resource.crystal.maxVaule = JsonUtil.GetKeyToLong (baseCapacity, "crystal");
                User.m_resource.iron.maxVaule = JsonUtil.GetKeyToLong (baseCapacity, "ironore");
                User.m_resource.lead.maxVaule = JsonUtil.GetKeyToLong (baseCapacity, "leadore");
                User.m_resource.titanium.maxVaule = JsonUtil.GetKeyToLong (baseCapacity, "titanium");
                User.m_resource.oil.maxVaule = JsonUtil.GetKeyToLong (baseCapacity, "oil");
                User.m_resource.gold.maxVaule = JsonUtil.GetKeyToLong (baseCapacity, "gold");
            }

            JsonData baseTimes = JsonUtil.GetKeyToJsondata (data, "base_proTime");

            if (null != baseTimes) {
                User.m_resource.crystal.produceTime = JsonUtil.GetKeyToLong (baseTimes, "crystal");
                User.m_resource.iron.produceTime = JsonUtil.GetKeyToLong (baseTimes, "ironore");
                User.m_resource.lead.produceTime = JsonUtil.GetKeyToLong (baseTimes, "leadore");
                User.m_resource.titanium.produceTime = JsonUtil.GetKeyToLong (baseTimes, "titanium");
                User.m_resource.oil.produceTime = JsonUtil.GetKeyToLong (baseTimes, "oil");
                User.m_resource.gold.produceTime = JsonUtil.GetKeyToLong (baseTimes, "gold");
            }

            JsonData baseExtend = JsonUtil.GetKeyToJsondata (data, "base_extend");

            if (null != baseExtend) {
                User.m_resource.protectRes = JsonUtil.GetKeyToInt (baseExtend, "protect_res");
                User.m_resource.dailyMilitary = JsonUtil.GetKeyToInt (baseExtend, "daily_military");
                User.m_resource.totalMilitary = JsonUtil.GetKeyToInt (baseExtend, "total_military");
                User.m_resource.military = JsonUtil.GetKeyToInt (baseExtend, "military");
                User.m_resource.prestige = JsonUtil.GetKeyToInt (baseExtend, "prestige"); 
            }
            
            JsonData bufferData = JsonUtil.GetKeyToJsondata (data, "buffinfo");
            
            // Every reply that carries buffinfo rebuilds the whole list and passes it to
            // LoadBuffer. Ids are read from tempid here, while the use-props reply uses id.
            if (null != bufferData) {
                List<BufferInfo> bufferList = new List<BufferInfo> ();
                for (int i = 0; i < bufferData.Count; i ++) {
                    BufferInfo info = new BufferInfo ();
                    info.bufferId = JsonUtil.GetKeyToInt (bufferData [i], "tempid");
                    info.time = JsonUtil.GetKeyToLong (bufferData [i], "time");
                    info.endTime = JsonUtil.GetKeyToLong (bufferData [i], "endtime");
                    bufferList.Add (info);
                }
                User.m_buffer.LoadBuffer (bufferList);
            }

            // level data
            JsonData levelJD = JsonUtil.GetKeyToJsondata(data, "levels");
            if (null != levelJD)
            {
                User.m_battleLevel.currentLevelId = JsonUtil.GetKeyToInt(levelJD, "level_id");
                string starStr = JsonUtil.GetKeyToString(levelJD, "StarsStr");
                // StarsStr and DrawsStr are comma-separated, so "a,b,c" splits into three entries.
                // An empty or missing string skips its block.
                if (!string.IsNullOrEmpty(starStr))
                {
                    string[] starList = starStr.Split(',');
                    if (null != starList && starList.Length > 0)
                    {
                        for (int i = 0; i < starList.Length; i++)
                        {
                            User.m_battleLevel.LoadLevelStar(starList);
                        }
                    }
                }

                string drawStr = JsonUtil.GetKeyToString(levelJD, "DrawsStr");
                if (!string.IsNullOrEmpty(drawStr))
                {
                    string[] drawList = drawStr.Split(',');
                    if (null != drawList && drawList.Length > 0)
                    {
                        for (int i = 0; i < drawList.Length; i++)
                        {
                            // Entries are appended. This method does not clear rewardFlagList
                            // first, so earlier contents remain.
                            User.m_battleLevel.rewardFlagList.Add(drawList[i]);
                        }
                    }
                }
            }
			
            // Fires only on a zero code. A failed sync leaves the callback stored.
            if (null != m_callBack) {
                m_callBack (resCode);
                m_callBack = null;
            }
        } else {
        }
    }
    #endregion
    #region 商店

    public void BuyProps (int propsId, int propsNum, IntDelegate callBack)
    {
        // Unlike StartServerTime, the callback is stored even when CLOSE_NET_WORK blocks the send,
        // replacing any pending one.
        m_callBack = callBack;

        if (!CONFIG.CLOSE_NET_WORK) {
            Dictionary<string, object> requestData = new Dictionary<string, object> ();
            requestData.Add ("props_id", propsId);
            requestData.Add ("quantity", propsNum);

            NetworkUtil.SendData (new NetworkRequestData (NCD_ROOM.BUY_MALL_PROPS, SERVER_TYPE.ROOM, requestData,
                                                          3, ResStrData.GetString (ResTextType.CONNECTING)));

        } else {
        }
    }

    private void HandleBuyPropsResponse (JsonData data)
    {
        int resCode = NetworkUtil.GetResCode (data);
        if (0 == resCode) {
            JsonData infos = JsonUtil.GetKeyToJsondata (data, "purchase_history");

            // Each purchase_history entry adds props and overwrites gold with its cur_gold. After
            // the loop, gold equals the last entry's value.
            if (null != infos && infos.Count > 0) {
                for (int i = 0; i < infos.Count; i ++) {
                    PurchaseInfo purchaseInfo = new PurchaseInfo ();

                    purchaseInfo.templateId = JsonUtil.GetKeyToInt (infos [i], "props_id");
                    purchaseInfo.quantity = JsonUtil.GetKeyToInt (infos [i], "quantity");
                    purchaseInfo.AddType = JsonUtil.GetKeyToInt (infos [i], "add_type");
                    purchaseInfo.currentQuantity = JsonUtil.GetKeyToInt (infos [i], "cur_quantity");
                    purchaseInfo.cost = JsonUtil.GetKeyToInt (infos [i], "cost");
                    purchaseInfo.currentGold = JsonUtil.GetKeyToInt (infos [i], "cur_gold");
                    purchaseInfo.instanceId = JsonUtil.GetKeyToString (infos [i], "instance_id");

                    User.m_resource.gold.currentValue = purchaseInfo.currentGold;
                    User.m_props.AddProps (purchaseInfo.instanceId, purchaseInfo.templateId, purchaseInfo.quantity);
                }
            }
        } else {
        }

        // Runs for every result code, unlike the other IntDelegate handlers here. Callers of
        // BuyProps therefore always hear back once a reply arrives.
        if (null != m_callBack) {
            m_callBack (resCode);
            m_callBack = null;
        }
    }
    #endregion
    #region 道具使用

    public void UseProps (string propsId, int templateId, int propsNum, UsePropsDelegate callBack)
    {
        // Passes x = 0 and y = 0 for props used without a map position.
        UseProps (propsId, templateId, propsNum, 0, 0, callBack);
    }

    public void UseProps (string propsId, int templateId, int propsNum, int x, int y, UsePropsDelegate callBack)
    {
        m_usePropsCallBack = callBack;

        Dictionary<string, object> requestData = new Dictionary<string, object> ();
        requestData.Add ("instance_id", propsId);
        requestData.Add ("props_id", templateId);
        requestData.Add ("quantity", propsNum);
        requestData.Add ("x", x);
        requestData.Add ("y", y);

        NetworkUtil.SendData (new NetworkRequestData (NCD_ROOM.USE_PROPS, SERVER_TYPE.ROOM, requestData,
                                                      1, ResStrData.GetString (ResTextType.CONNECTING)));
    }

    private void handleUsePropsResponse (JsonData data)
    {
        int resCode = NetworkUtil.GetResCode (data);

        Dictionary<string, object> callBackData = new Dictionary<string, object> ();

        if (0 == resCode) {
            JsonData syncData = JsonUtil.GetKeyToJsondata (data, "sync_update");

            if (null != syncData) { 
                JsonData resourceData = JsonUtil.GetKeyToJsondata (syncData, "resource");

                // Each resource is updated only when its key is present. Keys map to slots as
                // written: for example, aluminum sets iron and gas sets titanium.
                if (null != resourceData) {
                    if (resourceData.Contains ("crystal")) {
                        User.m_resource.crystal.currentValue = JsonUtil.GetKeyToLong (resourceData, "crystal");
                    }

                    if (resourceData.Contains ("aluminum")) {
                        User.m_resource.iron.currentValue = JsonUtil.GetKeyToLong (resourceData, "aluminum");
                    }

                    if (resourceData.Contains ("titanium")) {
                        User.m_resource.oil.currentValue = JsonUtil.GetKeyToLong (resourceData, "titanium");
                    }

                    if (resourceData.Contains ("uranium")) {
                        User.m_resource.lead.currentValue = JsonUtil.GetKeyToLong (resourceData, "uranium");
                    }

                    if (resourceData.Contains ("gas")) {
                        User.m_resource.titanium.currentValue = JsonUtil.GetKeyToLong (resourceData, "gas");
                    }
                }

                //位置刷新
                JsonData posData = JsonUtil.GetKeyToJsondata (syncData, "pos");

                // Moves the base only when the reply includes a pos block.
                if (null != posData) {
                    User.m_map.baseX = JsonUtil.GetKeyToInt (posData, "x");
                    User.m_map.baseY = JsonUtil.GetKeyToInt (posData, "y");
                }

                //刷新道具信息
                List<PropsInfo> propsInfos = new List<PropsInfo> ();

                JsonData propsData = JsonUtil.GetKeyToJsondata (syncData, "props");

                if (null != propsData) {
                    for (int i = 0; i < propsData.Count; i ++) {
                        PropsInfo info = new PropsInfo ();
                        info.propsId = JsonUtil.GetKeyToString (propsData [i], "instance_id");
                        info.propsTemplateId = JsonUtil.GetKeyToInt (propsData [i], "props_id");
                        info.propsNum = JsonUtil.GetKeyToInt (propsData [i], "cur_quantity");

                        propsInfos.Add (info);
                    }

                    callBackData.Add ("props", propsInfos);

                    User.m_props.UpdatePropsList (propsInfos);
                }

                JsonData buffData = JsonUtil.GetKeyToJsondata (syncData, "buff");

                if (null != buffData) {
                    List<BufferInfo> bufferList = new List<BufferInfo> ();
                    for (int i = 0; i < buffData.Count; i ++) {
                        BufferInfo info = new BufferInfo ();
                        info.bufferId = JsonUtil.GetKeyToInt (buffData [i], "id");
                        info.time = JsonUtil.GetKeyToLong (buffData [i], "time");
                        info.endTime = JsonUtil.GetKeyToLong (buffData [i], "endtime");
                        bufferList.Add (info);
                    }
                    // Passed to SyncBuffer here, whereas the resource sync uses LoadBuffer.
                    User.m_buffer.SyncBuffer (bufferList);
                }

                JsonData tankData = JsonUtil.GetKeyToJsondata (syncData, "tank");
                if (null != tankData) {
                    List<TankFormationData> tankList = new List<TankFormationData> ();
                    for (int i = 0; i < tankData.Count; i ++) {
                        TankFormationData info = new TankFormationData (); 

                        info.TankId = JsonUtil.GetKeyToInt (tankData [i], "id");
                        info.Count = JsonUtil.GetKeyToInt (tankData [i], "count");

                        // Each tank entry updates the user's count at once through ChangeTankCount
                        // and is also collected for the callback under "tank".
                        User.m_userTankData.ChangeTankCount (info.TankId, info.Count);

                        tankList.Add (info);
                    }

                    callBackData.Add ("tank", tankList);
                }
            }
        } else {
        }

        // Fires for every result code; on failure callBackData is empty.
        if (null != m_usePropsCallBack) {
            m_usePropsCallBack (resCode, callBackData);
            m_usePropsCallBack = null;
        }
    }
    #endregion

    #region 购买建造队列
    public void BuyBuildWorker (IntDelegate callBack)
    {
        m_callBack = callBack;
        NetworkUtil.SendData (new NetworkRequestData (NCD_ROOM.BUY_BUILD_WORKER, SERVER_TYPE.ROOM, null,
                                                      1, ResStrData.GetString (ResTextType.CONNECTING)));
        
    }

    private void handleBuyBuildWorkerResponse (JsonData data)
    {
        int resCode = NetworkUtil.GetResCode (data);
        
        if (0 == resCode) {
            // On success the queue cap grows by one and 100 gold is taken, floored at zero. Gold
            // 250 becomes 150, and gold 60 becomes 0 instead of -40.
            User.m_resource.m_buildQueue.maxVaule += 1;
            User.m_resource.gold.currentValue = (long)Mathf.Clamp (User.m_resource.gold.currentValue - 100, 
                            0, User.m_resource.gold.currentValue);
            
            // Nested in the success branch, so a failure leaves the callback stored.
            if (null != m_callBack) {
                m_callBack (resCode);
                m_callBack = null;
            }
        }
    }
    #endregion

    #region 充值
    public void Recharge (int index, IntDelegate callBack)
    {
        m_callBack = callBack;
        Dictionary<string, object> requestData = new Dictionary<string, object> ();
        // Sends a fixed orderId of "0" with the index as a string. Command 1136 is paired with the
        // 1137 handler registered in Start.
        requestData.Add ("orderId", "0");	
        requestData.Add ("parameters", index.ToString ());
        NetworkUtil.SendData (new NetworkRequestData (1136, SERVER_TYPE.ROOM, requestData,
                                                      1, ResStrData.GetString (21)));
    }

    private void HandleRechargeResponse (JsonData data)
    {
        int resCode = NetworkUtil.GetResCode (data);

        if (0 == resCode) {

            // vip, gold, recharge and recharge_gold are overwritten from top-level keys. The
            // callback fires only on success.
            User.m_playerInfo.vip = JsonUtil.GetKeyToInt (data, "vip");

            User.m_resource.gold.currentValue = JsonUtil.GetKeyToInt (data, "gold");

            User.m_playerInfo.recharge = JsonUtil.GetKeyToInt (data, "recharge");
            User.m_playerInfo.rechargeGold = JsonUtil.GetKeyToInt (data, "recharge_gold");
            if (null != m_callBack) 
            {
                m_callBack (resCode);
                m_callBack = null;
            }
        }
    }
    #endregion
    public void SendCmdData(int cmdId)
    {
        // Dispatches the command ids from heartbeat replies and ignores unknown ids. The chat
        // check runs only when ChatNet.s_self exists.
        switch (cmdId)
        {
            case NCD_TALK.CHECK_CHAT:
                if (null != ChatNet.s_self)
                {
                    ChatNet.s_self.StartCheckTalkData();
                }
                break;
            case NET_COMMAND.SYNC_RESOURCE:
                StartSyncResource();
                break;
            case NCD_ROOM.TASK_LOAD:
                NetManager.Instance.TaskNet.RequestTaskData();
                break;
            case NCD_ROOM.MAILDATA_SYN:
                NetManager.Instance.MailSystemNet.RequestMailSyn(0, 0, 0, 0);
                break;
            case NCD_ROOM.TANK_DATAS:
                NetManager.Instance.TankFactoryNet.RequestGetUserTankData();
                break;
            default:
                break;
        }
    }
	
    void Start ()
    {
        // Handlers are bound by method-name strings, so renaming a handler breaks its dispatch
        // without a compile error. The time and heartbeat replies are bound without a SERVER_TYPE.
        NetworkUtil.RegisterResponseMethod (NET_COMMAND.SERVER_TIME_RESPONSE, this, "handleServerTimeResponse");
		NetworkUtil.RegisterResponseMethod (NET_COMMAND.CONNECT_HEART_RESPONSE, this, "RequestHeart");
        NetworkUtil.RegisterResponseMethod (NET_COMMAND.SYNC_RESOURCE_RESPONSE, SERVER_TYPE.ROOM, this, "handleSyncResourceResponse");
        NetworkUtil.RegisterResponseMethod (NCD_ROOM.USE_PROPS_RESPONSE, SERVER_TYPE.ROOM, this, "handleUsePropsResponse");
        NetworkUtil.RegisterResponseMethod (NCD_ROOM.BUY_BUILD_WORKER_RESPONSE, SERVER_TYPE.ROOM, this, "handleBuyBuildWorkerResponse");
        NetworkUtil.RegisterResponseMethod (NCD_ROOM.BUY_MALL_PROPS_RESPONSE, SERVER_TYPE.ROOM, this, "HandleBuyPropsResponse");
        NetworkUtil.RegisterResponseMethod (1137, SERVER_TYPE.ROOM, this, "HandleRechargeResponse");
		
		// The first heartbeat is scheduled only outside guide mode. Later beats come from
		// RequestHeart.
		if(!GuideDataUtil.m_IsGuide)
		{
			Invoke("StartSendHeart",CONFIG.CONNET_HEART_TIME);
		}
    }
	
		
    void Update ()
    {
        // Handles resume one frame later, in the first Update after the focus toggle set it, and
        // clears the flag so ResumeGame runs once per resume.
        if (m_isResume) {
            m_isResume = false;
            ResumeGame ();
        }
    }
	
    private void ResumeGame ()
    {
    }
	
    /// <summary>
    /// The flags alternate on each call. The first call sets pause, the second clears pause and
    /// sets resume, and the third sets pause again.
    /// </summary>
    void OnApplicationFocus ()
    {
        if (m_isPause) {
            m_isPause = false;
            m_isResume = true;
        } else {
            m_isPause = true;
        }
		
		
        Debug.Log ("application focus : pause : " + m_isPause + " resume : " + m_isResume);
    }
	
    public void DestorySelf ()
    {
        // After destruction, Unity's null comparison treats s_instance as null, so the next
        // GetInstance builds a new host.
        Destroy (s_instance.gameObject);
    }

}
