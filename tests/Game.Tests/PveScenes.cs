// What the PVE tests add to a TestGame: the server's replies for a level 5 player who can fight
// level 3 (Replies), and the way in (EnterBattleLevel): the start path, City Base, its battle-level
// button, with the scenes the PVE jobs go through (BattleLevel, then "6vs6": the turn-based battle
// or 6vs6RealTime) built from TestScenes/ when the game loads them.
using System;
using LitJson;
using UnityEngine;

static class PveScenes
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

    /// <summary>Sets the replies: the passport login's player at level 5 (the project's own 1011, changed), resources (1021), tanks (1025).</summary>
    public static void Replies(GameServer server)
    {
        JsonData passport = JsonMapper.ToObject(NetworkDebugCmd.GetDebugCmdStr(1010))["body"];
        passport["player"]["level"] = 5;
        server.SetReply(1010, passport.ToJson());
        server.SetReply(1020, Resources1021);
        server.SetReply(1024, Tanks1025);
    }

    /// <summary>
    /// Signs in, enters City Base and clicks its battle-level button (MenuUIControl.ShowBattleLevel:
    /// game state 22), then runs until the BattleLevel scene is up. battle is the scene built when
    /// the game loads "6vs6".
    /// </summary>
    public static void EnterBattleLevel(TestGame game, string battle = "6vs6")
    {
        BuildOnLoad(battle);
        if (!game.SignIn()) throw new InvalidOperationException("sign-in failed:\n" + string.Join("\n", game.Steps));
        CityBaseScene.Click(CityBaseScene.Enter().MainBottom.m_battleLevelButton.gameObject);
        if (!Engine.RunUntil(() => Engine.LoadedLevel == "BattleLevel" && UnityEngine.Object.FindObjectOfType(typeof(LevelChapterUI)) != null, 5))
            throw new TimeoutException("the BattleLevel scene did not come");
        Engine.RunFor(0.5f);
    }

    /// <summary>From now on builds the BattleLevel scene, and battle for "6vs6", when the game loads them.</summary>
    public static void BuildOnLoad(string battle = "6vs6")
    {
        Engine.LevelLoaded += name =>
        {
            // A scene file's root is inactive: its copy takes the root's own name (not "(Clone)",
            // since replies reach their handlers by object name), then wakes.
            if (name != "BattleLevel" && name != "6vs6") return;
            GameObject scene = (GameObject)Resources.Load("TestScenes/" + (name == "6vs6" ? battle : name));
            GameObject root = (GameObject)UnityEngine.Object.Instantiate(scene);
            root.name = scene.name;
            root.SetActive(true);
        };
    }
}
