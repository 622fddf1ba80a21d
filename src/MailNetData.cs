using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UserMailData
{
    public int m_MailBoxUnReadCount;
    public int m_MailBoxCount;

    public int m_SendBoxCount;
    public int m_SendBoxUnReadCount;

    public int battleLogUnReadCount;
    public int battleLogDicCount;

    //竞技场战报
    public int m_jjcRecordLogUnReadCount;
    public int m_jjcRecordLogDicCount;

    private Dictionary<int, MailBoxData> _mailBoxDic = new Dictionary<int, MailBoxData>();
    private Dictionary<int, SendBoxData> _sendBoxDic = new Dictionary<int, SendBoxData>();
    private Dictionary<int, MailBattleLog> _mailBattleLogDic = new Dictionary<int, MailBattleLog>();

    //竞技场
    private Dictionary<int, MailBattleLog> m_jjcBatlleRecord = new Dictionary<int, MailBattleLog>(); 

    #region Common

    public UserMailData()
    {

    }

    /// <summary>
    /// 读取邮件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="queueId"></param>
    public void ReadMail(int type, int queueId)
    {
        // Type codes used across the mail API: 1 battle report, 2 inbox, 3 outbox, 4 arena record.
        // Any other value is ignored without error.
        switch (type)
        {
            case 1:
                ReadBattleLogById(queueId);
                break;
            case 2:
                ReadMailBoxById(queueId);                
                break;
            case 3:
                ReadSendBoxById(queueId);                
                break;
            case 4:
                ReadJjcRecordLogById(queueId);
                break;
        }
    }

    /// <summary>
    /// 删除邮件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ball"></param>
    /// <param name="queueId"></param>
    public void DeleleMail(int type, int ball, int queueId)
    {
        // A ball value of 0 deletes the single mail with queueId; any other value clears the whole
        // box of that type, and queueId is then ignored.
        switch(type)
        {
            case 1:
                if (ball == 0)
                    DeleteBattleLogById(queueId);
                else
                    DeleteAllBattleLog();
                break;
            case 2:
                if (ball == 0)
                    DeleteMailBoxById(queueId);
                else
                    DeleteAllMailBox();
                break;
            case 3:
                if (ball == 0)
                    DeleteSendBoxById(queueId);
                else
                    DeleteAllSendBox();
                break;
            case 4:
                if(ball == 0)
                    DeleteJjcRecordLogById(queueId);
                else
                    DeleteJjcAllRecordLog();
                break;
       }
    }

    /// <summary>
    /// 解析邮箱信息
    /// </summary>
    /// <param name="data"></param>
    /// <param name="netData"></param>
    public void AnyLizeAllMailJsonData(JsonData data, NetData_MailSyn netData)
    {
        if (data != null)
        {
            int battleSize = JsonUtil.GetKeyToInt(data, "report_size");
            int mailBoxSize = JsonUtil.GetKeyToInt(data, "inmail_size");
            int sendBoxSize = JsonUtil.GetKeyToInt(data, "outmail_size");

            int battleUnReadSize = JsonUtil.GetKeyToInt(data, "rp_unrd_size");
            int mailBoxUnReadSize = JsonUtil.GetKeyToInt(data, "im_unrd_size");

            // The server's totals replace the local counts here, even when the lists below only
            // append a later page. The counts therefore describe the whole box, not just the
            // entries loaded so far.
            battleLogDicCount = battleSize;
            battleLogUnReadCount = battleUnReadSize;
            m_MailBoxCount = mailBoxSize;
            m_MailBoxUnReadCount = mailBoxUnReadSize;
            m_SendBoxCount = sendBoxSize;
            
            // Each list is parsed only if its key is present, so a sync that omits a box leaves
            // that box's loaded entries as they were.
            JsonData reportData = JsonUtil.GetKeyToJsondata(data, "report");
            AnylizeMailBattleLogJsonData(reportData, netData.newtype);
            JsonData inboxData = JsonUtil.GetKeyToJsondata(data, "inbox");
            AnylizeMailData(inboxData, netData.newtype);
            JsonData outboxData = JsonUtil.GetKeyToJsondata(data, "outbox");
            AnylizeSendBoxData(outboxData, netData.newtype);
        }
    }
    #endregion

    #region MailBox

    public Dictionary<int, MailBoxData> m_MailBoxDic
    {
        get { return _mailBoxDic; }
    }

    /// <summary>
    /// 读取邮箱
    /// </summary>
    /// <param name="queueid"></param>
    public void ReadMailBoxById(int queueid)
    {
        if(_mailBoxDic.ContainsKey(queueid))
        {
            _mailBoxDic[queueid].m_isRead = true;
            // This counts down even when the mail was already read, so reading the same mail twice
            // makes the count too low. The count is not clamped at zero.
            m_MailBoxUnReadCount--;
        }
    }

    /// <summary>
    /// 删除邮箱
    /// </summary>
    /// <param name="queueid"></param>
    public void DeleteMailBoxById(int queueid)
    {
        if(_mailBoxDic.ContainsKey(queueid))
        {
            _mailBoxDic.Remove(queueid);
            // Only the total is reduced; the unread count stays the same even when the removed
            // mail was unread.
            m_MailBoxCount--;
        }
    }

    /// <summary>
    /// 删除所有邮箱邮件
    /// </summary>
    public void DeleteAllMailBox()
    {
        _mailBoxDic.Clear();
        m_MailBoxUnReadCount = 0;
        m_MailBoxCount = 0;
    }

    /// <summary>
    /// 解析邮箱信息
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    public void AnylizeMailData(JsonData data, int type)
    {
        if (data != null)
        {
            // The value 1 marks the first page, so the box is rebuilt from scratch. Any other
            // value appends to the box. Dictionary.Add throws if a page repeats a queueid that is
            // already loaded.
            if (type == 1)//第一页则先清理数据
            {
                _mailBoxDic.Clear();
            }
            for (int i = 0; i < data.Count; i++)
            {
                MailBoxData mailBoxData = AnylizeSingleMailData(data[i]);
                // A null entry in the array makes AnylizeSingleMailData return null, and reading
                // m_queueId then throws.
                _mailBoxDic.Add(mailBoxData.m_queueId, mailBoxData);
            }
        }
    }

    private MailBoxData AnylizeSingleMailData(JsonData data)
    {
        if(data != null)
        {
            MailBoxData mbd = new MailBoxData();
            int queueId = JsonUtil.GetKeyToInt(data, "queueid");
            string senderId = JsonUtil.GetKeyToString(data, "senderid");
            string senderName = JsonUtil.GetKeyToString(data, "sendername");
            int createTime = JsonUtil.GetKeyToInt(data, "createtime");
            string title = JsonUtil.GetKeyToString(data, "title");
            string mainBody = JsonUtil.GetKeyToString(data, "mainbody");
            int type = JsonUtil.GetKeyToInt(data, "type");
            bool isRead = false;
            // isRead and bDraw are optional and default to false. When present they must be JSON
            // booleans, because the explicit cast throws on any other JSON type.
            if (data.Contains("isRead"))
            {
                isRead = (bool)(data["isRead"]);
            }
            int leginId = JsonUtil.GetKeyToInt(data, "legionid");
            bool getStatus = false;
            if(data.Contains("bDraw"))
            {
                getStatus = (bool)(data["bDraw"]);
            }
           JsonData rewardItemData = JsonUtil.GetKeyToJsondata(data, "item");

            mbd.m_queueId = queueId;
            mbd.m_senderId = senderId;
            // Sender name, title and body arrive URL-escaped (for example "%20" becomes a space).
            // UnescapeDataString throws on null, so these keys must always be present as strings.
            mbd.m_senderName = Uri.UnescapeDataString(senderName);
            mbd.m_createTime = createTime;
            mbd.m_title = Uri.UnescapeDataString(title);
            mbd.m_mainBody = Uri.UnescapeDataString(mainBody);
            mbd.m_type = type;
            mbd.m_isRead = isRead;
            mbd.m_leginId = leginId;
            mbd.m_getStatus = getStatus;
            if(rewardItemData != null)
            {//解析奖励道具邮件
                // m_rewardDta stays null when the mail has no "item" key, so readers must
                // null-check it.
                mbd.m_rewardDta = AnylizeRewardJsonData(rewardItemData);
            }
            return mbd;
        }
        return null;
    }
    

    #endregion

    #region SendBox

    public Dictionary<int, SendBoxData> m_SendBoxDic
    {
        get { return _sendBoxDic; }
    }

    /// <summary>
    /// 解析发件箱信息
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    public void AnylizeSendBoxData(JsonData data, int type)
    {
        if(data != null)
        {
            if(type == 1)//第一页则先清理数据
            {
                _sendBoxDic.Clear();
            }
            for (int i = 0; i < data.Count; i++)
            {
                SendBoxData mailBoxData = AnylizeSingleSendBoxData(data[i]);
                _sendBoxDic.Add(mailBoxData.m_queueId, mailBoxData);
            }
        }
    }

    /// <summary>
    /// 增添新发件箱信息
    /// </summary>
    /// <param name="data"></param>
    public void AnylizeNewSendBoxData(JsonData data)
    {
        if (data != null)
        {
            SendBoxData mailBoxData = AnylizeSingleSendBoxData(data);
            // A newly sent mail counts as unread and adds one to the total. A repeated queueid
            // throws from Add before either count changes.
            _sendBoxDic.Add(mailBoxData.m_queueId, mailBoxData);
            m_SendBoxUnReadCount++;
            m_SendBoxCount++;
        }
    }

    private SendBoxData AnylizeSingleSendBoxData(JsonData data)
    {
        if(data != null)
        {
            SendBoxData mbd = new SendBoxData();
            int queueId = JsonUtil.GetKeyToInt(data, "queueid");
            string senderId = JsonUtil.GetKeyToString(data, "senderid");
            string senderName = JsonUtil.GetKeyToString(data, "sendername");
            int createTime = JsonUtil.GetKeyToInt(data, "createtime");
            string title = JsonUtil.GetKeyToString(data, "title");
            string mainBody = JsonUtil.GetKeyToString(data, "mainbody");
            int type = JsonUtil.GetKeyToInt(data, "type");
            bool isRead = false;
            if (data.Contains("isRead"))
            {
                isRead = (bool)(data["isRead"]);
            }

            mbd.m_queueId = queueId;
            mbd.m_senderId = senderId;
            mbd.m_senderName = Uri.UnescapeDataString(senderName);
            mbd.m_createTime = createTime;
            mbd.m_title = Uri.UnescapeDataString(title);
            mbd.m_mainBody = Uri.UnescapeDataString(mainBody);
            mbd.m_type = type;
            mbd.m_isRead = isRead;
            return mbd;
        }
        return null;
    }

    /// <summary>
    /// 读取发件箱
    /// </summary>
    /// <param name="queueid"></param>
    public void ReadSendBoxById(int queueid)
    {
        if(_sendBoxDic.ContainsKey(queueid))
        {
            _sendBoxDic[queueid].m_isRead = true;
            m_SendBoxUnReadCount--;
        }
    }

    /// <summary>
    /// 删除发件箱
    /// </summary>
    /// <param name="queueid"></param>
    public void DeleteSendBoxById(int queueid)
    {
        if (_sendBoxDic.ContainsKey(queueid))
        {
            _sendBoxDic.Remove(queueid);
            m_SendBoxCount--;
        }
    }

    /// <summary>
    /// 删除所有发件箱
    /// </summary>
    public void DeleteAllSendBox()
    {
        _sendBoxDic.Clear();
        m_SendBoxCount = 0;
        m_SendBoxUnReadCount = 0;
    }
    #endregion

    #region BattleLog
    public Dictionary<int, MailBattleLog> MailBattleLogDic
    {
        get { return _mailBattleLogDic; }
    }

    /// <summary>
    /// 读取战报通过ID
    /// </summary>
    /// <param name="queueId"></param>
    private void ReadBattleLogById(int queueId)
    {
        if(_mailBattleLogDic.ContainsKey(queueId))
        {
            MailBattleLog mbl = _mailBattleLogDic[queueId];
            mbl.mailTitle.isRead = true;
            battleLogUnReadCount--;
        }
    }

    private void DeleteBattleLogById(int queueId)
    {
        if(_mailBattleLogDic.ContainsKey(queueId))
        {
            // Setting the entry to null before Remove has no further effect, because the entry is
            // removed on the next line.
            _mailBattleLogDic[queueId] = null;
            _mailBattleLogDic.Remove(queueId);
            // Only the total drops; an unread report removed here still counts as unread, unlike
            // the arena version, which corrects it.
            battleLogDicCount--;
        }
    }

    private void DeleteAllBattleLog()
    {
        // A new dictionary is assigned rather than clearing the old one. Holders of the old
        // reference, such as BattleLogContent._battleLogDic, keep the stale entries until they
        // fetch MailBattleLogDic again.
        _mailBattleLogDic = new Dictionary<int, MailBattleLog>();
        battleLogUnReadCount = 0;
        battleLogDicCount = 0;
    }

    /// <summary>
    /// 解析战报信息
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    public void AnylizeMailBattleLogJsonData(JsonData data, int type)
    {
        if (data != null)
        {
            if (type == 1)//第一页则先清理数据
            {
                _mailBattleLogDic.Clear();
            }

            for (int i = 0; i < data.Count; i++)
            {
                JsonData bigData = data[i];
                MailBattleLog mbl = AnylizeBattleLogJsonData(bigData);
                // Reports are keyed by queueid. A duplicate id on a later page throws from Add.
                _mailBattleLogDic.Add(mbl.mailId, mbl);
            }
        }
    }

    public static MailBattleLog AnylizeBattleLogJsonData(JsonData data)
    {
        JsonData bigData = data;

        int queueId = JsonUtil.GetKeyToInt(bigData, "queueid");

        // Unlike the inbox parser, the battle report texts are nested under "title" and are not
        // URL-unescaped. isRead and isReplay are required here and must be booleans, or the cast
        // throws.
        JsonData titleData = JsonUtil.GetKeyToJsondata(bigData, "title");
        string senderId = JsonUtil.GetKeyToString(titleData, "senderid");
        string senderName = JsonUtil.GetKeyToString(titleData, "sendername");
        int createTime = JsonUtil.GetKeyToInt(titleData, "createtime");
        string title = JsonUtil.GetKeyToString(titleData, "title");
        string mainbody = JsonUtil.GetKeyToString(titleData, "mainbody");
        bool isRead = (bool)titleData["isRead"];
        int mailType = JsonUtil.GetKeyToInt(titleData, "type");
        bool isReplay = (bool)titleData["isReplay"];

        MailTitle mailTitle = new MailTitle();
        mailTitle.senderId = senderId;
        mailTitle.senderName = senderName;
        mailTitle.dateTime = createTime;
        mailTitle.title = title;
        mailTitle.content = mainbody;
        mailTitle.isRead = isRead;
        mailTitle.mailType = mailType;
        mailTitle.isReplay = isReplay;

        JsonData contextData = JsonUtil.GetKeyToJsondata(bigData, "context");
        int mapType = JsonUtil.GetKeyToInt(contextData, "type");
        string mapName = JsonUtil.GetKeyToString(contextData, "name");
        int mapLevel = JsonUtil.GetKeyToInt(contextData, "level");
        int posX = JsonUtil.GetKeyToInt(contextData, "x");
        int posY = JsonUtil.GetKeyToInt(contextData, "y");
        int mapWin = JsonUtil.GetKeyToInt(contextData, "vict_type");
        int isGuard = JsonUtil.GetKeyToInt(contextData, "bguard");
        // When bguard is not 1, guardInfo stays at its default values; it is never null.
        GuardInfo guardInfo = new GuardInfo();
        if (isGuard == 1)
        {
            JsonData guardData = JsonUtil.GetKeyToJsondata(contextData, "gdobj");
            int guardBaseId = JsonUtil.GetKeyToInt(guardData, "baseid");
            int guardIndex = JsonUtil.GetKeyToInt(guardData, "index");
            int guardX = JsonUtil.GetKeyToInt(guardData, "x");
            int guardY = JsonUtil.GetKeyToInt(guardData, "y");
            int guardType = JsonUtil.GetKeyToInt(guardData, "type");
            int guardLevel = JsonUtil.GetKeyToInt(guardData, "level");
            int military = JsonUtil.GetKeyToInt(guardData, "military");
            string guardName = JsonUtil.GetKeyToString(guardData, "name");
            int status = JsonUtil.GetKeyToInt(guardData, "status");
            guardInfo.baseid = guardBaseId;
            guardInfo.index = guardIndex;
            guardInfo.x = guardX;
            guardInfo.y = guardY;
            guardInfo.type = guardType;
            guardInfo.level = guardLevel;
            guardInfo.military = military;
            guardInfo.name = guardName;
            guardInfo.status = status;
        }
        JsonData reformationData = JsonUtil.GetKeyToJsondata(contextData, "ivamy");
        MailMap mailMap = new MailMap();
        mailMap.resType = mapType;
        mailMap.baseId = JsonUtil.GetKeyToInt(contextData, "baseid");
        mailMap.resName = mapName;
        mailMap.resLevel = mapLevel;
        mailMap.posX = posX;
        mailMap.posY = posY;
        mailMap.vict_type = mapWin;
        mailMap.isGuard = isGuard;
        mailMap.guardInfo = guardInfo;
        JsonData rewardMapData = JsonUtil.GetKeyToJsondata(contextData, "reward");
        // Inside "context", "reward" holds the resources on the map tile. The top-level "reward"
        // further down holds what the battle gained.
        mailMap.rewardArr = AnylizeRewardJsonData(rewardMapData);
        mailMap.ivArmyData = AnylizeFormationTankJsonData(reformationData);

        JsonData rewardData = JsonUtil.GetKeyToJsondata(bigData, "reward");
        JsonData resourceData = JsonUtil.GetKeyToJsondata(bigData, "resource");
        JsonData attackData = JsonUtil.GetKeyToJsondata(bigData, "lastamytk");
        JsonData defendData = JsonUtil.GetKeyToJsondata(bigData, "lastemytk");

        MailBattleLog mbl = new MailBattleLog();
        mbl.mailId = queueId;
        mbl.mailTitle = mailTitle;
        mbl.mailMap = mailMap;
        mbl.mailReward = AnylizeRewardJsonData(rewardData);
        mbl.mailRes = AnylizeResourcesJsonData(resourceData);
        mbl.attackFormationArr = AnylizeBattleTankJsonData(attackData);
        mbl.defendFormationArr = AnylizeBattleTankJsonData(defendData);
        AnylizeBattleJsonData(bigData, mbl);
        return mbl;
    }

    /// <summary>
    /// Returns null, not an empty array, when the key is missing. An empty JSON array gives a
    /// zero-length array.
    /// </summary>
    public static RewardBaseData[] AnylizeRewardJsonData(JsonData data)
    {
        RewardBaseData[] rewardArr = null;
        if (data != null)
        {
            rewardArr = new RewardBaseData[data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                int type = JsonUtil.GetKeyToInt(data[i], "type");
                int value = JsonUtil.GetKeyToInt(data[i], "value");
                RewardBaseData reward = new RewardBaseData();
                reward.rewardType = type;
                reward.value = value;
                rewardArr[i] = reward;
            }
        }
        return rewardArr;
    }

    public static MailResouces[] AnylizeResourcesJsonData(JsonData data)
    {
        MailResouces[] resArr = null;
        if (data != null)
        {
            resArr = new MailResouces[data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                int type = JsonUtil.GetKeyToInt(data[i], "type");
                int value = JsonUtil.GetKeyToInt(data[i], "value");
                MailResouces res = new MailResouces();
                res.resType = type;
                res.value = value;
                resArr[i] = res;
            }
        }
        return resArr;
    }


    /// <summary>
    /// These entries carry remaining counts ("cnt") per slot. totalCount is filled in later from
    /// battleinfo.
    /// </summary>
    public static BattleTank[] AnylizeBattleTankJsonData(JsonData data)
    {
        BattleTank[] tankArr = null;
        if (data != null)
        {
            tankArr = new BattleTank[data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                int tankId = JsonUtil.GetKeyToInt(data[i], "tempid");
                int remainCount = JsonUtil.GetKeyToInt(data[i], "cnt");
                int slot = JsonUtil.GetKeyToInt(data[i], "slot");
                BattleTank tank = new BattleTank();
                tank.tankId = tankId;
                tank.remainCount = remainCount;
                tank.slot = slot;
                tankArr[i] = tank;
            }
        }
        return tankArr;
    }

    public static TankFormationData[] AnylizeFormationTankJsonData(JsonData data)
    {
        TankFormationData[] ivArmyData = null;
        if (data != null)
        {
            ivArmyData = new TankFormationData[data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                int tankId = JsonUtil.GetKeyToInt(data[i], "tempid");
                int remainCount = JsonUtil.GetKeyToInt(data[i], "cnt");
                int slot = JsonUtil.GetKeyToInt(data[i], "slot");
                TankFormationData tank = new TankFormationData();
                tank.TankId = tankId;
                tank.Count = remainCount;
                tank.Slot = slot;
                ivArmyData[i] = tank;
            }
        }
        return ivArmyData;
    }
    /// <summary>
    /// 解析战斗的情况
    /// </summary>
    /// <param name="battleData"></param>
    /// <param name="mailBattleLog"></param>
    private static void AnylizeBattleJsonData(JsonData battleData, MailBattleLog mailBattleLog)
    {
        // Any report without usable battleinfo is marked as not replayable, whatever the server's
        // isReplay flag said.
        if(battleData.Contains("battleinfo"))
        {
            JsonData battleInfo = JsonUtil.GetKeyToJsondata(battleData, "battleinfo");
            if(battleInfo != null)
            {
                mailBattleLog.battleInfo = battleInfo;
            
                JsonData attackData = JsonUtil.GetKeyToJsondata(battleInfo, "u");
                int attackArmyCount = JsonUtil.GetKeyToInt(attackData, "size");
                string attackName = JsonUtil.GetKeyToString(attackData, "name");
                int attackLevel = JsonUtil.GetKeyToInt(attackData, "level");                
                mailBattleLog.attackName = attackName;
                JsonData attackSjsonData = JsonUtil.GetKeyToJsondata(attackData, "t");
                // The loop runs for the reported "size", not the length of "t". If size is larger
                // than the array, indexing throws.
                for (int i = 0; i < attackArmyCount; i++)
                {
                    JsonData json_data = attackSjsonData[i];
                    int position = JsonUtil.GetKeyToInt(json_data, "position");
                    int tankID = JsonUtil.GetKeyToInt(json_data, "id");
                    int totalNumber = JsonUtil.GetKeyToInt(json_data, "number");
                    // The surviving tank with the same slot gets its starting total. This needs
                    // attackFormationArr to be non-null, so a report with battleinfo but no
                    // "lastamytk" throws here.
                    for (int k = 0; k < mailBattleLog.attackFormationArr.Length; k++)
                    {
                        if (mailBattleLog.attackFormationArr[k].slot == position)
                        {
                            mailBattleLog.attackFormationArr[k].totalCount = totalNumber;
                        }
                    }
                }

                // An empty army on either side also disables replay.
                if (attackArmyCount == 0)
                {
                    mailBattleLog.mailTitle.isReplay = false;
                }

                JsonData defendData = JsonUtil.GetKeyToJsondata(battleInfo, "e");
                int defendArmyCount = JsonUtil.GetKeyToInt(defendData, "size");
                string defendName = JsonUtil.GetKeyToString(defendData, "name");
                int defendLevel = JsonUtil.GetKeyToInt(defendData, "level");          
                mailBattleLog.defendName = defendName;
                JsonData defendSjsonData = JsonUtil.GetKeyToJsondata(defendData, "t");
                for (int i = 0; i < defendArmyCount; i++)
                {
                    JsonData json_data = defendSjsonData[i];
                    int position = JsonUtil.GetKeyToInt(json_data, "position");                   
                    int tankID = JsonUtil.GetKeyToInt(json_data, "id");
                    int remainingNumber = JsonUtil.GetKeyToInt(json_data, "number");
                    // Same slot matching as for the attacker. Here "number" is the defender's
                    // starting total even though the local name says remaining.
                    for (int k = 0; k < mailBattleLog.defendFormationArr.Length; k++)
                    {                      
                        if (mailBattleLog.defendFormationArr[k].slot == position)
                        {
                            mailBattleLog.defendFormationArr[k].totalCount = remainingNumber;
                        }
                    }
                }

                if (defendArmyCount == 0)
                {
                    mailBattleLog.mailTitle.isReplay = false;
                }
               
            }
            else
            {
                mailBattleLog.mailTitle.isReplay = false;
            }
        }
        else
        {
            mailBattleLog.mailTitle.isReplay = false;
        }
    }
    #endregion

//////////////////////////////////============================================竞技场战报============================//////////////////////////////////////////
    public Dictionary<int, MailBattleLog> JjcBatlleRecordDic
    {
        get { return m_jjcBatlleRecord; }
    }
    /// <summary>
    /// Only the counters are reset; the loaded arena records stay.
    /// </summary>
    public void initJJcData()
    {
        m_jjcRecordLogDicCount = 0;
        m_jjcRecordLogUnReadCount = 0;
    }

    /// <summary>
    /// 读取战报通过ID
    /// </summary>
    /// <param name="queueId"></param>
    private void ReadJjcRecordLogById(int queueId)
    {
        if (m_jjcBatlleRecord.ContainsKey(queueId))
        {
            MailBattleLog mbl = m_jjcBatlleRecord[queueId];
            mbl.mailTitle.isRead = true;
            m_jjcRecordLogUnReadCount--;
        }
    }

    private void DeleteJjcRecordLogById(int queueId)
    {
        if (m_jjcBatlleRecord.ContainsKey(queueId))
        {
            // Arena deletion also corrects the unread count, so both counters stay consistent with
            // the dictionary.
            if (!m_jjcBatlleRecord[queueId].mailTitle.isRead)
                m_jjcRecordLogUnReadCount--;
            m_jjcBatlleRecord[queueId] = null;
            m_jjcBatlleRecord.Remove(queueId);
            m_jjcRecordLogDicCount--;
        }
    }

    private void DeleteJjcAllRecordLog()
    {
        m_jjcBatlleRecord = new Dictionary<int, MailBattleLog>();
        m_jjcRecordLogUnReadCount = 0;
        m_jjcRecordLogDicCount = 0;
    }

    /// <summary>
    /// 解析战报信息
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    public void AnylizeJjcReacordAllJsonData(JsonData data, int type)//战斗录像Json数据解析
    {
        if (data != null)
        {
            if (type == 1)//第一页则先清理数据
            {
                // Page 1 resets both the dictionary and the counters. Later pages add to them,
                // since these counts come from the loaded records and not from a server total.
                DeleteJjcAllRecordLog();
            }
            // The total is raised before parsing, so if parsing throws partway, the count includes
            // records that were never added.
            m_jjcRecordLogDicCount += data.Count;
            for (int i = 0; i < data.Count; i++)
            {
                JsonData bigData = data[i];
                MailBattleLog mbl = AnylizeJjcRecordJsonData(bigData);
                m_jjcBatlleRecord.Add(mbl.mailId, mbl);
            }
        }
    }

    private MailBattleLog AnylizeJjcRecordJsonData(JsonData data)
    {
        MailBattleLog mbl = new MailBattleLog();

        int queueId = JsonUtil.GetKeyToInt(data, "queueid");


        ///处理Title
        int sendTime = JsonUtil.GetKeyToInt(data, "createtime");
        // Arena records carry createtime and isRead at the top level, with no nested title. isRead
        // must be a boolean.
        bool isRead = (bool)data["isRead"];
        MailTitle mailTitle = new MailTitle();
        mailTitle.dateTime = sendTime;
        mailTitle.isRead = isRead;
        if (isRead == false)
        {
            // Each unread record adds to the unread count while being parsed. Parsing the same
            // page twice without a page-1 reset would count it twice, but Add would throw first on
            // the repeated ids.
            m_jjcRecordLogUnReadCount++;
        }

        ///处理mailMap
        int vict_type = JsonUtil.GetKeyToInt(data, "vict_type");
        int changRank = JsonUtil.GetKeyToInt(data,"changerk");
        MailMap mailMap = new MailMap();
        mailMap.vict_type = vict_type;
        // Arena records have no sender, title or resources, so mailTitle leaves those at their
        // defaults and mailRes stays null.
        mbl.m_changeRank = changRank;

        JsonData rewardData = JsonUtil.GetKeyToJsondata(data, "reward");
        JsonData attackData = JsonUtil.GetKeyToJsondata(data, "lastamytk");
        JsonData defendData = JsonUtil.GetKeyToJsondata(data, "lastemytk");

        mbl.mailId = queueId;
        mbl.mailTitle = mailTitle;
        mbl.mailMap = mailMap;
        mbl.mailReward = AnylizeRewardJsonData(rewardData);
        mbl.attackFormationArr = AnylizeBattleTankJsonData(attackData);
        mbl.defendFormationArr = AnylizeBattleTankJsonData(defendData);
        AnylizeBattleJsonData(data, mbl);
        return mbl;

    }
}
/// <summary>
/// 邮箱
/// </summary>
public class MailBoxData
{
    /// <summary>
    /// 邮件ID
    /// </summary>
    public int m_queueId;

