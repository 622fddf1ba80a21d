using System;
/// <summary>
/// Keys of the server messages. A value has to match the server's spelling exactly, while a
/// constant's name can change freely. Several constants share one value and so read the same field:
/// NAME and PLAYER_NAME are both "name", TANK_HIT and PRECISION are "precision", TANK_MISS and
/// DODGE are "dodge", TANK_CRIT and CRIT are "crit", TANK_DEFANCE and ARMOR are "armor", TANK_SKILL
/// and SKILL are "skill", and TANK_STAR and STAR are "star".
/// </summary>
public static class NET_DATA_NAME
{
	/// <summary>
	/// / 返回信息
	/// </summary>
	public const string ERROR_CODE = "error_code";
    /// <summary>
    /// A result-code key separate from ERROR_CODE. NetResponseData carries only error_code.
    /// </summary>
    public const string RES_CODE = "res_code";
    public const string MSG = "msg";
    //命令ID
    public const string CMD_ID = "cmd";
    //命令类型
    public const string CMD_TYPE = "cmd_type";
	//消息主体
	public const string BODY = "body";
	
	/// <summary>
	/// NetSendData holds this value as a long.
	/// </summary>
	public const string SK = "sk";

	/// <summary>
	/// Also the name of NetCmd_upTech's resource field.
	/// </summary>
	public const string RESOURCE = "resource";

    /// <summary>
    /// 账户数据
    /// </summary>
    public const string PASSPORT_TOKEN = "passport_token";
    /// <summary>
    /// 建议服务器
    /// </summary>
    public const string SUGGEST_SVR = "suggest_svr";
    /// <summary>
    /// 最近登陆服务器
    /// </summary>
    public const string LASTLOGIN_SVR = "lastlogin_svr";
    /// <summary>
    /// 域服务器列表
    /// </summary>
    public const string ZONE_SVR = "zone_svr";
    /// <summary>
    /// ip地址
    /// </summary>
    public const string IP = "ip";
    /// <summary>
    /// 端口
    /// </summary>
    public const string PORT = "port";
    /// <summary>
    /// 服务器状态
    /// </summary>
    public const string STATE = "state";

	/// <summary>
	/// 玩家id
	/// </summary>
    public const string USER_ID = "uid";
	/// <summary>
	/// 玩家账户名
	/// </summary>
    public const string USER_NAME = "uname";
	/// <summary>
	/// 玩家密码
	/// </summary>
    public const string USER_PWG = "pwd";
    //类型:1游客 or 2玩家
    public const string USE_TYPE = "userType";
	/// <summary>
	/// 玩家昵称
	/// </summary>
    public const string PLAYER_NAME = "name";
	/// <summary>
	/// 玩家上线后获取的数据
	/// </summary>
    public const string PLAYER_DATA = "player";
    public const string SIGN_UP = "signUp";
	/// <summary>
	/// 平台 MD
	/// </summary>
    public const string MD = "md";
    /// <summary>
    /// 性别 0男  1女
    /// </summary>
    public const string USER_SEX = "gender";
    /// <summary>
    /// 脸谱
    /// </summary>
    public const string FACE_URL = "face_url";
    public const string BASE_ID = "baseid";
    /// <summary>
    /// 等级
    /// </summary>
    public const string LEVEL = "level";
    /// <summary>
    /// 经验
    /// </summary>
    public const string EXP = "exp";
	/// <summary>
	/// VIP钻石
	/// </summary>
    public const string VIP = "vip";
	/// <summary>
	/// 战斗力
	/// </summary>
    public const string BATTLE_POWER = "battlepower";
	/// <summary>
	/// 用户部队数量
	/// </summary>
    public const string TROOPS_NUM = "troops_num";
	/// <summary>
	/// 教学阶段
	/// </summary>
    public const string TUTORIAL_STAGE = "tutorialstage";
	/// <summary>
	/// 注册时间
	/// </summary>
    public const string CREATE_TIME = "createtime";
	/// <summary>
	/// 新手保护
	/// </summary>
    public const string NEW_PROTECT = "new_protect";
	/// <summary>
	/// 保护结束时间
	/// </summary>
    public const string PROTECT_END_TIME = "protectedtm";
	/// <summary>
	/// 充值金额
	/// </summary>
    public const string TOTAL_PERCHARGE = "totalPercharge";
	/// <summary>
	/// 指挥官等级
	/// </summary>
    public const string COMMAND_LEVEL = "command_level";
	/// <summary>
	/// >=250
	/// </summary>
    public const string RECHARGE = "recharge";
	/// <summary>
	/// 充值铬
	/// </summary>
    public const string RECHARGE_GOLD = "recharge_gold";
	/// <summary>
	/// 抽奖荣誉
	/// </summary>
    public const string DRAW_REPUTE = "drawrepute";
	/// <summary>
	/// 购买体力次数
	/// </summary>
    public const string BUY_PHYSICAL = "buyphysical";
	/// <summary>
	/// 购买建筑次数
	/// </summary>
    public const string BUY_BUILDING_NUM = "buyBuildingNum";
    /// <summary>
    /// 坦克技能值
    /// </summary>
    public const string SKILL = "skill";
    /// <summary>
    /// 精準
    /// </summary>
    public const string PRECISION = "precision";
    /// <summary>
    /// 閃避
    /// </summary>
    public const string DODGE = "dodge";
    /// <summary>
    /// 暴擊
    /// </summary>
    public const string CRIT = "crit";
    /// <summary>
    /// 護甲
    /// </summary>
    public const string ARMOR = "armor";
    /// <summary>
    /// 炮彈
    /// </summary>
    public const string ARTILLERY = "artillery";
    /// <summary>
    /// 穿甲
    /// </summary>
    public const string PIERCING = "piercing";
    /// <summary>
    /// 震暴
    /// </summary>
    public const string BURST = "burst";
    /// <summary>
    /// 火箭
    /// </summary>
    public const string ROCKET = "rocket";
    /// <summary>
    /// 重型坦克突破
    /// </summary>
    public const string TANK_MT = "tank_mt";
    /// <summary>
    /// 歼击车突破
    /// </summary>
    public const string DESTORYER_MT = "destroyer_mt";
    /// <summary>
    /// 自行炮突破
    /// </summary>
    public const string ROCKETCAR_MT = "rocketcar_mt";
    /// <summary>
    /// 火鑈车突破
    /// </summary>
    public const string ARTILLERY_MT = "artillery_mt";
    /// <summary>
    /// 保护资源
    /// </summary>
    public const string PROTECT_RES = "protect_res";
	/// <summary>
	/// 服务器当前时间戳
	/// </summary>
    public const string NOW_TIME = "nowtime";
	/// <summary>
	/// 建筑基础价格
	/// </summary>
    public const string BASE_VALUE = "base_value";
	/// <summary>
	/// 基础产量
	/// </summary>
    public const string BASE_PRODUCE = "base_produce";
	/// <summary>
	/// 基础容量
	/// </summary>
    public const string BASE_CAPACITY = "base_capacity";
	/// <summary>
	/// 基础采矿时间
	/// </summary>
    public const string BASE_PROTIME = "base_proTime";
	/// <summary>
	/// 基础额外值
	/// </summary>
    public const string BASE_EXTEND = "base_extend";
	/// <summary>
	/// BUFF信息
	/// </summary>
    public const string BUFFER_INFO = "buffinfo";
	/// <summary>
	/// 水晶
	/// </summary>
    public const string CRYSTAL = "crystal";
	/// <summary>
	/// 铁矿
	/// </summary>
    public const string IRON_ORE = "ironore";
	/// <summary>
	/// 石油
	/// </summary>
    public const string OIL = "oil";
	/// <summary>
	/// 铅矿
	/// </summary>
    public const string LEAD_ORE = "leadore";
	/// <summary>
	/// 钛金属
	/// </summary>
    public const string TITANIUM = "titanium";
	/// <summary>
	/// 金币
	/// </summary>
    public const string GOlD = "gold";
	/// <summary>
	/// 体力
	/// </summary>
    public const string PHYSICAL = "physical";
	/// <summary>
	/// 荣誉勋章
	/// </summary>
    public const string MEDAL = "medal";
	/// <summary>
	/// 指挥官手册
	/// </summary>
    public const string COMMAND_BOOK = "command_book";
	/// <summary>
	/// 声望
	/// </summary>
    public const string PRESTIGE = "prestige";
	/// <summary>
	/// 每日军功
	/// </summary>
    public const string DAILY_MILITARY = "daily_military";
	/// <summary>
	/// 总的军功
	/// </summary>
    public const string TOTAL_MILITARY = "total_military";
	/// <summary>
	/// 现在的军功
	/// </summary>
    public const string MILITARY = "military";
    /// <summary>
    /// 模板ID
    /// </summary>
    public const string TEMP_ID = "tempid";
    /// <summary>
    /// 倒计时结束时间戳
    /// </summary>
    public const string ENDTIME = "endtime";
    /// <summary>
    /// 玩家军种数据
    /// </summary>
    public const string LEVEL_DATA = "levels";
    /// <summary>
    /// 关卡段落Id
    /// </summary>
    public const string LEVEL_ID = "level_id";
    /// <summary>
    /// Like FINISH_BLD_TIME and SOURCEINSTID, this value starts with a capital letter. Copy such
    /// values letter for letter.
    /// </summary>
    public const string STAR_STR = "StarsStr";
    public const string DRAW_STR = "DrawsStr";
    public const string SEED = "seed";
    /// <summary>
    /// 玩家数据
    /// </summary>
    public const string PLAYER_S = "u";
    /// <summary>
    /// 敌人数据
    /// </summary>
    public const string ENEMY_S = "e";
    /// <summary>
    /// 列表个数
    /// </summary>
    public const string SIZE = "size";
    /// <summary>
    /// 部队
    /// </summary>
    public const string TANK_S = "t";
	/// <summary>
	/// 战斗服Id
	/// </summary>
    public const string BATTLE_ID = "battleid";
	/// <summary>
	/// 战斗时间结束
	/// </summary>
    public const string TIME = "time";
	/// <summary>
	/// 战斗FPS
	/// </summary>
    public const string TICK_TIME = "tickTime";
	/// <summary>
	/// 战斗场景Id
	/// </summary>
    public const string BATTLE_SCENE_ID = "scene";
    /// <summary>
    /// 战力值变化时间戳
    /// </summary>
    public const string POWER_TIME = "power_time";
	//事件index
	public const string A_INDEX = "aIndex";
	//坦克类型方向
	public const string DIRECTION = "direction";
	//回合
	public const string TURN = "turn";
	//出手方
	public const string HAND = "hand";
	//数量
	public const string NUMBER = "number";
	public const string EXTRA_DATA = "extra_data";
    /// <summary>
    /// 评星
    /// </summary>
    public const string STAR = "star";
    /// <summary>
    /// 战斗结束位置数据
    /// </summary>
    public const string LAST_AMY_DATA = "lastamytk";
    /// <summary>
    /// 数量
    /// </summary>
    public const string CNT = "cnt";
    /// <summary>
    /// 可维护坦克
    /// </summary>
    public const string REPAIRD_DIE = "repairdie";


	
	/// <summary>
	/// 坦克ID
	/// </summary>
	public const string ID = "id";
	/// <summary>
	/// 坦克姓名
	/// </summary>
	public const string NAME = "name";
	/// <summary>
	/// 坦克类型
	/// </summary>
	public const string TYPE = "type";
	/// <summary>
	/// 坦克位置
	/// </summary>
	public const string TANK_POSITION = "position";
	/// <summary>
	/// 坦克最大血量值
	/// </summary>
	public const string MAX_HP = "maxhp";
	/// <summary>
	/// 现在血量
	/// </summary>
	public const string HP = "blood";
	/// <summary>
	/// 血量增加值
	/// </summary>
	public const string HP_B = "healthbonus";
	/// <summary>
	/// 充能会使用的初始值.可在不同的战斗间继承
	/// </summary>
	public const string POWER = "power";
	/// <summary>
	/// 最大充能时间
	/// </summary>
	public const string TANK_READ_TIME = "readymaxtime";
	/// <summary>
	/// 攻击力
	/// </summary>
	public const string TANK_ATTACK = "attack";
	/// <summary>
	/// 攻击力增加值
	/// </summary>
	public const string TANK_ATTACK_B = "attackbonus";
	/// <summary>
	/// 攻击方式
	/// </summary>
	public const string ATTACK_WAY = "atttack_way";
	/// <summary>
	/// 命中率
	/// </summary>
	public const string TANK_HIT = "precision";
	/// <summary>
	/// 命中率增加值
	/// </summary>
	public const string TANK_HIT_B = "hit_b";
	/// <summary>
	/// 闪避率
	/// </summary>
	public const string TANK_MISS = "dodge";
	/// <summary>
	/// 闪避率增加值
	/// </summary>
	public const string TANK_MISS_B = "miss_b";
	/// <summary>
	/// 暴击
	/// </summary>
	public const string TANK_CRIT = "crit";
	/// <summary>
	/// 暴击增加值
	/// </summary>
	public const string TANK_CRIT_B = "crit_b";
	/// <summary>
	/// 防御力
	/// </summary>
	public const string TANK_DEFANCE = "armor";
	/// <summary>
	/// 防御力增加值
	/// </summary>
	public const string TANK_DEFANCE_B = "defance_b";
	/// <summary>
	/// 穿透值
	/// </summary>
	public const string TANK_ATTACK_PASS = "crush_armor";
	/// <summary>
	/// 保护值
	/// </summary>
	public const string TANK_PROTECT = "protect";
	/// <summary>
	/// 暴击伤害加成	
	/// </summary>
	public const string TANK_CRIT_ADD = "blast_injury_rate";
	/// <summary>
	/// 暴击伤害抗性
	/// </summary>
	public const string TANK_CRIT_DEC = "toughness_rate";
	/// <summary>
	/// 攻击上限
	/// </summary>
	public const string TANK_MAX_ATTACK = "maxattack";
	/// <summary>
	/// 防御上限
	/// </summary>
	public const string TANK_DEFENCE = "defence";
	/// <summary>
	/// 防御上限
	/// </summary>
	public const string TANK_MAX_DEFENCE = "maxdefence";
	/// <summary>
	/// 坦克技能
	/// </summary>
	public const string TANK_SKILL = "skill";
	/// <summary>
	/// 暴击系数
	/// </summary>
	public const string TANK_CIRT_PERCENT = "critpercent";
	/// <summary>
	/// 闪系系数
	/// </summary>
	public const string TANK_MISS_PERCENT = "misspercent";

