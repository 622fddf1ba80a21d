/// <summary>
/// Holds the integer keys for the program's user-facing texts, one public constant per text, with
/// the text each key stands for noted beside it. Keys here run from 0 to 350 with no gap or repeat,
/// each one higher than the key above it. Because they are const, each key is copied into the code
/// that reads it when that code is compiled, so renumbering a key means rebuilding every reader. A
/// new key needs a number that no key in this document already uses, and 351 to 373 belong to
/// objStr. Keys are grouped by screen or feature: login and registration, request failures, city
/// buildings, battle, buttons, time units, resources, technology, army, battle reports and mail,
/// power-up, main menu and event outcomes.
/// </summary>
public class ResStr_Index 
{
    /// <summary>
    /// Only the assigned numbers count. The order of the lines means nothing to the compiler,
    /// because no key is worked out from its neighbour, so moving a line changes nothing, but
    /// editing a number does.
    /// </summary>
    public const  int ST_SYSTEMCHAR = 0;						//"系统",
    public const  int ST_MAIN_MENU = 1;						//"主菜单",
    public const  int ST_EXIT = 2;									//"退出",
    public const  int ST_SKILLTYPE_01 = 3;						//"技能1",
    public const  int ST_SKILLTYPE_02 = 4;						//"技能2",
    public const  int ST_SKILLTYPE_03 = 5;						//"主动技能",
    public const  int ST_SKILLTYPE_04 = 6;						//"被动技能",
    public const  int ST_REGISTER_TITLE = 7;					//"用户注册",
    public const  int ST_REGISTER_CONTENT = 8;					//"请输入你的用户名和密码",
    /// <summary>
    /// The noted texts for keys 9 to 11 carry spaces inside the text itself, before and after the
    /// words, so a caller that trims them changes what the label shows.
    /// </summary>
    public const  int ST_USER_USERNAME = 9;					//"  用户名：",
    public const  int ST_USER_PASSWORD = 10;					//"  密码：  ",
    public const  int ST_USER_CONFIRMPASSWORD = 11;			//"确认密码：   ",
    /// <summary>
    /// This is only the hint shown in the username field. Nothing in this class checks the length
    /// or the characters of what is typed.
    /// </summary>
    public const  int ST_REGISTER_USERNAME_PLACEHOLDER = 12;	//"4-14位字母/数字",
    public const  int ST_BATTLETIPS_01 = 13;					//"点击战场",
    public const  int ST_COMPLETE_TITLE = 14;					//"完成",
    public const  int ST_COMPLETE_CONTENT = 15;				//"^_^ 完成 ^_^",
    public const  int ST_SKILL_UI_WAKE_INFOR = 16;				//"需要觉醒",
    public const  int ST_LOGIN_TILTE = 17;						//"登陆战争之怒",
    public const  int ST_LOGIN_CONTENT = 18;					//"战争之怒欢迎您!",
    public const  int ST_LOGIN_REMEMBERPASSWORD = 19;			//"记录密码",
    public const  int ST_LOGIN_CURRENTACCOUNT = 20;				//"请输入账号！",
    public const  int ST_WAITING_CONNECTING = 21;				//"连接中...",
    /// <summary>
    /// From 22 to 41 the dialog texts come in pairs. Each _TITLE key is even, and its message key
    /// is the next odd number, for example 22 with 23, 24 with 25, and so on up to 40 with 41. A
    /// caller can therefore reach the message as the title key plus one.
    /// </summary>
    public const  int ST_MESSAGE_NETERROR_TITLE = 22;			//"网络错误",
    public const  int ST_MESSAGE_NETERROR_MSG = 23;			//"连接断开!",
    public const  int ST_MESSAGE_EXCEEDACCOUNT_TITLE = 24;		//"账号超限",
    public const  int ST_MESSAGE_EXCEEDACCOUNT_MESSAGE = 25;	//"登录失败，您的账号已在另一台手机登录，请重新登录!",
    public const  int ST_MESSAGE_USERNAMEREPEAT_TITLE = 26;	//"ID错误",
    public const  int ST_MESSAGE_USERNAMEREPEAT_MESSAGE = 27;	//"注册失败，该ID已存在!",
    public const  int ST_MESSAGE_ILLEGALPASSWORD_TITLE = 28;	//"密码非法",
    public const  int ST_MESSAGE_ILLEGALPASSWORD_MESSAGE = 29;	//"注册失败，您输入的密码非法，请输入账号!",
    public const  int ST_MESSAGE_PASSWORDNOTMATCH_TITLE = 30;	//"密码输入错误",
    public const  int ST_MESSAGE_PASSWORDNOTMATCH_MESSAGE = 31;	//"注册失败，两次密码输入不一致，请重新输入!",
    public const  int ST_MESSAGE_ILLEGALUSERNAME_TITLE = 32;	//"账号非法",
    public const  int ST_MESSAGE_ILLEGALUSERNAME_MESSAGE = 33;	//"注册失败，您的账号输入非法,请重新输入!",
    public const  int ST_MESSAGE_USERNOTEXIST_TITLE = 34;		//"账号不存在",
    public const  int ST_MESSAGE_USERNOTEXIST_MSG = 35;		//"登录失败,账号不存在!",
    public const  int ST_MESSAGE_ROLEREPEAT_TITLE = 36;		//"角色重复",
    public const  int ST_MESSAGE_ROLEREPEAT_MSG = 37;			//"角色重复!",
    public const  int ST_MESSAGE_ILLEGALROLE_TITLE = 38;		//"角色不合法",
    public const  int ST_MESSAGE_ILLEGALROLE_MSG = 39;			//"角色不合法!",
    public const  int ST_MESSAGE_PWDERROR_TITLE = 40;			//"密码错误",
    public const  int ST_MESSAGE_PWDERROR_MSG = 41;			//"账号存在，输入密码有误!",
    /// <summary>
    /// Keys 42 to 82 are one-line failure messages, one for each server request, each naming the
    /// request that failed. Some share the same noted wording, such as 45 and 46 or 77 and 78, yet
    /// they stay separate keys, so a caller picks the key by request, not by wording.
    /// </summary>
    public const  int ST_MESSAGE_NETERROR_LOGIN = 42;			//"登陆失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_REGISTER = 43;		//"注册失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_GETTANKDATA = 44;	//"加载坦克数据失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_BATTLESTART = 45;	//"战斗开始失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_BATTLESEQ = 46;	//"战斗开始失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_BATTLEQUERY = 47;	//"查询战斗数据失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_COMPLETE = 48;		//"战斗结束失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_TICK = 49;			//"心跳连接失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_FORMATIONSAVE = 50;	//"坦克队形提交失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_FORMATIONGET = 51;	//"坦克队形加载失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_ROLE = 52;			//"创建角色失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_SERVERTIME = 53;		//"服务器时间获取失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_FORMATIONAUTO = 54;	//"保存默认坦克队形失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_FORMATIONCLEAR = 55;	//"重置坦克队形失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_FORMATIONUPGRADE = 56;//"坦克升级失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_FORMATIONRESEARCH = 57;//"重新研发坦克失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_FORMATIONFINISH = 58;	//"战斗结束提交队形数据失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_LOADBAG = 59;		//"加载卡牌数据失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_TANKCREATE = 60;		//"命令卡生成失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_TANKCHANGE = 61;		//"命令卡最终升级失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_TANKDEL = 62;		//"命令卡丢弃失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_CARDDATA = 63;		//"加载技能卡数据失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_CARDGET = 64;		//"技能卡摇取失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_PROPSTRENGTHEN = 65;	//"技能卡强化失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_PROPEVOLUTION = 66;	//"技能卡是否进化失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_PROPDEL = 67;		//"技能卡丢弃失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_BATTLECARD = 68;		//"技能卡出战失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_ADDBAGCELL = 69;		//"增加背包格子失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_CAMPAIGNPROGRESS = 70;//"远征进度获取失败,无法进行远征,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_CAMPAIGNPINFO = 71;	//"远征卡牌加载失败,无法进行远征,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_CITYDATA = 72;		//"数据获取失败,请检查网络设置!",
    public const  int ST_MESSAGE_NETERROR_BUSY = 73;					//"服务器繁忙!请检查网络设置",
    public const  int ST_MESSAGE_NETERROR_TASKDATA = 74;		//"任务下一页数据未加载出来!请检查网络设置",
    public const  int ST_MESSAGE_NETERROR_TASKBATTLE = 75;		//"清空任务数据未加载出来!请检查网络设置",
    public const  int ST_MESSAGE_NETERROR_TASKAWARD = 76;		//"任务奖励数据未加载出来!请检查网络设置",
    public const  int ST_MESSAGE_NETERROR_ENEMYCITY = 77;		//"敌人数据未加载出来!请检查网络设置",
    public const  int ST_MESSAGE_NETERROR_ENEMYGARAGE = 78;		//"敌人数据未加载出来!请检查网络设置",
    /// <summary>
    /// The pairing of titles and texts resumes here: 83 goes with 84 and 85 goes with 86, and _TILE
    /// marks the title key of each pair.
    /// </summary>
    public const  int ST_MESSAGE_NETERROR_PILLAGE = 79;		//"掠夺结果未加载出来!请检查网络设置",
    public const  int ST_MESSAGE_NETERROR_ENEMYSEARCH = 80;	//"搜索结果未加载出来!请检查网络设置",
    public const  int ST_MESSAGE_NETERROR_TAXDATA = 81;		//"税款数据未加载出来!请检查网络设置",
    public const  int ST_MESSAGE_NETERROR_TAXDRAW = 82;		//"提取税款结果未加载出来!请检查网络设置",
    public const  int ST_MESSAGE_WORK_FULL_TILE = 83;			//"建造队列已满"
    public const  int ST_MESSAGE_WORK_FULL_TEXT = 84;			//"现在升级建筑队列"
    public const  int ST_MESSAGE_DATA_OUT_SYNC_TILE = 85;		//"数据异常";
    public const  int ST_MESSAGE_DATA_OUT_SYNC_TEXT = 86;		//"您的数据已被修改";
    /// <summary>
    /// Building names 1 to 17 sit at keys 87 to 103, so name n is key 86 + n. For example, name 5
    /// is 91 and name 17 is 103. Keys 97 and 98 carry the same noted name but remain distinct keys.
    /// </summary>
    public const int ST_CITY_BUILD_NAME_1 = 87;				//"中心建筑"
    public const int ST_CITY_BUILD_NAME_2 = 88;				//"坦克工厂"
    public const int ST_CITY_BUILD_NAME_3 = 89;				//"作战研究所"
    public const int ST_CITY_BUILD_NAME_4 = 90;				//"钢铁冶炼工厂"
    public const int ST_CITY_BUILD_NAME_5 = 91;				//"石油冶炼工厂"
    public const int ST_CITY_BUILD_NAME_6 = 92;				//"重型武器生产工厂"
    public const int ST_CITY_BUILD_NAME_7 = 93;				//"铅冶炼工厂"
    public const int ST_CITY_BUILD_NAME_8 = 94;				//"导弹车生产工厂"
    public const int ST_CITY_BUILD_NAME_9 = 95;				//"钛冶炼工厂"
    public const int ST_CITY_BUILD_NAME_10 = 96;				//"雷神生产工厂"
    public const int ST_CITY_BUILD_NAME_11 = 97;				//"建筑工厂"
    public const int ST_CITY_BUILD_NAME_12 = 98;				//"建筑工厂"
    public const int ST_CITY_BUILD_NAME_13 = 99;				//"水晶采矿工厂"
    public const int ST_CITY_BUILD_NAME_14 = 100;				//"军火库"
    public const int ST_CITY_BUILD_NAME_15 = 101;				//"作战指挥部"
    public const int ST_CITY_BUILD_NAME_16 = 102;				//"军政厅"
    public const int ST_CITY_BUILD_NAME_17 = 103;				//"仓库"			
    
