/*
 * Sends the player's skill, command, reputation and stamina requests and applies the replies to
 * the shared User data. Start registers the reply handlers by method name, and each handler reads
 * the result code, updates User state when it is 0, then refreshes the UI through
 * UserInfoControl.Instance. When CONFIG.CLOSE_NET_WORK is set, most request methods send nothing,
 * so no reply and no refresh follows. DrawRepute and BuyPhysical keep their caller's callback in
 * one shared field until the reply arrives.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class UserNetwork : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Handlers are bound by their method name as a string, so renaming a handler stops replies
        // from reaching it.
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.SKILL_UPGRADE_RESPONSE, SERVER_TYPE.ROOM, this, "HandleUpgradeSkillResponse");
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.SKILL_AUTO_UPGRADE_RESPONSE, SERVER_TYPE.ROOM, this, "HandleAutoUpgradeSkillResponse");
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.SKILL_RESET_RESPONSE,SERVER_TYPE.ROOM,this,"HandleSkillResetResponse");
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.COMMAND_UPGRADE_RESPONSE, this, "HandleUpgradeCommandResponse");
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.REPUTE_DREW_RESPONSE, this, "HandleDrawReputeResponse");
        
	}


    /// <summary>
    /// One slot shared by DrawRepute and BuyPhysical. Starting either one while the other's reply
    /// is still pending replaces the earlier callback.
    /// </summary>
    private IntDelegate m_callBack;

    /// <summary>
    /// 更新技能等级
    /// </summary>
    /// <param name="type"></param>
    /// <param name="level"></param>
    private void UpdateSkillLevel(SkillType type,int level)
    {
        // Maps a skill type onto its level field in User.m_skill. A type not listed here is
        // ignored.
        switch (type)
        {
            case SkillType.Armor:
                { User.m_skill.armorLevel = level; } break;
            case SkillType.Artillery:
                { User.m_skill.artilleryLevel = level; } break;
            case SkillType.Artillery_MT:
                { User.m_skill.artilleryMTLevel = level; } break;
            case SkillType.Burst:
                { User.m_skill.burstLevel = level; } break;
            case SkillType.Crit:
                { User.m_skill.critLevel = level; } break;
            case SkillType.Destroyer_MT:
                { User.m_skill.destroyerMTLevel = level; } break;
            case SkillType.Dodge:
                { User.m_skill.dodgeLevel = level; } break;
            case SkillType.Piercing:
                { User.m_skill.piercingLevel = level; } break;
            case SkillType.Precision:
                { User.m_skill.precisionLevel = level; } break;
            case SkillType.Rocket:
                { User.m_skill.rocketLevel = level; } break;
            case SkillType.Rocketcar_MT:
                { User.m_skill.rocketcarMTLevel = level; } break;
            case SkillType.Tank_MT:
                { User.m_skill.tankMTLevel = level; } break;
        }
    }

    /// <summary>
    /// 升级技能
    /// </summary>
    public void UpgradeSkill(int type)
    {
        // With the network closed, nothing is sent and no handler runs, so the skill list is not
        // refreshed.
        if (!CONFIG.CLOSE_NET_WORK)
        {
            Dictionary<string, object> param = new Dictionary<string,object>();
            param.Add("type",type);
            NetworkUtil.SendData(new NetworkRequestData(NET_COMMAND.SKILL_UPGRADE,SERVER_TYPE.ROOM,param,3,ResStrData.GetString(ResTextType.CONNECTING)));
        }
        else
        {
        }
    }

    private void HandleUpgradeSkillResponse(JsonData data)
    {
        int rescode = NetworkUtil.GetResCode(data);
        if (rescode == 0)
        {
            int type = JsonUtil.GetKeyToInt(data, "type");
            int level = JsonUtil.GetKeyToInt(data, "level");
            int medal = JsonUtil.GetKeyToInt(data, "medal");
            // The medal count from the reply is passed on for the skill book template.
            User.m_props.UpdatePropsCountByTemplateId(UserProps.KSkillBookId, medal);


            // Levels are written before the tip and the list refresh so that both read the new
            // level. Fight power is recomputed last, from the updated skills.
            UpdateSkillLevel((SkillType)type, level);
            UserInfoControl.Instance.ShowSkillUpgradeTip((SkillType)type, level);
            UserInfoControl.Instance.UpgradeSkillFinish();
            User.m_userTankData.RefreshAllTankFightPower();
        }
        else
        {
        }
    }

    /// <summary>
    /// 一键升级技能
    /// </summary>
    public void AutoUpgradeSkill()
    {
        if (!CONFIG.CLOSE_NET_WORK)
        {
            NetworkUtil.SendData(new NetworkRequestData(NET_COMMAND.SKILL_AUTO_UPGRADE, SERVER_TYPE.ROOM, null,3,ResStrData.GetString(ResTextType.CONNECTING)));
        }
        else
        {
        }
    }

    private void HandleAutoUpgradeSkillResponse(JsonData data)
    {
        int rescode = NetworkUtil.GetResCode(data);
        if (rescode == 0)
        {
            int medal = JsonUtil.GetKeyToInt(data, "medal");
            User.m_props.UpdatePropsCountByTemplateId(UserProps.KSkillBookId, medal);

            // Each element of the "skill" array carries a type and a level. If the key is absent,
            // no level changes, but the list and fight power are still refreshed.
            JsonData skillData = JsonUtil.GetKeyToJsondata(data, "skill");
            if (skillData != null)
            {
                for (int i = 0; i < skillData.Count; i++)
                {
                    int type = JsonUtil.GetKeyToInt(skillData[i], "type");
                    int level = JsonUtil.GetKeyToInt(skillData[i], "level");
                    UpdateSkillLevel((SkillType)type, level);
                }
            }

            UserInfoControl.Instance.UpgradeSkillFinish();
            User.m_userTankData.RefreshAllTankFightPower();
        }
        else
        {
        }
    }

    /// <summary>
    /// 技能重置
    /// </summary>
    public void ResetSkill()
    {
        if (!CONFIG.CLOSE_NET_WORK)
        {
            NetworkUtil.SendData(new NetworkRequestData(NET_COMMAND.SKILL_RESET, SERVER_TYPE.ROOM, null,3,ResStrData.GetString(ResTextType.CONNECTING)));
        }
        else
        {
             
        }
    }


    private void HandleSkillResetResponse(JsonData data)
    {
        int rescode = NetworkUtil.GetResCode(data);
        if (rescode == 0)
        {
            int medal = JsonUtil.GetKeyToInt(data, "medal");
            string instid = JsonUtil.GetKeyToString(data,"instid");
            User.m_props.UpdatePropsCountByTemplateId(UserProps.KSkillBookId, medal);

            // Resets each of the twelve skill levels that UpdateSkillLevel can set.
            User.m_skill.armorLevel = 0;
            User.m_skill.artilleryLevel = 0;
            User.m_skill.artilleryMTLevel = 0;
            User.m_skill.burstLevel = 0;
            User.m_skill.critLevel = 0;
            User.m_skill.destroyerMTLevel = 0;
            User.m_skill.dodgeLevel = 0;
            User.m_skill.piercingLevel = 0;
            User.m_skill.precisionLevel = 0;
            User.m_skill.rocketLevel = 0;
            User.m_skill.rocketcarMTLevel = 0;
            User.m_skill.tankMTLevel = 0;

            User.m_userTankData.RefreshAllTankFightPower();
            User.m_props.UpdateProps(instid, UserProps.KSkillBookId, medal);
            // Gold is lowered by 28 and clamped at zero, so 20 gold becomes 0 and 100 becomes 72.
            User.m_resource.gold.currentValue = (long)Mathf.Clamp( User.m_resource.gold.currentValue - 28f, 0f, (float)User.m_resource.gold.currentValue);
            UserInfoControl.Instance.UpgradeSkillFinish();
        }
        else
        {
             
        }
    }

    /// <summary>
    /// 升级统率等级
    /// </summary>
    public void UpgradeCommand()
    {
        if (!CONFIG.CLOSE_NET_WORK)
        {
            NetworkUtil.SendData(new NetworkRequestData(NET_COMMAND.COMMAND_UPGRADE, SERVER_TYPE.LOGIN, null,3,ResStrData.GetString(ResTextType.CONNECTING)));
        }
        else
        {
            
        }
    }
  

    private void HandleUpgradeCommandResponse(JsonData data)
    {
        int rescode = NetworkUtil.GetResCode(data);
        if (rescode == 0)
        {
            // commandLevel is set before UpgradeCommandFinish reads it to find the config for the
            // new level.
            User.m_playerInfo.commandLevel = JsonUtil.GetKeyToInt(data, "level");
            User.m_props.UpdatePropsCountByTemplateId(UserProps.KCommandBookId, JsonUtil.GetKeyToInt(data, "command_book"));
            User.m_userTankData.RefreshAllTankFightPower();
            
        }
        else
        {
            
        }

        // Called for every reply, so the UI also reports failures.
        UserInfoControl.Instance.UpgradeCommandFinish(rescode);
    }

    /// <summary>
    /// 获得声望的奖励
    /// </summary>
    /// <param name="id"></param>
    public void DrawRepute(int id ,IntDelegate callBack)
    {
        // The callback is stored even when the network is closed, and it stays pending because no
        // reply will clear it.
        m_callBack = callBack;
        if (!CONFIG.CLOSE_NET_WORK)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("id",id);
            

            NetworkUtil.SendData(new NetworkRequestData(NET_COMMAND.REPUTE_DREW, SERVER_TYPE.ROOM, param,3,ResStrData.GetString(ResTextType.CONNECTING)));
        }
        else
        {
        }
    }

    private void HandleDrawReputeResponse(JsonData data)
    {
        int rescode = NetworkUtil.GetResCode(data);
        // Invoked for any result code, then cleared so a later reply does not call it again.
        if (m_callBack != null)
        {
            m_callBack(rescode);
            m_callBack = null;
        }
    }


    /// <summary>
    /// 购买体力
    /// </summary>
    public void BuyPhysical(IntDelegate callBack)
    {
        // Unlike the other requests, this one ignores CONFIG.CLOSE_NET_WORK and registers its
        // reply handler on every call.
        m_callBack = callBack;
        NetworkUtil.RegisterResponseMethod(NCD_ROOM.BUY_PHYSICAL_RESPONSE,this,"handleBuyBuyPhysicalResponse");
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.BUY_PHYSICAL, SERVER_TYPE.ROOM, null,1,ResStrData.GetString(ResTextType.CONNECTING)));
    }

    private void handleBuyBuyPhysicalResponse(JsonData data)
    {
        int res = NetworkUtil.GetResCode(data);
        if (res == 0)
        {
            // The purchase counter goes up before the cost is taken, so the nth purchase costs n *
            // 5 gold. For example, a second purchase turns 100 gold into 90 and adds 5 stamina.
            User.m_playerInfo.buyPhysical++;
            User.m_resource.gold.currentValue = (long)Mathf.Clamp((float)(User.m_resource.gold.currentValue - User.m_playerInfo.buyPhysical * 5), 0f, (float)User.m_resource.gold.currentValue);
            User.m_resource.physical += 5;
            // The callback runs only on success. On failure it stays stored until the next
            // DrawRepute or BuyPhysical call replaces it.
            if (m_callBack != null)
            {
                m_callBack.Invoke(res);
                m_callBack = null;
            }

        }
    }

}