    /// <summary>
    /// 发件人ID
    /// </summary>
    public string m_senderId;

    /// <summary>
    /// 发件人昵称
    /// </summary>
    public string m_senderName;

    /// <summary>
    /// 发件时间
    /// </summary>
    public int m_createTime;

    /// <summary>
    /// 标题
    /// </summary>
    public string m_title;

    /// <summary>
    /// 内文
    /// </summary>
    public string m_mainBody;

    /// <summary>
    /// 邮件类型
    /// </summary>
    public int m_type;

    /// <summary>
    /// 是否已读
    /// </summary>
    public bool m_isRead;

    /// <summary>
    /// 军团ID
    /// </summary>
    public int m_leginId;

    /// <summary>
    /// 领取状态
    /// </summary>
    public bool m_getStatus;

    /// <summary>
    /// 奖励道具
    /// </summary>
    public RewardBaseData[] m_rewardDta;
}

/// <summary>
/// 发件箱
/// </summary>
public class SendBoxData
{
    /// <summary>
    /// 邮件ID
    /// </summary>
    public int m_queueId;

    /// <summary>
    /// 发件人ID
    /// </summary>
    public string m_senderId;

    /// <summary>
    /// 发件人昵称
    /// </summary>
    public string m_senderName;

    /// <summary>
    /// 发件时间
    /// </summary>
    public int m_createTime;

