/*
 * Holds the game's shared constant tables: Unity tag and object names, resource path prefixes,
 * fixed-point scales, UI sprite names and colours, and a few lookup arrays. Most entries are const
 * and compiled into the code that uses them, while entries declared as static strings or static
 * arrays are ordinary fields that any code can reassign or edit at run time.
 * RES_PATH.GetTank3dModeResPath builds a model folder from a tank type and a part index, and the
 * part arrays in RES_PATH and TankModePointName share one index order, so a single part number
 * selects both a folder and a mount point.
 */
using UnityEngine;

/// <summary>
/// 定位链接数据 复杂的用ngui分类 简单的新建脚本
/// </summary>
public class ANCHOR
{
	/// <summary>
	/// Each flag is a distinct single bit (1, 2, 4, 8, 16 and 32), so several can be combined with
	/// | and tested with &amp;. Because they are private, they can only be read inside ANCHOR.
	/// </summary>
	private const int HCENTER = (1 << 0);
	private const int VCENTER = (1 << 1);
	private const int LEFT    = (1 << 2);
	private const int RIGHT   = (1 << 3);
	private const int TOP     = (1 << 4);
	private const int BOTTOM  = (1 << 5);
}
/// <summary>
/// The values are matched against object tags, or against object names as SyncData does with
/// BATTLE_DATA through GameObject.Find. Each one must equal the name set in the project exactly,
/// including case.
/// </summary>
public class TAG
{
	public const string PLAYER						= "Player"; 
	public const string ENEMY						= "Enemy"; 

	public const string MAP 						= "Map";
	
	public const string UICAMERA_3D					= "UICamera3d";
	public const string UI_CAMERA					= "UICamera"; 
    public const string UI_CMAERA_COMMON            = "UICameraCommon";
	public const string MAIN_CAMERA					= "MainCamera";
    public const string SCENE_CAMERA                = "SceneCamera";
    public const string GAME_CONTROL                = "GameControl";
    public const string SKILL_UI                    = "SkillUI";
    public const string SKILL_SHOW_ENMEY_CAMERA_TRANS = "SkillShowEnemyCameraTrans";
    public const string SKILL_SHOW_ALL_CAMERA_TRANS = "SkillShowAllCameraTrans";
	//战斗结算的点击界面
	public const string RESULT_UI					= "ResultUI";

	public const string PLAYER_PLANES				= "PlayerPlanes";
	public const string ENEMY_PLANES				= "EnemyPlanes";

	public const string CALL_PLANE_POSITION			= "CallPlanePosition";
	public const string CALL_FLY_SOLDIER			= "CallFlySoldier";
	//敌我双方旗帜的本体
	public const string COLLISTION_WALL				= "CollistionWall";
	public const string BATTLE_DATA					= "BattleData"; 
	public const string BALLS						= "Balls";
	public const string CASTLE                      = "CastleMenu";
	public const string PLAYER_LEADER                 = "PlayerLeader";
	public const string ENEMY_LEADER				= "EnemyLeader";
	
	public const string CITY						= "City";
	public const string CITY_PLANE					= "CityPlane"; 
	public const string FINGER_MANAGER				= "FingerManager";
	public const string TOUCH_MANAGER				= "TouchManager";
    public const string BUILDINGS                   = "Buildings";

    public const string BG_SOUND                    = "BgSoundPlay";

}

public class ATTACK_TYPE
{
	public const int NOMAL_ATTACK							= 0;				//这是普通攻击的类型
	public const int SKILL_ATTACK							= 1;				//这是技能攻击的类型
}

/// <summary>
/// General game numbers and names. Several values below are fixed-point integers on a scale of
/// 10000, where 10000 stands for 1.0.
/// </summary>
public class CONST_DATA
{

	//这个数据也是临时的	最终要根据不同的坦克类型和不同的移动速度类型载入资源
	public static string RES_PATH = string.Empty;

