/*
 * Shared declarations used across the game: callback delegate shapes, enums for combat, buildings,
 * map objects, chat, equipment and guild roles, constant tables of UI sprite names, and the
 * numeric message codes for talking to the server. Nothing here holds state or runs logic; other
 * code only compares, stores or passes these values. Changing a number therefore breaks agreement
 * with anything that already stored, sent or expects the old value. The constant structs have no
 * instance members and only group const fields under one name.
 */
using UnityEngine;

/// <summary>
/// Delegate types fix only a callback signature; any method with a matching parameter list can be
/// assigned, and a delegate field left unassigned is null, so callers must check before invoking
/// it.
/// </summary>
public delegate void IntArgsDelegate(int args0, int args1);
public delegate void GameObjDelegate(GameObject obj);
public delegate void IntDelegate(int vaule);
public delegate void JsonDelegate(LitJson.JsonData jsonData);
public delegate void VoidDelegate();

/// <summary>
/// Values are set explicitly, so reordering or inserting members does not change the number of any
/// existing one.
/// </summary>
public enum ATTACK_WAY
{
	CANNON = 0,
	ARMOUR = 1,
	BOMB = 2,
	ROCKET = 3,
}

/// <summary>
/// Directions are plain ints rather than an enum, so they fit int fields. Down, left, up, right are
/// clockwise steps, so (dir + 1) % 4 turns a quarter; for example DIR_RIGHT 3 gives 0, DIR_DOWN.
/// </summary>
public struct BUILD_DIR
{
	public const int DIR_DOWN = 0;
	public const int DIR_LEFT = 1;
	public const int DIR_UP = 2;
	public const int DIR_RIGHT = 3;
}
/// <summary>
/// WORLD is 0, so an unset or default channel reads as world chat.
/// </summary>
public enum CHAT_CHANNEL
{
	//世界
	WORLD = 0,
	//私聊
	SILIAO = 1,
	//军团
	JUNTUN = 2,
}

/// <summary>
/// SYSTEM is 0, the value any unassigned CHAT_TYPE field holds.
/// </summary>
public enum CHAT_TYPE
{
	//系统的
	SYSTEM = 0,
	//主界面的
	CHAT = 1,
	//提示
	ACTION = 2,
}

/// <summary>
/// Sprite names come in pairs, such as a single and a multiple icon or a selected and an unselected
/// frame, so a view can swap one for the other.
/// </summary>
public struct CityUIAltas
{
	public const string LightStone_Single = "moonstone_icon";
	public const string LightStone_Multiple = "moonstones_icon";
	public const string Gold_Single = "gold_icon";
	public const string Gold_Multiple = "golds_icon";
	
	public const string CL_Day_Select = "frame_se";
	public const string CL_Day_Normal = "frame_un";
	
	public const string Reward_Gold = "icon02";
	public const string Reward_LightStone = "icon01";
	public const string Reward_Diamond = "icon03";
	public const string Reward_Oil = "icon04";
	public const string Reward_Order = "icon05";
}

/// <summary>
/// Each pair is a normal sprite and a focused or pressed one; a view shows state by switching
/// spriteName between them.
/// </summary>
public struct CommonUIAtlas
{
	public const string SegmentNormal = "UI_common_label-weixuanzhong";
	public const string SegmentFoucs = "UI_common_label-xuanzhong";
	
	public const string TankBgNormal = "UI_common_tanke_bj";
	public const string TankBgFoucs = "UI_common_tanke_bj_faguang";
	
	public const string ButtonYellowNormal = "UI_common_btn_xiao_huang";
	public const string ButtonYellowPressed = "UI_common_btn_xiao_huang_anxia";
	
	public const string ButtonGreenNormal = "UI_common_btn_xiao_lan";
	public const string ButtonGreenPressed = "UI_common_btn_xiao_lv_anxia";
}