    /// <summary>
    /// 标题
    /// </summary>
    public string m_title;

    /// <summary>
    /// 内文
    /// </summary>
    public string m_mainBody;

    /// <summary>
    /// 邮件类型
    /// </summary>
    public int m_type;

    /// <summary>
    /// 是否已读
    /// </summary>
    public bool m_isRead;
}

/// <summary>
/// 战报类
/// </summary>
public class MailBattleLog
{
    public int mailId;  //邮件ID
    public MailTitle mailTitle;//邮件标题
    public MailMap mailMap;//邮件地图

    public RewardBaseData[] mailReward;//获取的资源道具
    public MailResouces[] mailRes;//其他资源道具
    public BattleTank[] attackFormationArr;//攻方阵型
    public BattleTank[] defendFormationArr;//守方阵型

    public string attackName;//攻方名字
    public string defendName;//守方名字

    public JsonData battleInfo;

    //===============竞技场数据=======
    public int m_changeRank;//战斗是否改变排名--当时记录的



    public MailBattleLog()
    {

    }

}

/// <summary>
/// 邮件地图类
/// </summary>
public struct MailMap
{
    /// <summary>
    /// Values of vict_type: an outpost fight we attacked, a garrison fight we defended, a field
    /// unit and an arsenal.
    /// </summary>
    public const int VIC_INFO_OUTPOST_WIN = 1;
    public const int VIC_INFO_OUTPOST_LOSE = 2;
    public const int VIC_INFO_GARRISON_WIN = 3;
    public const int VIC_INFO_GARRISON_LOSE = 4;
    public const int VIC_INFO_FIELD = 5;
    public const int VIC_INFO_RANDOM = 6;