	/// <summary>
	/// These are slash-separated paths into a tank model's child hierarchy, in the form
	/// Transform.Find accepts. The gun path sits under the turret path, and the space in "turret 1"
	/// must match the child's name.
	/// </summary>
	public static string TANK_MODE_TURRET_PATH = "body/turret 1";
	public static string TANK_MODE_GUN_PATH = "body/turret 1/gun";

	public static string TANK_PART_FAB_NAME = "TankPart_";
	public static string TANK_3D_TURRET_PATH = string.Empty;
	/// <summary>
	/// The same doubling appears below as BATLE_CRIT_PERCENT = 20000 on the PERCENT_100 scale,
	/// since 20000 / 10000 = 2.
	/// </summary>
	public const float CRIT_ATTACK_PERCENT			=	2f;				//关于暴击伤害翻几倍的定义

	public static string TANK_SKILL_TRANSFORM = "SkillUIPosition";


	/// <summary>
	/// A shared separator array for string.Split, so callers need not build one per call. As a
	/// public static array, its element can be overwritten by any code.
	/// </summary>
	public static char[]   SPLIT_SEMICOLON = new char[]{';'};
	
	public const string ATTACK_HIT							= "Tar_att";		//攻击音效
	public const string HURT_HIT							= "Tar_hurt";		//受击音效
	public const string WAVE_HIT							= "tar_wave";		//坦克波受击音效

	public const int TANK_POWER_TIME							= 2000;				//发射坦克威力的时间乘以了100 2秒

	public const int MAX_TANK_NUMBER						= 6;				//阵型的坦克最大数是6
	public const int MAX_CELL_NUMBER						= 6;				//坦克以及队长的最大单位
	/// <summary>
	/// Holds five clip names, so any index read from this array must stay within 0 to 4.
	/// </summary>
	public static string[] BATTLE_ANIMATION_NAMES    = new string[]{"Battle_1","Battle_2","Battle_camera", "build camami","Battle_camera_2" };

	public const int BF_USE_TYPE_MAX_NUMBER					= 9;				//这个是光环使用的种类
	public const int BF_RES_TYPE_MAX_NUBMER					= 6;				//光环资源种类编号6
	
	public const int MAX_TANK_TYPE						= 3;				//不同种类的坦克的最大值:目前3种
	
	/// <summary>
	/// The device codes are the distinct values 0 to 3, so a switch on them can have one case per
	/// code.
	/// </summary>
	public const int DEVICE_IPAD						= 0;				//IPAD
	public const int DEVICE_IPHONE						= 1;				//Iphone
	public const int DEVICE_ANDROID						= 2;				//ANDROID
	public const int DEVICE_EDIT						= 3;				//EDITOR

	public const float MAX_BATTLE_TIME                  = 40.0f;			//战斗持续时间
	public const int ONE_TANK_PART_MAX_NUMBER			= 5;				//坦克部件全部模块的最大数
    public const int BUFF_FLOAT_VALUE                   = 1000;

	/// <summary>
	/// 战略地图关卡场景的名字
	/// </summary>
	public const string CAMPAIGNLEVELPOS_TABNAME = "LevelPos_";

    /// <summary>
    /// CAMPAIGN_TABNAME and CAMPAIGNLEVEL_TABNAME hold the same prefix but are separate constants,
    /// so changing one leaves the other as it is.
    /// </summary>
    public const string CAMPAIGN_TABNAME = "Campaign_";
    /// <summary>
    /// 战役关卡的表名
    /// </summary>
    public const string CAMPAIGNLEVEL_TABNAME = "Campaign_";

    public const string MONSTERPIC_NAME = "Monster_";

    /// <summary>
    /// CITY_BUILD_TYPE_NUMBER matches the eleven non-empty entries of RES_PATH's city model name
    /// arrays, whose index 0 is empty.
    /// </summary>
    public const int CITY_BUILD_TYPE_NUMBER = 11;
    public const int ALL_BUILD_TYPE_NUMBER = 15;

