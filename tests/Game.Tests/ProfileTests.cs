/*
 * Drives the City Base profile screens by clicking their widgets, then checks both the static User
 * data and the requests the test server recorded. Each test runs in Sandbox.Run with a fresh
 * TestGame, signs in, and opens the profile through OpenProfile. It then either runs single frames
 * so a panel can open, or waits with Engine.RunUntil until a server reply has changed a User
 * field. Some tests write User fields directly before a click to reach the short-of-gold or
 * purchase-limit branches, and then check game.Server.Commands to show that no request went out.
 * Every test ends with NoErrors, so any error the engine logged fails it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Profile jobs: from the main menu and the profile panels through UserInfoControl and the
// UserNetwork on its object to the stand-in server, and back to User and the panels.
public class ProfileTests
{
    /// <summary>Signs in, enters City Base and opens the profile with the main menu's user button.</summary>
    static CityBaseScene OpenProfile(TestGame game)
    {
        // The assert stops the test at a failed sign-in, before any click reaches a City Base that
        // never loaded.
        Assert.True(game.SignIn());
        CityBaseScene city = CityBaseScene.Enter();
        CityBaseScene.Click(city.MainMenu.m_userObj);
        // One frame lets the click's panel open, so callers can read its widgets straight away.
        Engine.RunFrame();
        return city;
    }

    /// <summary>
    /// All confirm and notice dialogs share this one tip, so its label always holds the text of the
    /// latest dialog and its confirm button answers that dialog.
    /// </summary>
    static MessageTip Tip => CommonUIManager.Instance.m_messageTip;

    [Fact]
    public void UserButtonShowsTheProfileAndItsPowerAndRankPanels() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);

        UserDetailUI detail = city.UserInfo.m_userInfoUI.m_detailUI;
        Assert.True(detail.gameObject.activeInHierarchy);
        // Opening the profile shows the detail panel, not the skill panel.
        Assert.False(city.UserInfo.m_userInfoUI.m_skillUI.gameObject.activeInHierarchy);
        Assert.Equal("指挥官", detail.m_nameLabel.text);
        Assert.Equal("带兵量：5", detail.m_troopsNumLabel.text);
        Assert.Equal("列兵", detail.m_rankLabel.text);
        Assert.Equal("0/100", detail.m_prestigeProgressLabel.text);
        Assert.Equal("每日可领取0声望", detail.m_prestigeRemarkLabel.text);
        // The button starts enabled because the player holds one command book, as the
        // refused-upgrade test shows.
        Assert.True(detail.m_commandUpgradeButton.isEnabled);

        CityBaseScene.Click(detail.m_rankListButton.gameObject);
        Engine.RunFrame();
        // The rank list replaces the detail panel instead of opening on top of it.
        Assert.False(detail.gameObject.activeInHierarchy);
        Assert.Equal("列兵", city.UserInfo.m_rankUI.m_userRankNameLabel.text);

        CityBaseScene.Click(city.MainMenu.m_battlePower.gameObject);
        Engine.RunFrame();
        // The power panel's first child is the part that gets switched on, so the test checks that
        // child and not the panel object.
        Assert.True(city.PowerUP.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(ResStrData.GetString(303), city.PowerUP.m_title.text);
        Assert.Equal(5, city.PowerUP.m_scorll.transform.GetChild(0).childCount);
        Assert.Equal("1%", city.PowerUP.m_curProgressLabel.text); // no prestige and no producible tank count as 0%
        NoErrors();
    });

    [Fact]
    public void SkillUpgradeRaisesTheSkillAndSpendsTheSkillBook() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);
        UserSkillUI skills = city.UserInfo.m_userInfoUI.m_skillUI;
        // Two frames pass before any row is read, so that the twelve skill rows exist by then.
        city.UserInfo.ShowUserSkill();
        Engine.RunFrame();
        Engine.RunFrame();
        // Row 0 is the precision skill; its name label is checked against the precision text after
        // the upgrade.
        SkillItemUI precision = skills.m_scrollContent.transform.GetChild(0).GetComponent<SkillItemUI>();
        Assert.False(city.UserInfo.m_userInfoUI.m_detailUI.gameObject.activeSelf);
        Assert.Equal(12, skills.m_scrollContent.transform.childCount);
        Assert.True(precision.m_upgradeButton.isEnabled);
        CityBaseScene.Click(precision.m_infoButton.gameObject);
        Assert.True(skills.m_skillTip.gameObject.activeSelf);
        // The condition is met at this point, and the label uses this colour tag; after the
        // upgrade the same label asks for the next commander level in a different colour.
        Assert.Equal("[70FF0A]指挥官1级[-]", skills.m_skillTip.m_condition1Label.text);

        CityBaseScene.Click(precision.m_upgradeButton.gameObject);
        // The upgrade finishes only when the server replies, so the test waits up to 5 seconds for
        // precisionLevel to become 1; RunUntil returns false if it times out.
        Assert.True(Engine.RunUntil(() => User.m_skill.precisionLevel == 1, 5f));

        // Of the recorded requests, the last one with cmd 1032 carries body.type 1 for the
        // precision upgrade.
        Assert.Equal(1, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1032)["body"]["type"]);
        // The one skill book held at sign-in is now spent, which is why the upgrade button turns
        // off below.
        Assert.Equal(0, User.m_resource.skillBook);
        Assert.StartsWith("[FFFFFF]精准等级.1[-]", precision.m_nameLabel.text);
        Assert.False(precision.m_upgradeButton.isEnabled);
        CityBaseScene.Click(precision.m_infoButton.gameObject);
        Assert.Equal("[FE0000]指挥官2级[-]", skills.m_skillTip.m_condition1Label.text);
        Assert.Equal("当前拥有0本技能书", skills.m_honorMedalLabel.text);
        Assert.Equal("恭喜您!精准升级到1级", CommonUIManager.Instance.m_bannerTip.m_messageLabel.text);
        NoErrors();
    });

    [Fact]
    public void SkillAutoUpgradeTakesTheServersLevelsAndResetCosts28Gold() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);
        UserSkillUI skills = city.UserInfo.m_userInfoUI.m_skillUI;
        city.UserInfo.ShowUserSkill();
        Engine.RunFrame();

        // The server's reply decides which skill auto-upgrade raises; here it is dodge, so the
        // wait watches dodgeLevel.
        CityBaseScene.Click(skills.m_autoUpgradeButton.gameObject);
        Assert.True(Engine.RunUntil(() => User.m_skill.dodgeLevel == 1, 5f));
        Assert.Equal(0, User.m_resource.skillBook);

        CityBaseScene.Click(skills.m_resetButton.gameObject);
        Engine.RunFrame();
        Assert.Equal("是否花费28钻石重置所有指挥官技能？", Tip.m_messageLabel.text);
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        Assert.True(Engine.RunUntil(() => User.m_skill.dodgeLevel == 0, 5f));
        // The reset costs 28 gold out of the 70 held at sign-in: 70 - 28 = 42.
        Assert.Equal(70 - 28, User.m_resource.gold.currentValue);
        // The reset gives back the one book that auto-upgrade spent.
        Assert.Equal(1, User.m_resource.skillBook);
        Assert.Equal("当前拥有1本技能书", skills.m_honorMedalLabel.text);
        NoErrors();
    });

    [Fact]
    public void SkillResetWithTooLittleGoldSendsNothing() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);
        city.UserInfo.ShowUserSkill();
        Engine.RunFrame();
        // With 20 gold, below the 28-gold reset price, confirming takes the not-enough-gold
        // branch.
        User.m_resource.gold.currentValue = 20;

        CityBaseScene.Click(city.UserInfo.m_userInfoUI.m_skillUI.m_resetButton.gameObject);
        Engine.RunFrame();
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        // One second of game time is long enough for any request the confirm might send to reach
        // the server's log.
        Engine.RunFor(1f);

        // The buy-diamonds tip opens inside the confirm of the same shared tip, which then closes.
        Assert.False(Tip.gameObject.activeSelf);
        // The reset request is never sent, and the gold below stays at 20.
        Assert.DoesNotContain(1036, game.Server.Commands);
        Assert.Equal(20, User.m_resource.gold.currentValue);
        NoErrors();
    });

    [Fact]
    public void CommandUpgradeRaisesTheCommandLevelAndSpendsTheCommandBook() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);
        UserDetailUI detail = city.UserInfo.m_userInfoUI.m_detailUI;

        CityBaseScene.Click(detail.m_commandUpgradeButton.gameObject);
        // The level rises only when the server replies to the upgrade, so the test waits for it.
        Assert.True(Engine.RunUntil(() => User.m_playerInfo.commandLevel == 1, 5f));

        Assert.Equal(0, User.m_resource.commandBook);
        Assert.Equal("等级.1", detail.m_commandLevelLabel.text);
        // At command level 1 the label shows the base troop count 5 plus 1 extra.
        Assert.Equal("带兵数量：[FFFFFF]5[-][3AFF8F]+1[-]", detail.m_commandTroopsLabel.text);
        // The only command book was spent, so the button switches off.
        Assert.False(detail.m_commandUpgradeButton.isEnabled);
        Assert.Equal("恭喜！您成功将统率升到了1级，您的额外带兵量增加至1。", Tip.m_messageLabel.text);
        NoErrors();
    });

    [Fact]
    public void RefusedCommandUpgradeKeepsTheLevelAndSaysItFailed() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // The reply is set before sign-in, so the first 1038 request already gets res_code 5 and
        // is refused.
        game.Server.SetReply(1038, "{\"res_code\":5}");
        CityBaseScene city = OpenProfile(game);

        CityBaseScene.Click(city.UserInfo.m_userInfoUI.m_detailUI.m_commandUpgradeButton.gameObject);
        // The refusal appears as a banner, so the test waits for the banner rather than the shared
        // tip.
        Assert.True(Engine.RunUntil(() => CommonUIManager.Instance.m_bannerTip.gameObject.activeSelf, 5f));

        Assert.Equal("升级失败", CommonUIManager.Instance.m_bannerTip.m_messageLabel.text);
        Assert.Equal(0, User.m_playerInfo.commandLevel);
        // Nothing is spent on a refusal: the level stays 0 and the book count stays 1.
        Assert.Equal(1, User.m_resource.commandBook);
        NoErrors();
    });

    [Fact]
    public void HonourAwardConfirmedAddsPrestigeAndTakesItsCrystal() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);
        HonorUI honor = city.UserInfo.m_honorUI;
        // The prestige button opens the honour panel; two frames pass before its rows are read.
        CityBaseScene.Click(city.UserInfo.m_userInfoUI.m_detailUI.m_prestigeUpgradeButton.gameObject);
        Engine.RunFrame();
        Engine.RunFrame();
        HonorItemUI first = honor.m_honorContent.transform.GetChild(0).GetComponent<HonorItemUI>();
        Assert.Equal(2, honor.m_honorContent.transform.childCount);
        Assert.Equal("[FFFFFF]少尉授勋[-][70FF0A]（10声望）[-]", first.m_nameLabel.text);

        CityBaseScene.Click(first.m_operateButton.gameObject);
        Engine.RunFrame();
        // The first award costs crystal, so the confirm prompt names 1000 crystal.
        Assert.Equal("花费1000水晶授勋？", Tip.m_messageLabel.text);
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        // Prestige goes from 0 to 10, the amount the row's name shows.
        Assert.True(Engine.RunUntil(() => User.m_resource.prestige == 10, 5f));

        // The award request is the last one sent, and its id 1 is the first row's award.
        Assert.Equal(1, (int)game.Server.Requests.Last()["body"]["id"]);
        // 5000 crystal at sign-in minus the 1000-crystal award leaves 4000.
        Assert.Equal(5000 - 1000, User.m_resource.crystal.currentValue);
        // Once an award is taken, every row's button is off, the second row's included.
        Assert.All(honor.m_honorContent.GetComponentsInChildren<HonorItemUI>(), item => Assert.False(item.m_operateButton.isEnabled));
        NoErrors();
    });

    [Fact]
    public void HonourAwardForGoldWithTooLittleGoldOffersDiamonds() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);
        HonorUI honor = city.UserInfo.m_honorUI;
        CityBaseScene.Click(city.UserInfo.m_userInfoUI.m_detailUI.m_prestigeUpgradeButton.gameObject);
        Engine.RunFrame();
        Engine.RunFrame();
        // The second row's award costs 50 gold, so 20 gold is too little.
        User.m_resource.gold.currentValue = 20;

        CityBaseScene.Click(honor.m_honorContent.transform.GetChild(1).GetComponent<HonorItemUI>().m_operateButton.gameObject);
        Engine.RunFrame();

        // The buy prompt works out the shortfall: 50 needed - 20 held = 30 to buy.
        Assert.Equal("进行这个操作需要50个钻石。\n您拥有20个钻石，\n还需要购买30个钻石，\n是否购买？", Tip.m_messageLabel.text);
        // Only the prompt appears; the award request 1100 never goes out.
        Assert.DoesNotContain(1100, game.Server.Commands);
        NoErrors();
    });

    [Fact]
    public void EnergyBuyConfirmedAddsFiveEnergyForFiveGold() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);
        UserDetailUI detail = city.UserInfo.m_userInfoUI.m_detailUI;

        CityBaseScene.Click(detail.m_energyUpgradeButton.gameObject);
        Engine.RunFrame();
        Assert.Equal("是否花费5钻石购买5点能量?", Tip.m_messageLabel.text);
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        // Energy changes only when the buy reply arrives, so the test waits for physical to reach
        // 5.
        Assert.True(Engine.RunUntil(() => User.m_resource.physical == 5, 5f));

        // buyPhysical counts the buys made so far; this was the first.
        Assert.Equal(1, User.m_playerInfo.buyPhysical);
        // 70 gold at sign-in minus the 5-gold price leaves 65.
        Assert.Equal(70 - 5, User.m_resource.gold.currentValue);
        Assert.Equal("5/20", detail.m_energyProgressLabel.text);
        NoErrors();
    });

    [Fact]
    public void EnergyBuyStopsWhenTheVipsBuysAreUsedOrGoldIsShort() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);
        GameObject button = city.UserInfo.m_userInfoUI.m_detailUI.m_energyUpgradeButton.gameObject;

        // 4 gold is one short of the 5-gold price, so no purchase prompt appears.
        User.m_resource.gold.currentValue = 4;
        CityBaseScene.Click(button);
        Assert.Equal("钻石不够", Tip.m_messageLabel.text);

        // Gold is still 4 here, yet the VIP-limit message appears, so the buy-count limit is
        // checked before gold.
        User.m_playerInfo.buyPhysical = 1;
        CityBaseScene.Click(button);
        Assert.Equal("需要达到VIP1，才能继续购买体力！", Tip.m_messageLabel.text);
        Engine.RunFor(1f);
        // Neither refusal sends the energy-buy request 1102.
        Assert.DoesNotContain(1102, game.Server.Commands);
        NoErrors();
    });

    [Fact]
    public void EnergyShortPromptBuysEnergyThroughTheArmyNetwork() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = OpenProfile(game);

        // The energy-short prompt is opened directly; its confirm leads to the same purchase
        // prompt as the profile's energy button.
        MessageControl.Instance.m_MessageBoxContent.ShowEnegyEnoughMessage();
        Engine.RunFrame();
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.Equal("是否花费5钻石购买5点能量?", Tip.m_messageLabel.text);
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        Assert.True(Engine.RunUntil(() => User.m_resource.physical == 5, 5f));

        // Other commands besides 1138 are skipped because 1138 requests keep arriving in between,
        // so the last other command is the energy buy 1102.
        Assert.Equal(1102, game.Server.Commands.Last(c => c != 1138));
        Assert.Equal(70 - 5, User.m_resource.gold.currentValue);

        // The profile's energy button after it: its 1103 goes back to the profile's network and panel.
        UserDetailUI detail = city.UserInfo.m_userInfoUI.m_detailUI;
        // VIP 1 allows a second buy now that buyPhysical is 1; this one costs 10 gold.
        User.m_playerInfo.vip = 1;
        CityBaseScene.Click(detail.m_energyUpgradeButton.gameObject);
        Engine.RunFrame();
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        // Waiting on the profile's label shows that the reply updated the profile panel: energy
        // goes 5 → 10 of 20.
        Assert.True(Engine.RunUntil(() => detail.m_energyProgressLabel.text == "10/20", 5f));
        // 70 - 5 for the first buy - 10 for the second = 55.
        Assert.Equal(70 - 5 - 10, User.m_resource.gold.currentValue);
        NoErrors();
    });

    static void NoErrors()
    {
        // On failure the assert message lists every logged error, one per line.
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }

    [Fact]
    public void TopCommandLevelAndPrestigeShowTheLastEntriesOfTheirTables() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene city = CityBaseScene.Enter();
        // Both values are set before the user button is clicked, so the profile opens with them
        // already in place.
        User.m_playerInfo.commandLevel = 5;
        User.m_resource.prestige = 600;
        CityBaseScene.Click(city.MainMenu.m_userObj);
        Engine.RunFrame();

        UserDetailUI detail = city.UserInfo.m_userInfoUI.m_detailUI;
        // At command level 5 the extra troop count is 5.
        Assert.Equal("带兵数量：[FFFFFF]5[-][3AFF8F]+5[-]", detail.m_commandTroopsLabel.text);
        Assert.Equal("声望等级.2", detail.m_prestigeLabel.text);
        // Both the prestige level and the progress label take the last table entry: 600 over 600,
        // prestige level 2.
        Assert.Equal("600/600", detail.m_prestigeProgressLabel.text);
        NoErrors();
    });
}
