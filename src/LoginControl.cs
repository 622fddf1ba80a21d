/*
 * Drives the login screen as a state machine: SetState records the requested LoginState and either
 * shows the matching panel or hands off to game loading or battle demo data. Login, register,
 * auto-login and create-role requests go to the LoginNetwork component on the same GameObject.
 * LoginSuccess, ComplementUserSuccess and ShowErrorMessage are the public entry points for the
 * results. The last state set decides which window ShowErrorMessage resets. ServerManager supplies
 * the server list and carries a selected server across reloads of this scene.
 */
using UnityEngine;

public class LoginControl : MonoBehaviour
{
	[HideInInspector]
	public UIPanel mRegisterWindow;
	public WelcomeUI m_welcomeUI;
	public UpdateVerControl m_updateVerControl;
	public ChooseServerUI m_chooseServerUI;
	public UIPanel mLoginWindow;
	public UIPanel mRoleWindow;

	/// <summary>
	/// Resolved in Awake from the same GameObject; every network request here goes through it, so
	/// that component must sit alongside this one.
	/// </summary>
	private LoginNetwork mLoginNetwork;
	/// <summary>
	/// Set by UserLogin and RegisterUser; RegisterUserLogin reuses them, and SaveUserInfo and
	/// ComplementUserSuccess persist them.
	/// </summary>
	private string mUserName;
	private string mPassword;
	private bool mRememberPassword;

	public static LoginControl currentControl;
	
	// ui state
	private LoginState mloginState;

	public enum LoginState
	{
		UpdateVersion,
		Welcome,
		Login,
		Register,
		ChooseServer,
		ServerList,
		CreateRole,
		EnterGame,
		ToBattle
	}
	
	void Awake()
	{
		currentControl = this;
		mLoginNetwork = gameObject.GetComponent<LoginNetwork>();
	}
	
	// Use this for initialization
	void Start () 
	{
		// A finished guide skips the version check and server choice and goes straight to role
		// creation; the flag is cleared first so a later load of this scene takes the normal path.
		if(GuideDataUtil.m_IsOver)
		{
			GuideDataUtil.m_IsOver = false;
			SetState(LoginState.CreateRole);
		}
		else
		{
			// 默认加载正式web服务器
			NetworkUtil.SetServerUrl(NetworkUtil.m_loginUrl);
			// A server left in ServerManager means the scene was reentered to pick a server; it is
			// copied into the chooser and then cleared, so the next load falls back to the version
			// check.
			if(ServerManager.Instance.m_selectedServerInfo != null)  //返回服务器列表界面
			{
				m_chooseServerUI.selectedServerInfo = ServerManager.Instance.m_selectedServerInfo;
				SetState(LoginState.ChooseServer);
				ServerManager.Instance.m_selectedServerInfo = null;
			}
			else  //检查版本
			{
				SetState(LoginState.UpdateVersion);
			}
		}
	}

	/// <summary>
	/// Window states close the other panels before showing their own; EnterGame and ToBattle leave
	/// the current windows as they are.
	/// </summary>
	public void SetState(LoginState loginState)
	{
		mloginState = loginState;
		
		switch(mloginState)
		{
			// CloseAllWindow does not touch m_updateVerControl, so this object stays active
			// through later states unless something else hides it.
			case LoginState.UpdateVersion:
			{
				CloseAllWindow();
				m_updateVerControl.gameObject.SetActive(true);
			}
				break;
			case LoginState.Welcome:
			{
				CloseAllWindow();
				m_welcomeUI.gameObject.SetActive(true);
			}
				break;
			case LoginState.Login:
			{
				CloseAllWindow();
				mLoginWindow.gameObject.SetActive(true);
			}
				break;
			case LoginState.Register:
			{
				CloseAllWindow();
				mRegisterWindow.gameObject.SetActive(true);
			}
				break;
			case LoginState.ChooseServer:
			{
				CloseAllWindow();
				m_chooseServerUI.gameObject.SetActive(true);
			}
				break;
			// The list is shown by MenuUIControl rather than a panel held here; its OnFinished
			// callback routes back through OnSelectServerFinish, which returns to ChooseServer.
			case LoginState.ServerList:
			{
				CloseAllWindow();
				ServerUI serverUI = MenuUIControl.Instance.ShowServer(m_chooseServerUI.selectedServerInfo);
				serverUI.OnFinished = OnSelectServerFinish;
			}
				break;
			case LoginState.CreateRole:
			{
				CloseAllWindow();
				mRoleWindow.gameObject.SetActive(true);
			}
				break;
			case LoginState.EnterGame:
			{
				EnterGame();
			}
				break;
			case LoginState.ToBattle:
			{
				BattleData.GetInstance().SetDemoModeData(0);
			}
				break;	
		}
	}
	