    public int resType;//地图类型
    public int baseId;
    public string resName;//地图名字
    public int resLevel;//地图等级
    public int posX;
    public int posY;
    public int vict_type;//攻击方胜利
    public int isGuard;//是否有驻守方

    public GuardInfo guardInfo;//驻守方信息

    public RewardBaseData[] rewardArr;//地图上的资源
    public TankFormationData[] ivArmyData;//驻守的阵型

    /// <summary>
    /// Returns a placeholder with rewardType -1 when no entry matches, so callers test for -1
    /// rather than for null.
    /// </summary>
    public RewardBaseData GetRewardByType(int type)
    {
        if (rewardArr != null)
        {
            for (int i = 0; i < rewardArr.Length; i++)
            {
                if (rewardArr[i].rewardType == type)
                {
                    return rewardArr[i];
                }
            }
        }
        return new RewardBaseData() { rewardType = -1 };
    }
}

/// <summary>
/// vict_type of an arena battle record, on the MailMap values.
/// </summary>
public class EnumMailBattleResult
{
    public const int AttackSuccess = MailMap.VIC_INFO_OUTPOST_WIN;
    public const int AttackFailture = MailMap.VIC_INFO_OUTPOST_LOSE;
    public const int DefendSuccess = MailMap.VIC_INFO_GARRISON_WIN;
    public const int DefendFailture = MailMap.VIC_INFO_GARRISON_LOSE;
}