    public const string SCROOL_VIEW_CAMERA_NAME = "View Camera";
    public const int CITY_MAX_WORKER_NUMBER = 4;
    /// <summary>
    /// 部分坦克数据中的隐藏小数位数 第一个坦克数据乘以10000
    /// </summary>
    public const int TANK_DATA_BIT_NUMBER = 10000;

    public const int PLAYER_CAN_USE_SKILL = 45;
    public const int TEACH_SKILL_CAN_USE_TIME = 10;
    public const float CONST_MOVE_TO_BUILD_TIME = 0.3f;

    public const string SKILL_UI_LEFT_ANIMATION = "skill_ui_left";
    public const string SKILL_UI_RIGHT_ANIMATION = "skill_ui_right";

    public const float STORY_ALPHA = 0.5f;
    public const float STORY_ALPHA_TIME = 1.0f;

    /// <summary>
    /// File extensions to append to asset names; for example, a name plus PREFAB_EXTRA_NAME gives
    /// "name.prefab".
    /// </summary>
    public const string PREFAB_EXTRA_NAME = ".prefab";
    public const string MA_EXTRA_NAME = ".mat";
    public const string TEXTURE_EXTRA_NAME = ".psd";

    public const int BATTLE_SCENE_IN_PAKGE_NUMBER = 25;

    public const bool BATTLE_TANK_IS_USE_EMPTY_BALL = false;

    public const int CMD_TYPE_BIT_NUMBER = 16;

    /// <summary>
    /// PERCENT_100 marks 100% on the 1/10000 scale, so 2500 reads as 25% and BATLE_CRIT_PERCENT's
    /// 20000 reads as 200%.
    /// </summary>
    public const int PERCENT_100 = 10000;
    public const int BATLE_CRIT_PERCENT = 20000;
}



/// <summary>
/// Has only static members and constants, so the struct serves as a name scope for resource paths.
/// It is unrelated to the CONST_DATA.RES_PATH field of the same name.
/// </summary>
public struct RES_PATH
{

    // 战车的3D模型
    public static string TANK_MODE_RES_PATH = "mode/";
    public static string TANK_MODE_LIGHT_RES_PATH = "mode/light/";
    public static string TANK_MODE_NOMAL_RES_PATH = "mode/nomal/";
    public static string TANK_MODE_HEAVY_RES_PATH = "mode/heavy/";
    public static string TANK_PART_RES_PATH = "TankPart/Data/";
    public static string[] TANK_PART_MODE_PATHS = new string[] { "body/", "armor/", "shoe/", "gun/", "turret/" };

    /// <summary>
    /// 获得坦克3d模型文件的路径
    /// </summary>
    /// <param name="tankType"></param>
    /// <param name="partType">0:body 1:armor 2:shoe 3:gun 4:turret</param>
    /// <returns></returns>
    public static string GetTank3dModeResPath(int tankType, int partType, bool isHightMode)
    {
        // Joins the type folder, then the optional h_mode/ folder, then the part folder. For
        // tankType 2, partType 3 and isHightMode true, the result is "mode/nomal/h_mode/gun/".
        string str = string.Empty;
        // Types 1 to 3 pick a folder; any other type leaves str empty, so type 0 with part 0 and
        // no high mode returns just "body/". TANK_MODE_RES_PATH is not part of the result.
        switch (tankType)
        {
            case 1:
                str = TANK_MODE_LIGHT_RES_PATH;
                break;
            case 2:
                str = TANK_MODE_NOMAL_RES_PATH;
                break;
            case 3:
                str = TANK_MODE_HEAVY_RES_PATH;
                break;
        }
        if (isHightMode)
        {
            str += "h_mode/";
        }
        // A partType outside 0 to 4 makes this array read throw IndexOutOfRangeException.
        str += TANK_PART_MODE_PATHS[partType];
        return str;
    }
    public const string TANK_3DMODE = "";
    public const string BALL_DATA = "ball/data/Ball_";
    public const string BALL_PARTIAL_DATA = "ball/";