	/// <summary>
	/// 使不继承
	/// </summary>
	public const string MP = "mp";
	/// <summary>
	/// 坦克在7x7格子中的位置Index
	/// </summary>
	public const string TANK_CELL_INDEX = "cellindex";
    /// <summary>
    /// 使用的子弹
    /// </summary>
    public const string TANK_BALL_ID = "ball";
    public const string BUFF = "buff";
    /// <summary>
    /// 坦克重量类型
    /// </summary>
    public const string TANK_WEIGHT = "weight";
    /// <summary>
    /// 坦克星級
    /// </summary>
    public const string TANK_STAR = "star";
    /// <summary>
    /// 3D模型名
    /// </summary>
    public const string TANK_MODE_NAME = "3dmode";
    /// <summary>
    /// 坦克技能等級
    /// </summary>
    public const string TANK_SKILL_LEVEL = "skill_level";
    /// <summary>
    /// 坦克技能攻击区间最小值
    /// </summary>
    public const string TANK_SKILL_MIN_HURT = "skill_minHurt";
    /// <summary>
    /// 坦克技能攻击区间最大值
    /// </summary>
    public const string TANK_SKILL_MAX_HURT = "skill_maxHurt";
    /// <summary>
    /// 坦克主体类型
    /// </summary>
    public const string TANK_BODY_TYPE = "body_type";
    /// <summary>
    /// 获取在坦克大师中激活的3D模型
    /// </summary>
    public const string ALL_3D_MODE = "all3dmode";

    /// <summary>
    /// 坦克明细显示
    /// 缩放
    /// </summary>
    public const string TANK_SCALE = "scale";
    /// <summary>
    /// 是否是Boss
    /// </summary>
    public const string TANK_IS_BOSS = "isboss";
    /// <summary>
    /// 战斗Id
    /// </summary>
    public const string TANK_POWER = "tankpower";

	public const string ATTACK_TANK = "tank";
	public const string ATTACK_ARMORR = "destroyer";
	public const string ATTACK_GUN = "self_propelled";
	/// <summary>
	/// Same value as ROCKET, "rocket".
	/// </summary>
	public const string ATTACK_THOR = "rocket";

    /// <summary>
    /// 奖励
    /// </summary>
    public const string ITEM = "item";

    /// <summary>
    /// 游戏结果
    /// </summary>
    public const string GAME_RESULT = "result";

    /// <summary>
    /// 得到的奖励
    /// </summary>
    public const string GAME_REWARD = "reward";
    /// <summary>
    /// 掉落物品
    /// </summary>
    public const string GAME_LOOT = "loot";
    /// <summary>
    /// 道具ID
    /// </summary>
    public const string TOOLS_ID = "tid";
    /// <summary>
    /// 背包对应Id
    /// </summary>
    public const string TOOLS_OID = "oid";
    /// <summary>
    /// 战斗数据
    /// </summary>
    public const string BATTLE_DATA = "battleData";

    //坐标
    public const string COORDINATE_X = "x";
    public const string COORDINATE_Y = "y";


