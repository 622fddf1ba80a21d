// A game for the PVE tests: the stand-in server, the objects the Start scene leaves behind
// (GameControl with its login root, the icon atlas), the player's data synced from the server as
// the Loading scene syncs it, and the scenes the PVE jobs go through, built from TestScenes/ when
// the game loads them.
using System;
using System.Linq;
using UnityEngine;

sealed class PveGame : IDisposable
{
    /// <summary>The player's resources and campaign: level 3 reached, levels 1 and 2 won with 3 and 2 stars.</summary>
    public const string Resources1021 = @"{""res_code"":0,""nowtime"":1442962199,
        ""base_value"":{""crystal"":5000,""ironore"":600,""oil"":600,""leadore"":600,""titanium"":12,""gold"":70,""physical"":10},
        ""base_extend"":{""prestige"":0,""daily_military"":0,""total_military"":0,""military"":0,""protect_res"":0},
        ""levels"":{""level_id"":3,""StarsStr"":""3,2"",""DrawsStr"":""""}}";

    /// <summary>The player's tanks: 30 tanks, 20 tank destroyers, 10 rocket launchers.</summary>
    public const string Tanks1025 = @"{""res_code"":0,""tankgroup"":[
        {""tempid"":1001,""cnt"":30,""attack"":0,""blood"":0,""precision"":0,""crit"":0,""crush_armor"":0,""dodge"":0,""armor"":0,""protect"":0,""blast_injury_rate"":0,""toughness_rate"":0,""combos_rate"":0},
        {""tempid"":2002,""cnt"":20,""attack"":0,""blood"":0,""precision"":0,""crit"":0,""crush_armor"":0,""dodge"":0,""armor"":0,""protect"":0,""blast_injury_rate"":0,""toughness_rate"":0,""combos_rate"":0},
        {""tempid"":4002,""cnt"":10,""attack"":0,""blood"":0,""precision"":0,""crit"":0,""crush_armor"":0,""dodge"":0,""armor"":0,""protect"":0,""blast_injury_rate"":0,""toughness_rate"":0,""combos_rate"":0}],
        ""defensiveGroup"":[],""repairGroup"":[],""tankFactory"":[],""modShop"":[],""troopgroup"":[],""troopSending"":[],""troopDefend"":[],""lg_tp_seting"":0}";

    public readonly GameServer Server = new GameServer();

    /// <summary>The scene built for "6vs6": the turn-based battle, or "6vs6RealTime".</summary>
    public string Battle6vs6 = "6vs6";

    public PveGame()
    {
        Server.SetReply(1020, Resources1021);
        Server.SetReply(1024, Tanks1025);
        Server.SetReply(1138, @"{""res_code"":0,""serverTime"":1442962300}");
        Engine.LevelLoaded += BuildScene;
        NetworkUtil.m_loginUrl = Server.Address;
        NetworkUtil.SetServerUrl(Server.Address);
        GameObject control = new GameObject("GameControl");
        control.AddComponent<GameControl>().m_loginRoot = new GameObject("LoginRoot");
        new GameObject("NGUIAltasManager").AddComponent<NGUIAltasManager>();
        // The player's level, as the passport login's reply (1011) sets it.
        User.m_playerInfo.level = 5;
        Engine.RunFrame();
    }

    /// <summary>
    /// Syncs resources and campaign progress (1020), technologies (1040) and tanks (1024) from the
    /// server's replies, as the Loading scene's SyncData does.
    /// </summary>
    public void Sync()
    {
        bool resources = false, techs = false, tanks = false;
        CommonNetwork.GetInstance().SyncResourceData(code => resources = true);
        Engine.RunUntil(() => resources, 5);
        NetManager.Instance.TechnologyNet.onBuildingSyn = () => techs = true;
        NetManager.Instance.TechnologyNet.RequestBuildingDataSyn();
        Engine.RunUntil(() => techs, 5);
        NetManager.Instance.TankFactoryNet.onUserTankSync = () => tanks = true;
        NetManager.Instance.TankFactoryNet.RequestGetUserTankData();
        Engine.RunUntil(() => tanks, 5);
        if (!resources || !techs || !tanks) throw new InvalidOperationException("sync failed: " + Errors());
    }

    /// <summary>
    /// A scene file's root is inactive: its copy takes the root's own name (not "(Clone)", since
    /// replies reach their handlers by object name), then wakes.
    /// </summary>
    void BuildScene(string name)
    {
        GameObject scene = Resources.Load("TestScenes/" + (name == "6vs6" ? Battle6vs6 : name)) as GameObject;
        if (scene == null) return;
        GameObject root = (GameObject)UnityEngine.Object.Instantiate(scene);
        root.name = scene.name;
        root.SetActive(true);
    }

    /// <summary>Clicks an object as NGUI does: its OnClick message.</summary>
    public static void Click(Component c) => c.gameObject.SendMessage("OnClick");

    public static T Find<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    public static string Errors() => string.Join("\n", Engine.Errors.Select(e =>
        e.Kind + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.") && !l.Contains("Xunit")).Take(6))));

    /// <summary>Fails with what the game logged as an error or threw.</summary>
    public static void AssertNoErrors()
    {
        if (Engine.Errors.Count > 0) throw new Xunit.Sdk.XunitException("the game logged errors:\n" + Errors());
    }

    public void Dispose() => Server.Dispose();
}