    /// <summary>
    /// Building descriptions 1 to 17 sit at keys 104 to 120, so description n is key 103 + n,
    /// exactly 17 above name n. For example, name 88 pairs with text 105, and name 103 pairs with
    /// text 120. The noted texts end in a line break written into the text.
    /// </summary>
    public const int ST_CITY_BUILD_TEXT_1 = 104;				//"少校基地可以获得大量的补给提升你的整体战略进度（但是可能会被掠夺）。\n
	
    public const int ST_CITY_BUILD_TEXT_2 = 105;				//"中尉基地可以将钢铁转化为战争机器，战争机器可以用来建造和补充重型坦克（但是可能会被劫掠）。\n";
	
    public const int ST_CITY_BUILD_TEXT_3 = 106;				//"中士基地可以获得你从资源关卡和远征关卡中身经百战的老兵（但是可能会扰乱后方治安）。\n";
	
    public const int ST_CITY_BUILD_TEXT_4 = 107;				//"下士基地可以零售设置过高的钢铁。中心建筑的等级可以限制钢铁工厂可以零售的数量。\n";
	
    public const int ST_CITY_BUILD_TEXT_5 = 108;				//"原油就如同人类的鲜血，如果你不能尽快满足坦克需要的原油补给，坦克方面军不会是无往不利。\n";
	
