/*
 * Holds the integer command ids that requests and replies carry, and works out, for a request id,
 * the id of the reply it expects. Most declared pairs sit one apart. GetRequestCmdId lists many
 * pairs explicitly, sends a few requests to a reply outside that pattern, and adds one for every
 * id it has no case for. NetworkUtil.CancelAutoRetry uses that result as its lookup key. The
 * classes and enums after NET_COMMAND give second names to ids from NET_COMMAND and NCD_ROOM, so
 * the same number can be reached under either name.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Every member is a compile-time constant, which lets GetRequestCmdId use them as case labels and
/// lets the alias classes and enums below be initialised from them.
/// </summary>
public static class NET_COMMAND
{
	
			/// <summary>
			/// No reply constant is declared for this id; GetRequestCmdId has no case for it and
			/// yields 101 through its default.
			/// </summary>
			public const int DOWNLOAD_RESOURCE = 100;
	
			/// <summary>
			/// The version check is the only pair in the 2000s and has no case in GetRequestCmdId,
			/// so 2006 comes from the add-one default.
			/// </summary>
			public const int VERSION_VERIFY = 2005;
	
			public const int VERSION_VERIFY_RESPONSE = 2006;
	
			/// <summary>
			/// Explicitly mapped to 1007 in GetRequestCmdId; the passport login pair below, 1010
			/// and 1011, is mapped the same way.
			/// </summary>
			public const int LOGIN_LOGIN = 1006;
	
			public const int LOGIN_RESPONSE = 1007;
	
			public const int PASSPORT_LOGIN = 1010;
	
			public const int PASSPORT_LOGIN_RESPONSE = 1011;
	
			public const int ACCOUNT_REGISTRATION = 1000;
	
			public const int ACCOUNT_REGISTRATION_RESPONSE = 1001;
	
			/// <summary>
			/// The 400s hold only this tank-base pair.
			/// </summary>
			public const int GET_TANKBASE = 401;
	
			public const int GET_TANKBASE_RESPONSE = 402;
	
			public const int CREATE_PLAYER = 1014;
	
			public const int CREATE_PLAYER_RESPONSE = 1015;
	
			/// <summary>
			/// This id and the skill, command, repute and outskirts ids after it have no case in
			/// GetRequestCmdId; the add-one default gives each one the reply constant declared
			/// beside it, e.g. 1032 to 1033.
			/// </summary>
			public const int SYNC_RESOURCE = 1020;
	
			public const int SYNC_RESOURCE_RESPONSE = 1021;
	
			public const int SKILL_UPGRADE = 1032;
	
			public const int SKILL_UPGRADE_RESPONSE = 1033;
	
			public const int SKILL_AUTO_UPGRADE = 1034;
	
			public const int SKILL_AUTO_UPGRADE_RESPONSE = 1035;
	
			public const int SKILL_RESET = 1036;
	
			public const int SKILL_RESET_RESPONSE = 1037;
	
			public const int COMMAND_UPGRADE = 1038;
	
			public const int COMMAND_UPGRADE_RESPONSE = 1039;
	
			public const int REPUTE_DREW = 1100;
	
			public const int REPUTE_DREW_RESPONSE = 1101;
	
			public const int OUTSKIRTS_BASE = 1062;
	
			public const int OUTSKIRTS_BASE_RESPONSE = 1063;
	
			public const int OUTSKIRS_INVESTIGATION = 1064;
	
			public const int OUTSKIRS_INVESTIGATION_RESPONSE = 1065;
	
			/// <summary>
			/// The reply 1057 is shared: GetRequestCmdId returns it for this request, for
			/// CMD_CS_SPORT_BATTLE (526) and for BASE_CITY_BATTLE (344).
			/// </summary>
			public const int START_BATTLE_PVE = 1056;
	
			public const int START_BATTLE_PVE_RESPONSE = 1057;
	
			public const int BATTLE_END = 502;
	
			/// <summary>
			/// Named with three Ts; GetRequestCmdId refers to it by this spelling.
			/// </summary>
			public const int BATTTLE_END_RESPONSE = 503;
	
			public const int BATTLE_EXIST = 504;
	
			public const int BATTLE_EXIST_RESPONSE = 505;
	
			/// <summary>
			/// Battle end, exist and frame-time ids take 502 to 507; the store and PVP ids further
			/// down continue the 500s from 508.
			/// </summary>
			public const int BATTLE_FPS_TIME = 506;
	
			public const int BATTLE_FPS_TIME_RESPONSE = 507;
	
			/// <summary>
			/// The 300s hold battle-array, formation, research, task, base, mail, menu,
			/// login-reward and guide commands, declared out of numeric order; each declared pair
			/// here is one apart.
			/// </summary>
			public const int BATTLEARRAY_ARCHIVE = 300;
	
			public const int BATTLEARRAY_ARCHIVE_RESPONSE = 301;

			public const int BATTLEARRAY_LOAD = 302;
	
			public const int BATTLEARRAY_LOAD_RESPONSE = 303;

			public const int BATTLEARRAY_AUTO_FIX_UP = 310;
	
			public const int BATTLEARRAY_AUTO_FIX_UP_RESPONSE = 311;

			public const int SERVER_TIME = 304;
	
			public const int SERVER_TIME_RESPONSE = 305;
	
			public const int FORMATION_UPGRADE = 308;
	
			public const int FORMATION_UPGRADE_RESPONSE = 309;
	
			public const int REQUEST_RESEARCH = 312;
	
			public const int REQUEST_RESEARCH_RESPONSE = 313;
	
			/// <summary>
			/// Formation upgrade has a separate finish command, 330, with its own reply 331, both
			/// mapped in GetRequestCmdId.
			/// </summary>
			public const int FORMATION_UPGRADE_FINISH = 330;
	
			public const int FORMATION_UPGRADE_FINISH_RESPONSE = 331;
	
			/// <summary>
			/// The reply drops GET_ from its name but is still the request plus one, 1013;
			/// NetResponseType aliases the pair as GET_CITY and GET_CITY_RESPONSE.
			/// </summary>
			public const int CITY_GET_DATAS = 1012;
	
			public const int CITY_DATAS_RESPONSE = 1013;
	
			public const int CITY_BUILD_BUILDING = 1016;
	
			public const int CITY_BUILD_BUILDING_RESPONSE = 1017;

			public const int CITY_UPLEVEL_BUILDING = 1018;
	
			public const int CITY_UPLEVEL_BUILDING_RESPONSE = 1019;
	
			public const int TASK_GETTASK = 334;
	
			public const int TASK_GETTASK_RESPONSE = 335;
	
			public const int TASK_TASKTOBATTLE = 336;
	
			public const int TASK_TASKTOBATTLE_RESPONSE = 337;
	
			public const int TASK_GETREWARD = 338;
	
			public const int TASK_GETREWARD_RESPONSE = 339;
	
			public const int ACCOUNT_UPDATEUSERINFO = 357;
	
			public const int ACCOUNT_UPDATEUSERINFO_RESPONSE = 358;

			public const int BASE_GETTAX = 348;
	
			public const int BASE_GETTAX_RESPONSE = 349;
	
			public const int BASE_GETTAXREWARD = 350;
	
			public const int BASE_GETTAXREWARD_RESPONSE = 351;
	
			public const int BASE_FINDENEMY = 346;
	
			public const int BASE_FINDENEMY_RESPONSE = 347;

			public const int BASE_GET_ENEMY_CITY_DATAS = 340;
	
			public const int BASE_GET_ENEMY_CITY_DATAS_RESPONSE = 341;
	
			/// <summary>
			/// Its declared reply is 345, yet GetRequestCmdId maps this request to
			/// START_BATTLE_PVE_RESPONSE, 1057, so that is the key CancelAutoRetry uses for it.
			/// </summary>
			public const int BASE_CITY_BATTLE = 344;
	
			public const int BASE_CITY_BATTLE_RESPONSE = 345;
	
			public const int ENEMY_TANK_DATA = 342;
	
			public const int ENEMY_TANK_DATA_RESPONSE = 343;
	
			public const int BASE_GETREWARD = 355;
	
			public const int BASE_GETREWARD_RESPONSE = 356;
	
			public const int BATTLE_PLAY_BACK = 371;
	
			public const int BATTLE_PLAY_BACK_RESPONSE = 372;
	
			public const int MAIN_MENU_ADD_WOKER = 332;
	
			public const int MAIN_MENU_ADD_WOKER_RESPONSE = 333;
	
			public const int MAIN_MENU_SYNCUSERDATA = 375;
	
			public const int MAIN_MENU_SYNCUSERDATA_RESPONSE = 376;
	
			public const int MAIN_MENU_COMPLETION = 377;
	
			public const int MAIN_MENU_COMPLETION_RESPONSE = 378;
	
			public const int Get_LOGINREWARD = 359;
	
			public const int Get_LOGINREWARD_RESPONSE = 360;
	
			public const int LOGINREWARD_DRAW = 361;
	
			public const int LOGINREWARD_DRAW_RESPONSE = 362;

			public const int MAIL_GETDATA = 363;
	
			public const int MAIL_GETDATA_RESPONSE = 364;

			
			public const int MAIL_READBATTLELOG = 369;
	
			public const int MAIL_READBATTLELOG_RESPONSE = 370;

			public const int MAIL_READMAIL = 365;
	
			public const int MAIL_READMAIL_RESPONSE = 366;
	
			public const int MAIL_GETPROP = 367;
	
			public const int MAIL_GETPROP_RESPONSE = 368;
	
			public const int MAIL_REVENGE = 373;
	
			public const int MAIL_REVENGE_RESPONSE = 374;
	
			/// <summary>
			/// Mapped explicitly to 1139 in GetRequestCmdId.
			/// </summary>
			public const int CONNECT_HEART = 1138;
	
			public const int CONNECT_HEART_RESPONSE = 1139;
	
			/// <summary>
			/// No case in GetRequestCmdId; 380 comes from the default.
			/// </summary>
			public const int GUIDE_FINISH = 379;
	
			public const int GUIDE_FINISH_RESPONSE = 380;

			//==========PVP======================
			
			public const int CMD_CS_SPORT_BATTLE = 526;
			
			/// <summary>
			/// PVP ids run from 514 to 538, with CMD_CS_SPORT_BATTLE at 526 declared without a
			/// reply of its own; each declared pair is one apart.
			/// </summary>
			public const int SPORT_ZONE = 514;
			
			public const int SPORT_ZONE_RESPONSE = 515;
			
			public const int SPORT_CONTENT = 516;
			
			/// <summary>
			/// Spelled REPONSE; GetRequestCmdId uses this exact name.
			/// </summary>
			public const int SPORT_CONTENT_REPONSE = 517;
			
			public const int SPORT_TOP100 = 518;
			
			public const int SPORT_TOP100_RESPONSE = 519;
			
			public const int SPORT_TOP100_VISIT = 520;
			
			public const int SPORT_TOP100_VISIT_RESPONSE = 521;

			public const int SPORT_TOP100_VISIT_TANK = 522;
			
			public const int SPORT_TOP100_VISIT_TANK_RESPONSE = 523;

			public const int SPORT_FIND_ENEMY = 524;
			
			public const int SPORT_FIND_ENEMY_RESPONSE = 525;
			
			public const int SPORT_REWARD = 527;
			
			public const int SPORT_REWARD_RESPONSE = 528;
			
			public const int SPORT_UPGRADE_REWARD = 529;
			
			public const int SPORT_UPGRADE_REWARD_RESPONSE = 530;
			
			public const int SPORT_HELP = 531;
			
			public const int SPORT_HELP_RESPONSE = 532;
			
			public const int SPORT_CARD = 533;
			
			public const int SPORT_CARD_RESPONSE = 534;

			/// <summary>
			/// No case in GetRequestCmdId; 538 comes from the default.
			/// </summary>
			public const int SPORT_ADVANCED_LOST = 537;
			
			public const int SPORT_ADVANCED_LOST_RESPONSE = 538;

			//================STORE===========================
			public const int STORE_LOADSHOP = 508;
			
			/// <summary>
			/// All store ids, 508 to 513, 535, 536, 539, 540, 549 and 550, are left to
			/// GetRequestCmdId's add-one default.
			/// </summary>
			public const int STORE_LOADSHOP_RESPONSE = 509;
			
			public const int STORE_BUYPROPS = 510;
			
			public const int STORE_BUYPROPS_RESPONSE = 511;
			
			public const int STORE_BUYDIAMOND = 535;
			
			public const int STORE_BUYDIAMOND_RESPONSE = 536;
			
			public const int STORE_EXCHANGE = 512;
			
			public const int STORE_EXCHANGE_RESPONSE = 513;

			//================礼包商店=========================
			
			public const int STORE_VIPDATA = 539;
			
			public const int STORE_VIPDATA_RESPONSE = 540;

			//================限时充送活动======================
			
			public const int STORE_ACTIVITYRECORDS = 549;
			
			public const int STORE_ACTIVITYRECORDS_RESPONSE = 550;

		
					/// <summary>
					/// Despite its name, returns the reply id for a request id. Examples: 1006
					/// gives 1007 through its case, 2005 gives 2006 through the default, and 526
					/// gives 1057 because it shares a case with START_BATTLE_PVE.
					/// </summary>
					public static int GetRequestCmdId(int cmdId)
			{
				 // The -1 start never reaches the return: every branch, default included, assigns
				 // a value or returns directly.
				 int cmdResCode = -1;
		
				switch (cmdId)
				{
			
			case LOGIN_LOGIN:
				cmdResCode = LOGIN_RESPONSE;
			break ;
		
			case ACCOUNT_REGISTRATION:
				cmdResCode = ACCOUNT_REGISTRATION_RESPONSE;
			break ;
		
			case GET_TANKBASE:
				cmdResCode = GET_TANKBASE_RESPONSE;
			break ;
		
			case CREATE_PLAYER:
				cmdResCode = CREATE_PLAYER_RESPONSE;
			break ;
		
			// Two labels share one body, so a sport battle request, 526, expects 1057 and not 527.
			case START_BATTLE_PVE:
			case CMD_CS_SPORT_BATTLE:
				cmdResCode = START_BATTLE_PVE_RESPONSE;
			break ;
		
			case BATTLE_END:
				cmdResCode = BATTTLE_END_RESPONSE;
			break ;
		
			case BATTLE_EXIST:
				cmdResCode = BATTLE_EXIST_RESPONSE;
			break ;
		
			case BATTLE_FPS_TIME:
				cmdResCode = BATTLE_FPS_TIME_RESPONSE;
			break ;
		
			case BATTLEARRAY_ARCHIVE:
				cmdResCode = BATTLEARRAY_ARCHIVE_RESPONSE;
			break ;

			case BATTLEARRAY_LOAD:
				cmdResCode = BATTLEARRAY_LOAD_RESPONSE;
				break ;
     
			case BATTLEARRAY_AUTO_FIX_UP:
				cmdResCode = BATTLEARRAY_AUTO_FIX_UP_RESPONSE;
				break ;

			case SERVER_TIME:
				cmdResCode = SERVER_TIME_RESPONSE;
			break ;
		
			case FORMATION_UPGRADE:
				cmdResCode = FORMATION_UPGRADE_RESPONSE;
			break ;
		
			case REQUEST_RESEARCH:
				cmdResCode = REQUEST_RESEARCH_RESPONSE;
			break ;
		
			case FORMATION_UPGRADE_FINISH:
				cmdResCode = FORMATION_UPGRADE_FINISH_RESPONSE;
			break ;
		
			case CITY_GET_DATAS:
				cmdResCode = CITY_DATAS_RESPONSE;
			break ;
		
			case CITY_BUILD_BUILDING:
				cmdResCode = CITY_BUILD_BUILDING_RESPONSE;
			break ;

			case CITY_UPLEVEL_BUILDING:
				cmdResCode = CITY_UPLEVEL_BUILDING_RESPONSE;
				break;
     
			case TASK_GETTASK:
				cmdResCode = TASK_GETTASK_RESPONSE;
			break ;
		
			case TASK_TASKTOBATTLE:
				cmdResCode = TASK_TASKTOBATTLE_RESPONSE;
			break ;
		
			case TASK_GETREWARD:
				cmdResCode = TASK_GETREWARD_RESPONSE;
			break ;
		
			case ACCOUNT_UPDATEUSERINFO:
				cmdResCode = ACCOUNT_UPDATEUSERINFO_RESPONSE;
			break ;

			case BASE_GETTAX:
				cmdResCode = BASE_GETTAX_RESPONSE;
				break;
			
			case BASE_GETTAXREWARD:
				cmdResCode = BASE_GETTAXREWARD_RESPONSE;
				break;
			
			case BASE_FINDENEMY:
				cmdResCode = BASE_FINDENEMY_RESPONSE;
				break;

			case BASE_GET_ENEMY_CITY_DATAS:
				cmdResCode = BASE_GET_ENEMY_CITY_DATAS_RESPONSE;
				break;
			
			// Reuses the PVE battle reply, 1057, instead of this command's own
			// BASE_CITY_BATTLE_RESPONSE, 345.
			case BASE_CITY_BATTLE:
				cmdResCode = START_BATTLE_PVE_RESPONSE;
				break;
			
			case ENEMY_TANK_DATA:
				cmdResCode = ENEMY_TANK_DATA_RESPONSE;
				break;
			
			case BATTLE_PLAY_BACK:
				cmdResCode = BATTLE_PLAY_BACK_RESPONSE;
				break;

			case BASE_GETREWARD:
				cmdResCode = BASE_GETREWARD_RESPONSE;
				break;

			case MAIN_MENU_ADD_WOKER:
				cmdResCode = MAIN_MENU_ADD_WOKER_RESPONSE;
				break;

			case Get_LOGINREWARD:
				cmdResCode = Get_LOGINREWARD_RESPONSE;
                break;

			case LOGINREWARD_DRAW:
                cmdResCode = LOGINREWARD_DRAW_RESPONSE;
                break;

			case MAIL_GETDATA:
				cmdResCode = MAIL_GETDATA_RESPONSE;
                break;

		    case MAIL_READBATTLELOG:
				cmdResCode = MAIL_READBATTLELOG_RESPONSE;
					break;
     
			case MAIL_READMAIL:
				cmdResCode = MAIL_READMAIL_RESPONSE;
				break;
     
			case MAIL_GETPROP:
				cmdResCode = MAIL_GETPROP_RESPONSE;
				break;
     
			case MAIL_REVENGE:
				cmdResCode = MAIL_REVENGE_RESPONSE;
				break;
     
			case PASSPORT_LOGIN:
				cmdResCode = PASSPORT_LOGIN_RESPONSE;
				break;
     
			case MAIN_MENU_SYNCUSERDATA:
				cmdResCode = MAIN_MENU_SYNCUSERDATA_RESPONSE;
				break;
     
			case MAIN_MENU_COMPLETION:
				cmdResCode = MAIN_MENU_COMPLETION_RESPONSE;
				break;


			case CONNECT_HEART:
			cmdResCode = CONNECT_HEART_RESPONSE;
			break;
			
			case SPORT_ZONE:
			cmdResCode = SPORT_ZONE_RESPONSE;
			break;
			
			case SPORT_CONTENT:
			cmdResCode = SPORT_CONTENT_REPONSE;
			break;
			
			case SPORT_TOP100:
			cmdResCode = SPORT_TOP100_RESPONSE;
			break;
			
			// Returns at once instead of breaking; the result, 521, is the same as assigning and
			// breaking would give.
			case SPORT_TOP100_VISIT:
			return SPORT_TOP100_VISIT_RESPONSE;
			
			case SPORT_TOP100_VISIT_TANK:
			cmdResCode = SPORT_TOP100_VISIT_TANK_RESPONSE;
			break;
			
			case SPORT_FIND_ENEMY:
			cmdResCode = SPORT_FIND_ENEMY_RESPONSE;
			break;
			
			case SPORT_REWARD:
			cmdResCode = SPORT_REWARD_RESPONSE;
			break;
			
			case SPORT_UPGRADE_REWARD:
			cmdResCode = SPORT_UPGRADE_REWARD_RESPONSE;
			break;
			
			case SPORT_HELP:
			cmdResCode = SPORT_HELP_RESPONSE;
			break;
			
			case SPORT_CARD:
			cmdResCode = SPORT_CARD_RESPONSE;
			break;
					
			// Any id without a case, unknown or negative ones included, maps to cmdId + 1, e.g.
			// 100 to 101; in an unchecked context int.MaxValue wraps to int.MinValue.
			default:
				cmdResCode = cmdId + 1;
			break ;
					
				}
		
				return cmdResCode;
			}

}

/// <summary>
/// Other names callers use for command ids; each reply id is its request id plus one.
/// </summary>
public class NetResponseType
{
	public const int GET_CITY = NET_COMMAND.CITY_GET_DATAS;
	public const int GET_CITY_RESPONSE = NET_COMMAND.CITY_DATAS_RESPONSE;
	public const int BUILDING_CREATE = NET_COMMAND.CITY_BUILD_BUILDING;
	public const int BUILDING_CREATE_RESPONSE = NET_COMMAND.CITY_BUILD_BUILDING_RESPONSE;
	public const int BUILDING_UP_LEVEL = NET_COMMAND.CITY_UPLEVEL_BUILDING;
	public const int BUILDING_UP_LEVEL_RESPONSE = NET_COMMAND.CITY_UPLEVEL_BUILDING_RESPONSE;
}

/// <summary>
/// Request ids for army groups taken from NCD_ROOM; NetworkResponseType below gives the matching
/// reply under the same member name, so a request and its reply share a name across the two
/// classes.
/// </summary>
public class NetworkRequestType
{
	public const int GET_ARMY_GROUP_DATA = NCD_ROOM.ARMY_GROUD_GET_DATA;
	public const int ARMY_GROUP_CREATE = NCD_ROOM.ARMY_GROUP_CREATE;
	public const int ARMY_GROUP_LIST = NCD_ROOM.ARMY_GROUP_GET_LIST;
	public const int ARMY_GROUP_ADD_ENTER = NCD_ROOM.ARMY_GROUP_ADD_ENTER;
	public const int ARMY_GROUP_EXIT = NCD_ROOM.ARMY_GROUP_EXIT;
	public const int ARMY_GROUP_EDIT = NCD_ROOM.ARMY_GROUP_EDIT;
	public const int ARMY_GROUP_EDIT_MEMBER = NCD_ROOM.ARMY_GROUP_MEMBER_EDIT;
	public const int ARMY_GROUP_UP_TECH = NCD_ROOM.ARMY_GROUP_LG_TECH_CONT;
	public const int ARMY_GROUP_INFORMATION = NCD_ROOM.ARMY_GROUP_GET_INFORMATION;
}

public class NetworkResponseType
{
	public const int GET_ARMY_GROUP_DATA = NCD_ROOM.ARMY_GROUD_GET_DATA_RESPONSE;
	public const int ARMY_GROUP_CREATE = NCD_ROOM.ARMY_GROUP_CREATE_RESPONSE;
	public const int ARMY_GROUP_LIST = NCD_ROOM.ARMY_GROUP_GET_LIST_RESPONSE;
	public const int ARMY_GROUP_ADD_ENTER = NCD_ROOM.ARMY_GROUP_ADD_ENTER_RESPONSE;
	public const int ARMY_GROUP_EXIT = NCD_ROOM.ARMY_GROUP_EXIT_RESPONSE;
	public const int ARMY_GROUP_EDIT = NCD_ROOM.ARMY_GROUP_EDIT_RESPONSE;
	public const int ARMY_GROUP_EDIT_MEMBER = NCD_ROOM.ARMY_GROUP_MEMBER_EDIT_RESPONSE;
	public const int ARMY_GROUP_UP_TECH = NCD_ROOM.ARMY_GROUP_LG_TECH_CONT_RESPONSE;
	public const int ARMY_GROUP_INFORMATION = NCD_ROOM.ARMY_GROUP_GET_INFORMATION_RESPONSE;
}

/// <summary>
/// Enum members, unlike the const fields above, need an (int) cast wherever a command id is
/// expected.
/// </summary>
public enum NetworkProtocol
{
	PROTOCOL_WORKSHOP_CREATE_PROP = NCD_ROOM.WORKSHOP_PRODUCE,
	PROTOCOL_WORKSHOP_CREATE_PROP_RESPONSE = NCD_ROOM.WORKSHOP_PRODUCE_RESPONSE,
	PROTOCOL_WORKSHOP_FINISH_PROP = NCD_ROOM.WORKSHOP_FINISH,
	PROTOCOL_WORKSHOP_FINISH_PROP_RESPONSE = NCD_ROOM.WORKSHOP_FINISH_RESPONSE,
	PROTOCOL_WORKSHOP_CANCEL_PROP = NCD_ROOM.WORKSHOP_CANCEL,
	PROTOCOL_WORKSHOP_CANCEL_POP_RESPONSE = NCD_ROOM.WORKSHOP_CANCEL_RESPONSE,
}

/// <summary>
/// A request and its reply for the rank list, both NCD_ROOM ids, held as one enum.
/// </summary>
public enum NETWORK_COMMAND
{
	REQ_RANK_LIST = NCD_ROOM.RANK_LIST_GET_DATA,
	RES_RANK_LIST = NCD_ROOM.RANK_LIST_GET_DATA_RESPONSE,
}
