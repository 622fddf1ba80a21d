/*
 * Profile and progress record for the player. Each backing field is exposed through a get/set
 * property with no checks or side effects. User.Init creates one shared instance and calls Init on
 * it. Init sets a fixed set of starting values; every other field keeps the language default (0
 * for numbers, null for strings) until something assigns it.
 */
using UnityEngine;

public class PlayerInfo {
	/// <summary>
	/// NONE is pinned to 0, so MAN is 1 and WOMEN is 2. The sex property stores a plain int, so
	/// compare it against these members by casting.
	/// </summary>
	public enum SEX_TYPE{
		NONE = 0,
		MAN,
		WOMEN,
	}
	
	/// <summary>
	/// No constructor sets these fields, so ints and longs read 0 and strings read null until a
	/// property or Init assigns them.
	/// </summary>
	private string 	m_uid;
	private string	m_playerName;	
	private string	m_userPic;	
	private int 	m_level;
	private int 	m_baseID;
	private int 	m_exp;
	private int 	m_upgradeExp;
	private int 	m_sex;	
	private int		m_vip;
	private int		m_recharge;
	private int		m_rechargeGold;
	private int 	m_battlepower;
	
	private int		m_tutorialStage;
	private long	m_createTime;

	private int		m_newProtect;
	private long	m_protectEndTime;
	private int		m_totalPercharge;
	private int 	m_commandLevel;
	private int		m_drawrepute;
	private int		m_buyPhysical;

	public string uid{
		get{return m_uid;}
		set{m_uid = value;}
	}

	public string playerName{
		get{ return m_playerName;}
		set{m_playerName = value;}
	}

	public string userPic{
		get{ return m_userPic;}
		set{m_userPic = value;}
	}

	public int level{
		get{ return m_level;}
		set{m_level = value;}
	}

	public int baseID{
		get{ return m_baseID;}
		set{m_baseID = value;}
	}

	public int exp{
		get{ return m_exp;}
		set{m_exp = value;}
	}
	
	public int upgradeExp{
		get{ return m_upgradeExp;}
		set{m_upgradeExp = value;}
	}	

	public int sex{
		get{return m_sex;}
		set{m_sex = value;}
	}
	public int vip{
		get{return m_vip;}
		set{m_vip = value;}
	}

	public int recharge{
		get{return m_recharge;}
		set{m_recharge = value;}
	}	

	public int rechargeGold{
		get{return m_rechargeGold;}
		set{m_rechargeGold = value;}
	}	
		
	public int battlePower{
		get{return m_battlepower;}
		set{m_battlepower = value;}
	}

	public int tutorialStage{
		get{return m_tutorialStage;}
		set{m_tutorialStage = value;}
	}
	
	public long createTime{
		get{return m_createTime;}
		set{m_createTime = value;}
	}

	public int newProtect{
		get{return m_newProtect;}
		set{m_newProtect = value;}
	}

	public long protectEndTime{
		get{return m_protectEndTime;}
		set{m_protectEndTime = value;}
	}

	public int totalPercharge{
		get{ return m_totalPercharge;}
		set{ m_totalPercharge = value;}
	}

	public int commandLevel{
		get{ return m_commandLevel;}
		set{ m_commandLevel = value;}
	}

	public int drawrepute{
		get{ return m_drawrepute;}
		set{ m_drawrepute = value;}
	}

		public int buyPhysical{
		get{ return m_buyPhysical;}
		set{ m_buyPhysical = value;}
	}

	/// <summary>
	/// Only uid, name, level, exp, picture and upgradeExp are written here. Calling Init on an
	/// instance that already holds data leaves vip, recharge, tutorial stage and the other fields
	/// as they were.
	/// </summary>
	public void Init(){
		m_uid = "1";
		m_playerName = "Commander";
		m_level = 90;
		m_exp = 1000;
		m_userPic = "w_1";
		m_upgradeExp = 1000;
	}
}