	void CloseAllWindow()
	{
		m_welcomeUI.gameObject.SetActive(false);
		mRegisterWindow.gameObject.SetActive(false);
		mLoginWindow.gameObject.SetActive(false);
		mRoleWindow.gameObject.SetActive(false);
		m_chooseServerUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// Loads the saved user config before switching the global game state; with no
	/// GameControl.m_self only the load and the log happen.
	/// </summary>
	void EnterGame()
	{
		User.LoadUserConfig();
		if(GameControl.m_self != null)
		{
			GameControl.m_self.SetState(GameState.Loading);
		}
		Debug.Log("Enter Game");
	}
	
	/// <summary>
	/// Fills the shared User data with fixed guide values and zeroed skill levels, then starts the
	/// guide and sets demo battle data with the same SetDemoModeData(0) call used by the ToBattle
	/// state.
	/// </summary>
	public void EnterGuide()
	{
		// 玩家信息
		User.m_playerInfo.uid 			= "9695805721018383";
		User.m_playerInfo.playerName  	= "指挥官";
		User.m_playerInfo.sex			= 1;
		User.m_playerInfo.userPic		= "2";
		User.m_playerInfo.baseID		= 3698;
		User.m_playerInfo.level			= 1;         
        User.m_playerInfo.exp			= 0; 
		User.m_playerInfo.vip			= 0;
        User.m_playerInfo.battlePower	= 0;
        User.m_playerInfo.tutorialStage = 0;
        User.m_playerInfo.createTime	= 0;
        User.m_playerInfo.newProtect	= 1;
        User.m_playerInfo.protectEndTime = 0; 
        User.m_playerInfo.totalPercharge = 0;
        User.m_playerInfo.commandLevel   = 0;   
        User.m_playerInfo.recharge		= 0;
        User.m_playerInfo.rechargeGold  = 0;
        User.m_playerInfo.drawrepute    = 0;
		// 技能信息
		User.m_skill.precisionLevel  = 0;
		User.m_skill.dodgeLevel 	 = 0;
		User.m_skill.critLevel 		 = 0;
		User.m_skill.armorLevel 	 = 0;
		User.m_skill.artilleryLevel  = 0;
		User.m_skill.piercingLevel   = 0;
		User.m_skill.burstLevel      = 0;
		User.m_skill.rocketLevel     = 0;
		User.m_skill.tankMTLevel     = 0;
		User.m_skill.destroyerMTLevel= 0;
		User.m_skill.rocketcarMTLevel= 0;
		User.m_skill.artilleryMTLevel= 0;
		
		GuideDataUtil.Instance.StartGuide();
		DEBUG_TRACE.DEBUG_NET_COMMAND = true;
		BattleData.GetInstance().SetDemoModeData(0);
		Debug.Log("Enter Guide");
	}
	
	/// <summary>
	/// A null obj means no server was picked, so the previous selection stays; the chooser is shown
	/// again in both cases.
	/// </summary>
	void OnSelectServerFinish(GameObject obj)
	{
		if(obj != null)
		{
			ServerItemUI serveritemUI = obj.GetComponent<ServerItemUI>();
			m_chooseServerUI.selectedServerInfo = serveritemUI.serverInfo;
		}
		SetState(LoginState.ChooseServer);
	}
	
	// login success
	public void LoginSuccess()
	{
		// Credentials are saved first, so they are stored even when no server is found below.
		SaveUserInfo();
		// 获取推荐服务器
		ServerInfo selectedServerInfo = null;
		// Fallback order is last login server, then suggested server, then the first listed. An id
		// of 0 or less skips its step, and an id missing from serverList yields null and falls
		// through; e.g. lastLoginServer 5 absent and suggestServer 2 present selects server 2.
		if(ServerManager.Instance.lastLoginServer > 0)
		{
			selectedServerInfo = ServerManager.Instance.GetServerInfo(ServerManager.Instance.lastLoginServer);
		}
		
		if(selectedServerInfo == null && ServerManager.Instance.suggestServer > 0)
		{
			selectedServerInfo = ServerManager.Instance.GetServerInfo(ServerManager.Instance.suggestServer);
		}
			
		if(selectedServerInfo == null && ServerManager.Instance.serverList != null && ServerManager.Instance.serverList.Count > 0)
		{
			selectedServerInfo = ServerManager.Instance.serverList[0];
		}
		
		if(selectedServerInfo != null)
		{
			m_chooseServerUI.selectedServerInfo = selectedServerInfo;
			// Auto login bypasses the chooser and starts the passport login at once, with the
			// picked server already stored in m_chooseServerUI.
			if(User.IsAutoLogin)
			{
				PassportLogin();
			}
			else
			{
				SetState(LoginState.ChooseServer);
			}
		}
		else
		{
			Debug.LogWarning("no server");
		}
	}

	public void PassportLogin()
	{
		mLoginNetwork.passportLogin();
	}
	
	public void ShowMessageTip(string title, string message)
	{
		CommonUIManager.Instance.m_messageTip.Show(title, message);
	}
	
	/// <summary>
	/// Relies on RegisterUser having stored mUserName and mPassword earlier; only the remember flag
	/// is taken here.
	/// </summary>
	public void RegisterUserLogin(bool rememberPwd)
	{
		mRememberPassword = rememberPwd;
		mLoginNetwork.StartLogin(mUserName, mPassword);
	}
	
	public void UserLogin(string username, string pwd, bool rememberPwd)
	{
		mUserName = username;
		mPassword = pwd;
		mRememberPassword = rememberPwd;
		mLoginNetwork.StartLogin(mUserName, mPassword);
	}
	
	/// <summary>
	/// Stores neither name nor password, so a following SaveUserInfo writes only what an earlier
	/// UserLogin or RegisterUser left. An empty or null username sends no request.
	/// </summary>
	public void AutoLogin(string username, string pwd)
	{
		if(!string.IsNullOrEmpty(username))
		{
			mLoginNetwork.StartLogin(username, pwd);
		}
	}
	
	public void RegisterUser(string username, string pwd)
	{
		mUserName = username;
		mPassword = pwd;
		mLoginNetwork.StartRegist(mUserName, mPassword);
	}
	
	// 成功后保存用户信息
	public void SaveUserInfo()
	{
		// Nothing is written unless both fields are set. When remember is off, the saved password
		// is overwritten with an empty string so an older one does not remain.
		if(!string.IsNullOrEmpty(mUserName) && !string.IsNullOrEmpty(mPassword))
		{
			FileManager.SetDesGlobalConfig(mUserName, CONFIG_KEY.ACCOUNT);
			if(mRememberPassword)
			{
				FileManager.SetDesGlobalConfig(mPassword, CONFIG_KEY.PASSWORD);
			}
			else
			{
				FileManager.SetDesGlobalConfig(string.Empty, CONFIG_KEY.PASSWORD);
			}
		}
	}
	
	// 完善账户成功，正式用户，保存到用户信息中
	public void ComplementUserSuccess()
	{
		// Unlike SaveUserInfo, this stores the password whatever the remember flag is and without
		// checking for empty values.
		FileManager.SetDesGlobalConfig(mUserName, CONFIG_KEY.ACCOUNT);
		FileManager.SetDesGlobalConfig(mPassword, CONFIG_KEY.PASSWORD);
		Debug.Log("Complement success ");
		
		SetState(LoginState.EnterGame);
	}
	
	public void CreatePlayer(string rolename, int sex, string userPic)
	{
		Debug.Log("userPic = " + userPic);
		mLoginNetwork.StartCreatPlayer(rolename, sex, userPic);
	}
	
	/// <summary>
	/// Maps result codes to message tips from resource strings. Codes 4 and 5 also clear the saved
	/// password, and 92 clears both the saved account and the password. Any other code is passed to
	/// NetworkUtil.ProDataOutSync with the command id and returns before any window reset.
	/// </summary>
	public void ShowErrorMessage(int resCode, int cmd)
	{
		string errorTitle = string.Empty;
		string errorText = string.Empty;
		
		if(resCode == 1)  // 用户名不存在
		{
			errorTitle = ResStrData.GetString(ResStr_Index.ST_MESSAGE_USERNAMEREPEAT_TITLE);
			errorText = ResStrData.GetString(ResStr_Index.ST_MESSAGE_USERNAMEREPEAT_MESSAGE);
			CommonUIManager.Instance.m_messageTip.Show(errorTitle, errorText);
		}
		else if(resCode == 2 || resCode == 3)  // 用户名或密码错误
		{
			errorTitle = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ILLEGALUSERNAME_TITLE);
			errorText = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ILLEGALUSERNAME_MESSAGE);
			CommonUIManager.Instance.m_messageTip.Show(errorTitle, errorText);
		}
		else if(resCode == 4 || resCode == 5)  // 用户名已经存在
		{
			errorTitle = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ILLEGALPASSWORD_TITLE);
			errorText = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ILLEGALPASSWORD_MESSAGE);
			CommonUIManager.Instance.m_messageTip.Show(errorTitle, errorText);
			FileManager.SetDesGlobalConfig(string.Empty, CONFIG_KEY.PASSWORD);
		}
		else if(resCode == 7)  // 默认角色名
		{
			errorTitle = ResStrData.GetString(ResStr_Index.ST_MESSAGE_EXCEEDACCOUNT_TITLE);
			errorText = ResStrData.GetString(ResStr_Index.ST_MESSAGE_EXCEEDACCOUNT_MESSAGE);
			CommonUIManager.Instance.m_messageTip.Show(errorTitle, errorText);
		}
		else if(resCode == 92)  // "系统错误"
		{
			errorTitle = ResStrData.GetString(ResStr_Index.ST_MESSAGE_USERNOTEXIST_TITLE);
			errorText = ResStrData.GetString(ResStr_Index.ST_MESSAGE_USERNOTEXIST_MSG);
			CommonUIManager.Instance.m_messageTip.Show(errorTitle, errorText);
			FileManager.SetDesGlobalConfig(string.Empty, CONFIG_KEY.ACCOUNT);
			FileManager.SetDesGlobalConfig(string.Empty, CONFIG_KEY.PASSWORD);
		}
		else if(resCode == 10)  // sid为空
		{
			errorTitle = ResStrData.GetString(ResStr_Index.ST_MESSAGE_PWDERROR_TITLE);
			errorText = ResStrData.GetString(ResStr_Index.ST_MESSAGE_PWDERROR_MSG);
			CommonUIManager.Instance.m_messageTip.Show(errorTitle, errorText);
		}
		else if(resCode == 11)  // 匿名玩家被锁定
		{
			errorTitle = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ROLEREPEAT_TITLE);
			errorText = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ROLEREPEAT_MSG);
			CommonUIManager.Instance.m_messageTip.Show(errorTitle, errorText);
		}
		else if(resCode == 12 || resCode == 13)  // 账户被封锁
		{
			errorTitle = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ILLEGALROLE_TITLE);
			errorText = ResStrData.GetString(ResStr_Index.ST_MESSAGE_ILLEGALROLE_MSG);
			CommonUIManager.Instance.m_messageTip.Show(errorTitle, errorText);
		}
		else 
		{
			NetworkUtil.ProDataOutSync(cmd);
			return;
		}
		
		// Only the window for the current state is reset, and it receives the code; in other
		// states, such as ChooseServer, nothing is reset.
		if(mloginState == LoginState.Register)
		{
			mRegisterWindow.GetComponent<RegisterUI>().ResetWindowInput(resCode);
		}
		
		if(mloginState == LoginState.Login)
		{
			mLoginWindow.GetComponent<LoginUI>().ResetWindowInput(resCode);
		}
		
		if(mloginState == LoginState.CreateRole)
		{
			mRoleWindow.GetComponent<RoleUI>().ResetWindowInput(resCode);
		}
	}
		
}
