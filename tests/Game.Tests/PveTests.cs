// Battle a level, raid a level, play a battle, from the BattleLevel scene
// (entered from City Base after the start path, PveScenes) through the army panel, the stand-in
// server's 1056/1057 and the 6vs6 scene.
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the PVE flows inside a Sandbox: each test builds a TestGame, sets server replies through
/// PveScenes.Replies and its own SetReply calls, then moves through BattleLevel, a level's details
/// and the army panel by sending NGUI OnClick messages and advancing the engine with RunFor,
/// RunFrame and RunUntil. The helpers stack: OpenLevel enters the scene and opens a level,
/// AttackLevel3 goes on to the army panel, and PlayLevel3 fills the formation, attacks and waits
/// for the result screen. Assertions read back the requests the server recorded, the static User
/// state and the list of loaded scenes. Every test ends with AssertNoErrors, so any error the game
/// logged fails it.
/// </summary>
public class PveTests
{
    /// <summary>Goes to the BattleLevel scene, opens chapter 1 and a level's details.</summary>
    static LevelInfoUI OpenLevel(TestGame game, int level, string battle = "6vs6")
    {
        // EnterBattleLevel already throws on a failed sign-in or a timeout, so the assertion below
        // only restates that the scene is up.
        PveScenes.EnterBattleLevel(game, battle);
        Assert.Equal("BattleLevel", Engine.LoadedLevel);
        LevelChapterUI chapters = Find<LevelChapterUI>();
        // Chapter 1 is the first child of the chapter list; the short RunFor lets its level list
        // open before BattleLevelUI is looked up.
        Click(chapters.m_content.transform.GetChild(0).GetComponent<ChapterItemUI>().m_chapterSprite);
        Engine.RunFor(0.2f);
        BattleLevelUI levels = Find<BattleLevelUI>();
        // level is 1-based: level 3 is child 2. The list must hold at least that many items, or
        // GetChild throws.
        Click(levels.m_ListContent.transform.GetChild(level - 1).GetComponent<LevelItemUI>());
        Engine.RunFor(0.2f);
        // FindObjectOfType returns only an active object, so this is null if the details panel did
        // not open.
        return Find<LevelInfoUI>();
    }

    /// <summary>Level 3's details, then its attack button: the army panel.</summary>
    static ArmyUI AttackLevel3(TestGame game, string battle = "6vs6")
    {
        Click(OpenLevel(game, 3, battle).m_attackButton);
        Engine.RunFor(0.2f);
        return Find<ArmyUI>();
    }

    /// <summary>Attacks level 3 with the strongest formation and plays the battle to its result screen.</summary>
    static ResultUI PlayLevel3(TestGame game)
    {
        FormationAttackContent formation = AttackLevel3(game).m_FormationAttackContent;
        // Auto power fills the six slots before the attack; without it the attack stops at the
        // no-tank prompt that NoPhysicalOrNoTankStopsTheAttackAndThePromptBuysEnergy checks.
        Click(formation.m_ButtonAutoPower);
        Click(formation.m_ButtonAttack);
        // RunUntil's result is ignored here; the Assert on the next line reports the scene that
        // did load.
        Engine.RunUntil(() => Engine.LoadedLevel == "6vs6", 10);
        Assert.Equal("6vs6", Engine.LoadedLevel);
        // ResultUI is looked up as soon as 6vs6 loads, so its own object must already be active
        // while its win and lose children stay hidden.
        ResultUI result = Find<ResultUI>();
        // Up to 300 seconds of game time for the turn-based battle; a timeout still returns, and
        // the callers assert which of the two screens is showing.
        Engine.RunUntil(() => result.m_winWinUI.gameObject.activeSelf || result.m_loseWinUI.gameObject.activeSelf, 300);
        return result;
    }