    /// <summary>
    /// 建筑单位列表
    /// </summary>
    public const string OBJS = "objs";
    public const string BASE_NAME = "basename";
    public const string BASE_SEED = "baseseed";
    public const string LINE = "line";
	/// <summary>
	/// 城市索引
	/// </summary>
    public const string BASE_INDEX = "baseIdx";
    public const string BASE_X = "base_x";
    public const string BASE_Y = "base_y";
    public const string MIN_X = "min_point_x";
    public const string MIN_Y = "min_point_y";
    public const string MAX_X = "max_point_x";
    public const string MAX_Y = "max_point_y";
    /// <summary>
    /// 建筑大小(3x3)
    /// </summary>
    public const string SIZE_X = "x_size";
    public const string SIZE_Y = "y_size";
    public const string REPORT = "report";
    public const string COST_CRYSTAL = "cost_crystal";
    /// <summary>
    /// 背包
    /// </summary>
    public const string BAG = "bag";
    /// <summary>
    /// 商城
    /// </summary>
    public const string MALL = "mall";
    public const string CATEGORY = "category";
    public const string CATEGORY_SORT = "category_sort";
    /// <summary>
    /// 道具ID
    /// </summary>
    public const string PROPS_ID = "props_id";
    public const string SALES = "sales";
    public const string QUANTITY = "quantity";
	/// <summary>
	/// 添加类型
	/// </summary>
    public const string Add_TYPE = "add_type";
    public const string CURRENT_QUANTITY = "cur_quantity";
    public const string COST = "cost";
    public const string CURRENT_GOLD = "cur_gold";
    public const string INSTANCE_ID = "instance_id";
    public const string PURCHASE_HISTORY = "purchase_history";
    public const string SYNC_UPDATE = "sync_update";
    public const string ALUMINUM = "aluminum";
    public const string URANIUM = "uranium";
    public const string GAS = "gas";
    /// <summary>
    /// CARD_POS has the same value, "pos".
    /// </summary>
    public const string POS = "pos";

    public const string PROPS = "props";

    /// <summary>
    /// 冒险技能书
    /// </summary>
    public const string SKILL_BOOK = "skill_book";

    /// <summary>
	/// 抽奖
	/// </summary>
    public const string LUCKY_MONEY = "lucky_money";
    /// <summary>
    /// 消耗的月亮石
    /// </summary>
    public const string ISRESET = "isreset";
    /// <summary>
    /// 第一个标记点的卷纸数量
    /// </summary>
    public const string EXPLORATENUM = "explorateNum";
    public const string EXTRACTNUM = "extractNum";
    /// <summary>
    /// 下一次 (扫描) 消耗 月亮石
    /// </summary>
    public const string NEXTSC_MOONSTONE = "nextsc_moonstone";
    /// <summary>
    /// 下一次 (扫描) 消耗 金币
    /// </summary>
    public const string NEXTSC_GOLD = "nextsc_gold";
    /// <summary>
    /// 重开 消耗 月亮石
    /// </summary>
    public const string RESC_MOONSTONE = "reExplorate_moonstone";
    /// <summary>
    /// 牌信息
    /// </summary>
    public const string CARD_DATA = "dataArr";
    public const string CARD_PROPID = "itemid";
    public const string CARD_SLOT = "slot";
    public const string CARD_POS = "pos";
    public const string NUM = "num";
    public const string CARD_SLOTVALUE = "card_slot";
    public const string PROP_INSTRANCEID = "item_insid";
    /// <summary>
    /// 模式
    /// </summary>
    public const string MODE = "mode";
    /// <summary>
    /// 下一次 扫描消耗 钻石 普通
    /// </summary>
    public const string NEXTSC_DIAMOND = "nextsc_diamond";
    /// <summary>
    /// 重开  消耗 钻石
    /// </summary>
    public const string CLEAR_MOONSTONE = "clear_moonstone";
    /// <summary>
    /// 重开 消耗 钻石
    /// </summary>
    public const string CLEAR_DIAMOND = "clear_diamond";
    /// <summary>
    /// 重开  智能 消耗 钻石
    /// </summary>
    public const string REEXPLORATE_DIAMOND = "reExplorate_diamond";
    public const string SOURCEINSTID = "SourceInstId";
    public const string USE_DIAMOND = "use_diamond";
	/// <summary>
	/// Same value as CARD_PROPID.
	/// </summary>
	public const string ITEMID = "itemid";
	public const string ITEMID2 = "itemId";
    /// <summary>
    /// 消耗品信息
    /// </summary>
    public const string CONSUME_DATA = "consume";
    public const string CONSUME_ID = "consumeid";
    public const string CAMPAIGNID = "campaignid";
    public const string LEVELID = "levelid";
    /// <summary>
    /// 花的钻石
    /// </summary>
    public const string ADDCELL = "addcell";
    public const string CONSUME_DIAMOND = "deldiamond";
    public const string TASKID = "taskid";
    public const string COUNT = "count";
    /// <summary>
	/// 是否开启
	/// </summary>
    public const string LEVELOPEN = "level_BeOpen";
    /// <summary>
    /// 关卡的铬
    /// </summary>
    public const string LASTGOLD = "lastgold";
    /// <summary>
    /// 关卡的月亮石
    /// </summary>
    public const string LASTMOONSTONE = "lastgem";
    /// <summary>
    /// 关卡状态
    /// </summary>
    public const string STATUS = "status";
    public const string FAILMEDAL = "loseMedalNumber";
    /// <summary>
    /// 扫荡获得金币
    /// </summary>
    public const string GETGOLD = "getgold";
    /// <summary>
    /// 扫荡获得月亮石
    /// </summary>
    public const string GETGEM = "getgem";
    /// <summary>
    /// 成绩
    /// </summary>
    public const string BATTLERESULT = "battleresult";
    /// <summary>
    /// 增加玩家经验
    /// </summary>
    public const string USEREXP = "user_exp";
    /// <summary>
    /// 战斗获得的勋章
    /// </summary>
    public const string GETMEDAL = "medal";
    /// <summary>
    /// 建筑需要的Key
    /// 工位最大值
    /// </summary>
    public const string MAX_WORKER = "maxworker";
    /// <summary>
    /// 空闲工位
    /// </summary>
    public const string NOUSE_WOKER = "nouseworker";

    public const string BUILDING_ARR                    = "buildingsArr";                                          //　建筑数据数组
    public const string TEMPLATE_ID                     = "template_id";                                           //　模板id
    public const string EVENT_TYPE                      = "event_type";                                            //　不明
    public const string FINISH_BLD_TIME                 = "FinishBldTime";                                         //　建造倒计时
    public const string FINISH_UP_TIME                  = "FinishUPTime";                                          //　升级倒计时
    public const string BLD_TYPE                        = "bldType";                                               //　建筑类型
    public const string INDEX                           = "index";                                                 //　收集资源同步坐标
    /// <summary>
    /// Same value as TANK_POSITION, and also the name of the position field in the build requests.
    /// </summary>
    public const string POSITION                        = "position";                                              //　收集资源同步坐标
    public const string DIAMOND                         = "diamond";                                               //　即时值
    public const string DAY_INDEX                       = "dayidx";                                                //　天索引
    public const string DRAW_ARRAY                      = "drawarr";                                               //　抽出来的牌
    /// <summary>
    /// Differs from CARD_DATA ("dataArr") only in letter case. A case-sensitive lookup treats them
    /// as two different keys.
    /// </summary>
    public const string DATA_ARRAY                      = "dataarr";                                               //　可选择的牌
    public const string ITEM_ARRAY                      = "itemarr";                                               //　选择牌的准备结果
    public const string TODAY_FIRST                     = "btodayfirst";                                           //　是否当天的第一次执行
    public const string BATTLELOG_ARR = "battlelog_arr";
    public const string BATTLELOG_ID = "battlelog_id";
    public const string ENEMY_ID = "enemy_id";
    public const string ENEMY_NAME = "enemy_name";
    public const string BATTLELOG_TYPE = "battlelog_type";
    public const string REVENGE_STATUS = "revenge_status";
    public const string REPLAY_ID = "replay_id";
    public const string MAIL_ARR = "mail_arr";
    public const string MAIL_ID = "mail_id";
    public const string SENDER_ID = "sender_id";
    public const string SENDER_NAME = "sender_name";
    public const string TEXT = "text";
    public const string TITLE = "title";
    public const string PROP_ARR = "prop_arr";
    public const string VALUE = "value";
    public const string INSTID = "instid";
    public const string INST = "inst";
    public const string SPORT_ID = "sportid";
    public const string SPORT_NAME = "sportname";
    public const string MILITARY_RANK = "militaryrank";
    public const string DEFRNSE_POWER = "defensepower";
    public const string SPORT_ZONE = "sportzone";
    public const string SCORE = "score";
    /// <summary>
    /// REPORT1 to REPORT3 are separate keys from REPORT ("report").
    /// </summary>
    public const string REPORT1 = "report1";
    public const string REPORT2 = "report2";
    public const string REPORT3 = "report3";
    public const string BEGINTIME = "begintime";
    public const string RANKING = "ranking";
	public const string ONWIN = "onwin";
    //牌的相关
    public const string SCARD                           = "scard";                                                 //　牌内容
    public const string ACARD                           = "acard";                                                 //　牌内容
    public const string BCARD                           = "bcard";                                                 //　牌内容
    public const string BAll                            = "bAll";                                                  //　全是否
    public const string SLOT1                           = "slot1";
    public const string SLOT2                           = "slot2";
    public const string SLOT3                           = "slot3";
    public const string SLOT4                           = "slot4";
    public const string SLOT5                           = "slot5";
    public const string BUP                             = "bUp";                                                   //　行列
    //充值
    /// <summary>
    /// 版本
    /// </summary>
    public const string VERSION = "version";
    /// <summary>
    /// 子类型 逻辑分类需求
    /// </summary>
    public const string REGULAR = "regular";
    /// <summary>
    /// 周期    
    /// </summary>
    public const string DAY = "day";
    /// <summary>
    /// 季度
    /// </summary>
    public const string QUARTER = "quarter";