    public const int ST_CITY_BUILD_TEXT_6 = 109;				//"大校基地可以将钢铁转化为战争机器的补给，这些补给用来建造和补充高阶坦克。\n";
	
    public const int ST_CITY_BUILD_TEXT_7 = 110;				//"上尉基地可以零售铅，铅可以用来制造铅弹，铅弹是用来装填中型坦克的炮弹。\n";
	
    public const int ST_CITY_BUILD_TEXT_8 = 111;				//"导弹连可以用来保护你的基地免受敌方坦克的攻击，导弹车既可以用来防守也可以用来进攻。\n";
	
    public const int ST_CITY_BUILD_TEXT_9 = 112;				//"上校基地可以零售钛，只有钛可以用来制造最强大的坦克。\n";
	
    public const int ST_CITY_BUILD_TEXT_10 = 113;				//"雷神重炮连可以用来保护你的基地免受敌方坦克的攻击，雷神重炮连既可以用来防守也可以用来进攻。\n";
	
    public const int ST_CITY_BUILD_TEXT_11 = 114;				//"修建厂可以被雇用来帮你构建基地，修建厂的等级限制了它可以同时构建基地的数量。\n";
	
    /// <summary>
    /// Key 115 carries the same noted wording as key 114. Editing the text stored for one of them
    /// leaves the other unchanged.
    /// </summary>
    public const int ST_CITY_BUILD_TEXT_12 = 115;				//"修建厂可以被雇用来帮你构建基地，修建厂的等级限制了它可以同时构建基地的数量。\n";

    public const int ST_CITY_BUILD_TEXT_13 = 116;				//"少校可以开采属性实晶的晶矿，属性实晶只有和装备绑定之后才可以使用。\n";
	
    public const int ST_CITY_BUILD_TEXT_14 = 117;				//"军火库用来存储你从资源关卡和远征关卡中获取的技能消耗品，军火库可以防止你的技能消耗品被敌人掠夺，军火库的等级决定了它可以存储多少技能消耗品。\n----------\n";
	
    public const int ST_CITY_BUILD_TEXT_15 = 118;				//"作战指挥部是所有基地的指挥中心，\n作战指挥部等级即你的都市等级。\n随着作战指挥部等级的提升能建造的基地数量不断增多。建造新的基地可以获得大量经验。作战指挥部还会影响基地升级效果和升级时间。作战指挥部的升级可能会解锁新的战场区域。不过随着都市等级的提升，\n升级花费增长幅度会非常快速，升级时间也非常漫长喔。";
	
    public const int ST_CITY_BUILD_TEXT_16 = 119;				///"少尉可以在此接受各种战斗任务，完成战斗任务后可以获得主基地补给。\n";
	
    public const int ST_CITY_BUILD_TEXT_17 = 120;				//"仓库可以储藏和保护你的补给，免受敌人掠夺。\n";
    //以上是 BU_TIPS

    public const int ST_BATTLE_TURN_TEXT = 121;		//"剩余回合 {0}"
    /// <summary>
    /// The noted text has two placeholders. A string.Format call on it therefore needs two
    /// arguments, and the values 3 and 5 would fill it as 3-5 after the level word.
    /// </summary>
    public const int ST_BATTLE_LEVEL_TEXT = 122;		//"关卡{0}-{1}"
    public const int ST_BATTLE_SKIP_BUTTON_TEXT = 123;  	//"跳过"

    public const int ST_DIAMOND_NO_ENOUTH_TITLE = 124;	//"晶钻不足"
    public const int ST_DIAMOND_NO_ENOUTH_TEXT = 125;		//"晶钻不足，无法创建队伍，我们需要5000晶钻来支付命令卡公会的租费\n".." 。雇佣他们才能获得命令卡谋伟大的战争力量，你愿意立刻支付这笔费用吗";
	
