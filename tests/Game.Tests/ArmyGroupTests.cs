/*
 * Drives the army group panel end to end against the fake game server. Each case makes a TestGame
 * inside Sandbox.Run and, where it needs a different answer, swaps the server's reply for a
 * command with SetReply before Open. It then calls the panel's button methods directly and checks
 * three things: the request bodies the server recorded, the labels, and the shared
 * User.s_armyGroupData and User.m_resource. Open walks through sign-in, City Base and the building
 * tap. Sent is the sync point after every call that talks to the server, because requests and
 * replies move only while Engine frames run. The outcome text lands in CommonUIManager's banner or
 * message tip, which Banner and Tip read.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

// The army group: the Army Group building's panel in City Base, started from a tap on
// the building and from the methods its buttons call.
public class ArmyGroupTests
{
    /// <summary>
    /// A reply with res_code 0 and bhave 0. Set as the 1110 reply before Open, it makes the panel
    /// open on its no-group view (m_noJuntunRoot shown) instead of the member view that the default
    /// reply gives.
    /// </summary>
    const string NoGroup = "{\"res_code\":0,\"bhave\":0}";

    /// <summary>Signs in, enters the city, lets the panel's Start fetch the group, taps the building.</summary>
    static ArmyGroupUI Open(TestGame game)
    {
        // The failure message joins the steps the game recorded during sign-in, one per line, so a
        // failed sign-in shows how far it got.
        Assert.True(game.SignIn(), string.Join("\n", game.Steps));
        // Enter runs frames until the city holds its buildings and throws TimeoutException
        // otherwise, so the Army Group building tapped below exists.
        City city = CityBaseScene.Enter().City;
        ArmyGroupUI ui = CityBaseArmyGroup.Build();
        // The panel is built only after entering the city and fetches the player's group by
        // itself. Waiting for m_isGetSelfDataOk (RunUntil's limit of 5) makes sure
        // User.s_armyGroupData is filled before the tap, since the tap decides which view to show.
        Assert.True(Engine.RunUntil(() => ui.m_isGetSelfDataOk, 5));
        city.GetBuilding(BUILDING_TYPE.ARMY_GROUP).OnClick();
        // Waits until the tap has shown m_menuObj. One more frame then runs before the panel is
        // handed back, so widgets the shown panel sets on its next frame are in place.
        Assert.True(Engine.RunUntil(() => ui.m_menuObj.activeSelf, 5));
        Engine.RunFrame();
        return ui;
    }

    /// <summary>Runs frames until the server has n requests of cmd and their replies are in.</summary>
    static JsonData Sent(TestGame game, int cmd, int n = 1)
    {
        // Counts every command the server has seen, earlier ones included. So n = 2 waits for the
        // second 1112 of the whole case, not for a second one after this call. The 0.2 run that
        // follows gives the client time to handle the reply before the caller reads the UI.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Count(c => c == cmd) >= n, 5), "no " + cmd);
        Engine.RunFor(0.2f);
        // Last picks the newest request of cmd. With n = 2 this is the body of the second send,
        // unless a third has gone out meanwhile.
        return game.Server.Requests.Last(r => (int)r["cmd"] == cmd)["body"];
    }

    static string Banner()
    {
        // The banner and the message tip are two separate labels; each case reads the one its
        // asserted text is written to.
        return CommonUIManager.Instance.m_bannerTip.m_messageLabel.text;
    }

    static string Tip()
    {
        return CommonUIManager.Instance.m_messageTip.m_messageLabel.text;
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips components on inactive objects and
    /// also returns root's own. So hidden rows are not counted, which the applicant case relies on
    /// after Permit.
    /// </summary>
    static T[] Rows<T>(Transform root) where T : Component
    {
        return root.gameObject.GetComponentsInChildren<T>();
    }

    [Fact]
    public void OpeningTheArmyGroupShowsMyGroupItsMembersContributionsAndRanking() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyGroupUI ui = Open(game);

        // Opening with the default replies leads to exactly two 1110 requests. Later refetch
        // checks count on from this 2 and expect 3.
        Assert.Equal(2, game.Server.Commands.Count(c => c == 1110));
        Assert.True(User.s_armyGroupData.m_isHaveArmyGroup);
        Assert.Equal(2, User.s_armyGroupData.m_userjob);
        ArmyGroupInforUI info = ui.m_haveUI.m_inforUI;
        Assert.True(info.gameObject.activeInHierarchy);
        Assert.False(ui.m_noJuntunRoot.activeSelf);
        // These five labels come from the default 1110 reply. The member count shows as
        // current/max, here 3/25.
        Assert.Equal(new[] { "铁军", "LV2", "指挥官", "3/25", "周末集结" },
            new[] { info.m_name.text, info.m_level.text, info.m_leadName.text, info.m_number.text, info.m_insideText.text });
        Assert.True(info.m_editButton.gameObject.activeSelf);

        ui.m_haveUI.ShowMemberListUI();
        Assert.Equal(new[] { "指挥官", "副官", "列兵" },
            Rows<AGMemberItemUI>(ui.m_haveUI.m_memberListUI.m_scrollViewRoot).Select(r => r.m_name.text));
        ui.m_haveUI.ShowContributeListUI();
        Assert.Equal(new[] { "50", "30", "10" },
            Rows<AGMemberJunxianItem>(ui.m_haveUI.m_contributeUI.m_scrollViewRoot).Select(r => r.m_battlePower.text));
        ui.m_haveUI.ShowListUI();
        // The ranking is fetched with a 1112 request only when its tab opens, so its rows are read
        // after Sent has let the reply arrive.
        Sent(game, 1112);
        Assert.Equal(new[] { "钢铁", "雷霆" }, Rows<ArmyGroupItemUI>(ui.m_haveUI.m_rankUI.m_scrollViewRoot).Select(r => r.m_name.text));
        // An empty Engine.Exceptions means that no frame run during this case threw.
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void WithoutAGroupTheListShowsAndApplyingSendsTheApplication() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1110, NoGroup);
        ArmyGroupUI ui = Open(game);

        // With the NoGroup reply the panel shows its no-group view, which requests the group list
        // by itself with opt 0.
        Assert.True(ui.m_noJuntunRoot.activeSelf);
        Assert.Equal(0, (int)Sent(game, 1112)["opt"]);
        ArmyGroupItemUI[] rows = Rows<ArmyGroupItemUI>(ui.m_listUI.m_scrollViewRoot);
        Assert.Equal(new[] { "钢铁", "雷霆" }, rows.Select(r => r.m_name.text));
        Assert.True(rows[0].m_button2.gameObject.activeSelf);
        // Clicking a row fills the shared detail panel m_showItemUI. Here 15/20 is the second
        // group's member count over its limit, from the default 1112 reply.
        rows[1].OnClickButton();
        Assert.Equal("15/20", ui.m_listUI.m_showItemUI.m_number.text);

        ui.m_listUI.m_showItemUI.ApplySign();

        JsonData apply = Sent(game, 1108);
        // legionid 9 is the id the default 1112 reply gives the second row's group. opt is 0 here;
        // the withdraw case sends the same command with opt 1.
        Assert.Equal(new[] { 9, 0 }, new[] { (int)apply["legionid"], (int)apply["opt"] });
        Assert.Contains("请耐心等待审批", Banner());
        Assert.False(ui.m_listUI.m_showItemUI.gameObject.activeSelf);
        // After applying, the list is requested again, which makes the second 1112 of this case.
        Assert.Equal(2, game.Server.Commands.Count(c => c == 1112));
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void ApplyingToAFullGroupOrOneAskingMoreLevelOrPowerIsRefusedHere() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1110, NoGroup);
        // Three groups built by Group: id 1 with 20 members, id 2 asking level 30 and id 3 asking
        // power 999999. Each is meant to be refused by a different check before anything is sent.
        game.Server.SetReply(1112, "{\"res_code\":0,\"applist\":[],\"legionlist\":[" +
            Group(1, 20, 0, 0) + "," + Group(2, 5, 30, 0) + "," + Group(3, 5, 0, 999999) + "]}");
        ArmyGroupUI ui = Open(game);
        Sent(game, 1112);
        ShowArmyItemDataUI detail = ui.m_listUI.m_showItemUI;

        // Select is lazy. The click, apply and tip read for each row run only when ToArray forces
        // them, one row after another, so each tip is read right after its own apply.
        string[] tips = Rows<ArmyGroupItemUI>(ui.m_listUI.m_scrollViewRoot).Select(row =>
        {
            row.OnClickButton();
            detail.ApplySign();
            return Tip();
        }).ToArray();

        Assert.Equal(new[] { "此军团人数己满", "您未达到军团要求等级", "您未达到军团要求战力" },
            tips.Select(t => t.Substring(0, t.IndexOf(','))));
        Assert.DoesNotContain(1108, game.Server.Commands);
    });

    static string Group(int id, int members, int needRank, int needPower)
    {
        // Builds one legionlist entry by concatenation, with name "g" plus the id, ranking equal
        // to the id, rank 1 and power 0. For example, Group(2, 5, 30, 0) gives id 2, playnum 5,
        // needrank 30 and needbtpower 0.
        return "{\"id\":" + id + ",\"name\":\"g" + id + "\",\"ranking\":" + id + ",\"playnum\":" + members +
            ",\"rank\":1,\"battlepower\":0,\"headname\":\"h\",\"introduction\":\"\",\"type\":0,\"needrank\":" + needRank +
            ",\"needbtpower\":" + needPower + "}";
    }

    [Fact]
    public void SearchingAsksForTheNameAndAnEmptyNameReloadsTheList() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1110, NoGroup);
        ArmyGroupUI ui = Open(game);
        Sent(game, 1112);
        FindArmyGroupUI find = ui.m_listUI.m_findUI;

        ui.m_listUI.OpenFindUI();
        find.m_inputText.text = "钢铁";
        find.FindArmyGroup();
        // The search reuses command 1112 with opt 2 and the typed name. It is the case's second
        // 1112, after the list loaded on opening.
        JsonData search = Sent(game, 1112, 2);
        Assert.Equal(2, (int)search["opt"]);
        Assert.Equal("钢铁", (string)search["name"]);
        Assert.False(find.gameObject.activeSelf);

        ui.m_listUI.OpenFindUI();
        // The test does not clear the input here, yet the request carries an empty name, so the
        // earlier search or the reopening emptied it. An empty name falls back to the plain list
        // request with opt 0.
        find.FindArmyGroup();
        JsonData reload = Sent(game, 1112, 3);
        Assert.Equal(0, (int)reload["opt"]);
        Assert.Equal("", (string)reload["name"]);
    });

    [Fact]
    public void WithdrawingAnApplicationOrBeingTakenInAtOnceIsShown() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1110, NoGroup);
        ArmyGroupUI ui = Open(game);
        Sent(game, 1112);
        Rows<ArmyGroupItemUI>(ui.m_listUI.m_scrollViewRoot)[0].OnClickButton();
        // Clicking the first default row shows the detail's m_button2 before CancelApply is
        // called.
        Assert.True(ui.m_listUI.m_showItemUI.m_button2.activeSelf);

        game.Server.SetReply(1108, "{\"res_code\":0}");
        ui.m_listUI.m_showItemUI.CancelApply();
        // Withdrawing uses the same 1108 command as applying, with opt 1.
        Assert.Equal(1, (int)Sent(game, 1108)["opt"]);
        Assert.Contains("您已经取消了", Banner());

        // An apply reply with bhave 1 makes the panel treat the player as taken in at once.
        // Clearing the 1110 override lets the following refetch answer with a group again, as the
        // default reply does.
        game.Server.SetReply(1108, "{\"res_code\":0,\"bhave\":1}");
        game.Server.SetReply(1110, null);
        ui.m_listUI.m_showItemUI.ApplySign();
        Sent(game, 1108, 2);
        Assert.Contains("您已经加入了", Banner());
        Assert.True(Engine.RunUntil(() => ui.m_haveUI.m_inforUI.gameObject.activeInHierarchy, 5));
        // Two 1110 requests from opening plus the refetch after joining.
        Assert.Equal(3, game.Server.Commands.Count(c => c == 1110));
    });

    [Fact]
    public void CreatingAGroupPaysItsResourcesAndShowsTheNewGroup() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1110, NoGroup);
        ArmyGroupUI ui = Open(game);
        ui.ShowCreateArmyGroupUI();
        ui.m_createUI.m_nameLabel.text = "新军";
        // With m_toggle1 off, the create request carries type 1 and needtype 0.
        ui.m_createUI.m_toggle1.value = false;

        ui.m_createUI.CreateAction();

        JsonData create = Sent(game, 1104);
        Assert.Equal("新军", (string)create["name"]);
        Assert.Equal(new[] { 1, 0 }, new[] { (int)create["type"], (int)create["needtype"] });
        // Crystal drops from 5000, the start value the failing create case leaves untouched, to
        // 4000. The shared User.m_resource is charged only once the create succeeds.
        Assert.Equal(4000, User.m_resource.crystal.currentValue);
        Assert.Equal(100, User.m_resource.iron.currentValue);
        Assert.True(User.s_armyGroupData.m_isHaveArmyGroup);
        // The new group's view is filled from the create reply without opening the panel again.
        Assert.Equal("新军", ui.m_haveUI.m_inforUI.m_name.text);
        Assert.True(ui.m_haveUI.m_inforUI.gameObject.activeInHierarchy);
    });

    [Fact]
    public void CreatingWithoutANameOrTheGoldOrUnderATakenNameFails() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1110, NoGroup);
        ArmyGroupUI ui = Open(game);
        CreateArmyGroupUI create = ui.m_createUI;
        ui.ShowCreateArmyGroupUI();

        // An empty name is refused before any request is sent.
        create.CreateAction();
        Assert.Equal("[FF0000]创建失败，名字不符合规则", Banner());
        create.m_nameLabel.text = "新军";
        // Turning m_toggle3 off makes the resource check fail, also without a request.
        create.m_toggle3.value = false;
        create.CreateAction();
        Assert.Equal("[FF0000]创建失败，资源不足", Banner());
        Assert.DoesNotContain(1104, game.Server.Commands);

        create.m_toggle3.value = true;
        // A reply with res_code 161 is shown as the duplicate-name banner. The crystal stays at
        // 5000 and no group is recorded, so a refused create charges nothing.
        game.Server.SetReply(1104, "{\"res_code\":161}");
        create.CreateAction();
        Sent(game, 1104);
        Assert.Equal("[FF0000]创建失败，名字重复，请修改后再创建", Banner());
        Assert.Equal(5000, User.m_resource.crystal.currentValue);
        Assert.False(User.s_armyGroupData.m_isHaveArmyGroup);
    });

    [Fact]
    public void ManagingApplicantsAndMembersSendsEachEditAndShowsTheResult() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyGroupUI ui = Open(game);
        ui.m_haveUI.ShowApplyForListUI();
        // Permit on the first applicant sends 1116 with that applicant's uid and opt 4. The
        // applicant list in the shared data empties when the reply comes back.
        Rows<ApplyForItemUI>(ui.m_haveUI.m_apllyForUI.m_scrollViewRoot)[0].Permit();

        JsonData permit = Sent(game, 1116);
        Assert.Equal("3001", (string)permit["uid"]);
        Assert.Equal(4, (int)permit["opt"]);
        Assert.Empty(User.s_armyGroupData.m_addDatas);
        // The emptied list is redrawn on a later frame, so one frame runs before the rows are
        // counted.
        Engine.RunFrame();
        Assert.Empty(Rows<ApplyForItemUI>(ui.m_haveUI.m_apllyForUI.m_scrollViewRoot));

        ui.m_haveUI.ShowMemberListUI();
        // The third member row opens m_setUI for the member whose uid is 2002.
        Rows<AGMemberItemUI>(ui.m_haveUI.m_memberListUI.m_scrollViewRoot)[2].OnClickButton();
        AGMemberSetUI set = ui.m_haveUI.m_memberListUI.m_setUI;
        Assert.Equal("团员", set.m_job.text);
        // SendMessage calls the button object's OnClick handlers directly, without the active and
        // collider checks that CityBaseScene.Click makes.
        set.m_3Button.gameObject.SendMessage("OnClick");

        JsonData promote = Sent(game, 1116, 2);
        // opt is compared through ToString, which reads the same whether the body holds it as a
        // number or as a string.
        Assert.Equal(new[] { "2002", "0" }, new[] { (string)promote["uid"], promote["opt"].ToString() });
        Assert.False(set.gameObject.activeSelf);
        // The edit triggers a refetch of the group, the third 1110, and the member list stays
        // open.
        Assert.Equal(3, game.Server.Commands.Count(c => c == 1110));
        Assert.True(ui.m_haveUI.m_memberListUI.gameObject.activeInHierarchy);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void TheMemberMenuOffersWhatTheViewersRankAllowsAndHandingOverNeedsTheTypedOk() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyGroupUI ui = Open(game);
        ui.m_haveUI.ShowMemberListUI();
        AGMemberItemUI[] rows = Rows<AGMemberItemUI>(ui.m_haveUI.m_memberListUI.m_scrollViewRoot);
        AGMemberSetUI set = ui.m_haveUI.m_memberListUI.m_setUI;
        UIButton[] buttons = { set.m_1Button, set.m_2Button, set.m_3Button, set.m_4Button, set.m_5Button, set.m_6Button };

        rows[0].OnClickButton();
        // Each character stands for one of the six buttons, 1 when shown. On the first row only
        // the sixth is offered; on the second row all are offered except the third.
        Assert.Equal("000001", string.Concat(buttons.Select(b => b.gameObject.activeSelf ? 1 : 0)));
        rows[1].OnClickButton();
        Assert.Equal("110111", string.Concat(buttons.Select(b => b.gameObject.activeSelf ? 1 : 0)));

        // The fifth button asks for a typed confirmation in the info view's shared m_okBoxUI.
        set.m_5Button.gameObject.SendMessage("OnClick");
        ConformOKMessageBox box = ui.m_haveUI.m_inforUI.m_okBoxUI;
        Assert.True(box.gameObject.activeSelf);
        box.m_inputText.text = "yes";
        // Typing yes closes the box but sends nothing. The 0.2 run gives any request time to show
        // up before the check.
        box.OnClick();
        Assert.False(box.gameObject.activeSelf);
        Engine.RunFor(0.2f);
        Assert.DoesNotContain(1116, game.Server.Commands);

        set.m_5Button.gameObject.SendMessage("OnClick");
        // Ok is accepted here and ok in the leave case, so the box's check takes either spelling.
        box.m_inputText.text = "Ok";
        box.OnClick();
        // Handing over is the 1116 edit with opt 1.
        Assert.Equal(1, (int)Sent(game, 1116)["opt"]);
    });

    [Fact]
    public void ApprovingAnApplicantIntoAFullGroupIsRefusedHere() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyGroupUI ui = Open(game);
        // Setting the limit to the current count makes the group full without a different server
        // reply, since the approval reads User.s_armyGroupData.
        User.s_armyGroupData.m_maxNumber = User.s_armyGroupData.m_number;
        ui.m_haveUI.ShowApplyForListUI();

        Rows<ApplyForItemUI>(ui.m_haveUI.m_apllyForUI.m_scrollViewRoot)[0].Permit();

        Assert.StartsWith("军团人物己满", Tip());
        Engine.RunFor(0.2f);
        // The refusal shows as a message tip, and nothing is sent even after 0.2 of frames.
        Assert.DoesNotContain(1116, game.Server.Commands);
    });

    [Fact]
    public void SavingTheGroupSettingsSendsThemAndKeepsThemOnSuccess() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyGroupUI ui = Open(game);
        ui.m_haveUI.m_inforUI.OpenManagerUI();
        ArmyGroupManageUI manage = ui.m_haveUI.m_inforUI.m_manageUI;
        // The manage panel fills its inputs on a frame after opening. The value 5 is the level
        // requirement from the default reply.
        Engine.RunFrame();
        Assert.Equal("5", manage.m_levelRequireInput.value);
        manage.m_applyMode1.value = true;
        manage.m_applyMode2.value = false;
        // Mode 1 on and mode 2 off send type 0. Switching the power requirement off sends
        // needbtpower -1.
        manage.m_powerRequireToggle.value = false;
        manage.m_claimInput.value = "今晚集结";

        manage.m_saveButton.gameObject.SendMessage("OnClick");

        JsonData edit = Sent(game, 1114);
        Assert.Equal(new[] { 0, 5, -1 }, new[] { (int)edit["type"], (int)edit["needrank"], (int)edit["needbtpower"] });
        Assert.Equal("今晚集结", (string)edit["announcement"]);
        // On success the sent values are copied into the shared group data, and the panel closes.
        Assert.Equal(0, User.s_armyGroupData.m_addType);
        Assert.Equal(-1, User.s_armyGroupData.m_needbtpower);
        Assert.Equal("今晚集结", User.s_armyGroupData.m_announcement);
        Assert.False(manage.gameObject.activeSelf);
    });

    [Fact]
    public void LeavingTheGroupNeedsTheTypedOkThenLeaves() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyGroupUI ui = Open(game);
        ConformOKMessageBox box = ui.m_haveUI.m_inforUI.m_okBoxUI;

        // ExitArmyGroup opens the same confirmation box. A wrong word closes it without sending
        // 1106.
        ui.m_haveUI.m_inforUI.ExitArmyGroup();
        box.m_inputText.text = "no";
        box.OnClick();
        Engine.RunFor(0.2f);
        Assert.DoesNotContain(1106, game.Server.Commands);

        ui.m_haveUI.m_inforUI.ExitArmyGroup();
        box.m_inputText.text = "ok";
        box.OnClick();

        // The typed word itself is sent as str.
        Assert.Equal("ok", (string)Sent(game, 1106)["str"]);
        Assert.False(User.s_armyGroupData.m_isHaveArmyGroup);
        // Leaving clears m_isHaveArmyGroup and hides the whole panel.
        Assert.False(ui.m_menuObj.activeSelf);
    });

    [Fact]
    public void IntelligenceListsTheGroupsBattleReportsAndItsNews() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyGroupUI ui = Open(game);
        ui.m_haveUI.ShowFunctionUI();
        // ShowInfor requests the battle reports with 1140; the people news tab sends a second
        // 1140.
        ui.m_haveUI.m_fcUI.ShowInfor();

        Sent(game, 1140);
        AGInformationUI news = ui.m_haveUI.m_fcUI.m_informationUI;
        AGInforItem[] reports = Rows<AGInforItem>(news.m_inforUI_1.m_scrollViewRoot);
        Assert.Single(reports);
        // The single report's text carries NGUI markup such as [/u][/url] around the enemy's name
        // and ends with the loss.
        Assert.Contains("副官被", reports[0].m_text.text);
        Assert.Contains("敌军[/u][/url]", reports[0].m_text.text);
        Assert.EndsWith("攻击，损失3000", reports[0].m_text.text);
        news.ShowPeoPleInfor();
        Sent(game, 1140, 2);
        // Switching to the news hides the report page. The news page's one row carries a colour
        // code in front of its text.
        Assert.False(news.m_inforUI_1.gameObject.activeSelf);
        Assert.Equal("[4fdefc]新兵加入了军团", Rows<AGInforItem>(news.m_inforUI_2.m_scrollViewRoot).Single().m_text.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void DonatingToTheHallAndABranchAddsExperienceContributionAndPaysTheResource() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyGroupUI ui = Open(game);
        ui.m_haveUI.ShowFunctionUI();
        ui.m_haveUI.m_fcUI.ShowAGHall();
        AGHallUI hall = ui.m_haveUI.m_fcUI.m_hallUI;
        // In the default reply, 50 is the hall's experience and 150 the experience still needed.
        // Only the first (crystal) item offers its donate button.
        Assert.Equal(new[] { "50", "150" }, new[] { hall.m_curExp.text, hall.m_upNeed.text });
        Assert.True(hall.m_items[0].m_okButton.gameObject.activeSelf);
        Assert.False(hall.m_items[1].m_okButton.gameObject.activeSelf);

        // Donating exactly the item's needed amount sends 1134 with type 1 and resource 1.
        hall.UpExp(ResourceType.Crystal, hall.m_items[0].m_needResNumber);

        JsonData donate = Sent(game, 1134);
        Assert.Equal(new[] { 1, 1 }, new[] { (int)donate["type"], (int)donate["resource"] });
        ArmyGroupData group = User.s_armyGroupData;
        // The numbers fit a level threshold of 200. Experience goes from 50 to 60, the need from
        // 150 to 140 (200 - 60), and the member limit stays 25.
        Assert.Equal(new[] { 60, 140, 25 }, new[] { group.m_curExp, group.m_nextExp, group.m_maxNumber });
        Assert.Equal(new[] { 310, 40, 55 }, new[] { group.GetSelfData().m_histyContb, group.GetSelfData().m_weekContb, group.GetSelfData().m_coin });
        Assert.Equal(2, User.m_resource.prestige);
        // The donation charges 1000 crystal (5000 to 4000). The item's count label reads 5, the
        // donations left out of six.
        Assert.Equal(4000, User.m_resource.crystal.currentValue);
        Assert.Equal(new[] { "60", "140", "5" }, new[] { hall.m_curExp.text, hall.m_upNeed.text, hall.m_items[0].m_countLabel.text });

        hall.OnReturnUI();
        ui.m_haveUI.m_fcUI.ShowAGSCUI();
        AGScItemUI[] branches = Rows<AGScItemUI>(ui.m_haveUI.m_fcUI.m_scListUI.m_grid.transform);
        // The branch list holds ten items.
        Assert.Equal(10, branches.Length);
        branches[0].OnCllick();
        AGSCItemInforUI branch = ui.m_haveUI.m_fcUI.m_itemInforUI;
        // The first branch shows experience over threshold, 10/100 by default.
        Assert.Equal("10/100", branch.m_itemUI.m_value.text);

        branch.UpExp(ResourceType.Crystal, branch.m_items[0].m_needResNumber);

        // Branch donations use 1134 with type 2; this is the case's second 1134.
        Assert.Equal(2, (int)Sent(game, 1134, 2)["type"]);
        Assert.Equal("20/100", branch.m_itemUI.m_value.text);
        Assert.Equal(3000, User.m_resource.crystal.currentValue);
        // Another 1000 crystal is charged, and the ATTACK branch's crystal donation count becomes
        // 1.
        Assert.Equal(1, group.GetSCData(AG_TECH_TYPE.ATTACK).m_juanxianCount[(int)ResourceType.Crystal]);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void ADonationReachingTheThresholdLevelsTheGroupUpAndTheSixthIsTheLast() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // Loads the default 1110 reply from the replies folder beside the test assembly and edits
        // it by exact text replacement. If a pattern no longer matches, the reply stays unchanged
        // and the asserts below fail.
        string group = System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "replies", "1110.json"));
        // The edits set the hall to level 2 with 195 experience, record five crystal donations
        // already made, and set branch type 2 to level 30 with 40 experience.
        game.Server.SetReply(1110, group.Replace("\"type\":1,\"level\":2,\"exp\":50", "\"type\":1,\"level\":2,\"exp\":195")
            .Replace("{\"type\":1,\"crystal\":0", "{\"type\":1,\"crystal\":5")
            .Replace("\"type\":2,\"level\":1,\"exp\":10", "\"type\":2,\"level\":30,\"exp\":40"));
        ArmyGroupUI ui = Open(game);
        ui.m_haveUI.ShowFunctionUI();
        ui.m_haveUI.m_fcUI.ShowAGHall();
        AGHallUI hall = ui.m_haveUI.m_fcUI.m_hallUI;
        // With five donations made, the next one costs 6000, shown as 6K, against 1000 for the
        // first in the default data.
        Assert.Equal("6K", hall.m_items[0].m_needRes.text);
        // The shared resource is raised so that the 6000 donation can be paid.
        User.m_resource.crystal.currentValue = 6000;

        hall.UpExp(ResourceType.Crystal, 6000);

        Sent(game, 1134);
        ArmyGroupData data = User.s_armyGroupData;
        // 6000 crystal gives 60 experience (10 per 1000, as the first donation case showed),
        // taking 195 to 255. Past the 200 threshold, level 3 starts at 55 with 345 still needed,
        // which fits a threshold of 400, and the member limit rises to 30.
        Assert.Equal(new[] { 3, 55, 345, 30 }, new[] { data.m_rank, data.m_curExp, data.m_nextExp, data.m_maxNumber });
        Assert.Equal("0", hall.m_items[0].m_countLabel.text);
        // The sixth donation leaves 0 and hides the button.
        Assert.False(hall.m_items[0].m_okButton.gameObject.activeSelf);

        // A branch at its top level (S_SC_LEVEL) gains no more experience.
        hall.OnReturnUI();
        ui.m_haveUI.m_fcUI.ShowAGSCUI();
        Rows<AGScItemUI>(ui.m_haveUI.m_fcUI.m_scListUI.m_grid.transform)[0].OnCllick();
        AGSCItemInforUI branch = ui.m_haveUI.m_fcUI.m_itemInforUI;
        // Crystal is raised again because the hall donation spent it.
        User.m_resource.crystal.currentValue = 6000;
        branch.UpExp(ResourceType.Crystal, branch.m_items[0].m_needResNumber);
        Sent(game, 1134, 2);
        AGScData attack = data.GetSCData(AG_TECH_TYPE.ATTACK);
        // The ATTACK branch keeps the level 30 and experience 40 that the edited reply gave it.
        Assert.Equal(new[] { 30, 40 }, new[] { attack.m_level, attack.m_curExp });
        Assert.Empty(Engine.Exceptions);
    });
}
