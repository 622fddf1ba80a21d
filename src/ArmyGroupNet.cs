/*
 * Sends the army-group requests to the room server and applies each reply to the shared group data
 * and to the screens under m_ui. Every Start* method builds a request and saves in fields whatever
 * its reply will need, such as a callback, a name, a payment type or the donated resource and
 * amount. The matching Response* method reads those fields back when the reply arrives. Awake
 * binds m_data to User.s_armyGroupData and registers each Response* method by its name string.
 * Parsing reads m_ui's level and donation tables, so m_ui must be assigned before any reply is
 * handled.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class ArmyGroupNet : MonoBehaviour
{
    public ArmyGroupUI m_ui;
    public ArmyGroupData m_data;

    /// <summary>
    /// One callback slot is shared by StartGetArmyGroupData, StartEditMember and StartUpTech, and
    /// each reply calls whatever was stored last. A second request sent before the first reply
    /// arrives therefore replaces the first callback.
    /// </summary>
    public VoidDelegate m_callBack;

    /// <summary>
    /// The group name passed to StartAddEnterArmyGroup is kept here so the join or cancel reply can
    /// pass it back to the list screen.
    /// </summary>
    private string m_addEnterArmyGroupName;
    //创建军团时所需抽成方式。0游戏 1充值
    private int m_creatNeedType;

    //捐献成功更新用
    private int m_upTechType;
    /// <summary>
    /// This holds the resource index. It indexes the m_juanxianCount arrays and is also cast to
    /// ResourceType when the cost is deducted.
    /// </summary>
    private int m_upTechRescource;
    /// <summary>
    /// The donated amount. The reply does not echo it, so ResponseUpTech deducts this saved value
    /// from the player's resources.
    /// </summary>
    private long m_upTechRescourceNumber;

    //情报
    private AGInformationUI m_informationUI;

    #region save
    /// <summary>
    /// 获取军团基本数据，创建or有军团的军团信息
    /// </summary>
    public void StartGetArmyGroupData(VoidDelegate callBack)
    {
        // This request sends no payload. m_callBack is stored after SendData, and
        // ResponsetArmyGroupData reads it when the reply arrives.
        NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.GET_ARMY_GROUP_DATA, SERVER_TYPE.ROOM, null, NetworkRequestLevel.LEVEL_LOADING, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
        m_callBack = callBack;
    }

    public void ResponsetArmyGroupData(JsonData data)
    {
        // Only an OK result is handled. On any other code nothing is updated and the stored
        // callback is never invoked.
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            int bhave = JsonUtil.GetKeyToInt(data, "bhave");
            // A bhave value of 0 or below means the player has no group. Both the screen's data
            // and the global User copy get the flag, and Awake makes these the same object.
            bool isHave = bhave > 0;
            m_data.m_isHaveArmyGroup = isHave;
            User.s_armyGroupData.m_isHaveArmyGroup = isHave;
            if (isHave)
            {
                //解析data
                JsonData gData = JsonUtil.GetKeyToJsondata(data, "legion");
                if (gData != null)
                {
                    // The full group record, with members, applicants and tech, is parsed only
                    // when the player belongs to a group and the "legion" object is present.
                    ProArmyGroupData(gData, m_data);
                }
            }
            // The flag is set before the callback so the callback (for example
            // ArmyGroupUI.ShowMenu) can rely on self data being loaded.
            m_ui.m_isGetSelfDataOk = true;
            m_callBack();
        }
    }
    #endregion

    #region create
    public void StartCreateArmyGroup(string name, string intro, int type, int needType)
    {
        NetCmd_CreateArmyGroup data = new NetCmd_CreateArmyGroup();
        data.name = name;
        data.introduction = intro;
        data.type = type;
        data.needtype = needType;
        // The payment type is saved so the create screen's callback gets it back on both success
        // and failure.
        m_creatNeedType = needType;
        NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.ARMY_GROUP_CREATE, SERVER_TYPE.ROOM, data, NetworkRequestLevel.LEVEL_LOADING, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));        
    }

    public void ResponseCreateArmyGroup(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            //2.解析数据
            JsonData gData = JsonUtil.GetKeyToJsondata(data, "legion");
            // On OK with no "legion" object, neither the data nor the create screen is updated.
            if (gData != null)
            {
                ProArmyGroupData(gData, m_data);
                m_data.m_isHaveArmyGroup = true;
                // The create screen is told of success only after the parsed record and the
                // have-group flag are in place.
                m_ui.m_createUI.CreateCallBack(true, res, m_creatNeedType);
            }
        }
        else
        {
            // A failure passes the server result code through so the create screen can react to
            // it.
            m_ui.m_createUI.CreateCallBack(false, res, m_creatNeedType);
        }
    }
    #endregion

    #region list
    //opt 0为获取出自己所在军团外的军团，1为查询
    public void StartListArmyGroup(int opt, string name)
    {
        NetCmd_armyGroupList data = new NetCmd_armyGroupList();
        data.opt = opt;
        data.name = name;
        // The same request type serves both browsing and searching; opt and name are the only
        // differences.
        NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.ARMY_GROUP_LIST, SERVER_TYPE.ROOM, data , NetworkRequestLevel.LEVEL_LOADING, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));        
    }

    public void ResponseListArmyGruop(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            // The global have-group flag decides where the list goes. Members see it in the
            // ranking panel of the have-group view, and everyone else sees it in the join list.
            if(User.s_armyGroupData.m_isHaveArmyGroup)
            {
                //军团排行数据
                JsonData gData = JsonUtil.GetKeyToJsondata(data, "legionlist");
                // ClearData sets the ranking list to null, so the null check below always
                // allocates a fresh list for each reply.
                m_ui.m_haveUI.m_rankUI.ClearData();
                if (gData != null  && gData.IsArray)
                {
                    if (m_ui.m_haveUI.m_rankUI.m_armyGroupData == null)
                    { 
                        m_ui.m_haveUI.m_rankUI.m_armyGroupData = new List<ArmyGroupData>();
                    }              
                    // m_maxCount is set to the number of entries received, and ShowList loops up
                    // to this count.
                    m_ui.m_haveUI.m_rankUI.m_maxCount = gData.Count;
                    for (int i = 0; i < gData.Count; i++)
                    {
                        JsonData urInfo = gData[i];
                        ArmyGroupData item = new ArmyGroupData();
                        // Each entry is a summary record filled by ProArmyGroupListData, not the
                        // full parse used for the player's own group.
                        ProArmyGroupListData(urInfo, item);
                        m_ui.m_haveUI.m_rankUI.m_armyGroupData.Add(item);
                    }
                    m_ui.m_haveUI.m_rankUI.ShowList();
                }                
            }
            else
            {
                //是否已经申请列表
                JsonData addData = JsonUtil.GetKeyToJsondata(data, "applist");
                // The join list is cleared before the applied-to ids and the group entries are
                // filled in again.
                m_ui.m_listUI.ClearData();
                if (addData != null  && addData.IsArray)
                {
                    if (m_ui.m_listUI.m_armyGroupData == null)
                    {
                        m_ui.m_listUI.m_addEnterData = new List<int>();
                    }                    
                    for (int i = 0; i < addData.Count; i++)
                    {
                        // Each element of "applist" is cast straight to an int group id. The list
                        // screen keeps these ids to show which groups the player has already
                        // applied to.
                        int id  = (int)addData[i];
                        m_ui.m_listUI.m_addEnterData.Add(id);
                    }
                }

                //军团排行数据
                JsonData gData = JsonUtil.GetKeyToJsondata(data, "legionlist");
                if (gData != null && gData.IsArray)
                {
                    if (m_ui.m_listUI.m_armyGroupData == null)
                    { 
                        m_ui.m_listUI.m_armyGroupData = new List<ArmyGroupData>();
                    }                    
                    m_ui.m_listUI.m_maxCount = gData.Count;
                    for (int i = 0; i < gData.Count; i++)
                    {
                        JsonData urInfo = gData[i];
                        ArmyGroupData item = new ArmyGroupData();
                        ProArmyGroupListData(urInfo, item);
                        m_ui.m_listUI.m_armyGroupData.Add(item);
                    }
                    // ShowList runs only when a "legionlist" array is present, so an empty or
                    // missing list leaves the cleared screen as it is.
                    m_ui.m_listUI.ShowList();
                }
            }
            
        }
    }
    #endregion

    #region apply
    public void StartAddEnterArmyGroup(int id, bool add, string name)
    {
        NetCmd_armyGroupAdd data = new NetCmd_armyGroupAdd();
        data.legionid = id;
        // A true add sends opt 0 (apply) and a false add sends opt 1, which by the parameter name
        // is the reverse of applying.
        data.opt = add ? 0 : 1;
        m_addEnterArmyGroupName = name;
        NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.ARMY_GROUP_ADD_ENTER, SERVER_TYPE.ROOM, data, NetworkRequestLevel.LEVEL_LOADING, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));       
    }

    public void ResponseAddEnterArmyGroup(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            // The first flag passed to the list screen depends on whether "bhave" is present at
            // all. The second flag depends on its value being above 0.
            if (data.Contains("bhave"))
            {
                int bhave = JsonUtil.GetKeyToInt(data, "bhave");
                bool isHave = bhave > 0;
                m_ui.m_listUI.AddEnterArmyGroupCallBack(true, isHave, m_addEnterArmyGroupName);
            }
            else
            {
                m_ui.m_listUI.AddEnterArmyGroupCallBack(false, false, m_addEnterArmyGroupName);
            }
        }
    }
    #endregion

    #region exit
    public void StartExitArmyGroup()
    {
        NetCmd_armyGroupExit data = new NetCmd_armyGroupExit();
        // The exit request carries only the fixed string "ok" as its payload.
        data.str = "ok";
        NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.ARMY_GROUP_EXIT, SERVER_TYPE.ROOM, data, NetworkRequestLevel.LEVEL_LOADING, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
    }

    public void ResponseExitArmyGroup(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            //2.解析数据
            m_data.m_isHaveArmyGroup = false;
            m_ui.CloseUI();
        }
    }
    #endregion

    #region edit
    public void StartEditMember(string uid, int opt, VoidDelegate callBack)
    {
        NetCmd_EditMember data = new NetCmd_EditMember();
        data.uid = uid;
        data.opt = opt;
        NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.ARMY_GROUP_EDIT_MEMBER, SERVER_TYPE.ROOM, data, NetworkRequestLevel.LEVEL_LOADING, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));        
        // The callback is stored for ResponseEditMember and runs only on an OK result.
        m_callBack = callBack;
    }

    public void ResponseEditMember(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            m_callBack();
        }
    }
    #endregion

    #region edit
    public void EditArmyGroup(int type, int needRank, long needPower, string introduction, string announcement)
    {
        // The request is sent only when CONFIG.CLOSE_NET_WORK is false. Otherwise nothing is sent
        // and no reply follows.
        if (!CONFIG.CLOSE_NET_WORK)
        {
            // A plain dictionary is used as the payload. The keys "needrank" and "needbtpower"
            // match the ones read back from "addcond" in ProArmyGroupData.
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("type" , type);
            data.Add("needrank", needRank);
            data.Add("needbtpower", needPower);
            data.Add("introduction", introduction);
            data.Add("announcement", announcement);
            NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.ARMY_GROUP_EDIT, SERVER_TYPE.ROOM, data,
                                                           NetworkRequestLevel.LEVEL_LOADING,
                                                           ResStrData.GetString(ResTextType.CONNECTING)));
           
        }
        else
        {
        }
    }

    /// <summary>
    /// This method is private but is reached through the name string registered in Awake, so the
    /// method and the string must keep the same name.
    /// </summary>
    private void ResponseEditArmyGroup(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            m_ui.m_haveUI.m_inforUI.m_manageUI.SaveSuccess();
        }
    }
    #endregion

    #region 捐献
    public void StartUpTech(int type, int rescource, long number, VoidDelegate callBack)
    {
        NetCmd_upTech data = new NetCmd_upTech();
        data.type = type;
        data.resource = rescource;

        // Type, resource and amount are saved because ResponseUpTech works out the rewards and the
        // cost locally from them.
        m_upTechType = type;
        m_upTechRescource = rescource;
        m_upTechRescourceNumber = number;

        NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.ARMY_GROUP_UP_TECH, SERVER_TYPE.ROOM, data,
                                                       NetworkRequestLevel.LEVEL_LOADING,
                                                       ResStrData.GetString(ResTextType.CONNECTING),
                                                       ResStrData.GetString(ResTextType.CONNECT_FAIL)));        
        m_callBack = callBack;
    }

    public void ResponseUpTech(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            if (m_upTechType == 1) //帐户捐献
            {
                //修改军团数据
                //1.博物馆地更新
                int juanCurCount = m_data.m_juanxianCount[m_upTechRescource];
                // The reward row is chosen by the donation count before it is incremented. For
                // example, a count of 2 reads m_offerDatas[2] and then raises the count to 3. The
                // table has six rows, so this only works while the count is below 6.
                AGHallOfferData hallOfferData =  m_ui.m_offerDatas[juanCurCount];
                m_data.m_juanxianCount[m_upTechRescource]++;

                ////2.军团经验以及军团等级变更
                bool isGold = false;
                // Gold donations use the m_gold* reward fields, while all other resources use the
                // base fields.
                if (m_upTechRescource == (int)ResourceType.GOLD)
                {
                    isGold = true;
                }
                // The group gains exp only below the table's max level. The threshold array is
                // indexed rank - 1, so rank is 1-based.
                if (m_data.m_rank < m_ui.m_levelData.m_maxLevel)
                {
                    int curExp = m_ui.m_levelData.m_exp[m_data.m_rank - 1];
                    int addExp = hallOfferData.m_awardExp;
                    if (isGold)
                    {
                        addExp = hallOfferData.m_goldAwardExp;
                    }
                    // A donation can raise the rank by at most one level, and any surplus carries
                    // over. For example, rank 2 with m_exp[1] = 100, m_curExp = 90 and addExp = 30
                    // gives m_curExp = 20 and rank 3.
                    if (m_data.m_curExp + addExp >= curExp)
                    {
                        m_data.m_curExp = (m_data.m_curExp + addExp) - curExp;
                        m_data.m_rank++;
                    }
                    else
                    {
                        m_data.m_curExp += addExp;
                    }
                    // The threshold is read again for the new rank, so m_nextExp and the member
                    // cap reflect a level-up at once.
                    curExp = m_ui.m_levelData.m_exp[m_data.m_rank - 1];
                    m_data.m_nextExp = curExp - m_data.m_curExp;
                    m_data.m_maxNumber = m_ui.m_levelData.m_number[m_data.m_rank - 1];
                }
                //3.个人贡献，金钱，蓝宝石
                ArmyGroupMemberData memberData = m_data.GetSelfData();
                if (!isGold)
                {
                    memberData.m_histyContb += hallOfferData.m_awardOffer;
                    memberData.m_weekContb += hallOfferData.m_awardOffer;
                    memberData.m_coin += hallOfferData.m_awardMoney;
                    User.m_resource.prestige += hallOfferData.m_awardShengWang;
                }
                else
                {
                    memberData.m_histyContb += hallOfferData.m_goldAwardOffer;
                    memberData.m_weekContb += hallOfferData.m_goldAwardOffer;
                    memberData.m_coin += hallOfferData.m_goldAwardMoney;
                    User.m_resource.prestige += hallOfferData.m_goldAwardShengWang;
                }
                // The donated amount is deducted from the player's local resources only after the
                // server confirms.
                User.m_resource.CostRescource((ResourceType)m_upTechRescource, m_upTechRescourceNumber);
            }
            else //兵种军工厂，远程部队
            {
                // For structure donations the donation count, and so the reward row, is tracked
                // per structure through GetSCData.
                AGScData scData = m_data.GetSCData((AG_TECH_TYPE)m_upTechType);
                int addCurCount = scData.m_juanxianCount[m_upTechRescource];
                AGHallOfferData hallOfferData = m_ui.m_offerDatas[addCurCount];
                scData.m_juanxianCount[m_upTechRescource]++;
                bool isGold = false;
                if (m_upTechRescource == (int)ResourceType.GOLD)
                {
                    isGold = true;
                }

                ArmyGroupMemberData memberData = m_data.GetSelfData();
                if (!isGold)
                {
                    memberData.m_histyContb += hallOfferData.m_awardOffer;
                    memberData.m_weekContb += hallOfferData.m_awardOffer;
                    memberData.m_coin += hallOfferData.m_awardMoney;
                    User.m_resource.prestige += hallOfferData.m_awardShengWang;
                }
                else
                {
                    memberData.m_histyContb += hallOfferData.m_goldAwardOffer;
                    memberData.m_weekContb += hallOfferData.m_goldAwardOffer;
                    memberData.m_coin += hallOfferData.m_goldAwardMoney;
                    User.m_resource.prestige += hallOfferData.m_goldAwardShengWang;
                }
                User.m_resource.CostRescource((ResourceType)m_upTechRescource, m_upTechRescourceNumber);
                

                if (scData.m_level < ArmyGroupData.S_SC_LEVEL)
                {
                    // The structure exp table is indexed by m_upTechType - 1 and by the current
                    // level, with no - 1 on the level. For example, type 2 at level 3 reads
                    // m_data[1].m_exp[3].
                    int curExp = m_ui.m_scLevelData.m_data[m_upTechType - 1].m_exp[scData.m_level];
                    int addExp = hallOfferData.m_awardExp;
                    if(isGold)
                    {
                        addExp = hallOfferData.m_goldAwardExp;
                    }
                    // As with the group rank, one donation raises the level by at most one, and
                    // any surplus exp carries over.
                    if (scData.m_curExp + addExp >= curExp)
                    {
                        scData.m_curExp = (scData.m_curExp + addExp) - curExp;
                        scData.m_level++;
                        // After a level-up, the threshold is re-read for the new level, which
                        // needs the m_exp table to hold entries up to S_SC_LEVEL.
                        curExp = m_ui.m_scLevelData.m_data[m_upTechType - 1].m_exp[scData.m_level];
                    }
                    else
                    {
                        scData.m_curExp += addExp;
                    }
                    // The remaining exp is worked out from whichever threshold is current after
                    // the possible level-up.
                    scData.m_nextExp = curExp - scData.m_curExp;
                }

            }
            //4.道具消耗
            bool have = JsonUtil.GetKeyToInt(data, "bhave") > 0;
            //5.获得物品
            if (have)
            {
                // When bhave is positive the reply lists items in "item". Each entry's "inst",
                // "type" and "value" are passed on to UpdateProps.
                JsonData itemInfo = JsonUtil.GetKeyToJsondata(data, "item");
                for (int i = 0; i < itemInfo.Count; i++)
                {
                    JsonData urInfo = itemInfo[i];
                    string uid = JsonUtil.GetKeyToString(urInfo, "inst");
                    int type = JsonUtil.GetKeyToInt(urInfo, "type");
                    int value = JsonUtil.GetKeyToInt(urInfo, "value");
                    User.m_props.UpdateProps(uid, type, value);
                }
            }            

            // The callback runs only after all local counts, exp, rewards, costs and item updates
            // have been applied.
            m_callBack();
        }
    }
    #endregion

    #region 情报
    public void StartAGInformationData(AGInformationUI ui)
    {
        // The screen is stored so ResponseInformation knows which two lists to fill when the reply
        // arrives.
        m_informationUI = ui;
        NetworkUtil.SendData(new NetworkRequestData(NetworkRequestType.ARMY_GROUP_INFORMATION, SERVER_TYPE.ROOM, null, NetworkRequestLevel.LEVEL_LOADING, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
    }


    public void ResponseInformation(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == ResultType.OK)
        {
            JsonData msgarr = JsonUtil.GetKeyToJsondata(data, "msgarr");
            // Both lists are cleared first, so a reply with an empty or missing "msgarr" leaves
            // both of them empty.
            m_informationUI.m_inforUI_1.ClearData();
            m_informationUI.m_inforUI_2.ClearData();
            if (msgarr != null && msgarr.Count > 0)
            {
                for (int i = 0; i < msgarr.Count; i++)
                {
                    JsonData urInfo = msgarr[i];
                    ChatMessage chatInfo = new ChatMessage();
                    chatInfo.m_msgType = JsonUtil.GetKeyToInt(urInfo, "type");
                    // The time is read as an int and turned into display text by
                    // Util.ConvertLongTimeToMailTime.
                    chatInfo.m_time = Util.ConvertLongTimeToMailTime(JsonUtil.GetKeyToInt(urInfo, "time"));
                    chatInfo.m_text = JsonUtil.GetKeyToString(urInfo, "msg");
                    // Type 0 messages go to the first list, but only when bhave is non-zero and
                    // "extend" is present, so other type 0 entries are dropped. All other types go
                    // to the second list with their text only.
                    if (chatInfo.m_msgType == 0)
                    {
                        int bhave = JsonUtil.GetKeyToInt(urInfo, "bhave");
                        if (bhave != 0)
                        {
                            JsonData extendData = JsonUtil.GetKeyToJsondata(urInfo, "extend");
                            if (extendData != null)
                            {
                                chatInfo.m_toName = JsonUtil.GetKeyToString(extendData, "arg1");
                                chatInfo.m_name = JsonUtil.GetKeyToString(extendData, "arg2");
                                chatInfo.m_attackTypeStr = JsonUtil.GetKeyToString(extendData, "arg3");
                                chatInfo.m_getResNumberStr = JsonUtil.GetKeyToString(extendData, "arg4");
                                chatInfo.m_headUrl = JsonUtil.GetKeyToString(extendData, "arg5");
                                // arg6 to arg8 arrive as strings and are parsed with int.Parse and
                                // long.Parse. A missing or non-numeric value throws, which stops
                                // the rest of the loop.
                                chatInfo.m_military = int.Parse(JsonUtil.GetKeyToString(extendData, "arg6"));
                                chatInfo.m_level = int.Parse(JsonUtil.GetKeyToString(extendData, "arg7"));
                                chatInfo.m_power = long.Parse(JsonUtil.GetKeyToString(extendData, "arg8"));
                                chatInfo.m_juntuan = JsonUtil.GetKeyToString(extendData, "arg9");
                                m_informationUI.m_inforUI_1.AddItemData(chatInfo);
                            }
                        }
                    }
                    else
                    {
                        m_informationUI.m_inforUI_2.AddItemData(chatInfo);
                    }
                }   
            } 
        }
    }
    #endregion

    private void Awake()
    {
        // m_data is the global group record, so every parse below writes straight into data that
        // other screens share.
        m_data = User.s_armyGroupData;

        // Replies are routed by method name, so each string must match a Response* method in this
        // class exactly.
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.GET_ARMY_GROUP_DATA, this,
                                           "ResponsetArmyGroupData");
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.ARMY_GROUP_CREATE, this,
                                           "ResponseCreateArmyGroup");
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.ARMY_GROUP_LIST, this,
                                           "ResponseListArmyGruop");
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.ARMY_GROUP_ADD_ENTER, this,
                                           "ResponseAddEnterArmyGroup");
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.ARMY_GROUP_EXIT, this,
                                           "ResponseExitArmyGroup");
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.ARMY_GROUP_EDIT, this,
                                           "ResponseEditArmyGroup");
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.ARMY_GROUP_EDIT_MEMBER, this,
                                           "ResponseEditMember");
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.ARMY_GROUP_UP_TECH, this,
                                           "ResponseUpTech");
        NetworkUtil.RegisterResponseMethod(NetworkResponseType.ARMY_GROUP_INFORMATION, this,
                                           "ResponseInformation");
    }

    private void Start()
    {
        
    }

    private void Update()
    {

    }

    /// <summary>
    /// Fills the player's full group record from "legion": basic fields, join conditions, members
    /// and applicants, and, when the test flag is on, tech levels and donation counts. Rank must be
    /// 1 or higher because it indexes the level tables at rank - 1.
    /// </summary>
    private void ProArmyGroupData(JsonData data, ArmyGroupData armyGroupData)
    {
        armyGroupData.m_id = JsonUtil.GetKeyToInt(data, "id");
        armyGroupData.m_name = JsonUtil.GetKeyToString(data, "name");
        armyGroupData.m_rank = JsonUtil.GetKeyToInt(data, "rank");
        armyGroupData.m_maxNumber = m_ui.m_levelData.m_number[armyGroupData.m_rank - 1];
        // The donation counts are reset to seven zeros on every parse. They are filled in again
        // only by the test-flag branch below.
        armyGroupData.m_juanxianCount = new int[7];
        if(data.Contains("ranking"))
        {
            armyGroupData.m_ranking = JsonUtil.GetKeyToInt(data, "ranking");
        }
        armyGroupData.m_intro = JsonUtil.GetKeyToString(data, "introduction");
        armyGroupData.m_announcement = JsonUtil.GetKeyToString(data, "announcement");
        armyGroupData.m_money = JsonUtil.GetKeyToInt(data, "money");
        armyGroupData.m_activity = JsonUtil.GetKeyToInt(data, "activity");

        JsonData addCondData = JsonUtil.GetKeyToJsondata(data, "addcond");
        if (addCondData != null)
        {
            armyGroupData.m_addType = JsonUtil.GetKeyToInt(addCondData, "type");
            armyGroupData.m_needRank = JsonUtil.GetKeyToInt(addCondData, "needrank");
            // The join conditions are updated only when "addcond" is present, otherwise the old
            // values stay.
            armyGroupData.m_needbtpower = JsonUtil.GetKeyToInt(addCondData, "needbtpower");
        }


        JsonData membersData = JsonUtil.GetKeyToJsondata(data, "members");
        if (membersData.IsArray)
        {
            if (armyGroupData.m_merberDatas == null)
            {
                armyGroupData.m_merberDatas = new List<ArmyGroupMemberData>();
            }
            else
            {
                // An existing list is cleared rather than replaced, so other code holding a
                // reference to it sees the new members.
                armyGroupData.m_merberDatas.Clear();
            }
            armyGroupData.m_number = membersData.Count;
            for (int i = 0; i < membersData.Count; i++)
            {
                JsonData urInfo = membersData[i];
                ArmyGroupMemberData item = new ArmyGroupMemberData();
                ProMemberData(urInfo, item, armyGroupData);
                // Members are appended to m_data's list. Both callers pass m_data, so this is the
                // same list that was just cleared, and ProMemberData counts it to give each member
                // its position.
                m_data.m_merberDatas.Add(item);
            }
        }

        JsonData addsData = JsonUtil.GetKeyToJsondata(data, "appdata");
        if (addsData.IsArray)
        {
            if (armyGroupData.m_addDatas == null)
            {
                armyGroupData.m_addDatas = new List<ArmyGroupAddEnterData>();
            }
            else
            {
                armyGroupData.m_addDatas.Clear();
            }
            for (int i = 0; i < addsData.Count; i++)
            {
                JsonData urInfo = addsData[i];
                ArmyGroupAddEnterData addData = new ArmyGroupAddEnterData();
                ProAddData(urInfo, addData);
                // Applicants are appended the same way, to m_data's list, which both callers pass
                // in as armyGroupData.
                m_data.m_addDatas.Add(addData);
            }
        }

        // Tech levels, exp and donation counts are parsed only when DEBUG_TRACE.IS_TEST_JUAN_XIAN
        // is set.
        if (DEBUG_TRACE.IS_TEST_JUAN_XIAN)
        {
            //排行
            JsonData technologyInfo = JsonUtil.GetKeyToJsondata(data, "technology");
            // This runs after the members are parsed, so GetSelfData can find the player's entry.
            armyGroupData.GetSelfData().m_contb = JsonUtil.GetKeyToInt(technologyInfo, "total_contb");

            JsonData techInfoData = JsonUtil.GetKeyToJsondata(technologyInfo, "tech_info");
            if (techInfoData.IsArray)
            {
                for (int i = 0; i < techInfoData.Count; i++)
                {
                    JsonData urInfo = techInfoData[i];
                    int type = JsonUtil.GetKeyToInt(urInfo, "type"); //1中央博物馆 2.步兵 3.骑兵 4.战车 5.航空 6.远程
                    int level = JsonUtil.GetKeyToInt(urInfo, "level"); //1中央博物馆 2.步兵 3.骑兵 4.战车 5.航空 6.远程
                    int exp = JsonUtil.GetKeyToInt(urInfo, "exp"); //1中央博物馆 2.步兵 3.骑兵 4.战车 5.航空 6.远程
                    if (type == 1)
                    {
                        m_data.m_curExp = exp;
                    }
                    else
                    {
                        if (m_data.m_scDatas == null)
                        {
                            // The structure array is allocated once with S_SC_COUNT slots, and
                            // types above that count are skipped.
                            m_data.m_scDatas = new AGScData[ArmyGroupData.S_SC_COUNT];
                        }
                        if (type <= ArmyGroupData.S_SC_COUNT)
                        {
                            AGScData scData = m_data.GetSCData((AG_TECH_TYPE)type);
                            scData.m_type = (AG_TECH_TYPE)type;
                            scData.m_level = level;
                            scData.m_curExp = exp;
                            // The next-level exp uses the same indexing as ResponseUpTech,
                            // m_exp[level] for structure type - 1.
                            scData.m_nextExp = m_ui.m_scLevelData.m_data[type - 1].m_exp[level] - exp;
                        }
                    }
                }
            }

            //助力
            JsonData playInfo = JsonUtil.GetKeyToJsondata(technologyInfo, "player_info");
            if (playInfo.IsArray)
            {
                for (int i = 0; i < playInfo.Count; i++)
                {
                    JsonData urInfo = playInfo[i];
                    int type = JsonUtil.GetKeyToInt(urInfo, "type");
                    // Type 1 rows hold the group-wide donation counts per resource, and other rows
                    // up to S_SC_COUNT hold each structure's counts.
                    if (type == 1)
                    {
                        m_data.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.CRYSTAL] = JsonUtil.GetKeyToInt(urInfo, "crystal");
                        m_data.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.IRONORE] = JsonUtil.GetKeyToInt(urInfo, "ironore");
                        m_data.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.OIL] = JsonUtil.GetKeyToInt(urInfo, "oil");
                        m_data.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.LEADORE] = JsonUtil.GetKeyToInt(urInfo, "leadore");
                        m_data.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.TITANIUM] = JsonUtil.GetKeyToInt(urInfo, "titanium");
                        m_data.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.GOLD] = JsonUtil.GetKeyToInt(urInfo, "gold");
                    }
                    else if (type <= ArmyGroupData.S_SC_COUNT)
                    {
                        AGScData scData = m_data.GetSCData((AG_TECH_TYPE)type);
                        if (scData.m_juanxianCount == null)
                        {
                            // A structure's count array is created on first use with the same
                            // seven slots as the group array.
                            scData.m_juanxianCount = new int[7];
                        }
                        scData.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.CRYSTAL] = JsonUtil.GetKeyToInt(urInfo, "crystal");
                        scData.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.IRONORE] = JsonUtil.GetKeyToInt(urInfo, "ironore");
                        scData.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.OIL] = JsonUtil.GetKeyToInt(urInfo, "oil");
                        scData.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.LEADORE] = JsonUtil.GetKeyToInt(urInfo, "leadore");
                        scData.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.TITANIUM] = JsonUtil.GetKeyToInt(urInfo, "titanium");
                        scData.m_juanxianCount[(int)ArmyGroupData.JUAN_XIAN_TYPE.GOLD] = JsonUtil.GetKeyToInt(urInfo, "gold");

                    }
                }

            }
        }
        // The remaining exp is always recomputed. When the test branch did not run, it uses the
        // m_curExp left from before.
        armyGroupData.m_nextExp = m_ui.m_levelData.m_exp[armyGroupData.m_rank - 1] - armyGroupData.m_curExp;
    }

    /// <summary>
    /// Fills one summary record for the ranking or join list from fields sent per entry, including
    /// the join conditions. The member cap is looked up from the level table at rank - 1.
    /// </summary>
    private void ProArmyGroupListData(JsonData data, ArmyGroupData armyGroupData)
    {
        armyGroupData.m_id = JsonUtil.GetKeyToInt(data, "id");
        armyGroupData.m_name = JsonUtil.GetKeyToString(data, "name");
        armyGroupData.m_ranking = JsonUtil.GetKeyToInt(data, "ranking");
        armyGroupData.m_number = JsonUtil.GetKeyToInt(data, "playnum");
        armyGroupData.m_rank = JsonUtil.GetKeyToInt(data, "rank");
        armyGroupData.m_maxNumber = m_ui.m_levelData.m_number[armyGroupData.m_rank - 1];
        armyGroupData.m_battlePower = JsonUtil.GetKeyToInt(data, "battlepower");
        armyGroupData.m_headName = JsonUtil.GetKeyToString(data, "headname");
        armyGroupData.m_intro = JsonUtil.GetKeyToString(data, "introduction");
        armyGroupData.m_addType = JsonUtil.GetKeyToInt(data, "type");
        armyGroupData.m_needRank = JsonUtil.GetKeyToInt(data, "needrank");
        armyGroupData.m_needbtpower = JsonUtil.GetKeyToInt(data, "needbtpower");
    }

    /// <summary>
    /// Copies one member's fields and gives it a position equal to its place in the JSON array, for
    /// example the third member gets m_rank 3. It also records the player's own job and entry when
    /// the uid matches, and sets the head name from the LEAD member.
    /// </summary>
    private void ProMemberData(JsonData data, ArmyGroupMemberData memberData, ArmyGroupData agData)
    {
        //解析数据的ID = 物品的ID
        memberData.m_id = JsonUtil.GetKeyToString(data, "uid");
        memberData.m_name = JsonUtil.GetKeyToString(data, "name");
        memberData.m_weekContb = JsonUtil.GetKeyToInt(data, "weekContb");
        memberData.m_histyContb = JsonUtil.GetKeyToInt(data, "histyContb");
        memberData.m_job = JsonUtil.GetKeyToInt(data, "job");
        memberData.m_level = JsonUtil.GetKeyToInt(data, "rank");
        memberData.m_battlepower = JsonUtil.GetKeyToInt(data, "battlepower");
        memberData.m_contb = JsonUtil.GetKeyToInt(data, "contb");
        memberData.m_logintime = JsonUtil.GetKeyToInt(data, "logintime");
        memberData.m_coin = JsonUtil.GetKeyToInt(data, "coin");
        memberData.m_rank = m_data.m_merberDatas.Count + 1;

        //记录自己
        if(User.m_playerInfo.uid == memberData.m_id)
        {
            agData.m_userjob = memberData.m_job;
            agData.m_userinMerberData = memberData;
        }

        if(memberData.m_job == (int)ARMY_GROUP_JOB.LEAD)
        {
            agData.m_headName = memberData.m_name ;
        }
    }

    /// <summary>
    /// Copies one applicant's uid, name, rank, battle power and time from the "appdata" entry.
    /// </summary>
    private void ProAddData(JsonData data, ArmyGroupAddEnterData addData)
    {
        addData.m_id = JsonUtil.GetKeyToString(data, "uid");
        addData.m_name = JsonUtil.GetKeyToString(data, "name");
        addData.m_rank = JsonUtil.GetKeyToInt(data, "rank");
        addData.m_battlepower = JsonUtil.GetKeyToInt(data, "battlepower");
        addData.m_time = JsonUtil.GetKeyToInt(data, "time");
    }
}
