// The mail jobs: from the mail window (MenuUIControl.ShowMailUI, which a
// button of the scene calls; UI/Common/MailUI) in City Base, through the message views of
// MessageControl, NetManager's MailSystemNetControl and the stand-in server. The mail sync at sign-in
// (replies/1070.json) brings two inbox mails (12 from bob, unread; 11 from the system), one sent
// mail (21) and two reports (32, a battle at the player's base lost; 31, a scout report).
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class MailTests
{
    [Fact]
    public void TheMailWindowListsTheBoxesAndReadingAMailMarksItReadAndShowsIt() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // A third report, of an arsenal battle, as the sync's first report otherwise.
        JsonData sync = JsonMapper.ToObject(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "replies", "1070.json")));
        // The report is turned to JSON and parsed again to get a separate node, because adding
        // sync["report"][0] itself would put one shared object in the list twice, and setting
        // queueid would change both entries.
        JsonData arsenal = JsonMapper.ToObject(sync["report"][0].ToJson());
        arsenal["queueid"] = 33;
        // Only the victory type differs from the copied report, so the third title in the report
        // list comes from how MailMap.VIC_INFO_RANDOM is shown.
        arsenal["context"]["vict_type"] = MailMap.VIC_INFO_RANDOM;
        sync["report"].Add(arsenal);
        // report_size is raised to match the three entries now in the list.
        sync["report_size"] = 3;
        // The reply is set before OpenMail because the sync is requested during sign-in, and this
        // body replaces the one from the file.
        game.Server.SetReply(1070, sync.ToJson());
        MailSystemUI ui = OpenMail(game);

        // The report tab is on when the window opens, so Shown gives only report titles.
        Assert.True(ui.m_BattleToggle.m_ToggleObj.value);
        Assert.Equal(new[] { "最新的战斗日志", "驻防eve", "侦查报告" }, Shown(ui));
        CityBaseScene.Click(ui.m_SendToggle.gameObject);
        Assert.Equal(new[] { "集合" }, Shown(ui));
        CityBaseScene.Click(ui.m_MailToggle.gameObject);
        Assert.Equal(new[] { "你好", "登录奖励" }, Shown(ui));
        // The tab tip and the unread label both count 1, which is mail 12 from bob.
        Assert.Equal("1", ui.m_MailToggle.m_TipLabel.text);
        Assert.Equal("未读(1)", ui.m_MailBoxContent.m_UnReadItem.text);

        // Row 0 is bob's mail 12, as the info view then shows.
        MailBoxItem row = Row<MailBoxItem>(ui.m_MailBoxContent.m_Table, 0);
        CityBaseScene.Click(row.gameObject);
        MailInfoMessageUI info = MessageControl.Instance.m_MailInfoMessageUI;
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal(new[] { "bob", "你好", "明天一起进攻矿区" }, new[] { info.m_LabelSenderTitle.text, info.m_LabelTitleName.text, info.m_LabelContent.text });
        // The read flag is waited for, with up to 5 seconds of engine time, rather than checked
        // right after the click.
        Assert.True(Engine.RunUntil(() => User.m_userMailData.m_MailBoxDic[12].m_isRead, 5f));

        // Type 2 marks the inbox; the tests also use type 1 for reports and type 3 for the sent
        // box.
        Assert.Equal("{\"type\":2,\"queueid\":12}", Body(game, 1072));
        Assert.True(row.m_IconRead.gameObject.activeSelf);
        Assert.False(row.m_IconUnRead.gameObject.activeSelf);
        Assert.Equal("未读(0)", ui.m_MailBoxContent.m_UnReadItem.text);
        Assert.False(ui.m_MailToggle.m_TipObj.activeSelf);
        // Engine.Exceptions must stay empty, so no exception was thrown in game code during the
        // run.
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void TheNextPageAddsItsMailsAndTheLoadButtonGoesWhenTheBoxIsIn() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        MailSystemUI ui = OpenMail(game);
        MailBoxContent box = ui.m_MailBoxContent;
        CityBaseScene.Click(ui.m_MailToggle.gameObject);
        // Before paging, the inbox offers a load button and the sent box does not.
        Assert.True(box.m_ButtonLoad.gameObject.activeSelf);
        Assert.False(ui.m_SendBoxContent.m_ButtonLoad.gameObject.activeSelf);
        // The page reply says the inbox holds 3 mails and brings the missing one, mail 10. With 2
        // rows shown plus this 1, the box is complete, so the load button has to go.
        game.Server.SetReply(1070, "{\"res_code\":0,\"report_size\":2,\"inmail_size\":3,\"outmail_size\":1,\"rp_unrd_size\":2,\"im_unrd_size\":0,\"inbox\":[" +
            "{\"queueid\":10,\"senderid\":\"u_eve\",\"sendername\":\"eve\",\"createtime\":1442960000,\"title\":\"停战\",\"mainbody\":\"\",\"type\":0,\"legionid\":0}]}");

        CityBaseScene.Click(box.m_ButtonLoad.gameObject);
        Assert.True(Engine.RunUntil(() => Titles(box.m_Table).Length == 3, 5f));

        // dtbegin is 11, the queueid of the last row shown, and dtsize asks for up to 10 mails.
        Assert.Equal("{\"type\":2,\"newtype\":2,\"dtbegin\":11,\"dtsize\":10}", Body(game, 1070));
        Assert.Equal(new[] { "你好", "登录奖励", "停战" }, Titles(box.m_Table));
        Assert.False(box.m_ButtonLoad.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void DeletingAMailThenAllEmptiesTheBoxAndAnEmptyBoxSendsNothing() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        MailSystemUI ui = OpenMail(game);
        MailBoxContent box = ui.m_MailBoxContent;
        CityBaseScene.Click(ui.m_SendToggle.gameObject);
        // The sent box's delete button, pressed with no mail opened, deletes the whole box: type
        // 3, bAll 1, queueid 0.
        CityBaseScene.Click(ui.m_SendBoxContent.m_ButtonDelete.gameObject);
        Assert.True(Engine.RunUntil(() => Titles(ui.m_SendBoxContent.m_Table).Length == 0, 5f));
        Assert.Equal("{\"type\":3,\"bAll\":1,\"queueid\":0}", Body(game, 1074));
        CityBaseScene.Click(ui.m_MailToggle.gameObject);
        Assert.Equal(new[] { "你好", "登录奖励" }, Titles(box.m_Table));
        // Mail 12 is opened so that the info view's delete button targets it.
        CityBaseScene.Click(Row<MailBoxItem>(box.m_Table, 0).gameObject);

        CityBaseScene.Click(MessageControl.Instance.m_MailInfoMessageUI.m_ButtonDelete.gameObject);
        Assert.True(Engine.RunUntil(() => Titles(box.m_Table).Length == 1, 5f));

        // A single delete sends bAll 0 with the mail's queueid.
        Assert.Equal("{\"type\":2,\"bAll\":0,\"queueid\":12}", Body(game, 1074));
        Assert.False(MessageControl.Instance.m_MailInfoMessageUI.gameObject.activeSelf);
        Assert.Equal(new[] { 11 }, User.m_userMailData.m_MailBoxDic.Keys);
        Assert.Equal("信箱\n(2/500)", box.m_TotalItem.text);

        CityBaseScene.Click(box.m_ButtonDelete.gameObject);
        Assert.True(Engine.RunUntil(() => Titles(box.m_Table).Length == 0, 5f));
        Assert.Equal("{\"type\":2,\"bAll\":1,\"queueid\":0}", Body(game, 1074));
        Assert.Empty(User.m_userMailData.m_MailBoxDic);
        // This delete-all is pressed on an already empty inbox. After a second of engine time,
        // 1074 is still counted 3 times (sent box, mail 12, inbox), so nothing is sent.
        CityBaseScene.Click(box.m_ButtonDelete.gameObject);
        Engine.RunFor(1f);
        Assert.Equal(3, game.Server.Commands.Count(c => c == 1074));
    });

    [Fact]
    public void ReplyingToAMailSendsItAndPutsItInTheSentBox() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        MailSystemUI ui = OpenMail(game);
        CityBaseScene.Click(ui.m_MailToggle.gameObject);
        CityBaseScene.Click(Row<MailBoxItem>(ui.m_MailBoxContent.m_Table, 0).gameObject);
        // On the info view, m_ButtonReturn opens the send view as a reply, with bob filled in and
        // the receiver button off. A new mail from the report tab has that button on.
        CityBaseScene.Click(MessageControl.Instance.m_MailInfoMessageUI.m_ButtonReturn.gameObject);
        MailSendMessageUI send = MessageControl.Instance.m_MailSendMessgeUI;
        Assert.Equal("bob", send.m_LabelSenderTitle.text);
        Assert.False(send.m_ButtonSender.enabled);

        send.m_InputTitle.value = "好的";
        send.m_InputContent.value = "明天见";
        // On the send view, m_ButtonReturn is the button that sends, as the later 1130 request
        // shows.
        CityBaseScene.Click(send.m_ButtonReturn.gameObject);
        Assert.True(Engine.RunUntil(() => !send.gameObject.activeSelf, 5f));

        CityBaseScene.Click(ui.m_SendToggle.gameObject);
        // The title is compared with Uri.EscapeDataString of the text typed, so it travels
        // URL-escaped.
        JsonData body = game.Server.Requests.Last(r => (int)r["cmd"] == 1130)["body"];
        Assert.Equal("bob", (string)body["sendToName"]);
        Assert.Equal(System.Uri.EscapeDataString("好的"), (string)body["title"]);
        Assert.Equal(0, (int)body["bLg"]);
        // The reply is added after the existing sent mail, and the sent count goes from 1 to 2.
        Assert.Equal(new[] { "集合", "好的" }, Titles(ui.m_SendBoxContent.m_Table));
        Assert.Equal(2, User.m_userMailData.m_SendBoxCount);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void AMailWithoutReceiverTitleOrTextIsNotSent() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        MailSystemUI ui = OpenMail(game);
        CityBaseScene.Click(ui.m_BattleLogContent.m_ButtonWrite.gameObject);
        MailSendMessageUI send = MessageControl.Instance.m_MailSendMessgeUI;
        Assert.True(send.m_ButtonSender.enabled);
        MessageTip tip = CommonUIManager.Instance.m_messageTip;

        // The checks run in the order receiver, title, content. Each click shows the message for
        // the first empty field in the shared tip.
        CityBaseScene.Click(send.m_ButtonReturn.gameObject);
        Assert.Equal("收件人不能为空！", tip.m_messageLabel.text);
        send.m_InputSender.value = "bob";
        CityBaseScene.Click(send.m_ButtonReturn.gameObject);
        Assert.Equal("标题不能为空！", tip.m_messageLabel.text);
        send.m_InputTitle.value = "你好";
        CityBaseScene.Click(send.m_ButtonReturn.gameObject);
        Assert.Equal("内容不能为空！", tip.m_messageLabel.text);

        Engine.RunFor(1f);
        // After a second of engine time no 1130 request was made, and the send view is still open.
        Assert.DoesNotContain(1130, game.Server.Commands);
        Assert.True(send.gameObject.activeSelf);
    });

    [Fact]
    public void TakingAMailRewardAddsItAndShowsIt() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        OpenMail(game);
        long gold = User.m_resource.gold.currentValue;

        // The reward is asked for on the net control directly, for type 2 (inbox) and mail 11, the
        // system mail.
        NetManager.Instance.MailSystemNet.RequestGetReward(2, 11);
        Assert.True(Engine.RunUntil(() => User.m_resource.gold.currentValue != gold, 5f));

        Assert.Equal("{\"type\":2,\"queueid\":11}", Body(game, 1132));
        Assert.Equal(gold + 50, User.m_resource.gold.currentValue);
        // Single() also asserts that exactly one reward tip exists under MessageControl.
        RewardTipMessageUI tip = MessageControl.Instance.gameObject.GetComponentsInChildren<RewardTipMessageUI>().Single();
        Assert.Equal("领取奖励", tip.m_TipTitleLabel.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void ABattleReportShowsItsDetailAndReplayStartsTheBattleFromTheMail() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        MailSystemUI ui = OpenMail(game);
        // Row 0 of the report tab is report 32, the battle at the player's base, as the read check
        // below confirms.
        BattleLogMessageUI log = OpenReport(ui, 0);

        Assert.Equal(new[] { "我们的部队在此驻防。", "位置：eve(10,20)", "战斗结果：驻军撤退", "获得荣誉：30" },
            new[] { log.m_BattleLogInfoItem.m_BaseAttack.text, log.m_BattleLogInfoItem.m_Locate.text, log.m_BattleLogInfoItem.m_BattleResult.text, log.m_BattleLogInfoItem.m_Honor.text });
        Assert.Equal("进攻方：eve", log.m_BattleLogArmyInfoItem.m_AttackTitle.text);
        BattleLogArmyItem tank = log.m_BattleLogArmyInfoItem.m_AttackTable.gameObject.GetComponentsInChildren<BattleLogArmyItem>().Single();
        // The one tank row shows 5 sent, 2 lost and 3 remaining.
        Assert.Equal(new[] { "5", "2", "3" }, new[] { tank.m_ArmyNum.text, tank.m_Loss.text, tank.m_Remain.text });
        Assert.True(log.m_ButtonReplay.gameObject.activeSelf);
        Assert.True(log.m_ButtonRevenge.gameObject.activeSelf);
        // Opening a report marks it read through 1072 with type 1.
        Assert.True(Engine.RunUntil(() => User.m_userMailData.MailBattleLogDic[32].mailTitle.isRead, 5f));
        Assert.Equal("{\"type\":1,\"queueid\":32}", Body(game, 1072));

        // Replay hides the report view and the mail window, sets the battle mode to EMAIL and
        // moves GameControl to state 5.
        CityBaseScene.Click(log.m_ButtonReplay.gameObject);

        Assert.False(log.gameObject.activeSelf);
        Assert.False(ui.gameObject.activeSelf);
        Assert.Equal(BattleData.BATTLE_MODE.EMAIL, BattleData.GetInstance().M_mode);
        Assert.Equal(5, GameControl.GetInstance().GetState());
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void RevengeOpensTheAttackOnTheEnemyBaseAndAScoutReportShowsItsTarget() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        MailSystemUI ui = OpenMail(game);

        // Revenge opens ArmyUI in attack mode, aimed at base 3699 at (10, 20), the place the
        // report shows.
        CityBaseScene.Click(OpenReport(ui, 0).m_ButtonRevenge.gameObject);

        ArmyUI army = MenuUIControl.Instance.m_ArmyUI;
        Assert.True(army.gameObject.activeSelf);
        Assert.Equal(ArmyUI.ArmyUIType.AttackUI, army._currentUIType);
        Assert.Equal(new[] { 3699, 10, 20 }, new[] { army._mapInfo.baseID, army._mapInfo.x, army._mapInfo.y });

        MenuUIControl.Instance.ShowMailUI();
        CityBaseScene.Click(Row<BattleLogItem>(ui.m_BattleLogContent.m_Table, 1).gameObject);
        // A frame passes before the scout view's labels and tank slots are read.
        Engine.RunFrame();
        ScoutUI scout = MessageControl.Instance.m_ScoutUI;
        Assert.True(scout.gameObject.activeSelf);
        Assert.Equal("驻军：无", scout.m_garrisonLabel.text);
        // The first child of the troop content is the first tank slot.
        TaskArmyInfoItem slot = scout.m_troopsContent.transform.GetChild(0).GetComponent<TaskArmyInfoItem>();
        Assert.Equal(new[] { "歼击车", "4" }, new[] { slot.m_TankName.text, slot.m_TankCount.text });
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>Signs in, enters City Base and opens the mail window as its button does.</summary>
    static MailSystemUI OpenMail(TestGame game)
    {
        // Sign-in fetches the mail sync, so a test that changes the 1070 reply must do it before
        // calling this.
        Assert.True(game.SignIn());
        // ShowMailUI is called on the menu control of the entered City Base, the same call the
        // window's button makes.
        CityBaseScene.Enter().MenuControl.ShowMailUI();
        return MenuUIControl.Instance.m_MailSystemUI;
    }

    static BattleLogMessageUI OpenReport(MailSystemUI ui, int row)
    {
        // row counts BattleLogItem rows in the table's order; row 1 is the scout report.
        CityBaseScene.Click(Row<BattleLogItem>(ui.m_BattleLogContent.m_Table, row).gameObject);
        return MessageControl.Instance.m_BattleLogMessageUI;
    }

    /// <summary>The row-th mail row of a list, in the table's order.</summary>
    static T Row<T>(UITable table, int row) where T : Component
    {
        // GetComponentsInChildren without includeInactive skips inactive objects, so only rows
        // that are showing are counted, in hierarchy order.
        return table.gameObject.GetComponentsInChildren<T>()[row];
    }

    /// <summary>The titles of a list's rows, in the table's order.</summary>
    static string[] Titles(UITable table)
    {
        // Only labels named "Title" are counted, which gives one title per row.
        return table.gameObject.GetComponentsInChildren<UILabel>().Where(l => l.name == "Title").Select(l => l.text).ToArray();
    }

    /// <summary>The titles of the rows the window shows: the lists of the tabs that are on.</summary>
    static string[] Shown(MailSystemUI ui)
    {
        // The tables of tabs that are off are inactive and yield no labels, so the result is the
        // titles of the tab that is on, in the order inbox, reports, sent.
        return new[] { ui.m_MailBoxContent.m_Table, ui.m_BattleLogContent.m_Table, ui.m_SendBoxContent.m_Table }.SelectMany(Titles).ToArray();
    }

    /// <summary>The body of the last request cmd, as the server got it.</summary>
    static string Body(TestGame game, int cmd)
    {
        // Only the last request with this cmd is used, and its body is written out again by
        // LitJson's ToJson, so the expected strings follow the key order it keeps.
        return game.Server.Requests.Last(r => (int)r["cmd"] == cmd)["body"].ToJson();
    }
}