    /// <summary>
    /// Button labels run from 126 to 136. The spacing before some semicolons has no effect on the
    /// values. T_STR_DATA below reuses 126 and 127 as its enum values.
    /// </summary>
    public const int ST_BUTTON_CONFIRM = 126	;		//"确认"
    public const int ST_BUTTON_CANCEL = 127	;		//"取消"
    public const int ST_BUTTON_ENTER = 128	;		//"进入游戏"
    public const int ST_BUTTON_REGISTER = 129;		//"注册"
    public const int ST_BUTTON_LOGIN = 130			;			//"登陆"
    public const int ST_BUTTON_CHANGEACCOUNT = 131	;		//"切换账号"
    public const int ST_BUTTON_QUICKENTER = 132;		//"快速登录"
    public const int ST_BUTTON_CURRENTSERVER = 133;	//"选服务器"
    public const int ST_BUTTON_CHOOSESERVER = 134	;		//"切换服务器"
    public const int ST_BUTTON_COMPLEMENTCONFIRM = 135;//"引导消费"
    public const int ST_BUTTON_COMPLEMENTCANCEL = 136;	//"放弃方案"

    public const int ST_LOGIN_START = 137;	//"开始"

    /// <summary>
    /// The update dialog keys 138 to 142 do not pair as neighbours. Message title 139 goes with
    /// message text 142, and must-update title 140 goes with text 141, so a text cannot be found by
    /// adding one to its title.
    /// </summary>
    public const int ST_UPDATE_TITLE = 138;
    public const int ST_UPDATE_MESSAGE_TITLE = 139;
    public const int ST_UPDATE_MUST_UPDATE_TITLE = 140;
    public const int ST_UPDATE_MUST_UPDATE_TEXT = 141;
    public const int ST_UPDATE_MESSAGE_TEXT = 142;

    /// <summary>
    /// The day, hour, minute and second labels are keys 143 to 146. Key 147 holds a dashed pattern
    /// with four fields, one for each of those units. The year, month and date labels sit apart, at
    /// keys 149 to 151.
    /// </summary>
    public const int ST_TIME_DAY = 143;		//"天"
    public const int ST_TIME_HOUR = 144;		//"时"
    public const int ST_TIME_MINUTE = 145;	//"分"
    public const int ST_TIME_SECOND = 146;	//"秒"
    public const int ST_TIME_NONE = 147;	//"--:--:--:--"

    public const int ST_UPGRADE_TIME = 148;	//"升级花费的时间"

    public const int ST_TIME_YEAR = 149;	//"年"
    public const int ST_TIME_MONTH = 150;	//"月"
    public const int ST_TIME_DATE = 151;	//"日";	
    public const int ST_TEXT_FRONT= 152;	//"前";

    /// <summary>
    /// The consume label 153 is followed by the five resource names, 154 to 158, which a cost line
    /// can place after it.
    /// </summary>
    public const int ST_TEXT_CONSUME = 153;	//"消耗"
    public const int ST_RES_CRYSTAL = 154;	//"属性实晶"
    public const int ST_RES_IRON = 155;	//"钢铁"
    public const int ST_RES_OIL = 156;	//"原油"
    public const int ST_RES_LEAD = 157;	//"铅"
	public const int ST_RES_TITANIUM = 158;	//"钛";
	
    public const int ST_TEXT_EXP = 159;	//"经验"
    public const int ST_TEXT_PRESTIGE = 160;	//"威望"

    public const int ST_TEXT_GOLD = 161;	//"资金"
    
    public const int ST_TEXT_COMMANDER = 162;	//"指挥点"
    public const int ST_TEXT_HONOUR = 163;	//"荣誉"

    public const int ST_CENTER_NAME = 164;
    public const int ST_CENTER_INFOMATION = 165;

    public const int ST_TEXT_BUILD = 166;	//"建造"
    public const int ST_TEXT_INFOMATION = 167;	//"信息"
    public const int ST_TEXT_TYPE = 168;	//"类型"
    public const int ST_TEXT_NEED = 169;	//"需要"
    public const int ST_TEXT_OWN = 170;	//"拥有"

    public const int ST_TEXT_UPGRADE = 171;	//"升级"
    public const int ST_TEXT_CANCEL = 172;	//"取消"
    public const int ST_TEXT_SPEEDUP = 173;	//"加速"

    /// <summary>
    /// The noted texts for keys 174 and 175 contain a line break in the middle of the phrase, so
    /// they show as two lines wherever the display honours newlines.
    /// </summary>
    public const int ST_CENTER_MAXLEVEL = 174;	//"该建筑已达\n到最高等级"
    public const int ST_CENTER_INFOMATIONTEXT = 175;	//"该建筑的详\n细信息"

    public const int ST_TEXT_DESTROY = 176;	//"拆除"

    public const int ST_TANKFACTORY_NAME = 177;
    public const int ST_TANKFACTORY_INFOMATION = 178;
    public const int ST_TANKFACTORY_NEEDLEVEL = 179;
    public const int ST_TANKFACTORY_CURRENTCOUNT = 180;
    public const int ST_TANKFACTORY_NOPRODUINGTANK = 181;		//"未制造坦克"

    public const int ST_TEXT_DIRECT = 182;		//"立即"
    public const int ST_TEXT_PRODUCE = 183;		//"生产"
    public const int ST_TEXT_PRODUCING = 184;	//"生产中"

