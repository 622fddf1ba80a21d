/*
 * Keeps one scene-wide log of timed battle events, skill uses and random strings, then sends the
 * result and skill list to the server and checks the reply. The static wrappers forward to the
 * instance held in self, so GetInStanceObj or a placed component's Awake must run before any of
 * them. Tick advances the battle clock that stamps every entry. SendBattleOrder copies the skill
 * list into a BATTLE_END request, and RequestResult, registered in Awake, compares the server's
 * result with the one stored when sending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GameEventList : MonoBehaviour {

    /// <summary>
    /// Instance used by the static wrappers; Awake sets it, and only the instance it points to
    /// clears it in OnDestroy.
    /// </summary>
    private static GameEventList self;

    private int m_time;

    /// <summary>
    /// Always equals the count of m_eventStr, since it grows only together with an Add; PrintEvent
    /// uses it as the loop bound.
    /// </summary>
    private int m_index;

    private List<string> m_eventStr;

    private List<SkillEvent> m_skillEvent;

    private List<string> m_randomStr;

    private int m_randomIndex;

    private int m_skillIndex;

    /// <summary>
    /// Client result stored by SendSkillDataToServer so RequestResult can compare it with the
    /// server's.
    /// </summary>
    private int m_result;

    private bool m_isTimeOut;

    /// <summary>
    /// True from sending the battle end request until RequestResult receives the reply.
    /// </summary>
    private bool m_isSenddataState;

    private TankLeader m_playerTank = null;

    private bool m_isLog;

    public static void SaveEvent(string str)
    {
        self.WriteEvent(str);
    }

    public static void SaveSkill(int skillId, int tankPosition,int attackPOsition)
    {
        self.WriteSkillEvent(skillId, tankPosition, attackPOsition);
    }

    public static void SendBattleOrder(int result, bool isTimeOut)
    {
        self.SendSkillDataToServer(result, isTimeOut);
    }

    public static void SaveRandomStr(string str)
    {
        self.WriteRandomStr(str);
    }

    public static void PrintDebugEvent()
    {
        self.PrintEvent();
    }

    /// <summary>
    /// Handles the battle end reply. A zero response code means success: the server's result
    /// overwrites BattleData's battle result, and also the PVP result in PVP mode, and a mismatch
    /// with m_result is logged. Any other code goes to NetworkUtil.ProDataOutSync for that command.
    /// </summary>
    public void RequestResult(LitJson.JsonData data)
    {
        m_isSenddataState = false;
        int resCode = NetworkUtil.GetResCode(data);
        if (resCode == 0)
        {
            int result = JsonUtil.GetKeyToInt(data, "result");
            JsonData reward = JsonUtil.GetKeyToJsondata(data, "reward");
            int gold = JsonUtil.GetKeyToInt(reward, "getgold");
            int level = JsonUtil.GetKeyToInt(reward, "level");
            int exp = JsonUtil.GetKeyToInt(reward, "exp");
            // Loot is optional; each entry's tank id, object id and size are only logged.
            if (data.Contains("loot"))
            {
                JsonData loot = JsonUtil.GetKeyToJsondata(data, "loot");
                int lootSize = loot.Count;
                for (int i = 0; i < lootSize; i++)
                {
                    JsonData tankData = loot[i];
                    int tankId = JsonUtil.GetKeyToInt(tankData, "tid");
                    int tankObjId = JsonUtil.GetKeyToInt(tankData, "oid");
                    int tankSize = JsonUtil.GetKeyToInt(tankData, "size");
                    Debug.Log("tid : " + tankId + " oid : " + tankObjId + "size : " + tankSize);
                }
            }
            BattleData.GetInstance().m_battleResult = result;
            if (BattleData.GetInstance().M_mode == BattleData.BATTLE_MODE.PVP)
            {
                BattleData.GetInstance().m_pvpBattleResult = result;
            }
            if (result != m_result)
            {
                Debug.Log("错误,服务器与客户端结果不一致! 服务器结果: " + result + " 客户端结果: " + m_result);
            }
        }
        else
        {
            NetworkUtil.ProDataOutSync(NET_COMMAND.BATTTLE_END_RESPONSE);
        }
       
    }

    public void Tick()
    {
        // The clock stands still while a skill plays or outside battle, so recorded times count
        // battle time only.
        if (TankSkill.s_isPlaySkill == false & TankLeader.s_isBattle)
        {
            m_time += CONFIG.GetDelTime();
        }
        
    }

    /// <summary>
    /// On first use creates a GameObject named GameEventList with this component; AddComponent runs
    /// Awake, which has already set self before the assignment here.
    /// </summary>
    public static GameEventList GetInStanceObj()
    {
        if (self == null)
        {
            GameObject obj = new GameObject();
            self = obj.AddComponent<GameEventList>();
            obj.name = "GameEventList";
        }
        return self;
    }
    

    public int GetTickTime()
    {
        return m_time;
    }

    void Awake()
    {
        CONFIG.ConFigFps();
        // A newer instance replaces the reference; the older component itself is not destroyed
        // here.
        if (self != null)
        {
            self = null;
            GC.Collect();
        }
        self = this;
        m_eventStr = new List<string>();
        m_randomStr = new List<string>();
        m_skillEvent = new List<SkillEvent>();
        m_skillIndex = 0;
        // With networking closed, no handler for the battle end response is registered.
        if (CONFIG.CLOSE_NET_WORK == true)
        {
            return;
        }
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.BATTTLE_END_RESPONSE, this, "RequestResult");
    }

	void Start () 
    {
	}

    void OnDestroy()
    {
        // Only the current instance dumps the log and clears self, so destroying a stale instance
        // leaves the active one in place.
        if (self == this)
        {
            self.PrintEvent();
            self = null;
            GC.Collect();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (m_isLog == true)
        {
            m_isLog = false;
            Debug.Log("Update game event list : " + m_time);
        }
	}

    private void PrintEvent()
    {
        for (int i = 0; i < m_index; i++)
        {
            Debug.Log(m_eventStr[i]);
        }
        for (int i = 0; i < m_skillIndex; i++)
        {
            Debug.Log("UseSkill Event " + i + " : skill id : " + m_skillEvent[i].id + " tank index : " + m_skillEvent[i].index + " attack position : " + m_skillEvent[i].aIndex);
        }
    }

    private void WriteEvent(string str)
    {
        // Example: the third event recorded at clock 500 becomes "Index : 3 Time : 500 = "
        // followed by the given text.
        str = "Index : " + (m_index + 1) + " Time : " + m_time
            + " " + "= " + str;
        m_eventStr.Add(str);
        m_index++;
    }

    private void WriteRandomStr(string str)
    {
        str = "Index : " + (m_randomIndex + 1) + " Time : " + m_time
            + " " + "= " + str;
        m_randomStr.Add(str);
        m_randomIndex++;
    }

    private void WriteSkillEvent(int skillId, int tankPosition, int attackPosition)
    {
        SkillEvent tempSkillEvent;
        tempSkillEvent = new SkillEvent();
        tempSkillEvent.id = skillId;
        tempSkillEvent.index = tankPosition;
        tempSkillEvent.aIndex = attackPosition;
        // Each skill entry keeps the clock value at the moment of use next to skill id, tank
        // position and attack position.
        tempSkillEvent.time = m_time;
        m_skillEvent.Add(tempSkillEvent);
        m_skillIndex++;
    }

    private void SendSkillDataToServer(int result, bool isTimeOut)
    {
        m_result = result;
        m_isTimeOut = isTimeOut;
        Netcmd_BattleResult tempdata;
        tempdata = new Netcmd_BattleResult();
        tempdata.result = result;
        tempdata.timeOut = m_isTimeOut ? 1 : 0; 
        // Only the first m_skillIndex recorded skills are copied into a new array for the request.
        tempdata.skill = new SkillEvent[m_skillIndex];
        for (int i = 0; i < m_skillIndex; i++)
        {
            tempdata.skill[i] = m_skillEvent[i];
        }
        m_isSenddataState = true;
        NetworkUtil.SendData(new NetworkRequestData(NET_COMMAND.BATTLE_END, SERVER_TYPE.ROOM, tempdata, 
            true, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResStr_Index.ST_MESSAGE_NETERROR_BATTLESEQ), NET_ACTION_STATE.RETURN_LOGIN));
    }


}