/// <summary>
/// The twelve values form three size bands of four, each band repeating Artillery, MachineGun,
/// LaserCannon, Rocket, so (value - 1) / 4 gives the band and (value - 1) % 4 the kind; Rocket_Mid
/// 8 gives band 1 and kind 3.
/// </summary>
public enum EquipmentBulletType
{
	Artillery_Small=1,
	MachineGun_Small=2,
	LaserCannon_Small=3,
	Rocket_Small=4,
	Artillery_Mid=5,
	MachineGun_Mid=6,
	LaserCannon_Mid=7,
	Rocket_Mid=8,
	Artillery_Big=9,
	MachineGun_Big=10,
	LaserCannon_Big=11,
	Rocket_Big=12
}

/// <summary>
/// Numbering starts at 1, as in EquipmentType and AG_TECH_TYPE, so the default value 0 matches no
/// member and reads as unset rather than Front.
/// </summary>
public enum EquipmentSkeletalType
{
	Front=1,
	center=2,
	Back=3,
}

public enum EquipmentType
{
	Artillery=1,
	Turret=2,
	Bodywork=3,
	Armored=4,
	Track=5,
}
/// <summary>
/// Attack is 0 and is therefore the value of any unassigned FormationType.
/// </summary>
public enum FormationType
{
	Attack=0,
	Defensive=1,
	Crit=2,
	Dodge=3,
}
/// <summary>
/// These are numeric text kept as strings, so they compare and join as text; using them as numbers
/// needs parsing.
/// </summary>
public struct IconUIAtlas
{
	public const string Crystal_Big = "7006";
	public const string Aluminum_Big = "7007";
	public const string Titanium_Big = "7008";
	public const string Uranium_Big = "7009";
	public const string Gas_Big = "7010";
	
	public const string Power_Leader = "4101";
	public const string Power_Skill = "4102";
	public const string Power_Sat = "4103";
	public const string Power_Army_Quitly = "4108";
	public const string Power_Army_Num = "4109";
}

/// <summary>
/// Sound and music toggles use the same on and off sprite names, so both settings look alike in
/// either state.
/// </summary>
public struct MenuUIAltas
{
	public const string SETTING_SOUND_ON = "Voice_ON";
	public const string SETTING_SOUND_OFF = "Voice_OFF";
	
	public const string SETTING_MUSIC_ON = "Voice_ON";
	public const string SETTING_MUSIC_OFF = "Voice_OFF";
}

/// <summary>
/// NONE is 0, so a freshly declared state means no action.
/// </summary>
public enum NET_ACTION_STATE
{
	NONE				= 0, 
	RETURN_LOGIN		= 1,
	EXITGAME			= 2,
}

/// <summary>
/// EMPTY is 0, so a zeroed value reads as empty ground.
/// </summary>
public enum BUILDING_TYPE
{
	EMPTY						= 0,		//空地
	COMMAND_POST				= 1,		// 司令部
	ARMY_GROUP					= 2,		// 军团大厅
	SCIENCE_SCHOOL				= 3,		// 科技学校
	BATTLE_CENTER				= 4,		// 战斗中心
	STORE_HOUSE					= 5,		// 仓库
	DOWN_STORE					= 6,		// 下层
	DEVICE_FACTORY				= 7,		// 装备工厂
	ARMY_SCHOOL					= 8,		// 军事学校
	CRYSTAL_FACTORY				= 9,		// 水晶矿
	TANK_SCHOOL					= 10,		// 坦克学校
	CHANGE_FACTORY				= 11,		// 改装工厂
	IRON_FATCORY				= 12,		// 铝矿
	OIL_WELL					= 13,		// 油井
	LEAD_FATCORY				= 14,		// 铀矿工厂
	TAI_FATCORY					= 15,		// 钛矿工厂
	NOMAO_RESOURCE				= 16,		// 水晶资源
	TAI_RESOURCE				= 17,		// 钛资源
};

/// <summary>
/// Numbering starts at 1 with no zero member; Player, 6, is reused by MapPointBase.
/// </summary>
public enum MapObjType
{
	Iron			= 1,
	Oil				= 2,
	Lead			= 3,
	Titanium		= 4,
	Crystal			= 5,
	Player			= 6,
}