    public const string CALL_SOLDIER_MODE_DATA = "call_soldier/";
    /// <summary>
    /// Constant concatenation is done at compile time, giving "call_soldier/call_soldiers_1".
    /// </summary>
    public const string CALL_SOLDIER_DATA = CALL_SOLDIER_MODE_DATA + "call_soldiers_1";
    public const string BUFFER_IMAGE = "";
    public const string BUFFER_DATA = "Buff_";
    public const string SKILL_READ_MODE = "ready_particle/";
    public const string SKILL_SHOW_DATA = "show/" + "skillShow_";
    public const string SKILL_SHOW_DATA_BASE = "platform/show/skill_";

    public const string SKILL_PLATFORM_DATA = "platform/data/skill_";
    public const string SKILL_SCOPE_BIG = "scope/skill_scope_big_";
    public const string SKILL_SCOPE_SMALL = "scope/skill_scope_small_";

    public const string USERFORMATION_DATA = "Formation/User";

    /// <summary>
    /// FORMATION_NUMBER, PROPS_DATA and PROPS_IMAGE are static fields rather than constants, so
    /// they can be reassigned at run time.
    /// </summary>
    public static string FORMATION_NUMBER = "DefaultMesh/";
    public const string FORMATION_IMAGE = "";

    public static string PROPS_DATA = "Prop_";
    public static string PROPS_IMAGE = "UI/Props/";
    public const string Equipment_DATA = "equipment/Equipment_";
    public const string MaterialCampaign_DATA = "materialcampaign/MaterialCampaign_";
    public const string EvolutionProbability_DATA = "evolutionprobability/EvolutionProbabilityConfig";
    public const string UpEvolutionProbability_DATA = "upevolutionprobability/UpEvolutionProbabilityConfig_";
    public const string EQUIP_UPGRADE = "upgradeconfig/equip/EquipUpgrade_";


    public const string CAMPAIGNS_DATA = "Stage/StageData/";
    public const string CAMPAIGNLEVEL_DATA = "Stage/CampaignLevel/";
    public const string CAMPAIGNLEVELPOSITOIN_DATA = "Stage/CampaignLevelPosition/";

    public const string MONSTER_DATA = "Monster/MonsterData/";

    public const string DRAMA_DATA = "Drama/DramaData/";
    //奖励
    public const string NORMALREWARD_DATA = "RewardIndex/DrawCard/DrawCardNormal";
    public const string BOSSREWARD_DATA = "RewardIndex/BossRewardIndex/";

    //任务
    public const string TASK_DATA = "Task/TaskData/";

    //建筑
    public const string BUILDING_DATA = "BuildingData/BuildingData_{0}_{1}";
    public const string BUILDING_MAPPING = "BuildingMapData/BuildMapData_";
    public const string BUILD_MODE_PATH = "Build/";

    //新手引导数据
    public const string NEWBIEGUIDE_DATA = "NewbieGuide/NewbieGuideData";
    public const string GUIDESTORY_DATA = "NewbieGuide/GuideStoryData/";
    //新手引导的场景和 NGUI 映射
    public const string GUIDENAVIGATION_DATA = "UI/Guide/Navigation/";

    //开宝箱获得的卡片奖励
    public const string DRAWCARD_S_DATA = "RewardIndex/DrawCard/DrawCardS";
    public const string DRAWCARD_A_DATA = "RewardIndex/DrawCard/DrawCardA";
    public const string DRAWCARD_B_DATA = "RewardIndex/DrawCard/DrawCardB";
    public const string STREAK_TEXT = "streaktext/StraightTxtConfig";
				
    //新加的各种NGUI提示框
    public const string COMMON_MESSAGE = "UI/Common/CommonUIManager";
				
    //Loading界面相关
    public const string LOADING_DATA = "config/LoadingConfig_";
    public const string LOADING_TIPS = "tip/LoadingTips";

