/*
 * Drives the Battle Centre panel the way a player would and checks what it shows, what it sends
 * and what it stores. Each test builds a TestGame inside Sandbox.Run, and `Open` (or a hand-made
 * sequence) brings the panel up. The panel fetches command 1142 (the player's standing and the
 * opponent rows) and 1152 (the battle records). A challenge sends 1146 with the chosen uid,
 * removing the cooldown sends 1148, and saving the defence sends 1144. Tests that need other data
 * set a server reply before signing in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The arena: the Battle Centre building's panel in City Base, started from a tap
// on the building and from the methods its buttons call.
public class ArenaTests
{
    /// <summary>Signs in, enters the city, taps the Battle Centre; runs until its lists are shown.</summary>
    static ArnaMenu Open(TestGame game)
    {
        // Joining game.Steps into the message means a failed sign-in shows every step taken.
        Assert.True(game.SignIn(), string.Join("\n", game.Steps));
        City city = CityBaseScene.Enter().City;
        ArnaMenu menu = CityBaseArena.Build();
        Engine.RunFrame();
        city.GetBuilding(BUILDING_TYPE.BATTLE_CENTER).OnClick();
        // The first row turning active is the sign that both lists have arrived; RunUntil returns
        // false if that doesn't happen within its limit of 5.
        Assert.True(Engine.RunUntil(() => menu.m_battleUI.m_list[0].gameObject.activeSelf, 5));
        return menu;
    }

    /// <summary>
    /// Builds the meData object of a 1142 reply. daynum is the number of challenges left and shows
    /// as the numerator of the count label, so Me(0, 0) gives "0/5"; cd_time is the cooldown stamp.
    /// </summary>
    static string Me(int daynum, int cdTime)
    {
        return "{\"name\":\"指挥官\",\"level\":1,\"battle_power\":5000,\"rank\":120,\"integral\":30,\"last_rank\":150," +
            "\"onwin\":2,\"daynum\":" + daynum + ",\"cd_time\":" + cdTime + ",\"tk_info\":[]}";
    }

    [Fact]
    public void OpeningTheArenaShowsMyStandingTheOpponentsAndTheRecords() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArnaMenu menu = Open(game);

        ArnaBattleUI battle = menu.m_battleUI;
        // Only these two commands are kept, and they must arrive in this order: standing first,
        // then records.
        Assert.Equal(new[] { 1142, 1152 }, game.Server.Commands.Where(c => c == 1142 || c == 1152));
        Assert.Equal(new[] { "3/5", "2", "150" }, new[] { battle.m_battleNumberLabel.text, battle.m_owinLabel.text, battle.m_lastRank.text });
        // Four opponents come first and the player's own row comes last; his row's battle button
        // is hidden.
        Assert.Equal(new[] { "铁壁", "暴风", "猎鹰", "山猫", "指挥官" }, battle.m_list.Select(r => r.m_name.text));
        // Battle power is shown in thousands with a K suffix.
        Assert.Equal("26K", battle.m_list[0].m_battlePower.text);
        Assert.True(battle.m_list[0].m_battleButton.gameObject.activeSelf);
        Assert.False(battle.m_list[4].m_battleButton.gameObject.activeSelf);
        Assert.Equal(1, User.m_userTankData.GetDefendPvpDataListClone().Count(t => t.TankId == 4002));
        Assert.Equal("1", battle.m_recordNumberLabel.text);

        battle.ShowBattleRecordUI();
        BattleRecordItemUI[] records = battle.m_recordUI.m_grid.gameObject.GetComponentsInChildren<BattleRecordItemUI>();
        Assert.Equal(new[] { "暴风挑战了你", "你挑战了山猫" }, records.Select(r => r.m_MailTitle.text));
        Assert.Equal(new[] { "[ff0000]下降-3", "[00ffff]上升5" }, records.Select(r => r.m_MailFrom.text));
        // The expected times are run through the same formatter, so the test does not depend on
        // its output format.
        Assert.Equal(new[] { 1442875500, 1442962200 }.Select(Util.ConvertLongTimeToMailTime), records.Select(r => r.m_MailDateTime.text));
        Assert.Equal(new[] { true, false }, records.Select(r => r.m_IconRead.gameObject.activeSelf));
        records[1].gameObject.SendMessage("OnClick");
        BattleLogMessageUI log = MessageControl.Instance.m_BattleLogMessageUI;
        Assert.True(log.gameObject.activeInHierarchy);
        Assert.Equal("战斗记录", log.m_Title.text);

        // Reopening the panel must fetch the records again, yet the count label must still read
        // "1" rather than adding the records up a second time.
        menu.CloseUI();
        menu.OpenUI();
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Count(c => c == 1152) == 2, 5));
        Engine.RunFor(0.2f);
        Assert.Equal("1", battle.m_recordNumberLabel.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void ChallengingAnOpponentStartsTheArenaBattle() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArnaMenu menu = Open(game);
        // A report's battle was replayed before the challenge.
        BattleData.GetInstance().SetEmailBattle(User.m_userMailData.MailBattleLogDic[32].battleInfo);

        // Index 3 is the fourth row, "山猫" with uid 5004. The challenge takes daynum from 3 to 2.
        menu.m_battleUI.StartBattle(3);

        Assert.True(Engine.RunUntil(() => GameControl.m_self.LoadSceneName == "6vs6", 5));
        Assert.Equal("5004", (string)game.Server.Requests.Last(r => (int)r["cmd"] == 1146)["body"]["uid"]);
        Assert.Equal(BattleData.BATTLE_MODE.PVP, BattleData.GetInstance().M_mode);
        Assert.Equal("山猫", BattleData.GetInstance().m_enemyName);
        Assert.False(BattleData.GetInstance().m_enemyIsNpc);
        Assert.Equal(2, menu.m_battleUI.m_selfData.m_daynum);
        // The scene name is recorded first; the "Loading" level follows it a few frames later.
        Assert.True(Engine.RunUntil(() => Engine.LoadedLevel == "Loading", 5));
    });

    [Fact]
    public void NoChallengesLeftTodayStopsTheFight() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // No challenges are left and there are no opponents, so the count label must read "0/5".
        game.Server.SetReply(1142, "{\"res_code\":0,\"meData\":" + Me(0, 0) + ",\"rkDataArr\":[]}");
        game.Server.SetReply(1152, "{\"res_code\":0,\"dataarr\":[]}");
        Assert.True(game.SignIn());
        CityBaseScene.Enter();
        ArnaMenu menu = CityBaseArena.Build();
        menu.OpenUI();
        Assert.True(Engine.RunUntil(() => menu.m_battleUI.m_battleNumberLabel.text == "0/5", 5));

        menu.m_battleUI.StartBattle(0);

        // The refusal appears at once, without any frames being run. The short run that follows
        // confirms that no 1146 challenge was sent afterwards.
        Assert.Equal("您今日挑战次数己满.", CommonUIManager.Instance.m_messageTip.m_messageLabel.text);
        Engine.RunFor(0.2f);
        Assert.DoesNotContain(1146, game.Server.Commands);
    });

    [Fact]
    public void RemovingTheCooldownCostsDiamondsAndFreesTheBattleButtons() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // A single opponent and an active cooldown stamp, so the time label is shown and that
        // opponent's battle button is hidden.
        game.Server.SetReply(1142, "{\"res_code\":0,\"meData\":" + Me(3, 1442965799) +
            ",\"rkDataArr\":[{\"name\":\"铁壁\",\"uid\":\"5001\",\"level\":12,\"battle_power\":26000,\"rank\":1}]}");
        ArnaMenu menu = Open(game);
        ArnaBattleUI battle = menu.m_battleUI;
        Assert.True(battle.m_timeLabel.gameObject.activeSelf);
        Assert.False(battle.m_list[0].m_battleButton.gameObject.activeSelf);

        battle.RemoveCdTime();
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        // The confirm box states the 30-diamond price before any request is made.
        Assert.Equal("您将要花费30钻石加速吗?", tip.m_messageLabel.text);
        Engine.RunFrame();
        tip.m_confirmButton.gameObject.SendMessage("OnClick");

        Assert.True(Engine.RunUntil(() => game.Server.Commands.Contains(1148), 5));
        Assert.True(Engine.RunUntil(() => !battle.m_timeLabel.gameObject.activeSelf, 5));
        // Diamonds are held in the gold resource; the 1148 reply leaves 40 of them.
        Assert.Equal(40, User.m_resource.gold.currentValue);
        Assert.True(battle.m_list[0].m_battleButton.gameObject.activeSelf);
        Assert.Equal(0, battle.m_selfData.m_cdTime);
    });

    [Fact]
    public void TooFewDiamondsKeepTheCooldown() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArnaMenu menu = Open(game);
        // 29 is one short of the 30-diamond price, so the request is refused locally.
        User.m_resource.gold.currentValue = 29;

        menu.m_battleUI.RemoveCdTime();

        Assert.Equal("您的钻石不够.", CommonUIManager.Instance.m_messageTip.m_messageLabel.text);
        Engine.RunFor(0.2f);
        Assert.DoesNotContain(1148, game.Server.Commands);
    });

    [Fact]
    public void SettingTheArenaDefenceSavesTheFormationShown() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArnaMenu menu = Open(game);

        menu.ShowSetArmy();
        ArmyUI army = MenuUIControl.Instance.m_ArmyUI;
        Assert.Equal(ArmyUI.ArmyUIType.PVPField, army._currentUIType);
        Engine.RunFrame();
        FormationDefendContent defence = army.m_FormationDefendContent;
        // Auto-power fills the formation first; the set button then sends that formation.
        defence.m_ButtonAutoPower.gameObject.SendMessage("OnClick");
        defence.m_ButtonDefendSet.gameObject.SendMessage("OnClick");

        Assert.True(Engine.RunUntil(() => game.Server.Commands.Contains(1144), 5));
        Engine.RunFor(0.2f);
        LitJson.JsonData sent = game.Server.Requests.Last(r => (int)r["cmd"] == 1144)["body"]["amy"];
        // The sent order is not fixed, so the tank ids are sorted before comparing.
        Assert.Equal(new[] { 2002, 4002 }, Enumerable.Range(0, sent.Count).Select(i => (int)sent[i]["tempid"]).OrderBy(id => id));
        // Empty defence slots carry TankId 0 and are dropped before comparing.
        Assert.Equal(new[] { 2002, 4002 }, User.m_userTankData.GetDefendPvpDataListClone().Where(t => t.TankId != 0).Select(t => t.TankId).OrderBy(id => id));
        Assert.Equal("防守阵型设置成功", CommonUIManager.Instance.m_messageTip.m_messageLabel.text);
        Assert.Empty(Engine.Exceptions);
    });
}