    /// <summary>
    /// The tank stat labels 185 to 194 stand alone. From 195 on, each attack type key is followed
    /// by its _INFO key one higher: 195 with 196, 197 with 198, 199 with 200 and 201 with 202.
    /// </summary>
    public const int ST_TANK_ATTACK = 185;
    public const int ST_TANK_HP = 186;
    public const int ST_TANK_PRECISE = 187;
    public const int ST_TANK_DODGE = 188;
    public const int ST_TANK_CRITICAL = 189;
    public const int ST_TANK_ARMOR = 190;
    public const int ST_TANK_BREAKOUT = 191;
    public const int ST_TANK_PROTECTION = 192;
    public const int ST_TANK_CRITICALVALUE = 193;
    public const int ST_TANK_TENACITY = 194;
    public const int ST_TANK_ATTACKGUN = 195;
    public const int ST_TANK_ATTACKGUN_INFO = 196;
    public const int ST_TANK_ATTACKARMOR = 197;
    public const int ST_TANK_ATTACKARMOR_INFO = 198;
    public const int ST_TANK_ATTACKBURST = 199;
    public const int ST_TANK_ATTACKBURST_INFO = 200;
    public const int ST_TANK_ATTACKROCK = 201;
    public const int ST_TANK_ATTACKROCK_INFO = 202;

    public const int ST_TECHNOLOGY_NAME = 203;
    public const int ST_TECHNOLOGY_INFOMATION = 204;
    public const int ST_TECHNOLOGY_NEEDLEVEL = 205;

    public const int ST_TEXT_RESEARCH = 206;	//"研究"

    /// <summary>
    /// Technology keys 207 to 240 alternate between a name and its _INFO description. Every name
    /// key is odd and its description is the next even number, for example ST_TECH_IRON 207 with
    /// 208, up to ST_TECH_SPEED 239 with 240.
    /// </summary>
    public const int ST_TECH_IRON = 207;
    public const int ST_TECH_IRON_INFO = 208;

    public const int ST_TECH_TANK = 209;
    public const int ST_TECH_TANK_INFO = 210;
    public const int ST_TECH_GUN = 211;
    public const int ST_TECH_GUN_INFO = 212;

    public const int ST_TECH_OIL = 213;
    public const int ST_TECH_OIL_INFO = 214;
    public const int ST_TECH_DESTROYER = 215;
    public const int ST_TECH_DESTROYER_INFO = 216;
    public const int ST_TECH_ARMOR = 217;
    public const int ST_TECH_ARMOR_INFO = 218;

    public const int ST_TECH_LEAD = 219;
    public const int ST_TECH_LEAD_INFO = 220;
    public const int ST_TECH_SELFGUN = 221;
    public const int ST_TECH_SELFGUN_INFO = 222;
    public const int ST_TECH_BURST = 223;
    public const int ST_TECH_BURST_INFO = 224;

    public const int ST_TECH_TITANIUM = 225;
    public const int ST_TECH_TITANIUM_INFO = 226;
    public const int ST_TECH_ROCKCAR = 227;
    public const int ST_TECH_ROCKCAR_INFO = 228;
    public const int ST_TECH_ROCK = 229;
    public const int ST_TECH_ROCK_INFO = 230;

    public const int ST_TECH_BUILD = 231;
    public const int ST_TECH_BUILD_INFO = 232;
    public const int ST_TECH_CRYSTAL = 233;
    public const int ST_TECH_CRYSTAL_INFO = 234;
    public const int ST_TECH_WAREHOUSE = 235;
    public const int ST_TECH_WAREHOUSE_INFO = 236;
    public const int ST_TECH_BATTLEEXP = 237;
    public const int ST_TECH_BATTLEEXP_INFO = 238;
    public const int ST_TECH_SPEED = 239;
    public const int ST_TECH_SPEED_INFO = 240;

    /// <summary>
    /// The noted text takes two placeholders, a name first and then a level. For example, the
    /// arguments tank factory and 4 would read as the name, followed by the level label and 4.
    /// </summary>
    public const int ST_TEXT_NAMELEVEL = 241;	//"{0} 等级:{1}"

    public const int ST_BUILD_UNLOCK_TEXT_1 = 242;	//"未开放"
    public const int ST_BUILD_UNLOCK_TEXT_2 = 243;	//"开放时间:"
    public const int ST_BUILD_UNLOCK_TEXT_3 = 244;	//"未知时间"

    public const int ST_PROMPT_TITLE = 245;	//"提示"

    public const int ST_BUILD_UNLOCK_TEXT_4 = 246;	//"该建筑可\n使用了"
    /// <summary>
    /// Key 247 carries the same noted wording as key 83 but is a separate key. Changing the text of
    /// one leaves the other as it is.
    /// </summary>
    public const int ST_BUILD_QUEUE_FULL = 247;		//"建造队列已满"
    public const int ST_STUDY_QUEUE_FULL = 248;		//"研究队列已满"

    public const int ST_ARMY_ARMYSET = 249;	//"军队设定"
    public const int ST_ARMY_ARMYGO = 250;		//"出发"

    public const int ST_ARMY_REPAIRALL = 251;	//"全部修复"
    public const int ST_ARMY_REPAIR = 252;		//"修复"
    public const int ST_ARMY_NODATA = 253;		//"没有采集信息"

    /// <summary>
    /// Army labels 254 to 259 end in a colon inside the text, so the value a caller shows goes
    /// straight after the label.
    /// </summary>
    public const int ST_ARMY_ADWANCETIME = 254;//"到达时间："
    public const int ST_ARMY_GETRES = 255;		//"资源达到值："
    public const int ST_ARMY_BACKTIME = 256;	//"预计班师时间："
    public const int ST_ARMY_ARMYCOUNT = 257;	//"军队数量已满："
    public const int ST_ARMY_MAXPOWER = 258;	//"征集力量已满。"
    public const int ST_ARMY_MAXRES = 259;	//"钢铁已满："