    //NPC头像
    public const string NPC_HEAD = "npc/head/";
    public const string USER_BODY = "player/body/";
    public const string USER_HEAD = "player/head/";
    public const string SEX_MAM = "m/";
    public const string SEX_WOMAN = "w/";
    public const string NPC_BODY = "npc/body/";
    //排行
    public const string RANK_IMG = "rank/rank_";

    //玩家技能数据
    public const string USER_SKILL_DATA = "skillData/skill_";
    //技能强化配置
    public const string SKILL_UPGRADE = "config/SkillUpgradeConfig";
    //司令等级配置
    public const string COMMAND_UPGRADE = "config/CommandUpgradeConfig";
    //军衔等级配置
    public const string RANK_UPGRADE = "config/RankUpgradeConfig";
    //声望等级配置
    public const string PRESTIGE_UPGRADE = "config/PrestigeUpgradeConfig";

    //经验等级配置
    public const string LEVEL_CONFIG = "config/UserLevelConfig";

    //战斗Loading Tank
    public const string LOADING_TANK = "tank/tank_";


    //Gamecontrol  初始化加载的必要数据
    public const string TANK_DATA = "TestTankData";
    public const string SKILL_DATA = "data/skill_";
    //战略地图背景
    public const string CAMPAIGNBACKGROUND = "UI/CampaignLevel/";

    //载入音乐
    public const string MUSIC_PATH = "music/";

    //随机玩家名称
    public const string RANDOM_TANKNAME = "RandomTankNameConfig";

    //随机NPC名称
    public const string RANDOM_PLAYERNAME = "RandomPlayerNameConfig";

    //加载特效
    public const string EFFECTPATH = "Effect/Effect/";

    //加载坦克属性数据
    public const string TANKPROPERTYDATA_PATH = "data/tank/tankpropertydata";
    public const string TANKPROPERTYDATA_NAME = "Tank_";

    //加载指挥中心等级数据
    public const string TECHNOLOGYDATA_PATH = "data/buildbase/technology";
    public const string COMMONDCENTERDATA_PATH = "data/buildbase/center";
    public const string WORKSHOPPROPDATA_PATH = "data/buildbase/workshop";

    public const string LEVEL_MAP = "LevelMapConfig";
    public const string LEVEL_CHAPTER = "LevelChapterConfig";
    public const string BATTLE_LEVEL = "BattleLevelConfig";
    public const string LEVEL_DROP = "LevelDropConfig";
    public const string LEVEL_TANK = "LevelTankConfig";

    //VIP等级配置
    public const string VIP_CONFIG = "VipConfig";

    //充值等级配置
    public const string PECHARGE_CONFIG = "RechargeConfig";

    //全局物品奖励数据
    public const string AWARD_HONOURS_CONFIG = "config/AwardHonourConfig";

    //道具数据
    public const string RES_PROPS = "ResPropsConfig";
    public const string BUFFER_PROPS = "BufferPropsConfig";

    //公平竞技 关卡数据
    public const string AG_LEVEL_DATA = "level/AGLevelDatas";

    //赏金关卡数据
    public const string AG_OFFER_DATA = "juanxian/AGLevelDatas_";

    //公平竞技 所有关卡数据
    public const string AG_SC_DATA = "sc/AGSCLevelDatas";

