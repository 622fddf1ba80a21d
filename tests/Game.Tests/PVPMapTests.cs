// The world map jobs: each from its start in the PVPMap scene objects
// (PVPMapScene) or City Base, through the game's own classes and the stand-in server, whose map
// (replies/1062.json) holds the player's base at (97, 6), an iron mine at (99, 6), an enemy base
// at (96, 5), the base of an army-group ally (副官, of replies/1110.json) at (95, 7), a base in
// truce at (98, 5) and a crystal mine at (100, 7) that costs 200 gold to scout.
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the world map and the army panel end to end: each test makes a TestGame, signs in, opens
/// the PVPMap scene or City Base, clicks cells, tips and buttons, and runs the engine for frames or
/// seconds. It then checks both the UI labels and the exact JSON body the server last got for a
/// command. Server answers are set per command with SetReply before the step that sends them, often
/// before SignIn because sign-in itself fetches resources (1020) and tanks (1024). The static
/// helpers hold the shared steps: building replies, reaching the task tab, running an attack,
/// confirming a prompt and reading request bodies. Every test ends by requiring that the engine
/// logged no exceptions.
/// </summary>
public class PVPMapTests
{
    /// <summary>
    /// The PVE player's tanks (PveScenes.Tanks1025) with two marches out, on the enemy base
    /// (601, 10 minutes to go) and gathering at the iron mine (602), and a garrison on its way
    /// to an ally (701), as the sync's 1025 lists them.
    /// </summary>
    static string MarchingTanks()
    {
        // Starts from the PVE tank reply and swaps in only the two queue arrays, so every other
        // field of that reply stays as PveScenes has it.
        JsonData tanks = JsonMapper.ToObject(PveScenes.Tanks1025);
        // Two marches: 601 at stage 1 on the enemy base with 5 tanks of 1001, and 602 at stage 2
        // with 4 tanks of 2002, a maxgather and the mine's coordinates.
        tanks["troopgroup"] = JsonMapper.ToObject("[" +
            "{\"queueid\":601,\"stage\":1,\"endtime\":1442962799,\"maxtime\":900,\"load\":1000,\"name\":\"敌人\",\"level\":12,\"x\":96,\"y\":5,\"amy\":[{\"tempid\":1001,\"cnt\":5,\"slot\":0}]}," +
            "{\"queueid\":602,\"stage\":2,\"endtime\":1442962499,\"maxtime\":600,\"load\":1000,\"maxgather\":2000,\"name\":\"铝矿\",\"level\":3,\"x\":99,\"y\":6,\"amy\":[{\"tempid\":2002,\"cnt\":4,\"slot\":0}]}]");
        // One garrison queue, 701, at stage 1 toward the ally at (95, 7), carrying 3 tanks of
        // 4002.
        tanks["troopSending"] = JsonMapper.ToObject("[" +
            "{\"queueid\":701,\"stage\":1,\"endtime\":1442962599,\"maxtime\":500,\"load\":800,\"name\":\"副官\",\"level\":8,\"x\":95,\"y\":7,\"amy\":[{\"tempid\":4002,\"cnt\":3,\"slot\":0}]}]");
        // Serialised back to a string because SetReply takes reply bodies as text; the tests use
        // it as the 1024 reply.
        return tanks.ToJson();
    }