    public const int ST_TEXT_ATTACK = 260;		//"进攻"
    public const int ST_TEXT_FORMATION = 261;	//"队形"
    public const int ST_ARMY_ARMYTIME = 262;	//"出发时间："
    public const int ST_ARMY_TARGETPOS = 263;	//"目标位置("
    public const int ST_ARMY_ARMYRESVALUE = 264;	//"负载总资源量："
    public const int ST_ARMY_ARMYPOWERVALUE = 265;	//"消耗坦克值："
    public const int ST_ARMY_SETFORMATION = 266;	//"队形部署"
    public const int ST_ARMY_FORAMTIONINFO = 267;	//"点击格子进行调整！"

    public const int ST_BL_TANKLOST = 268;		//"坦克损失:"
    /// <summary>
    /// Battle report keys run from 268 to 298. Several take a single {0} value, such as a name,
    /// place, time or count. Some texts also hold bracketed tags ahead of or around the words, and
    /// these are stored as part of the text.
    /// </summary>
    public const int ST_BL_ATTACKTITLE = 269;		//"[0xffd2001f]进攻{0}"
    public const int ST_BL_ARMYNAME = 270;		//"其中,{0}军团\n无任何坦克战力留存。"
    public const int ST_BL_ARMYTOTAL = 271;		//"此战总损失\n{0}辆坦克战力."
    public const int ST_BL_BATTLELOST = 272;		//"本次战斗\n共计损失\n{0}辆坦克战力"
    public const int ST_BL_LOSTARMY = 273;		//"【i{7]{0}军团受到重创】\n其中~s{1}~|军团坦克\n损失:【f十{2}辆】【tu反击{3}辆】【b基地{4}辆】\n【ri当前战力:{5}辆】\n\n其中~s{9}军团坦克\n损失:【f十{10}辆】【tu反击{11}辆】\n【ri当前战力:{12}辆】\n[00000000]本次战斗共计损失{6}辆坦克战力"
    public const int ST_BL_DEFENDTITLE = 274;		//"[0xffd2001f]防守{0}"
    public const int ST_BL_BATTLEINFO = 275;		//"本次攻城战斗中有 {0} 个军团进攻我们的领土。"
    public const int ST_BL_ATTACKONETITLE = 276;	//"[0x008DFFff]进攻：{0}"
    public const int ST_BL_BEATTACKTITLE = 277;	//"[0x6e2a0dff]被进攻：{0}"
    public const int ST_BL_ARMYBACKTITLE = 278;	//"[0xB8860Bff]军团返回"
    public const int ST_BL_CITYCHANGETITLE = 279;	//"[0x008000ff]都市交换"
    public const int ST_BL_BATTLELOCATE = 280;		//"位置：{0}"
    public const int ST_BL_BATTLETIME = 281;		//"时间：{0}"
    public const int ST_BL_BATTLEWIN = 282;		//"本次攻城战斗[ri成功],我们占领了土地。"
    public const int ST_BL_BATTLEFAIL = 283;		//"本次攻城战斗[0x12CD0Cff失败],我们的防卫军无法抵挡敌人。"
    public const int ST_BL_DEFENDWIN = 284;		//"本次守城战斗[ri胜利],我们成功抵挡进攻。"
    public const int ST_BL_DEFENDFAIL = 285;		//"本次守城战斗[0x12CD0Cff失败],我们的防卫军无法抵挡敌军进攻,失去了土地。"
    public const int ST_BL_ARMYBACK = 286;			//"我们的~s{0}将领~|由于没有战斗对象,撤退返回。"
    public const int ST_BL_OTHERCITY = 287;		//"我们的基地在[0x008B00]{0}也产生战争,请注意!"
    public const int ST_BL_BATTLERESULT = 288;		//"战斗结果：{0}"
    public const int ST_BL_HONURTITLE = 289;		//"荣誉排行"
    public const int ST_BL_BATTLELOGTITLE = 290;		//"最新的战斗日志"
    public const int ST_BL_RESINFOTITLE = 291;		//"资源掠夺报告"
    public const int ST_BL_REWARDTITLE = 292;		//"奖励如下："
    public const int ST_BL_REWARDNONETITLE = 293;		//"无任何奖励"
    public const int ST_BL_UNREADTITLE = 294;		//"未读"
    /// <summary>
    /// Key 295 holds a fixed 500 next to a single placeholder, so only the current count is filled
    /// in. objStr.MAIL_ALL points to this same key.
    /// </summary>
    public const int ST_BL_MESSAGECOUNTTITLE = 295;	//"信箱\n({0}/500)"
    public const int ST_BL_BATTLELOGATTACK = 296;		//"我们进攻了[ri{0}]，胜利了！"
    public const int ST_BL_BATTLELOGBEATTACK = 297;	//"我们的防卫军战胜了[0x8DFFFFff]{0}]的进攻"
    public const int ST_BL_COMEFROM = 298;			//"例行通知"

    /// <summary>
    /// Unlike key 295, key 299 takes two placeholders, so both the count and the limit come from
    /// the caller.
    /// </summary>
    public const int ST_TEXT_MAILBOX = 299;		//"{0}/{1}信箱"
    public const int ST_TEXT_MAIL = 300;		//"信件"
    public const int ST_TEXT_BATTLELOG = 301;	//"战报"
    public const int ST_TEXT_SENDBOX = 302;		//"发件箱"
    
    public const int ST_POWER_UP_TITLE = 303;	//"战力军团重组，战力强化，强化成功率上升"
    public const int ST_POWER_UP_BUTTON_TEXT = 304;	//"选择一种素材(带背景框道具)"
    public const int ST_POWER_UP_TEXT_1 = 305;	//"百分之"
    public const int ST_POWER_UP_TEXT_2 = 306;	//"强化成功"