    /// <summary>The project's expected 1057 (data/tools/testcmd), changed.</summary>
    static string Battle1057(System.Action<JsonData> change)
    {
        // Only the file's first line is used, with a closing brace appended, so that line must be
        // one JSON object missing exactly its last brace.
        string line = File.ReadAllLines(Path.Combine(Engine.ResourcesRoot, "data/tools/testcmd.txt"))[0] + "}";
        JsonData body = JsonMapper.ToObject(line)["body"];
        // change edits the parsed body in place before it is serialized, so a test alters only the
        // fields it needs, such as one side's stacks or the result.
        change(body);
        return body.ToJson();
    }

    /// <summary>Clicks an object as NGUI does: its OnClick message.</summary>
    static void Click(Component c) => c.gameObject.SendMessage("OnClick");

    /// <summary>
    /// The cast comes after the lookup, so a missing component gives null rather than an exception.
    /// </summary>
    static T Find<T>() where T : Component => (T)Object.FindObjectOfType(typeof(T));

    /// <summary>Fails with what the game logged as an error or threw.</summary>
    static void AssertNoErrors()
    {
        // Each error is listed as its kind and message plus at most six stack lines, skipping
        // System and Xunit frames; a null stack trace counts as empty.
        if (Engine.Errors.Count > 0)
            throw new Xunit.Sdk.XunitException("the game logged errors:\n" + string.Join("\n", Engine.Errors.Select(e => e.Kind + ": " + e.Message + "\n" +
                string.Join("\n", (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.") && !l.Contains("Xunit")).Take(6)))));
    }

    /// <summary>
    /// Passes only if no log message holds the game's mismatch text, which the game writes when its
    /// own battle result differs from the server's.
    /// </summary>
    static bool ClientMatchedServer() => !Engine.Logs.Any(l => l.Message.Contains("客户端与服务器结果不一至"));

    [Fact]
    public void BattleALevel() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        LevelInfoUI info = OpenLevel(game, 3);
        Assert.Equal(5, User.m_playerInfo.level);
        // The expected label is built from the level config through the same ConvertIntToKMGString
        // the game uses, so it checks which stacks count toward the enemy power, not the number's
        // formatting.
        Assert.Equal("[FDC50A]敌军战力：" + Util.ConvertIntToKMGString(LevelPower(3)) + "[-]", info.m_troopsPowerLabel.text);
        Click(info.m_attackButton);
        Engine.RunFor(0.2f);
        ArmyUI army = Find<ArmyUI>();
        FormationAttackContent formation = army.m_FormationAttackContent;
        // The attack route opens the panel as AttackPVE: the attack tab shows, defend hides, and
        // the raid button stays hidden.
        Assert.Equal(ArmyUI.ArmyUIType.AttackPVE, army._currentUIType);
        Assert.True(formation.gameObject.activeSelf);
        Assert.False(army.m_FormationDefendContent.gameObject.activeSelf);
        Assert.False(formation.m_ButtonSaodang.gameObject.activeSelf);

        Click(formation.m_ButtonAutoPower);
        // Each slot gets 9, so the three stacks from Tanks1025 give 9 of 10 rocket launchers, 27
        // of 30 tanks and 18 of 20 tank destroyers.
        Assert.Equal(new[] { "火箭炮", "59式坦克", "59式坦克", "59式坦克", "歼击车", "歼击车" },
            formation.FormationTankItemArray.Select(t => t.m_TankName.text).ToArray());
        Assert.All(formation.FormationTankItemArray, t => Assert.Equal("9", t.m_TankCount.text));

        Click(formation.m_ButtonAttack);
        Engine.RunUntil(() => Engine.LoadedLevel == "6vs6", 10);

        // Single also checks that the attack sent 1056 exactly once.
        JsonData request = game.Server.Requests.Single(r => (int)r["cmd"] == 1056)["body"];
        Assert.Equal(3, (int)request["level_id"]);
        // The tempids follow the panel order (4002 rocket launcher, 1001 tank, 2002 tank
        // destroyer), and slots 0 to 5 follow the panel positions.
        Assert.Equal(new[] { 4002, 1001, 1001, 1001, 2002, 2002 }, request["data"].Cast<JsonData>().Select(d => (int)d["tempid"]).ToArray());
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, request["data"].Cast<JsonData>().Select(d => (int)d["slot"]).ToArray());
        // Energy goes from 10 to 9: one point for the attack.
        Assert.Equal(9, User.m_resource.physical);
        // With no 1056 reply set here, these stars and the next level id come from the server's
        // default battle reply: 3 stars on level 3 and the campaign moved on to level 4.
        Assert.Equal(3, User.m_battleLevel.GetLevelStar(1, 3));
        Assert.Equal(4, User.m_battleLevel.currentLevelId);
        // SkipWhile drops the sign-in and City Base scenes, so this checks that a Loading scene
        // sits between BattleLevel and the battle.
        Assert.Equal(new[] { "BattleLevel", "Loading", "6vs6" }, Engine.LoadedLevels.SkipWhile(l => l != "BattleLevel").ToArray());
        // State 5 is the battle's state, unlike the 22 that LoseABattle expects back on
        // BattleLevel.
        Assert.Equal(5, GameControl.GetInstance().GetState());
        Assert.False(army.gameObject.activeSelf);
        AssertNoErrors();
    });

    /// <summary>
    /// Sums the fight power of the level's positions 1, 2, 4 and 5, taking its config row at level
    /// - 1 and mapping each level tank id to its tank template; each stack's power is truncated to
    /// int before it is added.
    /// </summary>
    static int LevelPower(int level)
    {
        BattleLevelInfo info = BattleLevelConfig.Instance.m_battleLevelList[level - 1];
        int power = 0;
        foreach (var (id, count) in new[] { (info.position1TankId, info.position1TankNum), (info.position2TankId, info.position2TankNum),
            (info.position4TankId, info.position4TankNum), (info.position5TankId, info.position5TankNum) })
            power += (int)new TankFormationData { TankId = LevelTankConfig.Instance.GetLevelTank(id).tankTemplateId, Count = count }.m_FightPower;
        return power;
    }

    [Fact]
    public void NoPhysicalOrNoTankStopsTheAttackAndThePromptBuysEnergy() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // Energy 0 makes the energy check fail once the formation has tanks.
        game.Server.SetReply(1020, PveScenes.Resources1021.Replace(@"""physical"":10", @"""physical"":0"));
        FormationAttackContent formation = AttackLevel3(game).m_FormationAttackContent;
        MessageTip tip = CommonUIManager.Instance.m_messageTip;

        // With an empty formation the tank check is hit first, so this prompt comes before any
        // energy check.
        Click(formation.m_ButtonAttack);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("没有坦克上阵，请上阵坦克！", tip.m_messageLabel.text);
        Engine.RunFrame();
        Click(tip.m_confirmButton);
        Assert.False(tip.gameObject.activeSelf);

        // Now that the formation has tanks, the same attack reaches the energy prompt.
        Click(formation.m_ButtonAutoPower);
        Click(formation.m_ButtonAttack);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("能量不足，是否购买能量?", tip.m_messageLabel.text);
        Engine.RunFor(1);
        // Neither attack sent 1056 or left BattleLevel.
        Assert.DoesNotContain(1056, game.Server.Commands);
        Assert.Equal("BattleLevel", Engine.LoadedLevel);

        // The prompt buys energy: its 1103 reaches the army network that sent 1102.
        Click(tip.m_confirmButton);
        Engine.RunFrame();
        Engine.RunFrame();
        Click(tip.m_confirmButton);
        // Energy goes from 0 to 5 and gold from 70 to 65, so this purchase trades 5 gold for 5
        // energy.
        Assert.True(Engine.RunUntil(() => User.m_resource.physical == 5, 5f));
        Assert.Equal(70 - 5, User.m_resource.gold.currentValue);
        AssertNoErrors();
    });

    [Fact]
    public void ChooseTheTanksOfASlot() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // The server's battle: the one stack sent, and what is left of it.
        game.Server.SetReply(1056, Battle1057(body =>
        {
            // The fifth stack of the default player side is kept alone, moved to position 0, and
            // size is set to 1 to match.
            JsonData destroyers = body["u"]["t"][4];
            destroyers["position"] = 0;
            body["u"]["t"].Clear();
            body["u"]["t"].Add(destroyers);
            body["u"]["size"] = 1;
            // lastamytk reports all 9 tank destroyers left in slot 0, the same stack the client
            // sends.
            body["lastamytk"] = JsonMapper.ToObject(@"[{""tempid"":2002,""cnt"":9,""slot"":0}]");
            body["repairdie"] = JsonMapper.ToObject("[]");
        }));
        FormationAttackContent formation = AttackLevel3(game).m_FormationAttackContent;
        // The formation is still empty here, since auto power was not clicked; clicking slot 0
        // opens the tank selection.
        Click(formation.FormationTankItemArray[0]);
        ArmyTankSelectMessageUI select = MessageControl.Instance.m_ArmyTankSelectMessageUI;
        Assert.True(select.gameObject.activeSelf);
        Transform table = select.m_ArmyTable.transform;
        ArmyTankItem[] items = Enumerable.Range(0, table.childCount).Select(i => table.GetChild(i).GetComponent<ArmyTankItem>()).ToArray();
        // The choices list tank, tank destroyer, then rocket launcher, the order of tempids in
        // Tanks1025.
        Assert.Equal(new[] { "59式坦克", "歼击车", "火箭炮" }, items.Select(i => i.m_TankName.text).ToArray());

        Click(items[1]);
        // Selecting the tank destroyers fills the slot's 9 from the 20 owned.
        Assert.Equal(9, items[1].SelectCount);
        Click(select.m_ButtonConfirm);
        Assert.False(select.gameObject.activeSelf);
        Assert.Equal("歼击车", formation.FormationTankItemArray[0].m_TankName.text);
        Assert.Equal("9", formation.FormationTankItemArray[0].m_TankCount.text);

        Click(formation.m_ButtonAttack);
        Engine.RunUntil(() => Engine.LoadedLevel == "6vs6", 10);
        JsonData data = game.Server.Requests.Single(r => (int)r["cmd"] == 1056)["body"]["data"];
        // Only the filled slot is sent: one stack, not six.
        Assert.Equal(1, data.Count);
        Assert.Equal(new[] { 2002, 9, 0 }, new[] { (int)data[0]["tempid"], (int)data[0]["cnt"], (int)data[0]["slot"] });
        AssertNoErrors();
    });