    /// <summary>The stand-in server's own reply body to cmd (replies/cmd.json).</summary>
    static string ReplyFile(int cmd) => System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "replies", cmd + ".json"));

    /// <summary>A later mail sync's reply (newtype 0: what came since the first page): these reports.</summary>
    static string MailSync(string reports = "[]") =>
        "{\"res_code\":0,\"report_size\":3,\"inmail_size\":3,\"outmail_size\":1,\"rp_unrd_size\":3,\"im_unrd_size\":1,\"report\":" + reports + "}";

    /// <summary>The body of the last request cmd the server had.</summary>
    static string Body(TestGame game, int cmd) => game.Server.Requests.Last(r => (int)r["cmd"] == cmd)["body"].ToJson();

    /// <summary>
    /// Reads the map around the own base, then drags and taps. The first 1062 request is centred on
    /// the base; its index matches y * 600 + x, 6 * 600 + 97 = 3697.
    /// </summary>
    [Fact]
    public void BrowseTheMapFromTheOwnBaseDragItAndTapACell() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();

        // Body picks the last 1062 request, and after sign-in and Open this is the first map load.
        Assert.Equal("{\"x\":97,\"y\":6,\"index\":3697}", Body(game, 1062));
        // Cell (99, 6) is the iron mine: its ore object, its level label and the small iron sprite
        // are checked; the enemy cell at (96, 5) shows the player object with its name and level
        // instead.
        MapItemUI mine = scene.Cell(99, 6);
        Assert.True(mine.m_oreObj.activeSelf);
        Assert.Equal("3", mine.m_levelLabel.text);
        Assert.Equal(MapAtlas.Iron_Small, mine.m_sprite.spriteName);
        MapItemUI enemy = scene.Cell(96, 5);
        Assert.True(enemy.m_playerObj.activeSelf);
        Assert.Equal("敌人", enemy.m_nameLabel.text);
        Assert.Equal("12", enemy.m_playerLevelLabel.text);
        Assert.Equal("97", scene.Map.m_coordinateX.value);

        // After the drag the coordinate fields already read (99, 7), but the map request for that
        // centre is checked only after 0.6 s of engine time.
        scene.Drag(new Vector3(-320, 145, 0));
        // The background followed the view on to where its momentum took it: a new column of tiles.
        Assert.NotNull(scene.Map.m_backgroundUI.transform.FindChild("obj_930_111"));
        Assert.Equal("99", scene.Map.m_coordinateX.value);
        Assert.Equal("7", scene.Map.m_coordinateY.value);
        Engine.RunFor(0.6f);
        // The new centre gives 7 * 600 + 99 = 4299.
        Assert.Equal("{\"x\":99,\"y\":7,\"index\":4299}", Body(game, 1062));

        // Tapping a cell opens the tip with target name and level, coordinates, no mail button for
        // a mine, and the attack button's label.
        PVPMapScene.Click(scene.Cell(99, 6));
        Assert.True(scene.Tip.gameObject.activeSelf);
        Assert.Equal("铝矿：(等级.3)", scene.Tip.m_targetLabel.text);
        Assert.Equal("坐标 ：(99,6)", scene.Tip.m_coordinateLabel.text);
        Assert.False(scene.Tip.m_mailButton.gameObject.activeSelf);
        Assert.Equal("攻击", scene.Tip.m_attackButton.GetComponentInChildren<UILabel>().text);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Searches: an in-range cell is sent as typed, out-of-range input is pulled back into the map,
    /// and the location button or an empty field falls back to the own base.
    /// </summary>
    [Fact]
    public void SearchGoesToTheTypedCellWithinTheMapAndEmptyOrLocationMeansTheOwnBase() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();
        PVPMapUI map = scene.Map;

        map.m_coordinateX.value = "300";
        map.m_coordinateY.value = "9";
        PVPMapScene.Click(map.m_searchButton);
        Engine.RunFor(0.2f);
        // (300, 9) is inside the map, so the index is 9 * 600 + 300 = 5700.
        Assert.Equal("{\"x\":300,\"y\":9,\"index\":5700}", Body(game, 1062));

        map.m_coordinateX.value = "1000";
        map.m_coordinateY.value = "-5";
        PVPMapScene.Click(map.m_searchButton);
        Engine.RunFor(0.2f);
        // Typed (1000, -5) went out as (597, 2), index 2 * 600 + 597 = 1797, and the X field is
        // rewritten to the sent 597.
        Assert.Equal("{\"x\":597,\"y\":2,\"index\":1797}", Body(game, 1062));
        Assert.Equal("597", map.m_coordinateX.value);

        // The location button goes back to (97, 6), index 3697, and puts a LocationFlag clone in
        // the scene.
        PVPMapScene.Click(map.m_locationButton);
        Engine.RunFor(0.2f);
        Assert.Equal("{\"x\":97,\"y\":6,\"index\":3697}", Body(game, 1062));
        Assert.NotNull(GameObject.Find("LocationFlag(Clone)"));

        // ChenkInput on its own refills an emptied X field with the base's 97.
        map.m_coordinateX.value = "";
        map.ChenkInput();
        Assert.Equal("97", map.m_coordinateX.value);

        // An empty Y on search takes the base's 6, so (300, 6) gives 6 * 600 + 300 = 3900.
        map.m_coordinateX.value = "300";
        map.m_coordinateY.value = "";
        PVPMapScene.Click(map.m_searchButton);
        Engine.RunFor(0.2f);
        Assert.Equal("{\"x\":300,\"y\":6,\"index\":3900}", Body(game, 1062));
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// The own base's tip shows its own part, not the other part, and its enter button loads City
    /// Base within 10 seconds.
    /// </summary>
    [Fact]
    public void TheOwnBasesTipOffersTheWayBackIntoTheCity() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();

        PVPMapScene.Click(scene.Cell(97, 6));
        Assert.True(scene.Tip.m_ownObj.activeSelf);
        Assert.False(scene.Tip.m_otherObj.activeSelf);
        PVPMapScene.Click(scene.Tip.m_enterButton);

        Assert.True(Engine.RunUntil(() => Engine.LoadedLevel == "City Base", 10));
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Scouting the mine costs 20 gold, 70 down to 50. The mail sync that follows gets the report
    /// from replies/1064.json, so the scout panel and the battle log key 41 can be checked.
    /// </summary>
    [Fact]
    public void ScoutAMineForItsGoldAndReadTheReport() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();
        MessageTip prompt = CommonUIManager.Instance.m_messageTip;

        PVPMapScene.Click(scene.Cell(99, 6));
        PVPMapScene.Click(scene.Tip.m_scoutButton);
        // The prompt asks before any 1064 is sent; only Confirm sends it.
        Assert.Equal("花费20钻石对该地区进行侦察?", prompt.m_messageLabel.text);
        // Set before confirming, so the sync that scouting starts gets this reply and stores
        // report 41.
        game.Server.SetReply(1070, MailSync(JsonMapper.ToObject(ReplyFile(1064))["report"].ToJson()));
        Confirm(prompt);
        // The panel opening is awaited, then one more frame runs before its labels are read.
        Assert.True(Engine.RunUntil(() => scene.Scout.gameObject.activeSelf, 5));
        Engine.RunFrame();

        Assert.Equal(50, User.m_resource.gold.currentValue);
        // The scout request carries a baseid, not the x, y and index of the map requests.
        Assert.Equal("{\"baseid\":3702}", Body(game, 1064));
        // The tip closes when the scout panel opens.
        Assert.False(scene.Tip.gameObject.activeSelf);
        Assert.Equal("侦察地点：铝矿等级.3(99,6)", scene.Scout.m_locationLabel.text);
        Assert.Equal("驻军：无", scene.Scout.m_garrisonLabel.text);
        Assert.True(scene.Scout.m_oreContentObj.activeSelf);
        Assert.StartsWith("驻守该地区每秒钟可获得铝矿1", scene.Scout.m_oreContentLabel.text);
        Assert.True(Engine.RunUntil(() => User.m_userMailData.MailBattleLogDic.ContainsKey(41), 2));
        // The sync after scouting asks with newtype 0 and zero dtbegin and dtsize.
        Assert.Equal("{\"type\":2,\"newtype\":0,\"dtbegin\":0,\"dtsize\":0}", Body(game, 1070));
        // Later syncs get an empty report list, so report 41 is not added again.
        game.Server.SetReply(1070, MailSync());

        // Deleting the report sends 1074 for queue 41 with bAll 0 and closes the panel.
        PVPMapScene.Click(scene.Scout.m_delButton);
        Engine.RunFor(0.5f);
        Assert.False(scene.Scout.gameObject.activeSelf);
        Assert.Equal("{\"type\":1,\"bAll\":0,\"queueid\":41}", Body(game, 1074));
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Uses its own 1064 reply for the enemy base: type 6 context, 1500 of resource type 1 and 800
    /// of type 2, and 5 tanks of 2002 in slot 0 of lastemytk.
    /// </summary>
    [Fact]
    public void ScoutingAPlayersBaseListsItsLootAndItsTanks() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        string report = "[{\"queueid\":42," +
            "\"title\":{\"senderid\":\"0\",\"sendername\":\"\",\"createtime\":1442962300,\"title\":\"\",\"mainbody\":\"\",\"isRead\":false,\"type\":2,\"isReplay\":false}," +
            "\"context\":{\"type\":6,\"baseid\":3597,\"name\":\"敌人\",\"level\":12,\"x\":96,\"y\":5,\"vict_type\":0,\"bguard\":0,\"ivamy\":[{\"tempid\":2002,\"cnt\":5,\"slot\":0}],\"reward\":[]}," +
            "\"resource\":[{\"type\":1,\"value\":1500},{\"type\":2,\"value\":800}],\"lastemytk\":[{\"tempid\":2002,\"cnt\":5,\"slot\":0}]}]";
        // Set before sign-in, so the scout on the enemy base gets this report rather than the
        // file's.
        game.Server.SetReply(1064, "{\"res_code\":0,\"report\":" + report + "}");
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();

        PVPMapScene.Click(scene.Cell(96, 5));
        Assert.StartsWith("敌人：(等级.12", scene.Tip.m_targetLabel.text);
        // The same report goes into the mail sync so the mail side also holds queue 42.
        game.Server.SetReply(1070, MailSync(report));
        PVPMapScene.Click(scene.Tip.m_scoutButton);
        Confirm(CommonUIManager.Instance.m_messageTip);
        Assert.True(Engine.RunUntil(() => scene.Scout.gameObject.activeSelf, 5));
        Engine.RunFrame();

        // This scout costs 30: gold goes from 70 to 40, against 20 for the mine.
        Assert.Equal(40, User.m_resource.gold.currentValue);
        Assert.Equal("侦察地点：敌人(96,5)", scene.Scout.m_locationLabel.text);
        Assert.True(scene.Scout.m_platerContentObj.activeSelf);
        // 1500 shows as 1.5K, while 800 stays as written.
        Assert.Equal("水晶最多可掠夺1.5K", scene.Scout.m_crystalLabel.text);
        Assert.Equal("铝矿最多可掠夺800", scene.Scout.m_ironLabel.text);
        // The troop list always has six slot items, inactive ones included; only slot 0 holds
        // tanks, so slot 1 hides its count object.
        TaskArmyInfoItem[] slots = scene.Scout.m_troopsContent.GetComponentsInChildren<TaskArmyInfoItem>(true);
        Assert.Equal(6, slots.Length);
        Assert.Equal("歼击车", slots[0].m_TankName.text);
        Assert.Equal("5", slots[0].m_TankCount.text);
        Assert.False(slots[1].m_tankNumObj.activeSelf);

        // The expedition button closes the scout panel and opens the attack formation aimed at X
        // 96.
        PVPMapScene.Click(scene.Scout.m_expeditionButton);
        Assert.False(scene.Scout.gameObject.activeSelf);
        Assert.Equal("96", scene.Menu.m_ArmyUI.m_FormationAttackContent.m_LabelPosX.text);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Three scouts that must not show a report. The 200-gold crystal mine gives the buy-gold
    /// prompt (200 needed, 70 owned, 130 short), and the base in truce is refused; neither sends
    /// 1064.
    /// </summary>
    [Fact]
    public void ScoutingNeedsTheGoldAndNoTruceAndARefusalShowsNoReport() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // Every 1064 in this test returns res_code 5.
        game.Server.SetReply(1064, "{\"res_code\":5}");
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();
        MessageTip prompt = CommonUIManager.Instance.m_messageTip;

        PVPMapScene.Click(scene.Cell(100, 7));
        PVPMapScene.Click(scene.Tip.m_scoutButton);
        Assert.StartsWith("进行这个操作需要200个钻石。\n您拥有70个钻石，\n还需要购买130个钻石", prompt.m_messageLabel.text);
        prompt.Close();

        PVPMapScene.Click(scene.Cell(98, 5));
        PVPMapScene.Click(scene.Tip.m_scoutButton);
        Assert.Equal("对方已经开启免战，不可侦查对方基地。", prompt.m_messageLabel.text);
        prompt.Close();
        Assert.DoesNotContain(1064, game.Server.Commands);

        // Counts the mail syncs so far; a refused scout must add none.
        int syncs = game.Server.Commands.Count(c => c == 1070);
        PVPMapScene.Click(scene.Cell(99, 6));
        PVPMapScene.Click(scene.Tip.m_scoutButton);
        Confirm(prompt);
        Engine.RunFor(1);
        // The request was sent, yet no scout panel opens and no mail sync follows; gold reads 50,
        // 20 below the 70 at the start.
        Assert.Contains(1064, game.Server.Commands);
        Assert.False(scene.Scout.gameObject.activeSelf);
        Assert.Equal(50, User.m_resource.gold.currentValue);
        Assert.Equal(syncs, game.Server.Commands.Count(c => c == 1070));
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Attacks the enemy base with the strongest formation from the tip and checks the 1060 body
    /// and what leaves the player.
    /// </summary>
    [Fact]
    public void AttackABaseFromItsTipWithTheStrongestFormation() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // PveScenes.Replies gives the player the tanks and resources the formation is built from.
        PveScenes.Replies(game.Server);
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();

        PVPMapScene.Click(scene.Cell(96, 5));
        PVPMapScene.Click(scene.Tip.m_attackButton);
        // The attack button closes the tip and opens the army panel on the attack formation,
        // filled with the target's coordinates.
        Assert.False(scene.Tip.gameObject.activeSelf);
        ArmyUI army = scene.Menu.m_ArmyUI;
        FormationAttackContent formation = army.m_FormationAttackContent;
        Assert.True(formation.gameObject.activeInHierarchy);
        Assert.Equal("96", formation.m_LabelPosX.text);
        Assert.Equal("5", formation.m_LabelPosY.text);
        // The auto-power button fills the six slots; the body shows 9 of 4002, three slots of 9 of
        // 1001 and two of 9 of 2002.
        PVPMapScene.Click(formation.m_ButtonAutoPower);
        PVPMapScene.Click(formation.m_ButtonAttack);
        // The panel closes once the server has answered the attack.
        Assert.True(Engine.RunUntil(() => !army.gameObject.activeSelf, 5));

        Assert.Equal("{\"baseid\":3597,\"auto\":false,\"amy\":[{\"tempid\":4002,\"cnt\":9,\"slot\":0},{\"tempid\":1001,\"cnt\":9,\"slot\":1}," +
            "{\"tempid\":1001,\"cnt\":9,\"slot\":2},{\"tempid\":1001,\"cnt\":9,\"slot\":3},{\"tempid\":2002,\"cnt\":9,\"slot\":4},{\"tempid\":2002,\"cnt\":9,\"slot\":5}]}", Body(game, 1060));
        // The new march has queue id 501, which comes from the server's answer, and starts in the
        // March state.
        ArmyQueueData march = User.m_userTaskExecuteData.GetArmyQueueDataById(501);
        Assert.Equal("敌人", march.targetName);
        Assert.Equal(TaskArmyItem.TaskArmyType.March, march.taskArmyType);
        Assert.Equal(9, User.m_resource.physical);
        Assert.Equal(3, User.m_userTankData.GetTankCountData(1001).Count);
        Assert.Equal(2, User.m_userTankData.GetTankCountData(2002).Count);
        Assert.Equal(1, User.m_userTankData.GetTankCountData(4002).Count);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Four attacks in a row. Truce stops the first before any panel; the 141 refusal leaves
    /// nothing spent; the retry makes one march; a second march is refused until VIP 1.
    /// </summary>
    [Fact]
    public void TruceAnOccupiedTargetAndAFullMarchQueueStopTheAttackAndVip1AllowsASecondMarch() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        game.Server.SetReply(1060, "{\"res_code\":141}");
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();
        MessageTip prompt = CommonUIManager.Instance.m_messageTip;

        PVPMapScene.Click(scene.Cell(98, 5));
        PVPMapScene.Click(scene.Tip.m_attackButton);
        // The truce check runs when the attack button is hit, so the army panel is never built and
        // m_ArmyUI stays null.
        Assert.Equal("对方已经开启免战，不可攻击对方基地。", prompt.m_messageLabel.text);
        Assert.Null(scene.Menu.m_ArmyUI);

        FormationAttackContent formation = Attack(scene, 96, 5);
        Engine.RunFor(1);
        // res_code 141 gives the occupied-target message and adds no queue; physical stays 10 and
        // 1001 stays 30.
        Assert.Equal("目标已经被占领，请重新选取目标", prompt.m_messageLabel.text);
        Assert.Equal(0, User.m_userTaskExecuteData.GetExecuteCount());
        Assert.Equal(10, User.m_resource.physical);
        Assert.Equal(30, User.m_userTankData.GetTankCountData(1001).Count);

        // The same formation is sent again, now with the server's normal reply, so one march runs.
        game.Server.SetReply(1060, ReplyFile(1060));
        PVPMapScene.Click(formation.m_ButtonAttack);
        Engine.RunFor(1);
        Assert.Equal(1, User.m_userTaskExecuteData.GetExecuteCount());
        Attack(scene, 99, 6);
        // With one march out, the attack on the mine is stopped in the client: the count of 1060
        // requests stays at 2.
        Assert.Equal("等级队列已满请升级vip等级", prompt.m_messageLabel.text);
        Assert.Equal(2, game.Server.Commands.Count(c => c == 1060));

        // After the recharge the same attack goes through and a third 1060 is sent.
        CityTests.Recharge(game, 1, 170);
        Attack(scene, 99, 6);
        Assert.True(Engine.RunUntil(() => !scene.Menu.m_ArmyUI.gameObject.activeSelf, 5));
        Assert.Equal(3, game.Server.Commands.Count(c => c == 1060));
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>The tip of cell (x, y), its attack button, the strongest formation and attack.</summary>
    static FormationAttackContent Attack(PVPMapScene scene, int x, int y)
    {
        // Covers the whole attack path in one call; the caller has to check what the server
        // answered.
        PVPMapScene.Click(scene.Cell(x, y));
        PVPMapScene.Click(scene.Tip.m_attackButton);
        FormationAttackContent formation = scene.Menu.m_ArmyUI.m_FormationAttackContent;
        PVPMapScene.Click(formation.m_ButtonAutoPower);
        PVPMapScene.Click(formation.m_ButtonAttack);
        return formation;
    }

    /// <summary>
    /// Sets the base defence from the army panel's formation tab in City Base. A 16 refusal changes
    /// nothing, then success stores the six slots.
    /// </summary>
    [Fact]
    public void SetTheBaseDefenceFromTheArmyPanelsFormationTab() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // The tanks reply with queues out is used here too; the defence still gets six full slots
        // of 9.
        game.Server.SetReply(1024, MarchingTanks());
        // The first defence request is refused with res_code 16.
        game.Server.SetReply(1068, "{\"res_code\":16}");
        Assert.True(game.SignIn());
        CityBaseScene city = CityBaseScene.Enter();
        Engine.RunFrame();
        MessageTip prompt = CommonUIManager.Instance.m_messageTip;

        CityBaseScene.Click(city.MainMenu.m_marchButton.gameObject);
        ArmyUI army = city.MenuControl.m_ArmyUI;
        CityBaseScene.Click(army.m_ArmySetToggle.gameObject);
        FormationDefendContent defend = army.m_FormationDefendContent;
        Assert.True(defend.gameObject.activeInHierarchy);
        CityBaseScene.Click(defend.m_ButtonAutoPower.gameObject);
        CityBaseScene.Click(defend.m_ButtonDefendSet.gameObject);
        Engine.RunFor(1);
        Assert.Equal("数据错误！", prompt.m_messageLabel.text);
        // After the refusal every defence slot still has tank id 0.
        Assert.All(User.m_userTankData.DefendFormationDataList, slot => Assert.Equal(0, slot.TankId));

        game.Server.SetReply(1068, "{\"res_code\":0}");
        CityBaseScene.Click(defend.m_ButtonDefendSet.gameObject);
        Engine.RunFor(1);
        Assert.Equal("防守阵型设置成功", prompt.m_messageLabel.text);
        // The 1068 body holds only the amy list, the same formation as in the attack test, and the
        // stored slots follow it in order.
        Assert.Equal("{\"amy\":[{\"tempid\":4002,\"cnt\":9,\"slot\":0},{\"tempid\":1001,\"cnt\":9,\"slot\":1},{\"tempid\":1001,\"cnt\":9,\"slot\":2}," +
            "{\"tempid\":1001,\"cnt\":9,\"slot\":3},{\"tempid\":2002,\"cnt\":9,\"slot\":4},{\"tempid\":2002,\"cnt\":9,\"slot\":5}]}", Body(game, 1068));
        Assert.Equal(new[] { 4002, 1001, 1001, 1001, 2002, 2002 }, User.m_userTankData.DefendFormationDataList.Select(slot => slot.TankId));
        Assert.All(User.m_userTankData.DefendFormationDataList, slot => Assert.Equal(9, slot.Count));
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Garrisons the ally's base. The army-group data has to be loaded before the map opens, so the
    /// tip offers a garrison instead of an attack.
    /// </summary>
    [Fact]
    public void GarrisonAnAllysBaseFromItsTip() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        Assert.True(game.SignIn());
        // Open takes a step that runs first: the army group UI is built and the test waits up to 5
        // seconds for its own data.
        PVPMapScene scene = PVPMapScene.Open(() =>
        {
            ArmyGroupUI group = CityBaseArmyGroup.Build();
            Engine.RunUntil(() => group.m_isGetSelfDataOk, 5);
        });

        PVPMapScene.Click(scene.Cell(95, 7));
        // For an ally the tip's attack button and the formation's action label both read the
        // garrison text.
        Assert.Equal("驻军", scene.Tip.m_attackButton.GetComponentInChildren<UILabel>().text);
        PVPMapScene.Click(scene.Tip.m_attackButton);
        ArmyUI army = scene.Menu.m_ArmyUI;
        FormationAttackContent formation = army.m_FormationAttackContent;
        Assert.Equal("驻军", formation.m_LabelAttack.text);
        Assert.Equal("95", formation.m_LabelPosX.text);
        PVPMapScene.Click(formation.m_ButtonAutoPower);
        PVPMapScene.Click(formation.m_ButtonAttack);
        Assert.True(Engine.RunUntil(() => !army.gameObject.activeSelf, 5));

        // A garrison goes out as 1118 with the ally's baseid 3496 and all six slots.
        JsonData sent = JsonMapper.ToObject(Body(game, 1118));
        Assert.Equal(3496, (int)sent["baseid"]);
        Assert.Equal(6, sent["amy"].Count);
        // The new queue is kept among the garrisons, under id 702, with queue type 1.
        ArmyQueueData garrison = User.m_userTaskExecuteData.GetGarrisonData(702);
        Assert.Equal("副官", garrison.targetName);
        Assert.Equal(1, garrison.m_QueueType);
        Assert.Equal(1, User.m_userTankData.GetTankCountData(4002).Count);
        // Unlike an attack, the garrison spends no physical; 4002 is down to 1, as after the
        // attack.
        Assert.Equal(10, User.m_resource.physical);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Works on the marches of MarchingTanks from the task tab. Row 0, the march on the enemy, is
    /// sped up twice; row 1, the gathering, is recalled.
    /// </summary>
    [Fact]
    public void SpeedUpAMarchAndItsReturnAndRecallAGatheringFromTheMarchButtonsTaskTab() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        TaskArmyContent tasks = OpenTasks(game);
        MessageTip prompt = CommonUIManager.Instance.m_messageTip;
        TaskArmyItem[] rows = Rows(tasks);
        Assert.Equal(new[] { "敌人", "铝矿", "副官" }, rows.Select(row => row.m_LabelTargetName.text));
        // Row 0 shows level and coordinates, and its time title is resource string 254 while
        // marching.
        Assert.Equal("Lv12 (96,5)", rows[0].m_LabelTargetInfo.text);
        Assert.Equal(ResStrData.GetString(254), rows[0].m_LabelTimeTitle.text);
        // The info button opens the march detail: state, a load of 1000 shown as 1K, and its 5
        // tanks of 1001.
        CityBaseScene.Click(rows[0].m_ButtonInfo.gameObject);
        TaskArmyInfoMessageUI info = MessageControl.Instance.m_TaskArmyInfoMessageUI;
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal("部队状态：[31F805]行军", info.m_LabelArmyStatusTitle.text);
        Assert.Equal("载重：[31F805]1K", info.m_LabelResTitle.text);
        TaskArmyInfoItem tanks = info.m_ArmyTable.gameObject.GetComponentInChildren<TaskArmyInfoItem>();
        Assert.Equal("59式坦克", tanks.m_TankName.text);
        Assert.Equal("5", tanks.m_TankCount.text);

        CityBaseScene.Click(rows[0].m_ButtonSpeedUp.gameObject);
        // The speed-up costs 10 gold here; confirming sends 1066 with opt 1 for queue 601.
        Assert.Equal("花费10钻石加速？", prompt.m_messageLabel.text);
        Confirm(prompt);
        Engine.RunFor(1);
        Assert.Equal("{\"queueid\":601,\"opt\":1,\"type\":0}", Body(game, 1066));
        Assert.Equal(60, User.m_resource.gold.currentValue);
        // After the first speed-up the march turns to Exit and the row's title to string 256; a
        // mail sync (1070) is then the last request, 1138 requests left out.
        Assert.Equal(TaskArmyItem.TaskArmyType.Exit, User.m_userTaskExecuteData.GetArmyQueueDataById(601).taskArmyType);
        Assert.Equal(ResStrData.GetString(256), Rows(tasks)[0].m_LabelTimeTitle.text);
        Assert.Equal(1070, game.Server.Commands.Last(c => c != 1138));

        // A reply with queueid 0 means the queue ended: the second speed-up costs 5 more (60 to
        // 55) and ends the return.
        game.Server.SetReply(1066, "{\"res_code\":0,\"queueid\":0}");
        CityBaseScene.Click(Rows(tasks)[0].m_ButtonSpeedUp.gameObject);
        Confirm(prompt);
        Engine.RunFor(1);
        Assert.Equal(55, User.m_resource.gold.currentValue);
        // The 35 of 1001 include the five that were on march 601.
        Assert.Equal(35, User.m_userTankData.GetTankCountData(1001).Count);
        Assert.Equal("部队已经返回！", prompt.m_messageLabel.text);

        // Row 0 is now the gathering 602; recalling it before it is done asks first, then sends
        // opt 2.
        CityBaseScene.Click(Rows(tasks)[0].m_ButtonBack.gameObject);
        Assert.Equal("资源尚未采集结束是否直接返回！", prompt.m_messageLabel.text);
        Confirm(prompt);
        Engine.RunFor(1);
        Assert.Equal("{\"queueid\":602,\"opt\":2,\"type\":0}", Body(game, 1066));
        Assert.Equal(20, User.m_userTankData.GetTankCountData(2002).Count);
        // Only the garrison row is left after both queues end.
        Assert.Equal(new[] { "副官" }, Rows(tasks).Select(row => row.m_LabelTargetName.text));
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Speeds up and recalls the garrison 701, row 2 of the task tab, through 1120 rather than
    /// 1066.
    /// </summary>
    [Fact]
    public void SpeedUpAndRecallAGarrisonOnItsWay() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // The speed-up reply moves 701 to stage 3 with endtime 0, which the row shows as
        // defending.
        game.Server.SetReply(1120, "{\"res_code\":0,\"troops\":{\"queueid\":701,\"stage\":3,\"endtime\":0,\"maxtime\":500,\"load\":800," +
            "\"name\":\"副官\",\"level\":8,\"x\":95,\"y\":7,\"amy\":[{\"tempid\":4002,\"cnt\":3,\"slot\":0}]}}");
        TaskArmyContent tasks = OpenTasks(game);
        MessageTip prompt = CommonUIManager.Instance.m_messageTip;

        CityBaseScene.Click(Rows(tasks)[2].m_ButtonSpeedUp.gameObject);
        // This speed-up costs 7, 70 to 63.
        Assert.Equal("花费7钻石加速？", prompt.m_messageLabel.text);
        Confirm(prompt);
        Engine.RunFor(1);
        Assert.Equal("{\"queueid\":701,\"opt\":1,\"type\":0}", Body(game, 1120));
        Assert.Equal(63, User.m_resource.gold.currentValue);
        Assert.Equal("防御中......", Rows(tasks)[2].m_LabelTimeTitle.text);

        // queueid 0 in the recall reply removes the garrison: the list is empty and two rows
        // remain.
        game.Server.SetReply(1120, "{\"res_code\":0,\"troops\":{\"queueid\":0}}");
        CityBaseScene.Click(Rows(tasks)[2].m_ButtonBack.gameObject);
        Engine.RunFor(1);
        Assert.Equal("{\"queueid\":701,\"opt\":2,\"type\":0}", Body(game, 1120));
        Assert.Empty(User.m_userTaskExecuteData.GarrisonQueueDataList);
        Assert.Equal(2, Rows(tasks).Length);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Starts with 5 gold instead of 70. A 10-gold speed-up is stopped before any 1066, a 16
    /// refusal keeps the queue, and res_code 128 drops it.
    /// </summary>
    [Fact]
    public void ASpeedUpNeedsTheGoldAQueueGoneOnTheServerIsDroppedAndARefusalKeepsIt() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // Only the gold value of the resources reply is changed.
        TaskArmyContent tasks = OpenTasks(game, PveScenes.Resources1021.Replace("\"gold\":70", "\"gold\":5"));
        MessageTip prompt = CommonUIManager.Instance.m_messageTip;

        CityBaseScene.Click(Rows(tasks)[0].m_ButtonSpeedUp.gameObject);
        Assert.StartsWith("进行这个操作需要10个钻石。", prompt.m_messageLabel.text);
        Assert.DoesNotContain(1066, game.Server.Commands);

        game.Server.SetReply(1066, "{\"res_code\":16}");
        CityBaseScene.Click(Rows(tasks)[1].m_ButtonBack.gameObject);
        Confirm(prompt);
        Engine.RunFor(1);
        Assert.Equal("数据错误！", prompt.m_messageLabel.text);
        // Error 16 shows the data error message and queue 602 is still there.
        Assert.NotNull(User.m_userTaskExecuteData.GetArmyQueueDataById(602));

        game.Server.SetReply(1066, "{\"res_code\":128}");
        CityBaseScene.Click(Rows(tasks)[1].m_ButtonBack.gameObject);
        Confirm(prompt);
        Engine.RunFor(1);
        // res_code 128 drops 602 on the client, so only two rows stand.
        Assert.Null(User.m_userTaskExecuteData.GetArmyQueueDataById(602));
        Assert.Equal(2, Rows(tasks).Length);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// A march that comes due sends its own update request and then a mail sync. The reply files
    /// are altered so both match the new march 501.
    /// </summary>
    [Fact]
    public void AMarchUpdatesItselfWhenItArrivesAndItsReportIsFetched() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // This string replacement in the 1060 reply is what lets the new march come due within the
        // two-second wait.
        game.Server.SetReply(1060, ReplyFile(1060)
            .Replace("1442962499", "1442962000"));
        // The update reply names 501 instead of 601, so it applies to the march just made.
        game.Server.SetReply(1066, ReplyFile(1066)
            .Replace("601", "501"));
        Assert.True(game.SignIn());
        // Set after sign-in so only the later syncs get the empty report list.
        game.Server.SetReply(1070, MailSync());
        PVPMapScene scene = PVPMapScene.Open();

        Attack(scene, 96, 5);
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Contains(1066), 2));
        // An arrival update is sent with opt 0.
        Assert.Equal("{\"queueid\":501,\"opt\":0,\"type\":0}", Body(game, 1066));
        // After the update the last request, 1138 left out, is a mail sync, and the march is in
        // the Exit state.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Last(c => c != 1138) == 1070, 2));
        Assert.Equal(TaskArmyItem.TaskArmyType.Exit, User.m_userTaskExecuteData.GetArmyQueueDataById(501).taskArmyType);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// With no queues the task tab shows the empty-state object. Its go button closes the panel and
    /// loads PVPMap again.
    /// </summary>
    [Fact]
    public void AnEmptyTaskTabsGoButtonLeadsToTheMap() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        PVPMapScene scene = PVPMapScene.Open();
        PVPMapScene.Click(scene.Cell(96, 5));
        PVPMapScene.Click(scene.Tip.m_attackButton);
        ArmyUI army = scene.Menu.m_ArmyUI;

        CityBaseScene.Click(army.m_TaskExecuteToggle.gameObject);
        TaskArmyContent tasks = army.m_TaskArmyContent;
        Assert.True(tasks.m_NoneQueueGobj.activeInHierarchy);
        Assert.Equal("没有任务", tasks.m_LabelNone.text);
        // The level count is kept because the scene is already PVPMap; only a new load proves the
        // button worked.
        int loads = Engine.LoadedLevels.Count;
        CityBaseScene.Click(tasks.m_ButtonGo.gameObject);

        Assert.False(army.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => Engine.LoadedLevels.Count > loads, 2));
        Assert.Equal("PVPMap", Engine.LoadedLevel);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>A prompt's confirm button, once the prompt has started.</summary>
    static void Confirm(MessageTip prompt)
    {
        // Every Confirm runs one frame before the click.
        Engine.RunFrame();
        CityBaseScene.Click(prompt.m_confirmButton.gameObject);
    }

    /// <summary>
    /// The PVE player (with these resources) and the marches of MarchingTanks in City Base; its
    /// march button opens the army panel on the task tab.
    /// </summary>
    static TaskArmyContent OpenTasks(TestGame game, string resources = PveScenes.Resources1021)
    {
        // All replies go in before SignIn, since sign-in asks for resources (1020) and tanks
        // (1024).
        PveScenes.Replies(game.Server);
        game.Server.SetReply(1020, resources);
        game.Server.SetReply(1024, MarchingTanks());
        Assert.True(game.SignIn());
        // Set after sign-in, so only syncs after it get an empty report list.
        game.Server.SetReply(1070, MailSync());
        CityBaseScene city = CityBaseScene.Enter();
        Engine.RunFrame();
        // The march button opens the army panel; a frame later its task content is returned.
        CityBaseScene.Click(city.MainMenu.m_marchButton.gameObject);
        Engine.RunFrame();
        return city.MenuControl.m_ArmyUI.m_TaskArmyContent;
    }

    /// <summary>The task tab's rows that stand.</summary>
    static TaskArmyItem[] Rows(TaskArmyContent tasks) =>
        tasks.m_TaskArmyTable.gameObject.GetComponentsInChildren<TaskArmyItem>().Where(row => row != null).ToArray();

    /// <summary>
    /// All four queues come due at once: the endtimes are set equal, and the gathering becomes a
    /// march with stage 1.
    /// </summary>
    [Fact]
    public void TwoMarchesAndTwoGarrisonsArrivingInTheSameTickAreEachUpdated() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        PveScenes.Replies(game.Server);
        // Three endtime strings become 1442962000, and stage 2 becomes 1 so 602 is a march too.
        JsonData tanks = JsonMapper.ToObject(MarchingTanks().Replace("\"stage\":2", "\"stage\":1")
            .Replace("1442962799", "1442962000").Replace("1442962499", "1442962000").Replace("1442962599", "1442962000"));
        // A copy of garrison 701 with id 702 makes two garrisons.
        tanks["troopSending"].Add(JsonMapper.ToObject(tanks["troopSending"][0].ToJson().Replace("701", "702")));
        game.Server.SetReply(1024, tanks.ToJson());
        // Replies with queueid 0 for both commands end every queue they name.
        game.Server.SetReply(1066, "{\"res_code\":0,\"queueid\":0}");
        game.Server.SetReply(1120, "{\"res_code\":0,\"troops\":{\"queueid\":0}}");
        Assert.True(game.SignIn());
        game.Server.SetReply(1070, MailSync());
        CityBaseScene.Enter();

        // Each of the four gets its own request: two 1066 and two 1120. After one more second no
        // march or garrison is left.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Count(c => c == 1066) == 2 && game.Server.Commands.Count(c => c == 1120) == 2, 3));
        Engine.RunFor(1);
        Assert.Equal(0, User.m_userTaskExecuteData.GetExecuteCount());
        Assert.Empty(User.m_userTaskExecuteData.GarrisonQueueDataList);
        Assert.Empty(Engine.Exceptions);
    });
}