    /// <summary>
    /// The five increase keys 307 to 311 and the five decrease keys 312 to 316 mirror each other,
    /// so decrease n is increase n plus 5. For example, the 10 percent step is 309 up and 314 down.
    /// </summary>
    public const int ST_POWER_UP_ITEM_UP_1 = 307;	//"强化成功概率增加百分之1"
    public const int ST_POWER_UP_ITEM_UP_2 = 308;	//"强化成功概率增加百分之5"
    public const int ST_POWER_UP_ITEM_UP_3 = 309;	//"强化成功概率增加百分之10"
    public const int ST_POWER_UP_ITEM_UP_4 = 310;	//"强化成功概率增加百分之50"
    public const int ST_POWER_UP_ITEM_UP_5 = 311;	//"强化成功概率增加百分之100"

    public const int ST_POWER_UP_ITEM_DOWN_1 = 312;	//"强化成功概率减少百分之1"
    public const int ST_POWER_UP_ITEM_DOWN_2 = 313;	//"强化成功概率减少百分之5"
    public const int ST_POWER_UP_ITEM_DOWN_3 = 314;	//"强化成功概率减少百分之10"
    public const int ST_POWER_UP_ITEM_DOWN_4 = 315;	//"强化成功概率减少百分之50"
    public const int ST_POWER_UP_ITEM_DOWN_5 = 316;	//"强化成功概率减少百分之100"

    /// <summary>
    /// Main menu buttons 1 to 12 are key 316 + n, so button 9 is 325. Button 11 takes one
    /// placeholder and button 12 takes two.
    /// </summary>
    public const int ST_MAIN_MENU_BUTTON_1 = 317;	//"签到"
    public const int ST_MAIN_MENU_BUTTON_2 = 318;	//"抽奖"
    public const int ST_MAIN_MENU_BUTTON_3 = 319;	//"任务"
    public const int ST_MAIN_MENU_BUTTON_4 = 320;	//"好友"
    public const int ST_MAIN_MENU_BUTTON_5 = 321;	//"活动"
    public const int ST_MAIN_MENU_BUTTON_6 = 322;	//"商城"
    public const int ST_MAIN_MENU_BUTTON_7 = 323;	//"公会"
    public const int ST_MAIN_MENU_BUTTON_8 = 324;	//"邮箱"
    public const int ST_MAIN_MENU_BUTTON_9 = 325;	//"设置"
    public const int ST_MAIN_MENU_BUTTON_10 = 326;	//"退出"
    public const int ST_MAIN_MENU_BUTTON_11 = 327;	//"累计({0})"
    public const int ST_MAIN_MENU_BUTTON_12 = 328;	//"({0}/{1})"

    /// <summary>
    /// Event names 1 to 11 are key 328 + n, and outcome texts 1 to 11 are key 339 + n. Name n and
    /// text n are therefore 11 apart, for example name 329 with text 340 and name 339 with text
    /// 350.
    /// </summary>
    public const int ST_AG_SC_NAME_1 = 329;	//"神偷穆罕默德"
    public const int ST_AG_SC_NAME_2 = 330;	//"巫师贝克汉姆"
    public const int ST_AG_SC_NAME_3 = 331;	//"赌鬼哈维尔"
    public const int ST_AG_SC_NAME_4 = 332;	//"鉴宝专家布拉特"
    public const int ST_AG_SC_NAME_5 = 333;	//"疯狂詹姆斯"
    public const int ST_AG_SC_NAME_6 = 334;	//"僵尸·法兰克"
    public const int ST_AG_SC_NAME_7 = 335;	//"吸血鬼·皮克"
    public const int ST_AG_SC_NAME_8 = 336;	//"熟女·罗纳尔多"
    public const int ST_AG_SC_NAME_9 = 337;	//"神奇女侠米兰"
    public const int ST_AG_SC_NAME_10 = 338;	//"法国插画师罗本"
    public const int ST_AG_SC_NAME_11 = 339;	//"传播福音马特"
    
    public const int ST_AG_SC_TEXT_1 = 340;	//"几乎无懈可击的间谍行动已经实施，你的[0x00ffda]战力[-]已得到加强"
    public const int ST_AG_SC_TEXT_2 = 341;	//"古代的神秘铅弹已经到手，你的[0x00ffda]战力[-]已得到加强"
    public const int ST_AG_SC_TEXT_3 = 342;	//"猛攻很诚信的赌鬼得到500万战资，你的[0x00ffda]战力[-]已得到加强"
    public const int ST_AG_SC_TEXT_4 = 343;	//"你很幸福，这块玉石，价值无限，你的[0x00ffda]战力[-]已得到加强"
    public const int ST_AG_SC_TEXT_5 = 344;	//"你不能拥有这块玉石，他用简单的咒语摧毁了[0x00ffda]部分坦克[-]"
    public const int ST_AG_SC_TEXT_6 = 345;	//"无法拥有没有灵魂的玉石，这块玉石魔法消失导致[0x00ffda]部分坦克[-]失去装备和人员"
    public const int ST_AG_SC_TEXT_7 = 346;	//"幻想术失效，悲惨故事发生，钢铁车队死亡殆尽"
    public const int ST_AG_SC_TEXT_8 = 347;	//"猛攻获得10000多万的财富，值得庆祝，你的[0x00ffda]战力[-]已得到加强"
    public const int ST_AG_SC_TEXT_9 = 348;	//"戴安娜留下了神秘瓶子，第一感觉没用！使用以减少补给消耗"
    public const int ST_AG_SC_TEXT_10 = 349;	//"这个百万富翁很拽，但是没有帮到你。看来，你攻城所需的补给被消耗的更快了。"
    /// <summary>
    /// Key 350 is the last key in this class, and objStr continues the numbering at 351.
    /// </summary>
    public const int ST_AG_SC_TEXT_11 = 350;	//"穆罕默德祝你幸福！同时，神秘的礼物也悄然而至，可以减少几乎所有建筑的消耗。"
}