    [Fact]
    public void ArmyPanelShowsTheTabItIsOpenedOn() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        PveScenes.EnterBattleLevel(game);
        // The panel is opened on Tab2 straight from BattleLevel, outside the attack route, so its
        // type is DefendUI and the attack toggle hides.
        MenuUIControl.Instance.ShowArmyDefendUI(TabType.Tab2);
        Engine.RunFrame();
        ArmyUI army = Find<ArmyUI>();
        Assert.Equal(ArmyUI.ArmyUIType.DefendUI, army._currentUIType);
        Assert.True(army.m_TaskArmyContent.gameObject.activeSelf);
        Assert.False(army.m_FormationDefendContent.gameObject.activeSelf);
        Assert.False(army.m_ArmyAttackToggle.gameObject.activeSelf);
        // The player has no troops out, so the task tab shows its empty label.
        Assert.Equal("没有任务", army.m_TaskArmyContent.m_LabelNone.text);

        // Each toggle shows its own content and hides the one shown before it.
        Click(army.m_RepairToggle.m_ToggleObj);
        Assert.True(army.m_RepairTankContent.gameObject.activeSelf);
        Assert.False(army.m_TaskArmyContent.gameObject.activeSelf);

        Click(army.m_ArmySetToggle.m_ToggleObj);
        Assert.True(army.m_FormationDefendContent.gameObject.activeSelf);
        Assert.False(army.m_RepairTankContent.gameObject.activeSelf);

