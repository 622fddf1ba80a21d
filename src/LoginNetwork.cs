/*
 * Handles the client's account flow against the login and room servers. It sends login, passport
 * login, player creation and registration requests, and its registered handlers copy response
 * fields into the static User, ServerManager and FileManager state before moving LoginControl to
 * its next state. Start must run before any response arrives, because it binds each response
 * command to a handler here. A usual path is: StartLogin stores the account, token and zone server
 * list on success; passportLogin then sends that name and token; its handler either loads the
 * player or hands over to the guide when none exists.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Each public Start method checks CONFIG.CLOSE_NET_WORK first; when it is set, no request is sent
/// and LoginControl is called directly.
/// </summary>
public class LoginNetwork : MonoBehaviour
{

    void Start()
    {
        // Handlers are bound by their method name as a string, so each name here must match a
        // handler method below exactly, including after any rename.
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.LOGIN_RESPONSE, this, "HandleLoginResponse");
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.PASSPORT_LOGIN_RESPONSE, this, "HandlePassportLoginResponse");
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.ACCOUNT_REGISTRATION_RESPONSE, this, "HandleRegistResponse");
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.CREATE_PLAYER_RESPONSE, this, "HandleCreatePlayerResponse");
    }

    /// <summary>
    /// Builds a NetCmd_Login from the arguments and CONFIG values and sends it to the login server;
    /// the reply is handled by HandleLoginResponse.
    /// </summary>
    public void StartLogin(string usename, string pwd)
    {
        if (!CONFIG.CLOSE_NET_WORK)
        {
            NetCmd_Login param = new NetCmd_Login();
            // Null arguments become empty strings so the request never carries null fields.
            param.uname = usename == null ? string.Empty : usename;
            param.pwd = pwd == null ? string.Empty : pwd;
            // The MD value is the one HandleRegistResponse saved after a successful registration;
            // it is sent as md5, or as an empty string if nothing is stored.
            string md = FileManager.GetGlobalConfig(CONFIG_KEY.MD);
            param.md5 = md == null ? string.Empty : md;
            param.ver = CONFIG.VERSION;
            param.chanl = CONFIG.CHANL;
            param.ptfm = CONFIG.PLATFORM;
            param.ua = CONFIG.PHONE_UA;
            param.phn = CONFIG.PHN;
            param.deviceId = CONFIG.DEVICE_ID;
            param.role = CONFIG.LOGIN_ROLE;

            object cmd;

            // With an empty or null name, the request is turned into a dictionary and "signUp" = 1
            // is added. For example, a call with no name sends every NetCmd_Login field plus
            // signUp: 1, while any non-empty name sends the struct unchanged.
            if (string.IsNullOrEmpty(usename))
            {
                IDictionary dict = Util.ConvertStructToDictionary(param);
                dict.Add("signUp", 1);
                cmd = dict;
            }
            else
            {
                cmd = param;
            }

            NetworkUtil.SendData(new NetworkRequestData(
                NET_COMMAND.LOGIN_LOGIN,
                SERVER_TYPE.LOGIN,
                cmd,
                SHOW_WAITING_SCREEN.ALPHA,
                ResStrData.GetString(Dict.LOAD_TITLE),
                ResStrData.GetString(Dict.LOGIN_LOAD_MSG)
                ));
        }
        else
        {
            // With networking off, login succeeds at once and no account or server data is filled
            // in.
            LoginControl.currentControl.LoginSuccess();
        }
    }

    void HandleLoginResponse(JsonData data)
    {
        // The "sk" value is taken before the result code is checked, so it is updated on failed
        // replies too, whenever the key is present.
        if (data.Contains("sk"))
        {
            NetworkUtil.m_sk = JsonUtil.GetKeyToLong(data, "sk");
        }
        int rescode = NetworkUtil.GetResCode(data);

        if (rescode == NetCmdResCode.SUCCESS)
        {
            // The passport token saved here is what passportLogin later sends to the room server.
            User.m_accountInfo.userName = JsonUtil.GetKeyToString(data, "uname");
            User.m_accountInfo.pwd = JsonUtil.GetKeyToString(data, "pwd");
            User.m_accountInfo.token = JsonUtil.GetKeyToString(data, "passport_token");
            User.m_accountInfo.userType = JsonUtil.GetKeyToInt(data,"userType");
            ServerManager.Instance.suggestServer = JsonUtil.GetKeyToInt(data, "suggest_svr");
            ServerManager.Instance.lastLoginServer = JsonUtil.GetKeyToInt(data, "lastlogin_svr");

            JsonData zoneServerData = JsonUtil.GetKeyToJsondata(data, "zone_svr");
            // The server list is replaced only when "zone_svr" has at least one entry; a missing
            // or empty array keeps the list ServerManager already holds.
            if (zoneServerData != null && zoneServerData.Count > 0)
            {
                List<ServerInfo> serverList = new List<ServerInfo>();
                for (int i = 0; i < zoneServerData.Count; i++)
                {
                    ServerInfo server = new ServerInfo();
                    server.serverId = JsonUtil.GetKeyToInt(zoneServerData[i], "id");
                    server.serverName = JsonUtil.GetKeyToString(zoneServerData[i], "name");
                    server.ip = JsonUtil.GetKeyToString(zoneServerData[i], "ip");
                    server.port = JsonUtil.GetKeyToInt(zoneServerData[i], "port");
                    // The numeric "state" field is cast directly to ServerState.
                    server.state = (ServerState)JsonUtil.GetKeyToInt(zoneServerData[i], "state");

                    serverList.Add(server);
                }
                ServerManager.Instance.serverList = serverList;
            }

            LoginControl.currentControl.LoginSuccess();
        }
        else if (rescode == NetCmdResCode.ACCOUNT_EXIST)
        {
            // On ACCOUNT_EXIST, the name from the reply is saved under CONFIG_KEY.ACCOUNT with
            // SetDesGlobalConfig, and the screen returns to the Login state instead of showing an
            // error.
            FileManager.SetDesGlobalConfig(JsonUtil.GetKeyToString(data, "uname"), CONFIG_KEY.ACCOUNT) ;
            LoginControl.currentControl.SetState(LoginControl.LoginState.Login);
        }
        else
        {
            LoginControl.currentControl.ShowErrorMessage(rescode, NET_COMMAND.LOGIN_LOGIN);
        }
    }

    /// <summary>
    /// Sends the user name and passport token stored by HandleLoginResponse to the room server, so
    /// it relies on a successful login having run first.
    /// </summary>
    public void passportLogin()
    {
        if (!CONFIG.CLOSE_NET_WORK)
        {
            Dictionary<string, object> Cmd = new Dictionary<string, object>();
            Cmd.Add("uname", User.m_accountInfo.userName);
            Cmd.Add("passport_token", User.m_accountInfo.token);

            NetworkUtil.SendData(new NetworkRequestData(
                NET_COMMAND.PASSPORT_LOGIN,
                SERVER_TYPE.ROOM,
                Cmd,
                SHOW_WAITING_SCREEN.ALPHA,
                ResStrData.GetString(Dict.LOAD_TITLE),
                ResStrData.GetString(Dict.LOGIN_LOAD_MSG)
                ));
        }
        else
        {
            // With networking off, the game is entered directly and no player data is loaded.
            LoginControl.currentControl.SetState(LoginControl.LoginState.EnterGame);
        }
    }

    void HandlePassportLoginResponse(JsonData data)
    {
        Debug.Log("HandlePassportLoginResponse");
        int rescode = NetworkUtil.GetResCode(data);
        if (rescode == NetCmdResCode.SUCCESS)
        {
            // A successful reply without a "player" key changes no state and leaves LoginControl
            // where it is.
            if (data.Contains("player"))
            {
                JsonData playerData = JsonUtil.GetKeyToJsondata(data, "player");
                User.m_playerInfo.uid = JsonUtil.GetKeyToString(playerData, "uid");
                User.m_playerInfo.playerName = JsonUtil.GetKeyToString(playerData, "name");
                User.m_playerInfo.sex = JsonUtil.GetKeyToInt(playerData, "gender");
                User.m_playerInfo.userPic = JsonUtil.GetKeyToString(playerData, "face_url");

                User.m_playerInfo.baseID = JsonUtil.GetKeyToInt(playerData, "baseid");
                User.m_playerInfo.level = JsonUtil.GetKeyToInt(playerData, "level");
                User.m_playerInfo.exp = JsonUtil.GetKeyToInt(playerData, "exp");
                User.m_playerInfo.vip = JsonUtil.GetKeyToInt(playerData, "vip");
                User.m_playerInfo.battlePower = JsonUtil.GetKeyToInt(playerData, "battlepower");
                User.m_playerInfo.tutorialStage = JsonUtil.GetKeyToInt(playerData, "tutorialstage");
                User.m_playerInfo.createTime = JsonUtil.GetKeyToLong(playerData, "createtime");
                //新手期为0时为非新手期1表示新手期
                User.m_playerInfo.newProtect = JsonUtil.GetKeyToInt(playerData, "new_protect");
                //会员保护结束时间
                User.m_playerInfo.protectEndTime = JsonUtil.GetKeyToLong(playerData, "protectedtm");

                //总充值
                User.m_playerInfo.totalPercharge = JsonUtil.GetKeyToInt(playerData,"totalPercharge");

				User.m_playerInfo.commandLevel = JsonUtil.GetKeyToInt(playerData, "command_level");
                User.m_playerInfo.recharge = JsonUtil.GetKeyToInt(playerData, "recharge");
                User.m_playerInfo.rechargeGold = JsonUtil.GetKeyToInt(playerData, "recharge_gold");
                User.m_playerInfo.drawrepute = JsonUtil.GetKeyToInt(playerData, "drawrepute");
                User.m_playerInfo.buyPhysical = JsonUtil.GetKeyToInt(playerData, "buyphysical");

                // 购买的建筑队列次数
                int buyBuildNum = JsonUtil.GetKeyToInt(playerData, "buyBuildingNum");

                // VIP info is looked up with the vip value set a few lines above, so that
                // assignment must stay before this call.
                VipInfo iVip = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip);
                // The build queue size is purchased slots plus the VIP tier's buildingNum; for
                // example, buyBuildingNum 1 with a tier giving 2 yields a maximum of 3.
                User.m_resource.m_buildQueue.maxVaule = buyBuildNum + iVip.buildingNum;

                // Skill levels are overwritten only when a "skill" object is present; otherwise
                // the earlier values in User.m_skill remain.
                JsonData skillData = JsonUtil.GetKeyToJsondata(playerData, "skill");
                if (skillData != null)
                {
                    User.m_skill.precisionLevel = JsonUtil.GetKeyToInt(skillData, "precision");
                    User.m_skill.dodgeLevel = JsonUtil.GetKeyToInt(skillData, "dodge");
                    User.m_skill.critLevel = JsonUtil.GetKeyToInt(skillData, "crit");
                    User.m_skill.armorLevel = JsonUtil.GetKeyToInt(skillData, "armor");
                    User.m_skill.artilleryLevel = JsonUtil.GetKeyToInt(skillData, "artillery");
                    User.m_skill.piercingLevel = JsonUtil.GetKeyToInt(skillData, "piercing");
                    User.m_skill.burstLevel = JsonUtil.GetKeyToInt(skillData, "burst");
                    User.m_skill.rocketLevel = JsonUtil.GetKeyToInt(skillData, "rocket");
                    User.m_skill.tankMTLevel = JsonUtil.GetKeyToInt(skillData, "tank_mt");
                    User.m_skill.destroyerMTLevel = JsonUtil.GetKeyToInt(skillData, "destroyer_mt");
                    User.m_skill.rocketcarMTLevel = JsonUtil.GetKeyToInt(skillData, "rocketcar_mt");
                    User.m_skill.artilleryMTLevel = JsonUtil.GetKeyToInt(skillData, "artillery_mt");
                }

                LoginControl.currentControl.SetState(LoginControl.LoginState.EnterGame);
            }
        }
        else if (rescode == NetCmdResCode.PLAYER_NOT_EXIST)
        {
            // PLAYER_NOT_EXIST means the account has no player yet, so control passes to the guide
            // instead of an error message.
            LoginControl.currentControl.EnterGuide();

        }
        else
        {
            //账号信息已失效
            LoginControl.currentControl.ShowErrorMessage(rescode, NET_COMMAND.PASSPORT_LOGIN);
        }
    }

    /// <summary>
    /// Sends the chosen name, gender and picture to the login server; the reply is handled by
    /// HandleCreatePlayerResponse.
    /// </summary>
    public void StartCreatPlayer(string name, int sex, string userPic)
    {
        if (!CONFIG.CLOSE_NET_WORK)
        {

            Dictionary<string, object> Cmd = new Dictionary<string, object>();
            Cmd.Add("name", name);
            Cmd.Add("gender", sex);
            Cmd.Add("face_url", userPic); 

            NetworkUtil.SendData(new NetworkRequestData(
                NET_COMMAND.CREATE_PLAYER,
                SERVER_TYPE.LOGIN,
                Cmd,
                SHOW_WAITING_SCREEN.ALPHA,
                ResStrData.GetString(Dict.LOAD_TITLE),
                ResStrData.GetString(Dict.CREATE_PLAYER_MSG)
                ));
        }
        else
        {
            // With networking off, this goes to ToBattle, not the EnterGame state a successful
            // reply leads to.
            LoginControl.currentControl.SetState(LoginControl.LoginState.ToBattle);
        }
    }

    void HandleCreatePlayerResponse(JsonData data)
    {
        int rescode = NetworkUtil.GetResCode(data);
        if (rescode == NetCmdResCode.SUCCESS)
        {
            // Unlike the passport handler, this does not check that "player" exists before reading
            // it; the fields and build queue math that follow match HandlePassportLoginResponse.
            JsonData playerData = JsonUtil.GetKeyToJsondata(data, "player");
            User.m_playerInfo.uid = JsonUtil.GetKeyToString(playerData, "uid");
            User.m_playerInfo.playerName = JsonUtil.GetKeyToString(playerData, "name");
            User.m_playerInfo.sex = JsonUtil.GetKeyToInt(playerData, "gender");
            User.m_playerInfo.userPic = JsonUtil.GetKeyToString(playerData, "face_url");

            User.m_playerInfo.baseID = JsonUtil.GetKeyToInt(playerData, "baseid");
            User.m_playerInfo.level = JsonUtil.GetKeyToInt(playerData, "level");
            User.m_playerInfo.exp = JsonUtil.GetKeyToInt(playerData, "exp");
            User.m_playerInfo.vip = JsonUtil.GetKeyToInt(playerData, "vip");
            User.m_playerInfo.battlePower = JsonUtil.GetKeyToInt(playerData, "battlepower");
            User.m_playerInfo.tutorialStage = JsonUtil.GetKeyToInt(playerData, "tutorialstage");
            User.m_playerInfo.createTime = JsonUtil.GetKeyToLong(playerData, "createtime");
            //新手期为0时为非新手期1表示新手期
            User.m_playerInfo.newProtect = JsonUtil.GetKeyToInt(playerData, "new_protect");
            //会员保护结束时间
            User.m_playerInfo.protectEndTime = JsonUtil.GetKeyToLong(playerData, "protectedtm");

            //总充值
            User.m_playerInfo.totalPercharge = JsonUtil.GetKeyToInt(playerData, "totalPercharge");

            User.m_playerInfo.commandLevel = JsonUtil.GetKeyToInt(playerData, "command_level");
            User.m_playerInfo.recharge = JsonUtil.GetKeyToInt(playerData, "recharge");
            User.m_playerInfo.rechargeGold = JsonUtil.GetKeyToInt(playerData, "recharge_gold");
            User.m_playerInfo.drawrepute = JsonUtil.GetKeyToInt(playerData, "drawrepute");
            User.m_playerInfo.buyPhysical = JsonUtil.GetKeyToInt(playerData, "buyphysical");

            // 购买的建筑队列次数
            int buyBuildNum = JsonUtil.GetKeyToInt(playerData, "buyBuildingNum");

            VipInfo iVip = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip);
            // Same sum as at login: purchased building slots plus the current VIP tier's
            // buildingNum.
            User.m_resource.m_buildQueue.maxVaule = buyBuildNum + iVip.buildingNum;

            // As in the passport handler, missing "skill" data leaves the previous skill levels in
            // place.
            JsonData skillData = JsonUtil.GetKeyToJsondata(playerData, "skill");
            if (skillData != null)
            {
                User.m_skill.precisionLevel = JsonUtil.GetKeyToInt(skillData, "precision");
                User.m_skill.dodgeLevel = JsonUtil.GetKeyToInt(skillData, "dodge");
                User.m_skill.critLevel = JsonUtil.GetKeyToInt(skillData, "crit");
                User.m_skill.armorLevel = JsonUtil.GetKeyToInt(skillData, "armor");
                User.m_skill.artilleryLevel = JsonUtil.GetKeyToInt(skillData, "artillery");
                User.m_skill.piercingLevel = JsonUtil.GetKeyToInt(skillData, "piercing");
                User.m_skill.burstLevel = JsonUtil.GetKeyToInt(skillData, "burst");
                User.m_skill.rocketLevel = JsonUtil.GetKeyToInt(skillData, "rocket");
                User.m_skill.tankMTLevel = JsonUtil.GetKeyToInt(skillData, "tank_mt");
                User.m_skill.destroyerMTLevel = JsonUtil.GetKeyToInt(skillData, "destroyer_mt");
                User.m_skill.rocketcarMTLevel = JsonUtil.GetKeyToInt(skillData, "rocketcar_mt");
                User.m_skill.artilleryMTLevel = JsonUtil.GetKeyToInt(skillData, "artillery_mt");
            }

            LoginControl.currentControl.SetState(LoginControl.LoginState.EnterGame);
        }
        else
        {
            LoginControl.currentControl.ShowErrorMessage(rescode, NET_COMMAND.CREATE_PLAYER);
        }
    }

    /// <summary>
    /// Sends the device id, name and password to the login server; unlike StartLogin, null name or
    /// password are passed through unchanged.
    /// </summary>
    public void StartRegist(string usename, string pwd)
    {
        if (!CONFIG.CLOSE_NET_WORK)
        {
            NetCmd_Regist param = new NetCmd_Regist();
            param.deviceId = CONFIG.DEVICE_ID;
            param.uname = usename;
            param.pwd = pwd;

            NetworkUtil.SendData(new NetworkRequestData(
                NET_COMMAND.ACCOUNT_REGISTRATION,
                SERVER_TYPE.LOGIN,
                param,
                SHOW_WAITING_SCREEN.ALPHA,
                ResStrData.GetString(Dict.LOAD_TITLE),
                ResStrData.GetString(Dict.REGIST_LOAD_MSG)
                ));
        }
        else
        {
            // With networking off, registration is treated as successful and the registered-user
            // login path starts at once.
            LoginControl.currentControl.RegisterUserLogin(true);
        }
    }

    void HandleRegistResponse(JsonData data)
    {
        int rescode = NetworkUtil.GetResCode(data);
        if (rescode == NetCmdResCode.SUCCESS)
        {
            // Saves the "md" value under CONFIG_KEY.MD, which StartLogin reads and sends as md5 in
            // later login requests.
            FileManager.SetGlobalConfig(JsonUtil.GetKeyToString(data, "md"), CONFIG_KEY.MD);

            Debug.Log("regist success");
            // Calls RegisterUserLogin(true), the same call the offline path in StartRegist makes,
            // after the MD value has been saved.
            LoginControl.currentControl.RegisterUserLogin(true);
        }
        else
        {
            // Any other result code is shown as an error for the registration command.
            LoginControl.currentControl.ShowErrorMessage(rescode, NET_COMMAND.ACCOUNT_REGISTRATION);
        }
    }
}