    /// <summary>
    /// 商品id
    /// </summary>
    public const string GOODSID = "goodsid";
    /// <summary>
    /// 中文名
    /// </summary>
    public const string NAME_EN = "name_en";
    /// <summary>
    /// 中文描述
    /// </summary>
    public const string DES = "des";
	/// <summary>
	/// 英文描述
	/// </summary>
	public const string DES_EN = "des_en";
    /// <summary>
    /// 付款方式  1 大额 2 小额
    /// </summary>
    public const string PAYTYPE = "paytype";
    /// <summary>
    /// 折扣
    /// </summary>
    public const string DISCOUNT = "discount";
    /// <summary>
    /// 开始时间
    /// </summary>
    public const string TIME_START = "time_start";
    /// <summary>
    /// 结束时间
    /// </summary>
    public const string TIME_END = "time_end";
    /// <summary>
    /// 价格
    /// </summary>
    public const string PRICE = "price";
    /// <summary>
    /// 折扣价格
    /// </summary>
    public const string PRICE_DISCOUNT = "price_discount";
    /// <summary>
    /// 是否首次充值
    /// </summary>
    public const string FIRST_CHARGE = "first_charge";
    //存储列
    public const string RESOLUTE = "resolute";
    /// <summary>
    /// 兑换码
    /// </summary>
    public const string REDEMPTION_CODE = "redemption_code";
    /// <summary>
    /// 支付须知
    /// </summary>
    public const string ORDER_NUMBER = "order_number";
    /// <summary>
    /// 序列号
    /// </summary>
    public const string SERIAL_NUMBER = "serial_number";
    public const string VERIFY_TOKEN = "verify_token";
    public const string MESSAGE = "message";
    /// <summary>
    /// VIP等级
    /// </summary>
    public const string VIPLEVEL = "viplevel";
    public const string VIPDAY = "vipday";
    public const string VIPWEEK = "vipweek";
    public const string PROPS_ARR = "props_arr";
    //服务器特殊设置
    /// <summary>
    /// 最大燃料存储
    /// </summary>
    public const string MAXFUELLIMIT = "max_fuel_limit";
    /// <summary>
    /// 最大指令存储
    /// </summary>
    public const string MAXORDERLIMIT = "max_order_limit";
    /// <summary>
    /// 最大护盾存储
    /// </summary>
    public const string MAXSHIELDLIMIT = "max_shield_limit";
    /// <summary>
    /// 强制更新
    /// </summary>
    public const string FORCE_UPDATE = "force_update";
    /// <summary>
    /// 版本
    /// </summary>
    public const string PATCH_VER = "patch_ver";
    /// <summary>
    /// 资源更新地址
    /// </summary>
    public const string PATCH_URL = "patch_url";
    /// <summary>
    /// 资源大小
    /// </summary>
    public const string PATCH_SIZE = "patch_size";
    public const string PTACH_HASH = "patch_hash";

    /// <summary>
    /// 多人聊天
    /// </summary>
    public const string TALK = "talk";
    public const string TALKER = "talker";
    /// <summary>
    /// 军团相关
    /// </summary>
    public const string BHAVE = "bhave";
    /// <summary>
	/// 军团ID
	/// </summary>
    public const string LEGION = "legion";

	/// <summary>
	/// 军衔级别
	/// </summary>
    public const string RANK = "rank";
    /// <summary>
	/// 军团介绍
	/// </summary>
    public const string INTRODUCTION = "introduction";
	/// <summary>
	/// 军团公告
	/// </summary>
    public const string ANNOUNCEMENT = "announcement";
    public const string MONEY = "money";
    /// <summary>
	/// 军团人数
	/// </summary>
    public const string ACTIVITY = "activity";
    /// <summary>
	/// 要求排名
	/// </summary>
    public const string NEEDRANK = "needrank";
    /// <summary>
	/// 要求战力
	/// </summary>
    public const string NEEDBTPOWER = "needbtpower";
    /// <summary>
	/// 团员数量
	/// </summary>
    public const string PLAYNUM = "playnum";
    /// <summary>
	/// 团长名字
	/// </summary>
    public const string HEADNAME = "headname";
    /// <summary>
    /// 申请要求
    /// </summary>
    public const string ADDCOND = "addcond";
    /// <summary>
    /// 周贡献度
    /// </summary>
    public const string WEEKCONTB = "weekContb";
    /// <summary>
    /// 历史贡献度
    /// </summary>
    public const string HISTYCONTB = "histyContb";
    /// <summary>
	/// 军团职位
	/// </summary>
    public const string JOB = "job";
    /// <summary>
    /// 贡献度
    /// </summary>
    public const string CONTB = "contb";
    /// <summary>
	/// 登录时间
	/// </summary>
    public const string LOGINTIME = "logintime";
    public const string COIN = "coin";
    public const string MEMBERS = "members";
    /// <summary>
    /// 军团列表数据
    /// </summary>
    public const string ADDDATAS = "appdata";
    /// <summary>
	/// 军团列表
	/// </summary>
    public const string LEGIONLIST = "legionlist";
    public const string APPLIST = "applist";
    public const string TECHNOLOGY = "technology";
    public const string TECH_INFO = "tech_info";
    public const string PLAY_INFO = "player_info";
    /// <summary>
	/// 贡献度
	/// </summary>
    public const string TOTAL_CONTB = "total_contb";

    /// <summary>
    /// google支付相关的rd服务器返回的json主体字段
    /// </summary>
    public const string DATA                           = "data";
    public const string ORDER_ID                       = "orderId";
    public const string PARAMETERS                     = "parameters";
    public const string MSGARR                         = "msgarr";
    public const string EXTEND                         = "extend";
    public const string CMD_DATAS = "cmdDatas";
    /// <summary>
    /// 服务器当前时间
    /// </summary>
    public const string SERVER_TIME                    = "serverTime";
    /// <summary>
    /// Same key as the clientTime field of NetCmd_heart.
    /// </summary>
    public const string CLIENT_TIME = "clientTime";
    //竞技场数据
    public const string MEMDATA = "meData";
    public const string INTEGRAL = "integral";
    public const string LAST_RANK = "last_rank";
    public const string DAY_NUM = "daynum";
    public const string CD_TIME = "cd_time";
    public const string LAST_REWARD = "last_reward";
    public const string RKDATA_ARR = "rkDataArr";

    public const string TK_INFOR = "tk_info";
    /// <summary>
    /// Underscored "battle_power", a different key from BATTLE_POWER ("battlepower").
    /// </summary>
    public const string ARNA_BATTLE_POWER = "battle_power";
    public const string BATTLE_INFOR = "battleinfo";
}

/// <summary>
/// Status codes set on the client. The two client-side failures are negative, but the sk failure is
/// a positive 3. A "status &lt; 0" test therefore catches network and data errors but not an sk
/// error. STATES_SUCCESS shares 0 with SERVER_RESCODE.GE_OK, and 3 is also
/// SERVER_RESCODE.AE_USERNAME_LENGTH_INVALID, so a stored code only means something once you know
/// which set it came from.
/// </summary>
public static class NET_RESPONSE_STATUS
{
	/// <summary>
	/// 网络请求成功
	/// </summary>
	public const int STATES_SUCCESS = 0;
	/// <summary>
	/// 网络连接失败
	/// </summary>
	public const int STATES_NETWORK_ERROR = -1;
	/// <summary>
	/// 服务器返回类型错误
	/// </summary>
	public const int STATES_SERVER_DATA_ERROR = -2;
	/// <summary>
	/// 服务器返回sk错误
	/// </summary>
	public const int STATES_SERVER_SK_ERROR = 3;
}