/// <summary>
/// Other names callers use for text keys. Keys from 351 on are texts of the battle reports and
/// mail lists that ResStr_Index has no key for; they follow its last key in the text table.
/// </summary>
public class ResTextType
{
    /// <summary>
    /// CONNECTING and CONNECT_FAIL take the values 21 and 73 from ResStr_Index, so a caller gets
    /// the same text whichever class it names.
    /// </summary>
    public const int CONNECTING = ResStr_Index.ST_WAITING_CONNECTING;
    public const int CONNECT_FAIL = ResStr_Index.ST_MESSAGE_NETERROR_BUSY;
}

public class Dict
{
    /// <summary>
    /// Dict gives load-dialog names to keys that already exist. LOAD_TITLE is 21, and the three
    /// messages are 42, 43 and 52.
    /// </summary>
    public const int LOAD_TITLE = ResStr_Index.ST_WAITING_CONNECTING;
    public const int LOGIN_LOAD_MSG = ResStr_Index.ST_MESSAGE_NETERROR_LOGIN;
    public const int REGIST_LOAD_MSG = ResStr_Index.ST_MESSAGE_NETERROR_REGISTER;
    public const int CREATE_PLAYER_MSG = ResStr_Index.ST_MESSAGE_NETERROR_ROLE;
}

public enum T_STR_DATA
{
    /// <summary>
    /// Enum members must be compile-time constants, which the const keys are.
    /// (int)T_STR_DATA.Str_Confirm is 126 and Str_Cancel is 127.
    /// </summary>
    Str_Confirm = ResStr_Index.ST_BUTTON_CONFIRM,
    Str_Cancel = ResStr_Index.ST_BUTTON_CANCEL,
}

public class objStr
{
    /// <summary>
    /// The first seven fields rename existing keys, namely 292, 291, 293, 288, 281, 301 and 295, so
    /// they share texts with ResStr_Index.
    /// </summary>
    public const int GLOBAL_CONST_REWARD = ResStr_Index.ST_BL_REWARDTITLE;
    public const int GLOBAL_RESOURCE_TITLE = ResStr_Index.ST_BL_RESINFOTITLE;
    public const int MAIL_DETAIL_NO_AWARDS = ResStr_Index.ST_BL_REWARDNONETITLE;
    public const int MAIL_DETAIL_RESULT = ResStr_Index.ST_BL_BATTLERESULT;
    public const int MAIL_DETAIL_DATETIME = ResStr_Index.ST_BL_BATTLETIME;
    public const int MAIL_DETAIL_BATTLE_REPORT = ResStr_Index.ST_TEXT_BATTLELOG;
    public const int MAIL_ALL = ResStr_Index.ST_BL_MESSAGECOUNTTITLE;

    /// <summary>
    /// objStr's own keys run from 351 to 373 without a gap. Any key added to ResStr_Index after 350
    /// would take a number already used here and so share a text with it.
    /// </summary>
    public const int MAIL_UNREAD = 351;	//"未读({0})"
    public const int MAIL_SENDER = 352;	//"发件人：{0}"
    public const int MAIL_TITLE_GARRISON = 353;	//"驻防{0}"
    public const int MAIL_TITLE_OCCUPY_AFTER = 354;	//"占领{0}"
    public const int MAIL_DETAIL_BATTLE = 355;	//"战斗报告"
    public const int MAIL_DETAIL_DETAIL = 356;	//"战斗详情"
    public const int MAIL_DETAIL_ATTACKER = 357;	//"进攻方：{0}"
    public const int MAIL_DETAIL_DEFENDER = 358;	//"防守方：{0}"
    public const int MAIL_DETAIL_UNIT_NAME = 359;	//"部队"
    public const int MAIL_DETAIL_UNIT_AMOUNT = 360;	//"数量"
    public const int MAIL_DETAIL_UNIT_LOSSES = 361;	//"损失"
    public const int MAIL_DETAIL_UNIT_REST = 362;	//"剩余"
    /// <summary>
    /// This text takes three placeholders: a place name, then its two coordinates.
    /// </summary>
    public const int MAIL_DETAIL_MAP_LOC = 363;	//"位置：{0}({1},{2})"
    public const int MAIL_DETAIL_AWARDS = 364;	//"获得荣誉：{0}"
    public const int MAIL_DETAIL_OCCUPY_AFTER = 365;	//"我们占领了这块土地。"
    public const int MAIL_DETAIL_GARRISON = 366;	//"我们的部队在此驻防。"
    public const int MAIL_DETAIL_MAIL_TITLE_FIELD_UNIT_BATTLE = 367;	//"我们与野外部队交战。"
    public const int MAIL_DETAIL_MAIL_TITLE_ARSENAL_BATTLE = 368;	//"我们进攻了军火库。"
    public const int MAIL_DETAIL_CAPITURE = 369;	//"占领成功"
    public const int MAIL_DETAIL_GARRISON_BATTLE = 370;	//"驻防战斗"
    public const int MAIL_DETAIL_GARRISON_RETREAT = 371;	//"驻军撤退"
    public const int MAIL_DETAIL_MAIL_TITLE_FIELD_UNIT_BATTLE_KILL = 372;	//"歼灭野外部队"
    public const int MAIL_DETAIL_MAIL_TITLE_ARSENAL = 373;	//"攻占军火库"
}