public enum MapPointBase
{
	/// <summary>
	/// The cast is needed because a member of one enum cannot be initialized from another enum type
	/// directly; TYPE_BASE equals 6.
	/// </summary>
	TYPE_BASE = (int)MapObjType.Player,
}

public enum MapObjStatus
{
	Normal				= 0,
	Occupied			= 1,
	Protect				= 2, 
}

public enum MoveDirection
{
	Left         = 0,
	/// <summary>
	/// Right takes the next value, 1, implicitly.
	/// </summary>
	Right            
}

/// <summary>
/// Most requests pair with a response one higher, such as TANK_DATAS 1024 and 1025. Groups are not
/// declared in numeric order; the army group codes 1104 to 1117 appear after 1137. The arena rank
/// list pair is -5 and -6, with the response one lower.
/// </summary>
public struct NCD_ROOM
{
	public const int TANK_DATAS						=1024;
	public const int TANK_DATAS_RESPONSE			=1025;

	public const int TANKFACTORY_PRODUCE			=1026;
	public const int TANKFACTORY_PRODUCE_RESPONSE	=1027;
	public const int TANKFACTORY_PRODUCE_FINISH				= 1028;
	public const int TANKFACTORY_PRODUCE_FINISH_RESPONSE	= 1029;
	public const int TANKFACTORY_PRODUCE_CANEL				= 1030;
	public const int TANKFACTORY_PRODUCE_CANEL_RESPONSE		= 1031;
	public const int TANKFACTORY_PRODUCE_SPEEDUP			= 10001;
	public const int TANKFACTORY_PRODUCE_SPEEDUP_RESPONSE	= 10001;


	//建筑同步
	public const int BUILDINGDATASYN						=1040;
	public const int BUILDINGDATASYN_RESPONSE				=1041;
	
	//科技升级
	public const int TECHNOLOGY_UPGRADE						=1042;
	public const int TECHNOLOGY_UPGRADE_RESPONSE			=1043;
	//科技学习完成
	public const int TECHNOLOGY_FINISH						= 1044;
	public const int TECHNOLOGY_FINISH_RESPONSE				= 1045;
	//取消科技研究
	public const int TECHOLOGY_CANCEL						= 1046;
	public const int TECHNOLOGY_CANCEL_RESPONSE				= 1047;
	//工厂生产
	public const int WORKSHOP_PRODUCE						= 1048;
	public const int WORKSHOP_PRODUCE_RESPONSE				= 1049;
	//生产完成
	public const int WORKSHOP_FINISH						= 1050;
	public const int WORKSHOP_FINISH_RESPONSE				= 1051;
	//取消生产
	public const int WORKSHOP_CANCEL						= 1052;
	public const int WORKSHOP_CANCEL_RESPONSE				= 1053;

	public const int START_BATTLE							= 1056;
	public const int START_BATTLE_RESPONSE					= 1057;
	
	public const int PVM_BATTLE								= 1060;
	public const int PVM_BATTLE_RESPONSE					= 1061;
	
	public const int TROOPS_UPDATE							= 1066;
	public const int TROOPS_UPDATE_RESPONSE					= 1067;
	
	public const int ARMY_SAVEFORMATION						= 1068;
	public const int ARMY_SAVEFORMATION_RESPONSE			= 1069;

	public const int MAILDATA_SYN							= 1070;
	public const int MAILDATA_SYN_RESPONSE					= 1071;

	public const int MAILDATA_READ							= 1072;
	public const int MAILDATA_READ_RESPONSE					= 1073;

	public const int MAILDATA_DELETE						= 1074;
	public const int MAILDATA_DELETE_RESPONSE				= 1075;
	public const int ARMY_REPAIRTANK						= 1076;
	public const int ARMY_REPAIRTANK_RESPONSE				= 1077;

	public const int BAG_LOAD								= 1078;
	public const int BAG_LOAD_RESPONSE						= 1079;