/// <summary>
/// Outgoing envelope. The field names spell the keys CMD_ID ("cmd"), CMD_TYPE ("cmd_type"), SK
/// ("sk") and BODY ("body"), so renaming a field breaks that match. Assignment copies the struct,
/// but body is an object reference, so every copy points at the same body instance.
/// </summary>
public struct NetSendData
{
	/// <summary>
	/// 协议ID
	/// </summary>
	public int cmd;
	/// <summary>
	/// (客户端没有 服务器暂时也没有) 方向 
	/// </summary>
	public int cmd_type;
	/// <summary>
	/// 平台sk
	/// </summary>
    public long sk;
	/// <summary>
	/// 协议体
	/// </summary>
	public object body;
}

/// <summary>
/// Incoming envelope. cmd, error_code, msg and body spell the keys CMD_ID, ERROR_CODE, MSG and
/// BODY. As with NetSendData, copies of this struct share one body object.
/// </summary>
public struct NetResponseData
{
	/// <summary>
	/// 协议ID
	/// </summary>
	public int cmd;
	/// <summary>
	/// 错误码
	/// </summary>
	public int error_code;
	/// <summary>
	/// 错误信息
	/// </summary>
	public string msg;
	/// <summary>
	/// 协议体
	/// </summary>
	public object body;
}

#region Request
//-----------------请求协议体
public struct NetCmd_heart
{
	/// <summary>
	/// A long, named to match NET_DATA_NAME.CLIENT_TIME.
	/// </summary>
	public long clientTime;
}


public struct NetCmd_version
{
	public string ver;      //当前版本号
	public string chanl;    //highnet中为空 其他都有姓名Id appstore=11;googleplay=12;

}

/// <summary>
/// uname and pwd spell USER_NAME and USER_PWG's values.
/// </summary>
public struct NetCmd_Login
{
	public string uname;    //用户名
	public string pwd;      //密码
	/// <summary>
	/// 匿名登陆 客户端随意标记一个字符串Md5
	/// </summary>
	public string md5;
	public string ver;
	public string chanl;    //highnet中为空 其他都有姓名Id appstore=11;googleplay=12;
	/// <summary>
	/// android = 0; ios = 1
	/// </summary>
	public int ptfm;
	public string ua;
	public string phn;
    public string deviceId;
    public int role;
}

public struct NetCmd_Regist
{
	public string deviceId;
	public string uname;    //用户名 
	public string pwd;		//密码 进行MD5
}


public struct NetCmd_AddWorker
{
    public int workernum;
}

/// <summary>
/// Field names spell the keys INSTANCE_ID, TEMPLATE_ID, BLD_TYPE, EVENT_TYPE, INDEX and POSITION,
/// and gold spells GOlD's value.
/// </summary>
public struct Netcmd_CreateBuild
{
    public string instance_id;
    public int template_id;
    public int bldType;
    public int event_type;
    public int gold;
    public int index;
    public int position;
}

/// <summary>
/// Has exactly the same fields as Netcmd_CreateBuild, but it is a separate type, so one cannot be
/// assigned to the other.
/// </summary>
public struct Netcmd_UpLevelBuild
{
    public string instance_id;
    public int template_id;
    public int bldType;
    public int event_type;
    public int gold;
    public int index;
    public int position;
}

/// <summary>
/// category spells the CATEGORY key. The other fields match the build requests.
/// </summary>
public struct NetCmd_GainBuild
{
    public string instance_id;
    public int template_id;
    public int category;
    public int event_type;
}
public struct NetCmd_SendChat
{
    /// <summary>
	/// 聊天类型
	/// </summary>
    public int type;
    public string text;
    public string name;
}
// 坐标修改的协议 对应Event_type来修改那种类型
public struct NetCmd_SyncPostion
{
	public int event_type;
	/// <summary>
	/// The name spells CARD_DATA ("dataArr"), not DATA_ARRAY ("dataarr").
	/// </summary>
	public BuildPostionData[] dataArr;
}

public struct Netcmd_formationArhive
{
    public int roleid;
    public int lineupID;
    public int flag;
}

#endregion

#region 军团
public struct NetCmd_CreateArmyGroup
{
    public string name;
    public string introduction;
    public int type;
    public int needtype;
}
public struct NetCmd_EditMember
{
    public string uid;
    public int opt;
}
public struct NetCmd_armyGroupExit
{
    public string str;
}
public struct NetCmd_armyGroupAdd
{
    public int legionid;
    public int opt;
}
public struct NetCmd_armyGroupList
{
    public int opt;
    public string name;
}

public struct NetCmd_upTech
{
    public int type;
    public int resource;
}
#endregion
#region 战斗


/// <summary>
/// uid is a string, spelling USER_ID's value.
/// </summary>
public struct NetCmd_getEnemyCityData
{
	public string uid;
}

public struct NetCmd_CityBattle
{
    public int batary;
    public string uid;
    public int shield;
}

public struct NetCmd_PvpBattle
{
    public int batary;
    public string uid;
}

public struct NetCmd_PvpJJcBattle
{
    public string uid;
}

public struct NetCmd_ReadJJcRecord
{
    public int queueid;
}

public struct NetCmd_PlayBackBattle
{
    /// <summary>
    /// battleId is a long here but an int in Netcmd_BattleExist. An id above 2147483647 fits only
    /// this field.
    /// </summary>
    public long battleId;
}

public struct Netcmd_gameFpsTime
{
	/// <summary>
	/// Spells TICK_TIME's value.
	/// </summary>
	public int tickTime;
}

/// <summary>
/// data is an array, so copying this struct shares the array, and edits made through one copy show
/// in the other.
/// </summary>
public struct Netcmd_Battle
{
	public int level_id;
    /// <summary>
    /// Each entry's tempid, cnt and slot spell the keys TEMP_ID, CNT and CARD_SLOT.
    /// </summary>
    public NetCmd_TankData[] data;
}

public struct NetCmd_TankData
{
	/// <summary>
	/// 模板Id
	/// </summary>
	public int tempid;
	/// <summary>
	/// 数量
	/// </summary>
	public int cnt;
	/// <summary>
	/// 位置
	/// </summary>
	public int slot;
}

public struct Netcmd_BattleResult
{
	public int result;	//战斗结果 -1战斗失败 0战斗成功
	public int timeOut; //超时结束
    public SkillEvent[] skill;
}

public struct Netcmd_BattleExist
{
	/// <summary>
	/// An int, unlike the long battleId of NetCmd_PlayBackBattle.
	/// </summary>
	public int battleId;
}
#endregion


#region 水晶商城


#endregion

public struct NetRequestQuickSignupData
{
	public string macid;
	public string nickname;
    public string version;
    /// <summary>
    /// An int, whereas NetCmd_Login and NetCmd_version send the channel as the string chanl.
    /// </summary>
    public int channelid;
}

#region 邮件
public struct NetData_MailRead
{
    /// <summary>
    /// 0 系统 1 邮件 2 战斗 3 军团
    /// </summary>
    public int type;
    public int queueid;
}

/// <summary>
/// The type numbering differs from NetData_MailRead. There 1 is mail and 2 is battle; here 0 is
/// mail, 1 is battle and 2 is legion. The same number can mean a different box in the two requests.
/// </summary>
public struct NetData_MailDelete
{
    /// <summary>
    /// 0 邮件 1 战斗 2 军团
    /// </summary>
    public int type;
    /// <summary>
    /// Same name as the key NET_DATA_NAME.BAll, which is labelled the all-or-not switch. It is sent
    /// as an int, not a bool.
    /// </summary>
    public int bAll;
    public int queueid;
}

public struct NetData_MailSyn
{
    public int type;
    public int newtype;
    public int dtbegin;
    public int dtsize;
}

public struct NetData_SendMail
{
    public int bLg;
    public string sendToName;
    public string title; 
    public string mainbody;
}
#endregion

#region CommondType

public delegate void StringDelegate(string str);

/// <summary>
/// A value type passed as arg is boxed, so changes the handler makes to it never reach the caller's
/// variable.
/// </summary>
public delegate void ObjectDelegate(object arg);

#endregion


#region Enum

/// <summary>
/// Values start at 1, so the 0 held by an unset field names no member. Crystal to Gold (1 to 6) run
/// in the same order as the shortage codes RE_CRYSTAL_NO_ENOUTH to RE_GOLD_NO_ENOUTH (100 to 105),
/// giving code = 99 + value. For example, Oil is 3 and its shortage code is 102.
/// </summary>
public enum ResourceType
{
    Crystal = 1,
    Iron = 2,
    Oil = 3,
    Lead = 4,
    Titanium = 5,
    Gold = 6,
    Physical = 7,
    Medal = 8,
    BuildQuene = 9,
    GOLD = Gold,
    Honour = Medal,
    Military = 10,
    Exp = 11,
    Item = 12,
    Reputation = 13,
}

/// <summary>
/// Kinds of a reward, on the ResourceType values; honour is the medal (reward type 8).
/// </summary>
public enum RewardType
{
    Crystal = (int)ResourceType.Crystal,
    Iron = (int)ResourceType.Iron,
    Oil = (int)ResourceType.Oil,
    Lead = (int)ResourceType.Lead,
    Titanium = (int)ResourceType.Titanium,
    Gold = (int)ResourceType.Gold,
    Physical = (int)ResourceType.Physical,
    Honour = (int)ResourceType.Honour,
    Military = (int)ResourceType.Military,
    Exp = (int)ResourceType.Exp,
    Item = (int)ResourceType.Item,
    Reputation = (int)ResourceType.Reputation,
}