        // Closing through the common background's close object hides the whole panel.
        Click(army.m_CommonBgUI.m_CloseObj.transform);
        Assert.False(army.gameObject.activeSelf);
        AssertNoErrors();
    });

    [Fact]
    public void PlayABattle() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        ResultUI result = PlayLevel3(game);
        BattleController battle = Find<BattleController>();
        // Both sides' leaders come from the same MapBatlle1 component of the turn-based scene.
        TankLeader1 player = Find<MapBatlle1>().m_playerTank, enemy = Find<MapBatlle1>().m_enemyTank;

        Assert.True(result.m_winWinUI.gameObject.activeSelf);
        Assert.True(ClientMatchedServer(), "the client's result differs from the server's");
        Assert.True(enemy.GetAllDead());
        Assert.False(player.GetAllDead());
        // The battle took more than one turn, and the turn label shows the final turn number.
        Assert.True(battle.m_curTurn > 1);
        Assert.Equal("剩余回合 " + battle.m_curTurn, Find<BattleUI>().m_turnLabel.text);
        // At least one of the player's six slots holds a damaged tank; GetTank may give null for
        // an empty slot, which the predicate skips.
        Assert.Contains(Enumerable.Range(1, 6).Select(player.GetTank), t => t != null && t.m_tankData.m_hp < t.m_tankData.m_maxHp);
        Assert.Equal(1, player.m_bf.GetBf(0, (int)USE_TYPE.ATTACK).m_Id);
        Assert.Equal(2, player.m_bf.GetBf(0, (int)USE_TYPE.CRIT).m_Id);
        // Each skill's ready effect replaces the last one under its tank.
        Assert.All(player.m_tankObjs.Concat(enemy.m_tankObjs), t => Assert.True(t.transform.Find("SkillUIPosition").childCount <= 1));

        WinnerWinUI win = result.m_winWinUI;
        // Experience, prestige and the item name come from the server's battle reply as the win
        // screen shows them.
        Assert.Equal("50", win.m_expTr.Find("Label").GetComponent<UILabel>().text);
        Assert.Equal("8", win.m_shengwangTr.Find("Label").GetComponent<UILabel>().text);
        Assert.Equal("指挥书", win.m_toolsTr1.Find("tile").GetComponent<UILabel>().text);
        // The third star is checked only after a second passes, once the win screen has shown it.
        Engine.RunFor(1);
        Assert.True(win.m_startTr.Find("3").gameObject.activeSelf);

        win.CloseUI();
        Engine.RunFor(0.5f);
        Assert.Equal("BattleLevel", Engine.LoadedLevel);
        BattleLevelUI levels = Find<BattleLevelUI>();
        Assert.NotNull(levels);
        // Child 3 is level 4, now unlocked; child 2 is level 3, now showing three stars.
        Assert.False(levels.m_ListContent.transform.GetChild(3).GetComponent<LevelItemUI>().m_lockFlag.activeSelf);
        Assert.True(levels.m_ListContent.transform.GetChild(2).GetComponent<LevelItemUI>().m_star.m_star3.activeSelf);
        Assert.False(User.m_battleLevel.isBattle);
        AssertNoErrors();
    });

    [Fact]
    public void LoseABattle() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        game.Server.SetReply(1056, Battle1057(body =>
        {
            // The enemy stacks are four times larger, and result 1 with 0 stars makes the server's
            // battle a loss, which ClientMatchedServer checks the client also reached.
            foreach (JsonData tank in body["e"]["t"]) tank["number"] = (int)tank["number"] * 4;
            body["result"] = 1;
            body["extra_data"]["star"] = 0;
        }));
        ResultUI result = PlayLevel3(game);

        Assert.True(result.m_loseWinUI.gameObject.activeSelf);
        Assert.False(result.m_winWinUI.gameObject.activeSelf);
        Assert.True(ClientMatchedServer(), "the client's result differs from the server's");
        Assert.True(Find<MapBatlle1>().m_playerTank.GetAllDead());
        // After a loss the campaign stays at level 3.
        Assert.Equal(3, User.m_battleLevel.currentLevelId);

        // The lose screen's first action goes back to BattleLevel with game state 22, the state of
        // the battle-level button.
        result.m_loseWinUI.OnClickAction1();
        Engine.RunFor(0.5f);
        Assert.Equal("BattleLevel", Engine.LoadedLevel);
        Assert.Equal(22, GameControl.GetInstance().GetState());
        AssertNoErrors();
    });

    [Fact]
    public void RealTimeBattleSyncsItsTickAndSendsItsResult() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // This 502 reply carries result 2, which becomes the battle result checked at the end.
        game.Server.SetReply(502, @"{""res_code"":0,""result"":2,""reward"":{""getgold"":0,""level"":5,""exp"":0},""loot"":[]}");
        game.Server.SetReply(1056, Battle1057(body =>
        {
            // Both sides are emptied, so the real-time battle has no stacks to fight.
            foreach (string side in new[] { "u", "e" })
            {
                body[side]["t"].Clear();
                body[side]["size"] = 0;
            }
            body["lastamytk"].Clear();
            body["repairdie"].Clear();
        }));
        // The real-time scene is built in place of 6vs6 when the game loads that name.
        FormationAttackContent formation = AttackLevel3(game, "6vs6RealTime").m_FormationAttackContent;
        Click(formation.m_ButtonAutoPower);
        Click(formation.m_ButtonAttack);
        Engine.RunUntil(() => Engine.LoadedLevel == "6vs6", 10);
        MapBattle map = Find<MapBattle>();
        Assert.NotNull(map);

        // The code never starts this map: Tank.MoveDone calls MapBatlle1's CountFps, and Tank reads
        // TankLeader1, so the sides have no tanks here. The test makes the call. The battle clock
        // (m_battleTickTime) is never set, so it runs out on the first frame of the battle.
        map.CountFps(true);
        Engine.RunUntil(() => game.Server.Commands.Contains(502), 5);
        JsonData fps = game.Server.Requests.Single(r => (int)r["cmd"] == 506)["body"];
        // tickTime is the frame length in units of 1/10000 s: a 0.02 s frame gives 200.
        Assert.Equal((int)(Engine.FrameSeconds * 10000), (int)fps["tickTime"]);
        JsonData result = game.Server.Requests.Single(r => (int)r["cmd"] == 502)["body"];
        // Sent on timeout as a draw with timeOut 1 and an empty skill list.
        Assert.Equal((int)BattleData.BATTLE_RESULT.DRAW, (int)result["result"]);
        Assert.Equal(1, (int)result["timeOut"]);
        Assert.Equal(0, result["skill"].Count);
        Engine.RunFor(0.5f);
        Assert.Equal(2, BattleData.GetInstance().m_battleResult);
        Assert.False(TankLeader.s_isBattle);
        AssertNoErrors();
    });

    [Fact]
    public void RaidALevel() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // The repair group holds 1 tank and 2 tank destroyers, which the first raid repairs.
        game.Server.SetReply(1024, PveScenes.Tanks1025.Replace("\"repairGroup\":[]", "\"repairGroup\":[{\"tempid\":1001,\"cnt\":1,\"slot\":0},{\"tempid\":2002,\"cnt\":2,\"slot\":0}]"));
        // Level 1 has 3 stars in Resources1021, so its raid button opens the army panel.
        LevelInfoUI info = OpenLevel(game, 1);
        Click(info.m_raidsButton);
        Engine.RunFor(0.2f);
        ArmyUI army = Find<ArmyUI>();
        FormationAttackContent formation = army.m_FormationAttackContent;
        // The raid route opens the panel as AttackSaodang: raid button shown, attack button
        // hidden.
        Assert.Equal(ArmyUI.ArmyUIType.AttackSaodang, army._currentUIType);
        Assert.True(formation.m_ButtonSaodang.gameObject.activeSelf);
        Assert.False(formation.m_ButtonAttack.gameObject.activeSelf);

        Click(formation.m_ButtonAutoPower);
        Click(formation.m_ButtonSaodang);
        LevelRaidsUI raids = Find<LevelRaidsUI>();
        Assert.NotNull(raids);
        Assert.False(army.gameObject.activeSelf);

        // The first raid repairs 1 tank and 2 tank destroyers with crystal; its battle loses as
        // many. Stop during the second one's countdown, which drops its prepared entry.
        Engine.RunUntil(() => LevelRaidsUtil.Instance.raidsResultList.Count == 2, 20);
        Assert.True(raids.m_countdownTip.activeSelf);
        Click(raids.m_stopRaidsButton);
        Engine.RunFor(1.5f);
        Assert.Equal("停止扫荡", CommonUIManager.Instance.m_bannerTip.m_messageLabel.text);
        Engine.RunFor(5);

        // After the first 1076 repair, exactly one 1056 was sent; the second raid stopped before
        // its battle request.
        Assert.Equal(new[] { 1076, 1056 }, game.Server.Commands.SkipWhile(c => c != 1076).Where(c => c == 1076 || c == 1056).ToArray());
        Assert.All(game.Server.Requests.Where(r => (int)r["cmd"] == 1056), r => Assert.Equal(1, (int)r["body"]["level_id"]));
        // 5000 - (20 * 1 + 30 * 2) = 4920: the repair costs 20 crystal for the tank and 30 for
        // each tank destroyer, taken once.
        Assert.Equal(5000 - (20 * 1 + 30 * 2), User.m_resource.crystal.currentValue);
        // One raid ran, so energy went from 10 to 9.
        Assert.Equal(9, User.m_resource.physical);
        Assert.Equal("BattleLevel", Engine.LoadedLevel);

        RaidsItemUI first = raids.m_scrollContent.transform.Find("RaidsItem_0").GetComponent<RaidsItemUI>();
        Assert.Equal("[40CEFE]第1次扫荡[-]", first.m_titleLabel.text);
        Assert.True(first.m_raidsResultObj.activeSelf);
        Assert.Equal(3, first.m_rewardList.transform.childCount);
        Assert.Equal(2, first.m_consumeTankList.transform.childCount);
        // 80 is that one repair's crystal, 20 + 60, shown in red.
        Assert.Equal("[FE0000]80[-]", first.m_consumeResContentLabel.text);
        // Only the first raid's entry is left, since stopping dropped the second.
        Assert.Equal(1, raids.m_scrollContent.transform.childCount);
        Assert.False(raids.m_stopRaidsButton.gameObject.activeSelf);
        AssertNoErrors();
    });

    [Fact]
    public void RaidNeedsThreeStars() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // Level 2 has only 2 stars in Resources1021, so the raid button shows a prompt and no army
        // panel opens.
        Click(OpenLevel(game, 2).m_raidsButton);
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("获得本关三星评价可进行关卡扫荡", tip.m_messageLabel.text);
        Assert.Null(Find<ArmyUI>());
        AssertNoErrors();
    });

    [Fact]
    public void RaidStopsWhenTheEnergyRunsOut() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // With 1 energy, one raid runs and the next finds none left.
        game.Server.SetReply(1020, PveScenes.Resources1021.Replace(@"""physical"":10", @"""physical"":1"));
        Click(OpenLevel(game, 1).m_raidsButton);
        Engine.RunFor(0.2f);
        FormationAttackContent formation = Find<ArmyUI>().m_FormationAttackContent;
        Click(formation.m_ButtonAutoPower);
        Click(formation.m_ButtonSaodang);
        LevelRaidsUI raids = Find<LevelRaidsUI>();

        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(Engine.RunUntil(() => tip.gameObject.activeSelf, 20));
        Assert.Equal("体力不足，已停止扫荡。", tip.m_messageLabel.text);
        Assert.Equal(0, User.m_resource.physical);
        // Only the one raid that had energy produced a result.
        Assert.Single(LevelRaidsUtil.Instance.raidsResultList);
        Assert.False(raids.m_stopRaidsButton.gameObject.activeSelf);
        AssertNoErrors();
    });
}
