/*
 * Builds canned JSON reply strings for outgoing requests, keyed by request command id, so the
 * client can be fed the replies it expects. The enums map descriptive command names and field
 * values onto ids and constants from the networking, room, building and troop types.
 * GetDebugCmdStr opens an object with "cmd", then adds the reply id (usually the request id plus
 * one), an optional "cmd_type", and a "body" assembled by the matching case. It closes the object
 * with a final brace after the switch. The only shared state is the static buildingType, which the
 * two building cases write into their bodies.
 */
using UnityEngine;

/// <summary>
/// Commands of the expected replies below, each on the request id whose reply handler reads that
/// reply's fields (the reply goes out as id + 1). Commands no handler reads stay apart from the
/// ids in use.
/// </summary>
public enum CMD_GAME
{
	/// <summary>
	/// Every member used as a case label below must have a distinct value, since a switch cannot
	/// repeat a constant; a new member whose value collides with an existing one stops the switch
	/// from compiling.
	/// </summary>
	LOGIN_USER = NET_COMMAND.LOGIN_LOGIN,
	FETCH_PLAYER = NET_COMMAND.PASSPORT_LOGIN,
	FETCH_BASE = NET_COMMAND.SYNC_RESOURCE,
	FETCH_MAP = NET_COMMAND.CITY_GET_DATAS,
	FETCH_SOLDIER = NCD_ROOM.TANK_DATAS,
	FETCH_PRO_QUEUE = NCD_ROOM.BUILDINGDATASYN,
	FETCH_PAYFORYOURHOME = NET_COMMAND.CITY_BUILD_BUILDING,
	BUILD_A_BUILDING = NET_COMMAND.CITY_UPLEVEL_BUILDING,
	FETCH_BAG_ITEMS = NCD_ROOM.BAG_LOAD,
	BATTLE_WITH_MONSTER = NET_COMMAND.CMD_CS_SPORT_BATTLE,
	BATTLE_WITH_BUILDING = NET_COMMAND.BASE_CITY_BATTLE,
	/// <summary>
	/// Besides its own case, this id also supplies the reply id of both battle cases, which answer
	/// with CMD_RESET + 1 rather than their own id + 1.
	/// </summary>
	CMD_RESET = NET_COMMAND.START_BATTLE_PVE,
	SEND_BATTLE_RESULT = NET_COMMAND.BATTLE_END,
	FETCH_BATTLE_REPLAY = NET_COMMAND.BATTLE_EXIST,
	GET_BATTLE_DATA = NET_COMMAND.BATTLE_FPS_TIME,
	CHECK_CLINET_VERSION = NET_COMMAND.ACCOUNT_REGISTRATION,
	CREAT_USE = NET_COMMAND.CREATE_PLAYER,
	DEV_BEGIN_PRODUCE = NCD_ROOM.PVM_BATTLE,
	DEV_PRO_COLLECTION = NCD_ROOM.TROOPS_UPDATE,
	FETCH_ALLIANCE_RANKING = NCD_ROOM.RANK_LIST_GET_DATA,

	/// <summary>
	/// The members after this one count up by one from 9000, so FETCH_TANK_INFO is 9001 and
	/// SURE_OR_SPEEDUP_AIRCASH, the 23rd member, is 9022, which gets reply id 9023.
	/// </summary>
	FETCH_HAVE_NEW_MAIL = 9000,
	FETCH_TANK_INFO,
	SEND_BATTLE_DEFEND_LINEUPS,
	SEND_BATTLE_LINEUPS,
	FETCH_BATTLE_LINEUPS,
	RESEARCH_TECHNOLOGY,
	REMOVE_OBSTACLE,
	PLAYER_TUTORIAL_INFO,
	UPGRADE_LEVELS,
	UPDATE_LEVEL,
	BROADCAST,
	FETCH_LEVEL_DATA,
	FETCH_DRAGON_DIAMOND,
	CHALLENGE_REVENGE,
	UPDATE_BASE,
	FETCH_TANK_DATA,
	FETCH_PLAYER_BASE_INFO,
	FETCH_BATTLE_LOG,
	DELETE_BATTLE_LOG,
	DELETE_MAIL,
	RECEIVE_MAIL_REWARD,
	SEND_BATTLE_ONLINE_RESULT,
	SURE_OR_SPEEDUP_AIRCASH,
}

/// <summary>
/// The reply's cmd_type: handlers register under the room server type.
/// </summary>
public enum CMD_TYPE
{
	/// <summary>
	/// Cast from SERVER_TYPE.ROOM, so the emitted "cmd_type" number is that server type's integer
	/// value.
	/// </summary>
	CMD_TYPE_RES = (int)SERVER_TYPE.ROOM,
}

/// <summary>
/// Supplies the numbers written into the tank JSON's "type" and "body_type" fields. Both are int
/// constants taken from TANK_TYPE, so they concatenate into the string as plain digits.
/// </summary>
public struct BUILDING_BODYTYPE
{
	public const int TRUCK = (int)TANK_TYPE.TANK;
	public const int WEAPON = (int)TANK_TYPE.HUOPAO;
}

