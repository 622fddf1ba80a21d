/*
 * Scene name constants. Each value must equal a scene name in the build exactly, including case
 * and spaces, so that loading a scene by name finds it.
 */
using UnityEngine;

/// <summary>  
/// 场景名字定义表  
/// </summary>
public class SCENES_NAME
{
    public const string START = "Start";
    public const string LOGIN = "LoginUI";
    public const string SYNC_DATA = "SyncData";
    /// <summary>
    /// A load looks for the value, not the constant name, so MAIN_MENU loads the scene named "City
    /// Base", space included.
    /// </summary>
    public const string MAIN_MENU = "City Base";
    public const string DEBUG_CONFIG = "DebugConfig";
	public const string BATTLE = "6vs6";
	public const string EDIT_LINEUP = "Formation3D";
	public const string SELECT_LINEUP = "Formation2D";
    public const string LOADING = "Loading";
    public const string WAREHOUSE = "Warehouse";
    public const string GARAGE_STORE = "GarageStore";
    public const string GARAGE_MANAGE = "Garage";
    public const string STAR_EXPLORE = "StarExplore";



    //Loading战略地图
    public const string CAMPAIGN = "Campaign";

	//基地战斗
	public const string BASEPILLAGE = "BasePillage";

    //敌方基地
    public const string ENEMY_GARAGE = "EnemyGarage";

    public const string ENEMY_CITY = "City_enemy";


	//战斗场景
	public const string BATTLE_SCENE = "BattleScene_";

    //剧情场景
    public const string STORY_SCENE = "Story";

    //竞技场
    public const string ATHLETICS = "Athletics";
    //卡通场景
    public const string CARTOON = "Cartoon";
    //竞技排行界面
    public const string PVPMAP = "PVPMap";
    //普通关卡进入界面
    public const string BATTLE_LEVEL = "BattleLevel";

    //军团界面
    public const string ARMY_GROUP = "Juntuan";

    //排行界面
    public const string RANK = "Rank";
    

}