public enum NeedItemType
{
    Build = 1,
    Resouce = 2,
    Tank = 3,
}

public enum RewardUIType
{
    Tank = 0,
    Prop = 1,
    Normal = 2,
    Other = 3
}
#endregion

/// <summary>
/// 0 is Raidsing, so a freshly created or unset field reads as a raid in progress, not a finished
/// one.
/// </summary>
public enum RaidsState
{
    Raidsing = 0,
    RaidsFinish = 1,
    Raisding_prepare = 2,
}
#region Skill
public enum SKILL_TYPE
{
	/// <summary>
	/// 攻击
	/// </summary>
	ATTACK = 1,

	/// <summary>
	/// 维护
	/// </summary>
	REPAIR = 2
}

/// <summary>
/// 作用范围
/// </summary>
public enum SKILL_RANGE
{
	/// <summary>
	/// 单体
	/// </summary>
	SINGLE = 1,

	/// <summary>
	/// 列
	/// </summary>
	LINE = 2,

	/// <summary>
	/// 排
	/// </summary>
	COL = 3,

	/// <summary>
	/// 四格
	/// </summary>
	FOUR = 4,

	/// <summary>
	/// 八格
	/// </summary>
	EIGHT = 5,

	/// <summary>
	/// 全体
	/// </summary>
	ALL = 6,

	COLUMN_ROW_NINE = FOUR
}

/// <summary>
/// Values 1 to 12 follow the order of the NET_DATA_NAME keys PRECISION through ARTILLERY_MT. For
/// example, Burst = 7 matches BURST, the seventh of those keys. A new entry has to go in the same
/// position in both lists.
/// </summary>
public enum SkillType
{
    Precision = 1,
    Dodge = 2,
    Crit = 3,
    Armor = 4,
    Artillery = 5,
    Piercing = 6,
    Burst = 7,
    Rocket = 8,
    Tank_MT = 9,
    Destroyer_MT = 10,
    Rocketcar_MT = 11,
    Artillery_MT = 12,
}

/// <summary>
/// Holds only constants, so it is used through the type name and any instance is empty.
/// </summary>
public struct SkillUIAtlas
{
	public const string PLAYER_SKILL_NAME = "skill_namebox_big";
	public const string PLAYER_SKILL_INFOR = "promptbox";
	public const string ENEMY_SKILL_NAME = "skill_namebox_red";
    public const string ENEMY_SKILL_INFOR = "promptbox_red";
    public const string AUTO_SKILL = "camera_auto";
    public const string NOT_AUTO_SKILL = "camera_offauto";

}

public struct SkillEvent
{
    public int id;
    public int index;
    /// <summary>
    /// Spells A_INDEX's value.
    /// </summary>
    public int aIndex;
    public int time;
}

#endregion

#region Resource RES

public enum RES_TYPE
{
	/// <summary>
	/// 静态数据
	/// </summary>
	DATA = 0,
	/// <summary>
	/// 材质
	/// </summary>
	MATRAIL = 1,
	/// <summary>
	/// 贴图
	/// </summary>
	TEXTURE = 2,
	/// <summary>
	/// 3D模型
	/// </summary>
	MODE_3D = 3,
	/// <summary>
	/// 音乐
	/// </summary>
	MUSIC = 4,
	/// <summary>
	/// 场景
	/// </summary>
	SCENES = 5,
	// plist 格式的文本文件 
	TEXT = 6 
}

/// <summary>
/// Values run from 0 to 21 with no gaps, and every member has a ResFuncPath constant of the same
/// name.
/// </summary>
public enum RES_FUNC_TYPE
{
	/// <summary>
	/// 战斗
	/// </summary>
	BATTLE = 0,
	/// <summary>
	/// 坦克组装
	/// </summary>
	TANK_PART = 1,
	/// <summary>
	/// 城市基地
	/// </summary>
	CITY = 2,
	/// <summary>
	/// 阵形
	/// </summary>
	FORMATION = 3,
	/// <summary>
	/// 用户数据
	/// </summary>
	USER = 4,
	/// <summary>
	/// 加载
	/// </summary>
	LOAD = 5,
	/// <summary>
	/// 坦克技能
	/// </summary>
	SKILL = 6,
	/// <summary>
	/// 任务
	/// </summary>
	TASK = 7,
	/// <summary>
	/// 道具
	/// </summary>
	TOOLS = 8,
	/// <summary>
	/// 坦克大师
	/// </summary>
	TANK_MODE = 9,
	/// <summary>
	/// Buff
	/// </summary>
	BUFF =10,
    /// <summary>
    /// 道具类型
    /// </summary>
    PROPS = 11,
    /// <summary>
    /// 竞技场
    /// </summary>
    ATHLETICS = 12,
    /// <summary>
    /// 全局配置
    /// </summary>
    CONFIG = 13,
    /// <summary>
    /// 奖励
    /// </summary>
    REWARD = 14,
    /// <summary>
    /// 情景剧
    /// </summary>
    MONSTER = 15,
    STORY = 16,
    GUIDE = 17,
    TANKPROPERTY = 18,
    BUILDINGBASE = 19,
	BATTLELEVEL = 20,
	ARMYGROUP = 21
}

/// <summary>
/// Holds only constants, so it is used through the type name and any instance is empty. MATERIAL
/// goes with RES_TYPE.MATRAIL, and MODE_3D's value is "mode3d" with no underscore.
/// </summary>
public struct ResTypePath
{
	public const string DATA = "data";
	public const string TEXTURE = "texture";

	public const string MATERIAL = "material";
	public const string MODE_3D = "mode3d";
	public const string MUSIC = "music";
	public const string SCENES = "scenes";
}

/// <summary>
/// The path strings do not follow the member names. LOAD is "loading", STORY is "drama", GUIDE is
/// "NewbieGuide" with capitals, TANKPROPERTY is "tank" and BUILDINGBASE is "buildbase". Map each
/// RES_FUNC_TYPE member explicitly rather than lower-casing its name.
/// </summary>
public struct ResFuncPath
{
	public const string BATTLE = "battle";
	public const string TANK_PART = "tank_part";
	public const string TANK_MODE = "tank_mode";
	public const string BUFF = "buff";
	public const string SKILL = "skill";
	public const string FORMATION = "formation";
	public const string CITY = "city";
    public const string PROPS = "props";
    public const string ATHLETICS = "athletics";
    public const string CONFIG = "config";
    public const string LOAD = "loading";
	public const string USER = "user";
	public const string BATTLELEVEL = "battlelevel";
	public const string REWARD = "reward";
    public const string MONSTER = "monster";
    public const string STORY = "drama";
    public const string TASK = "task";
    public const string GUIDE = "NewbieGuide";
    public const string TOOLS = "tools";
    public const string TANKPROPERTY = "tank";
    public const string BUILDINGBASE = "buildbase";
    public const string ARMYGROUP = "armygroup";
}

/// <summary>
/// Values run from 0 to 10 with no gaps.
/// </summary>
public enum UIType
{
    //预警
    ArmyDefend = 0,
    ArmyAttack = 1,

    Mail = 2,
    Task = 3,
    Bag = 4,
    BattleLevel = 5,
    Server = 6,
    Setting = 7,
    Vip = 8,
    Buffer = 9,
    JuntuanArmy = 10,
}

#endregion

#region TankData

//坦克信息结构体
public enum TankType
{
	/// <summary>
	/// Starting at 1 leaves 0, the value of an unset field, without a name.
	/// </summary>
	LightWeight = 1,	//坦克、自行炮
	NormalWeight = 2,	//坦克歼/火箭车
	HeavyWeight = 3,	//重属坦克
}

public enum TANK_PART
{
	/// <summary>
	/// 身体
	/// </summary>
	BODY = 0,
	/// <summary>
	/// 装甲
	/// </summary>
	ARMOR = 1,
	/// <summary>
	/// 鞋子
	/// </summary>
	SHOE = 2,
	/// <summary>
	/// 攻击
	/// </summary>
	GUN = 3,
	/// <summary>
	/// 炮塔
	/// </summary>
	TURRET = 4
}

/// <summary>
/// The kind of tank. TankType is a separate weight class that also uses the values 1 to 3 with
/// other meanings, so the two should not be cast into each other.
/// </summary>
public enum TANK_TYPE
{
	/// <summary>
	/// 0 is also what an unset TANK_TYPE field holds, so reading NULL may just mean nothing was
	/// assigned.
	/// </summary>
	NULL = 0,		//不确定战斗服有没有类型为0
	TANK = 1,		//坦克
	JIANJICHE = 2,	//歼击车
	HUOPAO = 3,		//火炮
	HUOJIAN = 4		//火箭
}
#endregion