	public const int REFIT_PRODUCE							= 1080;
	public const int REFIT_PRODUCE_RESPONSE					= 1081;
	public const int REFIT_FINISH							= 1082;
	public const int REFIT_FINISH_RESPONSE					= 1083;
	public const int REFIT_CANCEL							= 1084;
	public const int REFIT_CANCEL_RESPONSE					= 1085;
	
	public const int LOAD_PROPS_MALL						= 1086;
	public const int LOAD_PROPS_MALL_RESPONSE				= 1087;
	
	public const int BUY_MALL_PROPS							= 1088;
	public const int BUY_MALL_PROPS_RESPONSE				= 1089;
	
	public const int TASK_LOAD								= 1090;
	public const int TASK_LOAD_RESPONSE						= 1091;
	
	public const int TASK_FINISH							= 1092;
	public const int TASK_FINISH_RESPONSE					= 1093;
	
	public const int USE_PROPS								= 1094;
	public const int USE_PROPS_RESPONSE						= 1095;

	public const int ARMY_GARRISON							= 1118;
	public const int ARMY_GARRISON_RESPONSE					= 1119;
	
	public const int ARMY_GARRISONQUEUE						= 1120;
	public const int ARMY_GARRISONQUEUE_RESPONSE			= 1121;
	
	public const int ARMY_GARRISONSOPTION					= 1122;
	public const int ARMY_GARRISONOPTION_RESPONSE			= 1123;
	
	public const int ARMY_GARRISONUPDATE					= 1124;
	public const int ARMY_GARRISONUPDATE_RESPONSE			= 1125;
	
	public const int BUY_BUILD_WORKER						= 1126;
	public const int BUY_BUILD_WORKER_RESPONSE				= 1127;
	
	public const int RANK_LIST_GET_DATA						= 1128;
	public const int RANK_LIST_GET_DATA_RESPONSE			= 1129;
	
	public const int MAILDATA_SEND							= 1130;
	public const int MAILDATA_SEND_RESPONSE					= 1131;
	
	public const int MAILDATA_GETREWARD						= 1132;
	public const int MAILDATA_GETREWARD_RESPONSE			= 1133;
	
	public const int ARMY_GROUP_LG_TECH_CONT				= 1134;
	public const int ARMY_GROUP_LG_TECH_CONT_RESPONSE		= 1135;

	public const int RECHARGE								= 1136;
	public const int RECHARGE_RESPONSE						= 1137;

	public const int BUY_PHYSICAL							= 1102;
	public const int BUY_PHYSICAL_RESPONSE					= 1103;

	public const int ARMY_GROUD_GET_DATA					= 1110;
	public const int ARMY_GROUD_GET_DATA_RESPONSE			= 1111;

	public const int ARMY_GROUP_CREATE						= 1104;
	public const int ARMY_GROUP_CREATE_RESPONSE				= 1105;

	public const int ARMY_GROUP_GET_LIST					= 1112;
	public const int ARMY_GROUP_GET_LIST_RESPONSE			= 1113;

	public const int ARMY_GROUP_ADD_ENTER					= 1108;
	public const int ARMY_GROUP_ADD_ENTER_RESPONSE			= 1109;

	public const int ARMY_GROUP_EXIT						= 1106;
	public const int ARMY_GROUP_EXIT_RESPONSE				= 1107;

	public const int ARMY_GROUP_EDIT						= 1114;
	public const int ARMY_GROUP_EDIT_RESPONSE				= 1115;

	public const int ARMY_GROUP_MEMBER_EDIT					= 1116;
	public const int ARMY_GROUP_MEMBER_EDIT_RESPONSE		= 1117;

	public const int ARMY_GROUP_GET_INFORMATION				= 1140;
	public const int ARMY_GROUP_GET_INFORMATION_RESPONSE	= 1141;

	public const int ARNA_GET_DATA							= 1142;
	public const int ARNA_GET_DATA_RESPONSE					= 1143;

	public const int ARNA_SET_DEFANCE						= 1144;
	public const int ARNA_SET_DEFANCE_RESPONSE				= 1145;

	public const int ARNA_RANK_LIST							= -5;
	public const int ARNA_RANK_LIST_RESPONSE				= -6;

