/*
 * Static hub holding the one current instance of each user data class for the whole program. Init
 * creates only the fields that are still null and initialises each new one, so repeated calls keep
 * existing data. ClearUserData nulls part of the set so the next Init rebuilds those parts.
 * LoadUserConfig re-reads per-user settings and needs Init to have run first.
 */
using UnityEngine;

public class User{
	public static bool			IsAutoLogin;		// 是否自动登陆
	public static string		AutoLoginUserName;	// 自动登陆账号
	public static string		AutoLoginPassword;	// 自动登陆密码
	public static AccountInfo 	m_accountInfo;	// 账户信息
	public static PlayerInfo 	m_playerInfo;
	public static UserSkill 	m_skill; 
	public static UserResource 	m_resource; 
	public static UserProps		m_props;
	public static UserBuffer 	m_buffer;
	public static UserTankData	m_userTankData;
	public static UserTechnologyData m_userTechnologyData;
	public static UserTaskExecuteData m_userTaskExecuteData;
	public static UserMap 		m_map;
	public static UserMailData	m_userMailData;
	public static UserWorkShopData m_userWorkShopData;
	public static UserTaskData	m_userTaskData;
	public static UserBattleLevel m_battleLevel;
	public static UserFormationDatas	m_formationDatas;
	public static UserCityData	m_citydata;
	public static UserBattleConfigData		m_battleConfigData;
	public static ConfigSettingData			s_settingData;
	public static ArmyGroupData				s_armyGroupData;

	/// <summary>
	/// All state is static; the constructor does nothing.
	/// </summary>
	public User(){

	}

	/// <summary>
	/// No block depends on another during creation. UserResource reads User.m_props only when its
	/// book counts are read later, so creating m_resource before m_props is fine.
	/// </summary>
	public static void Init(){
		if (m_accountInfo == null)
			m_accountInfo = new AccountInfo();
		if (m_playerInfo == null){
			m_playerInfo = new PlayerInfo();
			m_playerInfo.Init();
		}
		if (m_skill == null){
			m_skill = new UserSkill();
			m_skill.Init();
		}
		if (m_resource == null){
			m_resource = new UserResource();
			m_resource.Init();
		}
		if (m_props == null){
			m_props = new UserProps();
			m_props.Init();
		}
		if (m_buffer == null){
			m_buffer = new UserBuffer();
			m_buffer.Init();
		}
		if (m_userTankData == null){
			m_userTankData = new UserTankData();
			m_userTankData.InitTestData();
		}

		if (m_userTechnologyData == null){
			m_userTechnologyData = new UserTechnologyData();
		}
		if (m_userTaskExecuteData == null){
			m_userTaskExecuteData = new UserTaskExecuteData();
		}
		if (m_map == null){
			m_map = new UserMap();
			m_map.Init();
		}
		if (m_userMailData == null)
			m_userMailData = new UserMailData();
		if (m_userWorkShopData == null)
			m_userWorkShopData = new UserWorkShopData();
		if (m_userTaskData == null)
			m_userTaskData = new UserTaskData();
		if (m_formationDatas == null){
			m_formationDatas = new UserFormationDatas();
			m_formationDatas.Init();
		}
		if (m_citydata == null){
			m_citydata = new UserCityData();
			m_citydata.Init();
		}
		// ConfigSettingData.Init also loads the stored global sound settings right away.
		if (s_settingData == null){
			s_settingData = new ConfigSettingData();
			s_settingData.Init();
		}
		if (m_battleLevel == null){
			m_battleLevel = new UserBattleLevel();
			m_battleLevel.Init();
		}
		if (m_battleConfigData == null){
			m_battleConfigData = new UserBattleConfigData();
			m_battleConfigData.Init();
		}
		if (s_armyGroupData == null){
			s_armyGroupData = new ArmyGroupData();
			s_armyGroupData.Init();
		}
	}
	
	/// <summary>
	/// Only player info, skills, formations, battle config, city data, resources, buffers, battle
	/// levels and the map are dropped. Account, props, tank, technology, task, mail, workshop,
	/// settings and army group data keep their contents, and the next Init does not recreate them.
	/// </summary>
	public static void ClearUserData(){
		m_playerInfo = null;
		m_skill = null;
		// Formation data is emptied through ClearData before the reference is dropped. This
		// happens only when an instance exists.
		if (m_formationDatas != null){
			m_formationDatas.ClearData();
			m_formationDatas = null;
		}
		m_battleConfigData = null;
		m_citydata = null;
		m_resource = null;
		m_skill = null;
		m_resource = null;
		m_buffer = null;
		m_battleLevel = null;
		m_map = null;

	}

	/// <summary>
	/// Both fields are used without null checks. Call this after Init, and after ClearUserData run
	/// Init again first. Both objects read user-scoped config keys.
	/// </summary>
	public static void LoadUserConfig()
	{
		m_citydata.LoadSetting();
		m_battleConfigData.LoadSetting();

	}
}