#region Build
#endregion

#region TaskEnumDefine

public enum TaskExcuteType
{
    PVE_Level = 1,                      //闯过第N关
    PVP_Map = 2,                        //以N勋章抵达更远的距离
    Pristige = 3,                       //达成陨星声望N
    Rank = 4,                           //将N个坦克达到3星级
    BuildingLevel = 5,                  //将N个坦克达到4星级
    TankProduce = 6,                    //将N个坦克达到5星级
    /// <summary>
    /// Crystal to Titanium are 7 to 11 here, while ResourceType numbers them 1 to 5. Oil is 9 here
    /// and 3 there, so a value from one enum does not cast into the other.
    /// </summary>
    Crystal = 7,                        //拥有N晶体
    Iron = 8,                           //拥有N铁矿
    Oil = 9,                            //拥有N石油
    Lead = 10,                          //拥有N铅矿
    Titanium = 11,                      //拥有N钛矿
    BuildingCreate = 12,                //建造N个带有插槽的建筑
    Commander = 13,                     //加点N次指挥官属性

    /// <summary>
    /// No member uses 14 to 20. Daily tasks start at 21.
    /// </summary>
    DayTankProduce = 21,                //手动生产X辆坦克补兵
    DayBuildingUpgrade = 22,     		//进行X次建筑升级
    DayPartsUpgrade = 23,        		//进行X次部件升级
    DayTechUpgrade = 24,         		//进行X次科技升级
    DayPVPCount = 25,            		//手动发起X次部队支援
    DayPVECount = 26,            		//手动发起X次冒险
    DayPointCount = 27,          		//手动发起X次采矿
    DayPVResCount = 28,          		//手动发起X次采矿掠夺
    DayExerciseCount = 29,       		//手动发起X次冒险积分竞赛
    DayGetNeedCount = 30,        		//手动获取X次突击需求
    DayProtectCount = 31,       		//手动领取X次保护奖励
    DayGroupStoreCount = 32,     		//进行X次军团仓库兑换
    DayDonateCount = 33,         		//进行X次军团捐献
    DayPVGroupCount = 34,        		//手动发起X次军团演习
    DaySpeedUpCount = 35,        		//手动加速建筑/研究X次
    DayPayCount = 36,            		//在游戏中付费X次材料
    DayDrawCount = 37,           		//在游戏中进行X次抽奖
    DayStorePayCount = 38,				//在商店中进行X次购买

    DayFazhan = 39,						//25次部队支援
    DayZhandou = 40,					//8次冒险
    DayJuntuan = 41,					//8次军团战斗
    DayTequan = 42						//3次突击需求
}
#endregion

public enum PropsCategory
{
    /// <summary>
    /// 道具
    /// </summary>
    Props = 1,
    /// <summary>
    /// 经验
    /// </summary>
    Exp = 2,
    /// <summary>
    /// 声望
    /// </summary>
    Prestige = 3
}

public enum PropsType
{
    Default = 0,
    /// <summary>
    /// 资源道具
    /// </summary>
    Resource = 1,
    /// <summary>
    /// 增益道具
    /// </summary>
    Buffer = 2,
    /// <summary>
    /// 其他道具
    /// </summary>
    Other = 3
}

/// <summary>
/// Shares Resource = 1 and Buffer = 2 with PropsType, but 3 is Grow here and Other there. This enum
/// has no 0 member, unlike PropsType.Default.
/// </summary>
public enum ShopCategory
{
    Resource = 1,
    Buffer = 2,
    Grow = 3,
    Special = 4,
}

/// <summary>
/// Counterparts of the arena keys: m_integral to INTEGRAL, m_lastRank to LAST_RANK, m_onwin to
/// ONWIN, m_daynum to DAY_NUM and m_cdTime to CD_TIME. The m_ prefix means the field names are not
/// the keys themselves.
/// </summary>
public struct RankMemberData
{
    public string m_uid ;//uic标识
    public int m_rank ;//排名
    public string m_name ;//名称
    public int m_level ;//等级
    public long m_number ;//创建时间戳
    public long m_powerBattle ;//战力
    public int m_integral;
    public int m_lastRank;//上次排名
    public int m_onwin;//连续胜利次数
    public int m_daynum;//冒险剩余挑战次数
    public int m_cdTime;//冒险挑战cd时间
    public int m_index;//index 索引
}
/// <summary>
/// Zero-based, so a member's int value is its position. For example, Tab3 is 2.
/// </summary>
public enum TabType
{
    Tab1 = 0,
    Tab2 = 1,
    Tab3 = 2,
    Tab4 = 3
}

#region PublicStru
public struct NetCmd_rankList
{
    /// <summary>
    /// 排行版玩家信息
    /// </summary>
    public int type;//1 平均战力排行，2 总战力排行，3 冒险积分排行，4 私军军团排行，5 幽灵军团排行
    /// <summary>
    /// Counts from 0. Types 4 and 5 are not paged and send 0.
    /// </summary>
    public int page;//页数 从0 开始 类型4，5 没有 默认传0
}
#endregion

/// <summary>
/// Values run from 0 to 9 with no gaps, so (int)member stays within a ten-slot array.
/// </summary>
public enum SettingType
{
    BuildFinish = 0,
    EnergyFull = 1,
    Push = 2,
    Guard = 3,
    AutoAddArmy = 4,
    Music = 5,
    Sound = 6,
    Guide = 7,
    Map = 8,
    BuildName = 9,
}

/// <summary>
/// There is no member for 0. A state read as 0 or above 5 still casts to this enum without error
/// and gives an unnamed value.
/// </summary>
public enum ServerState
{
    General = 1,    //普通
    Crowded = 2,    //拥挤
    Filled = 3,     //爆满
    New = 4,        //新服
    Fine = 5,       //良
}

/// <summary>
/// Server result codes. The values have gaps: nothing from 20 to 91, no 93, and nothing from 149 to
/// 158. Casting an unlisted number to this enum still succeeds, and ToString() then gives the bare
/// number. Some labels repeat under different values: a stamina shortage is both 106 and 130, a
/// missing role is both 92 and 159, and a taken user name is both 1 and 161. Each value has to be
/// handled on its own.
/// </summary>
public enum SERVER_RESCODE
{
    // ---------------------------<<服务器返回CODE类0
    /// <summary>
    /// 成功
    /// </summary>
    GE_OK = 0,

    #region 账号错误码
    /// <summary>
    /// 用户名已存在
    /// </summary>
    AE_USERNAME_EXISTS = 1,
    /// <summary>
    /// 错误的用户名
    /// </summary>
    AE_USERNAME_INVALID = 2,
    /// <summary>
    /// 错误的用户名长度
    /// </summary>
    AE_USERNAME_LENGTH_INVALID = 3,
    /// <summary>
    /// 错误的密码
    /// </summary>
    AE_PSWD_INVALID = 4,
    /// <summary>
    /// 错误的密码长度
    /// </summary>
    AE_PSWD_LENGTH_INVALID = 5,
    AE_MAILBOX_INVALID = 6,
    /// <summary>
    /// 设备超绑
    /// </summary>
    AE_DEVICENUMBER_BIND_OVERLOAD = 7,
    /// <summary>
    /// 设备帐号已注册
    /// </summary>
    AE_DEVICENUMBER_ACCOUNT_EXISTS = 8,
    /// <summary>
    /// 设备帐号已完善
    /// </summary>
    AE_DEVICENUMBER_ACCOUNT_COMPLETE = 9,
    /// <summary>
    /// 错误的账号密码
    /// </summary>
    AE_LOGIN_NAMEPSWD_INVALID = 10,
    #endregion

    #region 角色错误码
    /// <summary>
    /// 角色名已存在
    /// </summary>
    RE_ROLENAME_EXISTS = 11,
    /// <summary>
    /// 错误的角色名
    /// </summary>
    RE_ROLENAME_INVALID = 12,
    /// <summary>
    /// 角色名长度不正确
    /// </summary>
    RE_ROLENAME_LENGTH_INVALID = 13,
    /// <summary>
    /// 没有角色
    /// </summary>
    RE_NO_ROLE = 14,
    /// <summary>
    /// 该角色已经被创建
    /// </summary>
    RE_ROLE_HAVE_CREATE = 15,
    /// <summary>
    /// 数据库错误
    /// </summary>
    RE_DB_ERR = 16,
    /// <summary>
    /// passpost验证失败
    /// </summary>
    RE_PASSPORT_AUTH_ERROR = 17,
    /// <summary>
    /// 数据库操作失败，一般不用考虑
    /// </summary>
    RE_DB_CLIENT_ERR = 18,
    /// <summary>
    /// 数据库操作失败，一般不用考虑
    /// </summary>
    RE_DB_SERVER_ERR = 19,
    /// <summary>
    /// 角色不存在
    /// </summary>
    RE_USER_NAME_NOT_EXIST = 92,
    /// <summary>
    /// passpost超时
    /// </summary>
    RE_PASSPORT_AUTH_EXPIRED = 94,
    #endregion