	public const int ARNA_START_BATTLE						= 1146;
	public const int ARNA_START_BATTLET_RESPONSE			= 1147;

	public const int ARNA_GET_REWARD						= 1150;
	public const int ARNA_GET_REWARD_RESPONSE				= 1151;

	public const int ARNA_GET_REPORT						= 1152;
	public const int ARNA_GET_REPORT_RESPONSE				= 1153;

	public const int ARNA_READ_REPORT						= 1154;
	public const int ARNA_READ_REPORT_RESPONSE				= 1155;

	public const int ARNA_REMOVE_CD							= 1148;
	public const int ARNA_REMOVE_CD_RESPONSE				= 1149;

	public const int ARNA_BUY_BATTLE_NUMBER					= 1156;
	public const int ARNA_BUY_BATTLE_NUMBER_RESPONSE		= 1157;
}

/// <summary>
/// Chat codes 1096 to 1099 sit in the range NCD_ROOM leaves unused between 1095 and 1102, so the
/// two tables share one number space without overlap.
/// </summary>
public struct NCD_TALK
{
	public const int CHECK_CHAT								= 1096;
	public const int CHECK_CHAT_RESPONSE					= 1097;
	
	public const int SEND_CHAT								= 1098;
	public const int SEND_CHAT_RESPONSE						= 1099;
}

public enum MaxType
{
	Gold				= 0,
	LightStone			= 1,
	Diamond				= 2,
	BagCell				= 3,	
	Tank				= 4,
}

//战场详细数据
public struct BattleTank
{
	/// <summary>
	/// As a struct, a BattleTank is copied on assignment or when read out of a list, so changing
	/// remainCount on a copy leaves the stored entry untouched.
	/// </summary>
	public int slot;
	public int tankId;
	public int totalCount;
	public int remainCount;
}
public struct EnemyBasePlayerDatas
{
	/// <summary>
	/// The string fields are null, not empty, when the struct is made with new or default.
	/// </summary>
	public string m_name;
	public string m_faceUrl;
	public int m_level;
	public int m_exp;
	public int m_upgradeExp;
	public int m_medalNumber;
	public int m_battlePower;
	public int m_defencePower;
	public int m_vipLevel;
	public int m_rank;
}
public struct BuildPostionData
{
	/// <summary>
	/// instance_id is 64-bit and must not be narrowed to int when passed on.
	/// </summary>
	public long instance_id;
	public int category;
	public int x;
	public int y;
	public int dir;
}

public struct GuardInfo
{
	public int baseid;
	public int index;
	public int x;
	public int y;
	public int type;
	public int level;
	public int military;
	public string name;
	public int status;
}

public struct MailResouces
{
	public int resType;
	public int value;
}
public struct MailTitle
{
	public string senderId;
	public string senderName;
	/// <summary>
	/// dateTime is a 32-bit int; isRead and isReplay start as false.
	/// </summary>
	public int dateTime;
	public string title;
	public string content;
	public bool isRead;
	public int mailType;
	public bool isReplay;
}

public enum ARMY_GROUP_JOB
{
	MEMBER			= 0,
	LEAD_V			= 1,
	LEAD			= 2,
}

public enum AG_TECH_TYPE
{
	LEVEL						= 1,
	ATTACK						= 2,
	DEFANCE						= 3,
	ADD_ATTACK_IN_DEFACE		= 4,
	DEC_ATTACK_IN_DEFANCE		= 5,
	WEIGHT_TYPE					= 6,
	HIT							= 7, 
	MISS						= 8, 
	CRIT						= 9, 
	DEC_CRIT					= 10, 
	ARMY_SPEED					= 11, 
	AG_GOLD_DOUBLE				= 12,	
}

/// <summary>
/// ALL is 0, so an unset range covers everything.
/// </summary>
public enum BUFF_RANGE
{
	ALL				= 0,
	TANK			= 1,
	JIANJICHE		= 2,
	HUOPAO			= 3,
	HUOJIAN			= 4,
}