    /// <summary>
    /// Index 0 is empty, so building type ids 1 to 11 index the eleven folder names directly. The
    /// array is private, so only RES_PATH itself can read it.
    /// </summary>
    private static string[] CITY_MODE_NAMES = new string[]{
    string.Empty,
    "zhihuibu/",
    "tankecangku/",
    "zhenxingyanjiusuo/",
    "huangjincaijuechang/",
    "huangjincangku/",
    "guangshicaijuechang/",
    "guangshicangku/",
    "wuqiku/",
    "fangyuta/",
    "leidazhan/",
    "dianciganraozhan/"
    };
    /// <summary>
    /// Uses the same indexing as CITY_MODE_NAMES, entry for entry, with a file-name prefix in place
    /// of a folder name.
    /// </summary>
    private static string[] CITY_MODE_NAMES_2 = new string[]{
    string.Empty,
    "b_zhihuibu_",
    "b_tankecangku_",
    "b_zhenxingyanjiusuo_",
    "b_huangjincaijuechang_/",
    "b_huangjincangku_",
    "b_guangshicaijuechang_",
    "b_guangshicangku_/",
    "b_wuqiku_",
    "b_fangyuta_/",
    "b_leidazhan_/",
    "b_dianciganraozhan_"
    };
}

public class TANK_MODE_BONES_NAME
{
    /// <summary>
    /// DEMO_TANK_BONES_NAME is not in NAMES, so GetNameFormType never returns it.
    /// </summary>
    public const string DEMO_TANK_BONES_NAME = "b_qx_tankbase2";
    private static string[] NAMES = new string[]{
    string.Empty,
    "b_qx_tankbase",
    "b_nx_tankbase",
    "b_zx_tankbase"
    };
    /// <summary>
    /// Types 1 to 3 return the three base bone names, 0 returns an empty string, and any other
    /// value throws IndexOutOfRangeException.
    /// </summary>
    public static string GetNameFormType(int type)
    {

        return NAMES[type];
    }
}


/// <summary>
/// Mount points of a tank model, indexed by TankPartData.TYPE.
/// </summary>
public static class TankModePointName
{
    /// <summary>
    /// The order matches RES_PATH.TANK_PART_MODE_PATHS, so one part index selects both the model
    /// folder and the mount point; for example, 3 gives "gun/" and "point_gun".
    /// </summary>
    public static string[] NAMES = new string[]{
    "point_body",
    "point_armor",
    "point_shoe",
    "point_gun",
    "point_turret"
    };
}

/// <summary>
/// Each array holds three weights summing to 100 (70+20+10, 20+70+10 and 40+40+20), so each can
/// serve as percentages for a three-way choice.
/// </summary>
public struct TANK_AI_WEIGHT
{
    //调整增减时的权重设置数组
    public static int[] MORE_THEN = new int[] { 70, 20, 10 };
    public static int[] MORE_LESS = new int[] { 20, 70, 10 };
    public static int[] EQUAL = new int[] { 40, 40, 20 };
}


/// <summary>
/// These are sprite names looked up in an NGUI atlas. DOUBLE_KILL_N ends with an underscore and is
/// a name prefix.
/// </summary>
public class GameUIAtlas
{
    public const string WIN = "Result_Victory";
    public const string LOSE = "Result_Failed";
    public const string PEACE = "Result_Draw";

    public const string SKILL_UI_OFF = "Skill_OFF";
    public const string SKILL_UI_ON = "Skill_ON";

    public const string SKILL_UI_BUTTON_BACKGROUD_1 = "Skill_Frame01";
    public const string SKILL_UI_BUTTON_BACKGROUD_2 = "Skill_Frame02";

    public const string BF_UI_BUTTON_ICON_N = "buff_0";

    public const string ENEMY_BLOOD_UI_FRAME = "ui_battle_unitred";

    public const string DOUBLE_KILL_N = "ui_kill_";

    public const string LEVELNORMAL1 = "pass_01";
    public const string LEVELNORMAL2 = "pass_02";
    public const string LEVELBOSS1 = "pass_boss_01";
    public const string LEVELBOSS2 = "pass_boss_02";

}

public class COLOR_DEFINE
{
	/// <summary>
	/// 144f/255f uses float literals, so the division yields about 0.565, whereas 144/255 in
	/// integer arithmetic would be 0. These Color fields are static but not readonly, so any code
	/// can replace them.
	/// </summary>
	public static Color ORANGE = new Color(1f,144f/255f,0,1f);
	public static Color PURPLE = new Color(1f,0f,1f,1f);
}