    #region 工厂, 研究建筑错误码
    /// <summary>
    /// 水晶不足
    /// </summary>
    RE_CRYSTAL_NO_ENOUTH = 100,
    /// <summary>
    /// 铁矿不足
    /// </summary>
    RE_IRONORE_NO_ENOUTH = 101,
    /// <summary>
    /// 油不足
    /// </summary>
    RE_OIL_NO_ENOUTH = 102,
    /// <summary>
    /// 铅矿不足
    /// </summary>
    RE_LEADORE_NO_ENOUTH = 103,
    /// <summary>
    /// 钛不足
    /// </summary>
    RE_TITANIUM_NO_ENOUTH = 104,
    /// <summary>
    /// 金币不足
    /// </summary>
    RE_GOLD_NO_ENOUTH = 105,
    /// <summary>
    /// 体力不足
    /// </summary>
    RE_ENERGY_NO_ENOUTH = 106,
    /// <summary>
    /// 等级不足
    /// </summary>
    RE_ROLE_RANK_NO_ENOUTH = 107,
    /// <summary>
    /// 经验不足
    /// </summary>
    RE_ROLE_EXP_NO_ENOUTH = 108,
    /// <summary>
    /// vip不足
    /// </summary>
    RE_VIP_NO_ENOUTH = 109,
    /// <summary>
    /// 月亮石不足
    /// </summary>
    RE_FC_NO_ENOUTH = 110,
    /// <summary>
    /// 部队不足
    /// </summary>
    RE_TROOPS_NO_ENOUTH = 111,
    /// <summary>
    /// 军衔等级不足
    /// </summary>
    RE_MILITARY_RANK_NO_ENOUTH = 112,
    /// <summary>
    /// 指挥官等级不足
    /// </summary>
    RE_COMMAND_NO_ENOUTH = 113,
    /// <summary>
    /// 声望不足
    /// </summary>
    RE_REPUTATION_NO_ENOUTH = 114,
    /// <summary>
    /// 勋章不足
    /// </summary>
    RE_MEDAL_HONOR_NO_ENOUTH = 115,
    /// <summary>
    /// 有建筑升级未完成
    /// </summary>
    RE_UPGRADE_UNFINISHED = 116,
    /// <summary>
    /// 控制中心等级不足
    /// </summary>
    RE_CONTROL_CENTER_NO_ENOUTH = 117,
    /// <summary>
    /// 科研中心等级不足
    /// </summary>
    RE_SCIENTIFIC_CENTER_NO_ENOUTH = 118,
    /// <summary>
    /// 仓库等级不足
    /// </summary>
    RE_WAREHOUSE_NO_ENOUTH = 119,
    /// <summary>
    /// 坦克工厂等级不足
    /// </summary>
    RE_TANK_FACTORY_NO_ENOUTH = 120,
    /// <summary>
    /// 建筑类别错误
    /// </summary>
    RE_INVALID_TYPE = 121,
    /// <summary>
    /// 没有可做事情，就是不能建造了，可能达到上限了
    /// </summary>
    RE_NOTHING_TODO = 122,
    /// <summary>
    /// 建筑研究中
    /// </summary>
    RE_RESEARCH_ON_PRO = 123,
    /// <summary>
    /// 配置文件不能找到
    /// </summary>
    RE_CONF_ERROR = 124,
    /// <summary>
    /// 时间还没到QAQ...瞎点的，当作黑客处理
    /// </summary>
    RE_TIME_NOT_ARRIVE = 125,
    /// <summary>
    /// 没有生产组
    /// </summary>
    RE_NO_PRO_GROUP = 126,
    /// <summary>
    /// 生产组还没有就绪
    /// </summary>
    RE_PRO_GROUP_NOT_BEGIN = 127,
    /// <summary>
    /// 出城队伍达到上限
    /// </summary>
    RE_TROOPS_OUT = 128,
    /// <summary>
    /// 用户不在线
    /// </summary>
    RE_USER_NO_ONLINE = 129,
    /// <summary>
    /// 体力不足
    /// </summary>
    RE_PHYSICAL_NO_ENOUTH = 130,
    /// <summary>
    /// 道具使用指定不存在
    /// </summary>
    RE_ITEMS_SPECIFIED_NOT_EXIST = 131,
    /// <summary>
    /// 道具数量不足 无法撤销
    /// </summary>
    RE_ITEMS_SPECIFIED_LESS_THAN = 132,
    /// <summary>
    /// 道具使用超出最大限制
    /// </summary>
    RE_ITEMS_SPECIFIED_EXCEEDS_LIMIT = 133,
    /// <summary>
    /// 道具无法使用
    /// </summary>
    RE_ITEMS_USE_UNABLE = 134,
    /// <summary>
    /// 道具使用失败
    /// </summary>
    RE_ITEMS_USE_FAIL = 135,
    /// <summary>
    /// 建筑坐标不合法
    /// </summary>
    RE_MAP_COORDINATE_INVALID = 136,
    /// <summary>
    /// 建筑位置重复
    /// </summary>
    RE_MAP_COORDINATE_OCCUPIED = 137,
    /// <summary>
    /// 不允许建筑
    /// </summary>
    RE_MAP_NO_SPACE = 138,
    /// <summary>
    /// 军团已经龙王占领 无法升级
    /// </summary>
    RE_LEADORE_UP_FALSE = 139,
    /// <summary>
    /// 玩家还在保护期内
    /// </summary>
    RE_PLAYER_DEFEND = 140,
    /// <summary>
    /// 资源被掠夺 还在冷却时间内
    /// </summary>
    RE_RESOURCE_OCCUPIED = 141,
    RE_LEGION_HAVE = 142, //玩家已经有军团
    RE_LEGION_NOTHAVE = 143, //军团不存在
    RE_LEGION_NOTAPPLIST = 144, //军团列表没这项
    RE_LEGION_COND_NOTEP = 145, //军团的申请要求没有达到
    RE_LEGION_NOT_AUTHORITY = 146,
    RE_LEGION_NO_LEADER = 147,
    RE_LEGION_HAVE_PROMOTION = 148, //没有升职

    #endregion
    #region 角色数据有误
    /// <summary>
    /// 角色不存在
    /// </summary>
    RE_LEGION_NO_USERID = 159,
    /// <summary>
    /// 用户在线
    /// </summary>
    RE_USER_ONLOAD = 160,
    /// <summary>
    /// 用户名已存在
    /// </summary>
    RE_USER_NAME_REPEART = 161,
    /// <summary>
    ///  用户名不存在
    /// </summary>
    RE_NO_ROLENAME = 162,

    #endregion
    /// <summary>
    /// 小于此数是通用错误码，大于此数到100由Game层服务各自定义
    /// </summary>
    GE_MAX = 163,
}

/// <summary>
/// Other names callers use for the result codes of SERVER_RESCODE.
/// </summary>
public class ResultType
{
    public const int OK = (int)SERVER_RESCODE.GE_OK;
}

public class ResCode
{
    public const int SUCCESS = (int)SERVER_RESCODE.GE_OK;
}

public class NetCmdResCode
{
    public const int SUCCESS = (int)SERVER_RESCODE.GE_OK;
    public const int ACCOUNT_EXIST = (int)SERVER_RESCODE.AE_DEVICENUMBER_ACCOUNT_EXISTS;
    public const int PLAYER_NOT_EXIST = (int)SERVER_RESCODE.RE_NO_ROLE;
}

public enum SERVICE_CODE
{
    SUCCESS = (int)SERVER_RESCODE.GE_OK,
}

public enum ResponseCode
{
    RESPONSE_SUCCESS = (int)SERVER_RESCODE.GE_OK,
}
#region 服务器信息
/// <summary>
/// IS_USE_TEST_URL is a const, so its value is compiled into every use and a branch on it is
/// settled at build time. Changing it needs a rebuild. The URL values are host and port with no
/// scheme.
/// </summary>
public static class SERVER_URL
{
    /// <summary>
    /// Test 前置初始化URL
    /// </summary>
    
    /// <summary>
    /// 不使用
    /// </summary>
    public const bool IS_USE_TEST_URL = false;
    /// <summary>
    /// 外网
    /// </summary>
    public const string INTERNET_TEST_SERVER_URL = "203.0.113.10:9770";
    /// <summary>
    /// 内网
    /// </summary>
    public const string LOCAL_TEST_SERVER_URL = "203.0.113.10:9770";
    
}

/// <summary>
/// NONE = 0 is what an unset field holds.
/// </summary>
public enum SERVER_TYPE
{
    NONE = 0, //无类型
    LOGIN =1,//登陆
    ROOM =2,//模块服
    WORLD_MAP =3, //世界地图服
    TALK =4, //聊天服
    SIGN_UP =5,//注册服
    COPY =6, //副本服 PVE服
}

//世界；部队；城市建筑；军团；地图；邮件；科研；战斗；玩家

#endregion