/// <summary>
/// Stage of a troop queue, as TaskArmyItem.TaskArmyType numbers it.
/// </summary>
public enum PRO_STAGE
{
	DOING = (int)TaskArmyItem.TaskArmyType.March,
	END = (int)TaskArmyItem.TaskArmyType.Exit,
}

/// <summary>
/// Its single member is written as "event_type" in the BUILD_A_BUILDING reply.
/// </summary>
public enum ENTER_POINT
{
	ENTER_POINT_START_BUILD = (int)CityNetworkManager.ENEY_TYPE.CREATE,
}

/// <summary>
/// DIRWN is written as the building's "dir" field in the UPDATE_BASE reply.
/// </summary>
public enum BUILDING_DIRECTION
{
	DIRWN = BUILD_DIR.DIR_DOWN,
}


/**
 * 期望返回的协议测试数据
**/
public class NetworkDebugCmd
{
	/// <summary>
	/// Read, not copied, by the FETCH_PAYFORYOURHOME and BUILD_A_BUILDING cases as "bldType", so
	/// assigning it before a request changes the next reply of either kind.
	/// </summary>
	public static BUILDING_TYPE buildingType=BUILDING_TYPE.COMMAND_POST;	//这里控制当前建造的类型

	/// <summary>
	/// Returns the complete reply text for cmdId. Ids without their own case fall to the default
	/// branch, so any int yields a well-formed minimal reply.
	/// </summary>
	public static string GetDebugCmdStr (int cmdId)
	{
		// Every branch except CMD_RESET appends to this prefix and leaves the outer object open
		// for the brace added after the switch.
		string str = "{\"cmd\":";

		switch (cmdId) {
		case (int)CMD_GAME.LOGIN_USER:
				// For example, if LOGIN_USER were 100, this would emit "cmd":101, then cmd_type
				// and the start of the body, whose object literal follows.
				str += ((int)CMD_GAME.LOGIN_USER + 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				str += "{\"sk\":360572747996200961,\"res_code\":0,\"uid\":\"1\",\"uname\":\"player1\",\"pwd\":\"123\",\"userType\":0,\"passport_token\":\"753d7754b8f1ddc56c99a777ef231e53265f71f0\",\"suggest_svr\":1,\"lastlogin_svr\":1,\"zone_svr\":[{\"id\":1,\"name\":\"地球\",\"ip\":\"192.168.62.246\",\"port\":9562,\"state\":4}]}";
				break;
		case (int)CMD_GAME.FETCH_PLAYER:	
				str += ((int)CMD_GAME.FETCH_PLAYER + 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				str += "{\"res_code\":0,\"player\":{\"uid\":\"9695805721018383\",\"gender\":1,\"name\":\"指挥官\",\"face_url\":\"2\",\"baseid\":3698,\"level\":1,\"exp\":0,\"vip\":0,\"recharge\":0,\"recharge_gold\":0,\"battlepower\":0,\"troops_num\":5,\"tutorialstage\":0,\"createtime\":0,\"new_protect\":1,\"protectedtm\":0,\"totalPercharge\":0,\"command_level\":0,\"drawrepute\":0,\"buyphysical\":0,\"buyBuildingNum\":0,\"skill\":{\"precision\":0,\"dodge\":0,\"crit\":0,\"armor\":0,\"artillery\":0,\"piercing\":0,\"burst\":0,\"rocket\":0,\"tank_mt\":0,\"destroyer_mt\":0,\"rocketcar_mt\":0,\"artillery_mt\":0,\"honorMedal\":100}}}";
				break;
		case (int)CMD_GAME.FETCH_BASE:	
				str += ((int)CMD_GAME.FETCH_BASE+ 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				// The resource, produce, capacity and production-time blocks share the same
				// resource keys; only base_value carries non-zero amounts.
				str += "{\"res_code\":0,\"protect_res\":0,\"nowtime\":1442962199,\"base_value\":" +
						"{\"crystal\":5000,\"ironore\":600,\"oil\":600,\"leadore\":600,\"titanium\":12,\"gold\":70,\"honor\":0,\"physical\":0}," +
							"\"base_extend\":{\"prestige\":0,\"daily_military\":0,\"total_military\":0,\"military\":0,\"protect_res\":0,\"military_rank\":1}," +
							"\"base_produce\":{\"crystal\":0,\"ironore\":0,\"oil\":0,\"leadore\":0,\"titanium\":0,\"gold\":0}," +
							"\"base_capacity\":{\"crystal\":0,\"ironore\":0,\"oil\":0,\"leadore\":0,\"titanium\":0,\"gold\":0}," +
							"\"base_proTime\":{\"crystal\":0,\"ironore\":0,\"oil\":0,\"leadore\":0,\"titanium\":0,\"gold\":0}," +
							"\"buffinfo\":[]," +
							"\"levels\":{\"level_id\":1,\"StarsStr\":\"\",\"DrawsStr\":\"000\"}}";
				break;
		case (int)CMD_GAME.FETCH_MAP:	
				str += ((int)CMD_GAME.FETCH_MAP+ 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				// The map body lists three starting buildings whose bldType matches the last digit
				// of their template_id (1, 4 and 8).
				str += "{\"res_code\":0,\"maxworker\":5,\"nouseworker\":2,\"nowtime\":1442962202,\"basename\":\"l12\",\"baseseed\":0," 
					+ "\"line\":0,\"baseIdx\":3697,\"baseid\":3698,\"base_x\":97,\"base_y\":6," 
					+ "\"min_point_x\":0,\"min_point_y\":0,\"max_point_x\":600,\"max_point_y\":600," 
					+ "\"x_size\":600,\"y_size\":600,\"protectedtm\":0," 
					+ "\"buildingsArr\":["
					+ "{\"instance_id\":\"bd_10258755681779724\",\"template_id\":500001,\"index\":0,\"position\":0,\"FinishBldTime\":0,\"FinishUPTime\":0,\"bldType\":1,\"level\":1},"
					+ "{\"instance_id\":\"bd_10258755681779725\",\"template_id\":500004,\"index\":0,\"position\":0,\"FinishBldTime\":0,\"FinishUPTime\":0,\"bldType\":4,\"level\":1},"
					+ "{\"instance_id\":\"bd_10258755681779726\",\"template_id\":500008,\"index\":0,\"position\":0,\"FinishBldTime\":0,\"FinishUPTime\":0,\"bldType\":8,\"level\":1}"
					
					+ "]"

					+ "}";
				break;
		case (int)CMD_GAME.FETCH_SOLDIER:	
				str += ((int)CMD_GAME.FETCH_SOLDIER+ 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				// Two tank entries fill tankgroup; every other group is an empty array, so
				// handlers that iterate them see zero elements rather than a missing key.
				str += "{\"res_code\":0,\"tankgroup\":[" 
					 + "{\"tempid\":2002,\"cnt\":1,\"slot\":0,\"attack\":0,\"blood\":0,\"precision\":0,\"crit\":0,\"crush_armor\":0,\"dodge\":0,\"armor\":0,\"protect\":0,\"blast_injury_rate\":0,\"toughness_rate\":0,\"combos_rate\":0},"
					 + "{\"tempid\":4002,\"cnt\":1,\"slot\":0,\"attack\":0,\"blood\":0,\"precision\":0,\"crit\":0,\"crush_armor\":0,\"dodge\":0,\"armor\":0,\"protect\":0,\"blast_injury_rate\":0,\"toughness_rate\":0,\"combos_rate\":0}"
					 +"]," 
					+ "\"defensiveGroup\":[],\"repairGroup\":[],\"libraryGroup\":[],\"tankFactory\":[],\"modShop\":[],\"troopgroup\":[]," 
				    + "\"troopSending\":[],\"troopDefend\":[],\"lg_tp_seting\":0}";
				break;
		case (int)CMD_GAME.FETCH_HAVE_NEW_MAIL:
				str += ((int)CMD_GAME.FETCH_HAVE_NEW_MAIL+ 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				// A "bhave" of 0 reports no new mail.
				str += "{\"res_code\":0,\"bhave\":0}";
				break;
		case (int)CMD_GAME.FETCH_PRO_QUEUE:	
				str += ((int)CMD_GAME.FETCH_PRO_QUEUE+ 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				// Every research counter is zero and both proGroup arrays are empty, giving a
				// state with nothing in progress.
				str += "{\"res_code\":0,\"ResearchCenter\":{\"data\":" +
					   "{\"ironore\":0," +
						"\"tank\":0," +			
						"\"gun\":0," +									
						"\"oil\":0," +											
						"\"destroyer\":0," +											
						"\"armor\":0," +												
						"\"leadore\":0," +												
						"\"self_propelled\":0,"+												
						"\"crack\":0," +												
						"\"titanium\":0," +												
						"\"rocket_sled\":0,"+									
						"\"rocket_attack\":0,"+									
						"\"builder_time\":0,"+									
						"\"crystal\":0,"+
						"\"cache\":0,"+
						"\"battle_exp\":0,"+		
						"\"speed\":0" +
						"},"+
						"\"proGroup\":[]},"
					+"\"DeviceWorkshop\":{\"proGroup\":[]}}";
			break;
		case (int)CMD_GAME.FETCH_PAYFORYOURHOME:
				// Unlike most cases, no "cmd_type" field is written here; the body follows "cmd"
				// directly.
				str += ((int)CMD_GAME.FETCH_PAYFORYOURHOME+ 1) + ",\"body\":";
				// The live server time feeds both "nowtime" and "FinishBldTime", which keeps the
				// reply consistent with the client clock; with a time of 1000 the build finishes
				// at 1002.
				long time = ServerTimeUtil.GetInstance().GetServerTime();
				int tempid = 500001;				
				int position = 1;		
				int bldType = (int)buildingType;			
				str += "{\"res_code\":0,\"nowtime\":" + time+ 
						",\"instance_id\":\"0\",\"template_id\":" + tempid +
						",\"FinishBldTime\":" + (time + 2) +
						",\"diamond\":0,\"event_type\":0,\"bldType\":"+bldType+",\"index\":0,\"position\":"+position+"" +
							",\"gold\":0}";
				break;
		case (int)CMD_GAME.FETCH_BAG_ITEMS:	
				str += ((int)CMD_GAME.FETCH_BAG_ITEMS+ 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				str += "{\"res_code\":0,\"bag\":[{\"instance_id\":\"it_10258755681779720\",\"template_id\":601204,\"count\":1},{\"instance_id\":\"it_10258755681779721\",\"template_id\":601205,\"count\":1}]}";
				break;
		case (int)CMD_GAME.BATTLE_WITH_MONSTER:
				// The reply uses CMD_RESET + 1, not this case's own id + 1.
				string threeD = "\"3dmode\":[1021,1021,1021,1021,1021]";//3d模型
				str += ((int)CMD_GAME.CMD_RESET+ 1) + ",\"body\":";

				int bodyType=BUILDING_BODYTYPE.TRUCK;

				int skillId = 260001;
				int skillLevel = 2;
				int skillMinHurt = 100;
				int skillMaxHurt = 200;
				int scene = 1;//1-野外 2-自己基地 3-pk 4-救赎组织 



				// The skill fields are spliced into the tank object before the 3dmode field, with
				// no surrounding braces of their own.
				string skillStr = "\"skill\":" + skillId 
					+ ",\"skill_level\":"	+ skillLevel
						+ ",\"skill_minHurt\":"+ skillMinHurt 
						+ ",\"skill_maxHurt\":"+ skillMaxHurt
						+ "";//技能数据


				// The "u" side gets this buff and the "e" side gets the one in err; otherwise both
				// sides share the same tank, face layout and power string.
				string bufferStr = ",\"buff\":[270024]";
				string err = ",\"buff\":[270008]";
				string tank="{\"position\":1,\"id\":1,\"cellindex\":1,\"name\":\"tank1\",\"type\":"+bodyType
							+",\"maxhp\":500," 
							+"\"power\":100," 
							+"\"readymaxtime\":15000,"
							+"\"attack\":100,\"maxattack\":200,\"defence\":50,\"maxdefence\":100," 
							+"\"critpercent\":30,\"misspercent\":30,\"mp\":100,"
							+"\"ball\":1001,\"body_type\":"+BUILDING_BODYTYPE.TRUCK+"," 
							+skillStr
							+","+threeD
							+"}";


				int serverTime=100000;
				int mp=90;
				// The trailing comma lets "t" follow directly in both side objects.
				string mpStr="\"power_time\":"+serverTime+",\"mp\":"+mp+",";
				string face1="\"face_url\":\"w_1\"";//敌我的电子人头像
				string face2="\"face_url\":\"1\"";//敌我的电子人头像
				string tickTime="\"time\":300";
				// Builds the outer body: battle header fields, then "u" and "e" objects each with
				// size 1 and a one-element "t" array holding the same tank JSON.
				str+="{\"res_code\":0,\"battleId\":123456,\"seed\":123,\"scene\":" + scene
						+","+tickTime
						+",\"u\":{\"size\":1,"+ face1 +"," +mpStr+ "\"t\":["+tank+"]" +bufferStr+ "},\"e\": "
						+ "{\"size\":1,"+ face2 +"," +mpStr+ "\"t\":["+tank+"]" +err+ "}}";
				break;
		case (int)CMD_GAME.BATTLE_WITH_BUILDING:
				string threeDBuilding = "\"3dmode\":[1021,1021,1021,1021,1021]";//3d模型
				// As in the monster battle, the reply id is CMD_RESET + 1.
				str += ((int)CMD_GAME.CMD_RESET+ 1) + ",\"body\":";

				int bodyTypeBuilding=BUILDING_BODYTYPE.TRUCK;

				int skillIdBuilding = 260001;
				int skillLevelBuilding = 2;
				int skillMinHurtBuilding = 100;
				int skillMaxHurtBuilding = 200;
				int sceneBuilding = 1;

				string skillStrBuilding = "\"skill\":" + skillIdBuilding 
					+ ",\"skill_level\":"	+ skillLevelBuilding
						+ ",\"skill_minHurt\":"+ skillMinHurtBuilding 
						+ ",\"skill_maxHurt\":"+ skillMaxHurtBuilding
						+ "";//技能数据


				// Unlike the monster battle, both sides receive this same buff, and neither side
				// object carries a face_url.
				string bufferStrBuilding = ",\"buff\":[270001]";


				string tankBuilding="{\"position\":1,\"id\":1,\"cellindex\":1,\"name\":\"tank1\",\"type\":"+bodyTypeBuilding
												+",\"maxhp\":500," 
												+"\"power\":100," 
												+"\"readymaxtime\":15000,"
												+"\"attack\":100,\"maxattack\":200,\"defence\":50,\"maxdefence\":100," 
												+"\"critpercent\":30,\"misspercent\":30,\"mp\":100,"
												+"\"ball\":1,\"body_type\":"+BUILDING_BODYTYPE.TRUCK+"," 
												+skillStrBuilding
												+","+threeDBuilding
												+"}";


				int serverTimeBuilding=100000;
				int mpBuilding=90;
				string mpStrBuilding="\"power_time\":"+serverTimeBuilding+",\"mp\":"+mpBuilding+",";

				// This skill entry ends without a comma, and the next concatenation adds one.
				string skills = "\"skill\":[{\"id\":260001,\"index\":1,\"aIndex\":1,\"time\":106425}]";
                string tickTimeBuilding="\"ticktime\":165";
				// This body adds a top-level skill array and uses "ticktime" instead of the
				// monster battle's "time" field.
				str+="{\"res_code\":0,\"battleId\":123456,\"seed\":123,\"scene\":" + sceneBuilding 
						+"," + skills 
						+","+ tickTimeBuilding
						+ ",\"u\":{\"size\":1,"+mpStrBuilding+"\"t\":["+tankBuilding+"]" +bufferStrBuilding+ "},\"e\": "
						+ "{\"size\":1,"+mpStrBuilding +"\"t\":["+tankBuilding+"]" +bufferStrBuilding+ "}}";
				break;
		case (int)CMD_GAME.SEND_BATTLE_RESULT:
				str += ((int)CMD_GAME.SEND_BATTLE_RESULT+ 1) + ",\"body\":";
				// No res_code is written here; the body carries "result" together with reward and
				// loot.
				str += "{\"result\":0,\"reward\":{\"gold\":100,\"level\":1,\"exp\":100},\"loot\":[{\"tid\":1,\"oid\":2,\"size\":1},{\"tid\":2,\"oid\":3,\"size\":1}]}";
				break;
		case (int)CMD_GAME.FETCH_BATTLE_REPLAY:
				str += ((int)CMD_GAME.FETCH_BATTLE_REPLAY+ 1) + ",\"body\":";
				str += "{\"res_code\":0,\"battleId\":0}";
				break;
		case (int)CMD_GAME.GET_BATTLE_DATA:
				str += ((int)CMD_GAME.GET_BATTLE_DATA+ 1) + ",\"body\":";
				str += "{\"tickTime\":170}";
				break;

		case (int)CMD_GAME.CHECK_CLINET_VERSION:
				str += ((int)CMD_GAME.CHECK_CLINET_VERSION+ 1) + ",\"body\":";
				str += "{\"md\":\"testMd5\"}";
			break;

		case (int)CMD_GAME.FETCH_TANK_INFO:
				str += ((int)CMD_GAME.FETCH_TANK_INFO + 1) + ",\"body\":";
				// Here the six tk_ part fields are bare numeric ids, whereas FETCH_TANK_DATA gives
				// each part as an object with propsid and level.
				string tank4 = "{\"position\":1,\"id\":1,\"cellindex\":1,\"name\":\"tank1\",\"type\":0,\"maxhp\":100000,\"power\":100,"	
								+ "\"readymaxtime\":15000,"
								+ "\"attack\":100,\"maxattack\":200,\"defence\":50,\"maxdefence\":100,"
								+ "\"skill\":1,"
								+ "\"critpercent\":30,\"misspercent\":30,\"mp\":100,"
								+ "\"ball\":1,\"weight\":1,\"star\":1," 
								+ "\"tk_body\":229765370466009100,\"tk_tyre\":229765370486980630,\"tk_armored\":229765370474397714,"
								+ "\"tk_turret\":229765370458669066,\"tk_artillery\":229765370445037573,\"tk_superbrain\":229765370528923681,"
								+ "\"skill_level\":12,\"skill_minHurt\":122,\"skill_maxHurt\":162,\"body_type\":"+BUILDING_BODYTYPE.TRUCK+"}";
								
				// This body has no res_code; the tank list sits under "u" with size 1.
				str += "{\"u\":{\"size\":1,\"t\":[" + tank4 + "]}}";
				break;

		case (int)CMD_GAME.CREAT_USE:
				str += ((int)CMD_GAME.CREAT_USE + 1) + ",\"body\":";
				str += "{\"uid\":1,\"name\":\"test1\",\"level\":1,\"exp\":1,\"gold\":100,\"rgender\":1}";
			break;

		case (int)CMD_GAME.SEND_BATTLE_DEFEND_LINEUPS:
				str += ((int)CMD_GAME.SEND_BATTLE_DEFEND_LINEUPS + 1) + ",\"body\":";
				str += "{\"res_code\":0}";
			break;

		case (int)CMD_GAME.SEND_BATTLE_LINEUPS:
				// Three slots, each pairing a cell id, a position and a tank id.
				string lineup = "[{\"cellid\":2,\"pos\":1,\"tankid\":1},"
							+	"{\"cellid\":5,\"pos\":2,\"tankid\":2},"
							+	"{\"cellid\":4,\"pos\":3,\"tankid\":3}]"
							;
				// The lineup is wrapped in a one-element array, and its lineupID matches the
				// "defanceId" written below.
				string oneLineup = "[{\"lineupID\":510003,\"time\":12345,\"tankpos\":" + lineup + "}]";
				str += ((int)CMD_GAME.SEND_BATTLE_LINEUPS + 1) + ",\"body\":";
				str += "{\"lineup\":" + oneLineup + ", \"defanceId\":510003}";
			break;

		case (int)CMD_GAME.FETCH_BATTLE_LINEUPS:
				str += ((int)CMD_GAME.FETCH_BATTLE_LINEUPS + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"time\":0}";
			break;

		case (int)CMD_GAME.RESEARCH_TECHNOLOGY:
				str += ((int)CMD_GAME.RESEARCH_TECHNOLOGY + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"research\":{\"id\":1,\"level\":2,\"state\":1,\"time\":10000,\"nextID\":10001,\"study\":{\"researchId\":50001,\"time\":3294297439}}}";
			break;

		case (int)CMD_GAME.REMOVE_OBSTACLE:
				str += ((int)CMD_GAME.REMOVE_OBSTACLE + 1) + ",\"body\":";
				str += "{\"res_code\":0}";
			break;

		case (int)CMD_GAME.BUILD_A_BUILDING:
				str += ((int)CMD_GAME.BUILD_A_BUILDING+ 1) + ",\"body\":";
				// These values mirror FETCH_PAYFORYOURHOME, but with fixed times and "index" 1
				// instead of 0.
				int tempidAdd = 500001;				
				int positionAdd = 1;		
				int bldTypeAdd = (int)buildingType;		
				// Fixed nowtime 120 and FinishUPTime 130 leave a 10-unit upgrade window no matter
				// what the server clock reads.
				str += "{\"res_code\":0,\"nowtime\":120" + 
						",\"instance_id\":\"0\",\"template_id\":" + tempidAdd +
						",\"FinishUPTime\":130" +
						",\"diamond\":0,\"event_type\":" + (int)ENTER_POINT.ENTER_POINT_START_BUILD + ",\"bldType\":"+bldTypeAdd+",\"index\":1,\"position\":"+positionAdd+"}";
			break;

		case (int)CMD_GAME.PLAYER_TUTORIAL_INFO:
				str += ((int)CMD_GAME.PLAYER_TUTORIAL_INFO + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"taskid\":300001,\"count\":10}";
			break;

		case (int)CMD_GAME.UPGRADE_LEVELS:
				str += ((int)CMD_GAME.UPGRADE_LEVELS + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"level_BeOpen\":1}";
			break;

		case (int)CMD_GAME.UPDATE_LEVEL:
				str += ((int)CMD_GAME.UPDATE_LEVEL + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"level\":1,\"user_exp\":100,\"exp\":1,\"gold\":10,\"gem\":10,\"diamond\":10,\"fuel\":0,\"MilitaryOrders\":0,\"dataArr\":[]}";
			break;

		case (int)CMD_GAME.BROADCAST:
				str += ((int)CMD_GAME.BROADCAST + 1) + ",\"body\":";
				str += "{\"time\":50,\"gold\":500,\"gem\":600,\"lastgold\":400,\"lastgem\":450,\"status\":1,\"count\":0}";
				break;

		case (int)CMD_GAME.FETCH_LEVEL_DATA:
				str += ((int)CMD_GAME.FETCH_LEVEL_DATA + 1) + ",\"body\":";
				str += "{\"res_code\":0}";
				break;

		case (int)CMD_GAME.FETCH_DRAGON_DIAMOND:
				str += ((int)CMD_GAME.FETCH_DRAGON_DIAMOND + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"diamond\": 100,\"maxworker\":2,\"nouseworker\":2}";
				break;

		case (int)CMD_GAME.CHALLENGE_REVENGE:
				str += ((int)CMD_GAME.CHALLENGE_REVENGE + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"uid\":123456,\"getgold\":40,\"getgem\":50,\"gold\":654321,\"diamond\":123,\"MedalNumber\":12,\"loseMedalNumber\":5}";
				break;

		case (int)CMD_GAME.UPDATE_BASE:
				str += ((int)CMD_GAME.UPDATE_BASE + 1) + ",\"body\":";
				// A nested player object is spliced into the body as a ready-made key/value pair.
				string player = "\"player\":{\"name\":\"player1\",\"level\":1,\"exp\":100,\"face_url\":\"1\",\"MedalNumber\":100}";
				long nowTime = 100;
				long ProduceResTime = 0;
				long FinishUPTime = 0;
				long FinishBldTime = 0;
				int tempid1 = 500006;
				int x = 1;
				int y = 2;
				// The JSON "x" field receives y (2) and "y" receives x (1). The bldType is fixed
				// to COMMAND_POST here and does not read the static buildingType.
				string buildings = "{\"instance_id\":1,\"template_id\":" + tempid1 + ",\"x\":" + y + ",\"y\":" + x
					+ ",\"FinishBldTime\":" + FinishBldTime + ",\"FinishUPTime\":" + FinishUPTime + ",\"ProduceResTime\":" + ProduceResTime + ",\"bldType\":" + (int)BUILDING_TYPE.COMMAND_POST + ",\"dir\":" + (int)BUILDING_DIRECTION.DIRWN + "}";
				str += "{\"res_code\":0," + player + ",\"nowtime\":" + nowTime + ",\"buildingsArr\":[" + buildings + "]}";
			break;

		case (int)CMD_GAME.FETCH_TANK_DATA:
				str += ((int)CMD_GAME.FETCH_TANK_DATA + 1) + ",\"body\":";
				// "type" uses the WEAPON constant while "body_type" still uses TRUCK, so the two
				// fields carry different TANK_TYPE values.
				string tank3 = "{\"position\":1,\"id\":1,\"cellindex\":1,\"name\":\"tank1\",\"type\":" + BUILDING_BODYTYPE.WEAPON + ",\"maxhp\":100000,\"power\":100,"
					+ "\"readymaxtime\":15000,"
					+ "\"attack\":100,\"maxattack\":200,\"defence\":50,\"maxdefence\":100,"
					+ "\"skill\":1,"
					+ "\"critpercent\":30,\"misspercent\":30,\"mp\":100,"
					+ "\"ball\":1,\"weight\":1,\"star\":1,"
					+ "\"tk_body\":{\"propsid\":121001,\"level\":4},\"tk_tyre\":{\"propsid\":141001,\"level\":2},\"tk_armored\":{\"propsid\":131001,\"level\":1},"
					+ "\"tk_turret\":{\"propsid\":111001,\"level\":7},\"tk_artillery\":{\"propsid\":101001,\"level\":5},\"tk_superbrain\":{\"propsid\":150002,\"level\":3},"
					+ "\"skill_level\":12,\"skill_minHurt\":122,\"skill_maxHurt\":162,\"body_type\":"+BUILDING_BODYTYPE.TRUCK+"}";
				str += "{\"res_code\":0,\"t\":[" + tank3 + "]}";
			break;

		case (int)CMD_GAME.FETCH_PLAYER_BASE_INFO:
				str += ((int)CMD_GAME.FETCH_PLAYER_BASE_INFO + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"level\":1,\"exp\":100,\"gold\":100,\"MedalNumber\":10,\"leadership\":9,\"shield\":9,\"gem\":9,\"diamond\":9,\"fuel\":9,\"MilitaryOrders\":9,\"upgradeExp\":9,\"maxcell\":9,\"max_fuel\":9,\"max_order\":9,\"max_medal\":9,\"max_shield\":9,\"max_gold\":9,\"max_gem\":9,\"max_diamond\":9}";
			break;

		case (int)CMD_GAME.FETCH_BATTLE_LOG:
				str += ((int)CMD_GAME.FETCH_BATTLE_LOG + 1) + ",\"body\":";
				// One battle log entry and one mail; the mail's prop_arr holds two attachments
				// whose indexes 0 and 1 are the values RECEIVE_MAIL_REWARD and DELETE_MAIL refer
				// to by index and id.
				str += "{\"res_code\":0,\"battlelog_arr\":[{\"battlelog_id\":100000,\"enemy_id\":1,\"enemy_name\":\"enemy\",\"time\":10000,\"battlelog_type\":1,\"revenge_status\":0,\"gold\":0,\"gem\":1,\"medal\":2,\"status\":0,\"replay_id\":123456}],\"mail_arr\":[{\"mail_id\":123,\"type\":2,\"time\":20000,\"sender_id\":\"1005\",\"sender_name\":\"sender\",\"title\":\"title\",\"text\":\"Test text\",\"status\":0,\"prop_arr\":[{\"index\":0,\"type\":0,\"value\":100,\"status\":0},{\"index\":1,\"type\":2,\"value\":200,\"status\":0}]}]}";
			break;

		case (int)CMD_GAME.DELETE_BATTLE_LOG:
				str += ((int)CMD_GAME.DELETE_BATTLE_LOG + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"battlelog_id\":100000}";
			break;

		case (int)CMD_GAME.DELETE_MAIL:
				str += ((int)CMD_GAME.DELETE_MAIL + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"mail_id\":123}";
			break;

		case (int)CMD_GAME.RECEIVE_MAIL_REWARD:
				str += ((int)CMD_GAME.RECEIVE_MAIL_REWARD + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"index\":0,\"instid\":123}";
			break;

		case (int)CMD_GAME.SEND_BATTLE_ONLINE_RESULT:
				str += ((int)CMD_GAME.SEND_BATTLE_ONLINE_RESULT + 1) + ",\"body\":";
				str += "{\"res_code\":0,\"battleresult\":0,\"gold\":100,\"gem\":0,\"medal\":5}";
			break;

		case (int)CMD_GAME.SURE_OR_SPEEDUP_AIRCASH:
				// The status is concatenated unquoted, so it lands as a JSON number, while instid
				// is wrapped in quotes and lands as a string.
				str += ((int)CMD_GAME.SURE_OR_SPEEDUP_AIRCASH + 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
				string instid = "1";
				string aircashStatus = "1";
				long aircashNowtime = 120;
				long aircashendtime = 130;
				str += "{\"res_code\":0,\"instid\":\"" + instid + "\",\"status\":" + aircashStatus + ",\"nowtime\":" + aircashNowtime + ",\"endtime\":" + aircashendtime + "}";
			break;
		case (int)CMD_GAME.CMD_RESET:
				// Loads the "testcmd" text resource through ResManager and casts it to TextAsset.
				TextAsset cmdText = ResManager.GetInstance().LoadResToObj(RES_FUNC_TYPE.TOOLS, RES_TYPE.TEXT, "testcmd") as TextAsset;
				// Splitting on '\n' yields one string per line, and indexing [1] below needs at
				// least two lines in the resource.
				string[] cmdArr = cmdText.text.Split('\n');
				// The prefix built so far is discarded, so the returned text is exactly this first
				// line followed by the closing brace appended after the switch.
				str = cmdArr[0];
				string setStateStr= cmdArr[1];
				break;
		case (int)CMD_GAME.DEV_BEGIN_PRODUCE://开始生产
			str += ((int)CMD_GAME.DEV_BEGIN_PRODUCE + 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
			// The stage is PRO_STAGE.DOING, and nowtime 190 is 10 short of endtime 200, so the
			// queue is still running.
			str += "{\"res_code\":0,\"queueid\":\"0\",\"stage\":" + (int)PRO_STAGE.DOING + ",\"nowtime\":190,\"maxtime\":100,\"endtime\":200,\"load\":12000,\"name\":\"名称\",\"level\":10,\"x\":101,\"y\":201,\"amy\":[{\"tempid\":1001,\"cnt\":10,\"slot\":0},{\"tempid\":1001,\"cnt\":10,\"slot\":1},{\"tempid\":1001,\"cnt\":10,\"slot\":0},{\"tempid\":1001,\"cnt\":10,\"slot\":3},{\"tempid\":1001,\"cnt\":10,\"slot\":4},{\"tempid\":1001,\"cnt\":10,\"slot\":5}]}";
			break;
		case (int)CMD_GAME.DEV_PRO_COLLECTION://生产收集
			str += ((int)CMD_GAME.DEV_PRO_COLLECTION + 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
			// Same layout as DEV_BEGIN_PRODUCE, but stage is PRO_STAGE.END and an extra
			// "maxgather" of 15000 sits beside the load of 12000.
			str += "{\"res_code\":0,\"queueid\":\"0\",\"stage\":" + (int)PRO_STAGE.END + ",\"nowtime\":190,\"maxtime\":100,\"endtime\":200,\"load\":12000,\"maxgather\":15000,\"name\":\"名称\",\"level\":10,\"x\":101,\"y\":201,\"amy\":[{\"tempid\":1001,\"cnt\":10,\"slot\":0},{\"tempid\":1001,\"cnt\":10,\"slot\":1},{\"tempid\":1001,\"cnt\":10,\"slot\":0},{\"tempid\":1001,\"cnt\":10,\"slot\":3},{\"tempid\":1001,\"cnt\":10,\"slot\":4},{\"tempid\":1001,\"cnt\":10,\"slot\":5}]}";
			break;
		case (int)CMD_GAME.FETCH_ALLIANCE_RANKING://联盟榜单
			str += ((int)CMD_GAME.FETCH_ALLIANCE_RANKING + 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":";
			string alliinfo = "{\"uid\":\"1\",\"name\":\"test1\",\"level\":1,\"number\":12,\"rank\":1}";
			string alliInfoArr=string.Empty;
			// Appends 20 copies of the same entry. A comma is added only while i < 19, so the 20
			// entries are joined by 19 commas with none after the last.
			for (int i = 0; i < 20; i++)
			{
				alliInfoArr += alliinfo;
				if (i < 19)
				{
					alliInfoArr += ",";
				}
			}
			str += "{\"res_code\":0,\"data\":[" + alliInfoArr + "]}";
			break;

		default:
				// For any id without a case, say 5, this yields "cmd":6, the room cmd_type, and a
				// body of just res_code 0 once the closing brace is added.
				str += (cmdId + 1) + ",\"cmd_type\":" + (int)CMD_TYPE.CMD_TYPE_RES + ",\"body\":{\"res_code\":0}";
			break;
		}

		// Closes the outer object opened by the prefix. Each body string already closes its own
		// braces, so this brace is the last character of every reply.
		str += "}";
		return str;
	}
}
