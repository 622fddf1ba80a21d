// The production jobs of City Base: each order from its button in the
// building's panel (CityBaseScene) through NetManager's net control and the stand-in server, back
// into User's data and the panel.
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test signs in through Enter, opens a panel and clicks, then checks the request body the
/// server received, User's data and the widgets. The arithmetic assumes starting resources of 600
/// iron, 12 titanium, 5000 crystal and 70 gold, and one owned tank 2002.
/// </summary>
public class ProductionTests
{
    /// <summary>The server time of the stand-in's heartbeat (replies/1138.json), which sets the game's clock every 5 s.</summary>
    const long Now = 1442962199;

    // produce tanks

    [Fact]
    public void ProducingTanksTakesTheirCostAndTheQueueTimerAddsThem() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ProductionContent production = OpenTankSchool(game);

        // The order's count of 2 is what the spinner offers, and the body's cnt confirms it.
        Click(Choose(production, 2002).m_CreateButton);

        // Tanks 2002 cost 160 iron and 5 titanium each, taken when the order is accepted: 600 −
        // 320 = 280 iron and 12 − 10 = 2 titanium.
        Assert.Equal("{\"instance_id\":\"bd_500010_0\",\"tempid\":2002,\"cnt\":2}", Body(game, 1026));
        Assert.Equal(600 - 2 * 160, User.m_resource.iron.currentValue);
        Assert.Equal(12 - 2 * 5, User.m_resource.titanium.currentValue);
        Assert.Equal("歼击车*2", Row<TankCreatingItemContent>(production.m_TankFactoryUI.m_ProductingContent.m_Table, 0).m_NameLabel.text);

        // The next heartbeat moves the game's clock 601 s past Now, so the running order's timer
        // runs out and the game sends 1028 to collect it.
        ServerClockPasses(game, 601);
        // The 6 s wait covers one 5 s heartbeat; the extra 0.5 s that follows lets the 1028 reply
        // be applied.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Contains(1028), 6f));
        Engine.RunFor(0.5f);

        // The collection names queue tq_1 with gold 0, which separates it from a paid speed-up
        // with gold 1.
        Assert.Equal("{\"instance_id\":\"bd_500010_0\",\"instid\":\"tq_1\",\"gold\":0}", Body(game, 1028));
        // 3 = the 1 tank owned at the start + the 2 produced.
        Assert.Equal(3, User.m_userTankData.GetTankCountData(2002).Count);
        Assert.Empty(User.m_userTankData.TankCreatingQueueData);
        Assert.True(production.m_TankFactoryUI.m_ProductingContent.m_NoneUI.gameObject.activeInHierarchy);
        // The second toggle shows the tank list, whose row for 2002 now counts 3.
        Click(production.m_TankFactoryUI.m_SencondToggle);
        Assert.Equal("3", Row<TankItemContent>(production.m_ProductionTable, 0).m_CountValueLabel.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void SpeedingUpARunningOrderWithGoldAddsItsTanksAtOnce() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ProductionContent production = OpenTankSchool(game);
        Click(Choose(production, 2002).m_CreateButton);
        ProductingContent queue = production.m_TankFactoryUI.m_ProductingContent;
        Assert.True(queue.gameObject.activeInHierarchy);
        TankCreatingItemContent row = Row<TankCreatingItemContent>(queue.m_Table, 0);
        Assert.Equal("歼击车*2", row.m_NameLabel.text);

        Click(row.m_SpeedUpButton);
        // The price is read after the speed-up tip opens and before it is confirmed, so it is
        // based on the same remaining time the game charges for.
        int price = ConvertUtil.ConvertTimeToGold(row._tankCreatingQueueData.RemainingTime);
        Click(Tip().m_confirmButton);

        Assert.Equal("{\"instance_id\":\"bd_500010_0\",\"instid\":\"tq_1\",\"gold\":1}", Body(game, 1028));
        // Gold falls from 70 by exactly that price, and the finish request carries gold 1.
        Assert.Equal(70 - price, User.m_resource.gold.currentValue);
        Assert.Equal(3, User.m_userTankData.GetTankCountData(2002).Count);
        Assert.True(queue.m_NoneUI.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void CancellingAWaitingOrderGivesItsWholeCostBack() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ProductionContent production = OpenTankSchool(game);
        // Status 1 makes the order wait rather than run, so the speed-up button is disabled.
        game.Server.SetReply(1026, Order("tq_2", 1, 600));
        Click(Choose(production, 2002).m_CreateButton);
        TankCreatingItemContent row = Row<TankCreatingItemContent>(production.m_TankFactoryUI.m_ProductingContent.m_Table, 0);
        Assert.False(row.m_SpeedUpButton.isEnabled);

        Click(row.m_CancelButton);
        Click(Tip().m_confirmButton);

        // Cancelling sends 1030 for queue tq_2, and iron and titanium return to 600 and 12.
        Assert.Equal("{\"instance_id\":\"bd_500010_0\",\"instid\":\"tq_2\",\"gold\":0}", Body(game, 1030));
        Assert.Equal(600, User.m_resource.iron.currentValue);
        Assert.Equal(12, User.m_resource.titanium.currentValue);
        Assert.Empty(User.m_userTankData.TankCreatingQueueData);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void AnOrderWhileOneRunsIsRefusedBeyondTheVipWaitQueue() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ProductionContent production = OpenTankSchool(game);
        TankCreationInfoContent info = Choose(production, 2002);
        // Lowering the count from 2 to 1 costs only 5 titanium, leaving 7, which is enough for a
        // second order. This way the refusal below can only come from the queue limit and not from
        // resources.
        info.m_ProgressUI.ButtonDecrease();
        Click(info.m_CreateButton);
        Click(production.m_TankFactoryUI.m_SencondToggle);
        Click(info.m_CreateButton);

        Assert.Equal("等级队列已满请升级vip等级", Tip().m_messageLabel.text);
        // The second order never reaches the server: only one 1026 was sent and only one queue
        // entry exists.
        Assert.Single(game.Server.Commands, 1026);
        Assert.Single(User.m_userTankData.TankCreatingQueueData);
    });

    [Fact]
    public void TooFewResourcesLeaveTheCreateButtonOff() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // With 4 titanium, less than one tank's 5, the create button stays off while the count
        // sits at 1.
        game.Server.SetReply(1020, Resources(titanium: 4, gold: 70));
        TankCreationInfoContent info = Choose(OpenTankSchool(game), 2002);

        Assert.False(info.m_CreateButton.isEnabled);
        Assert.Equal(1, info.m_ProgressUI.m_CurrentValue);
    });

    [Fact]
    public void ASpeedUpCostingMoreGoldThanHeldOffersToBuyGold() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // With only 5 gold, the speed-up's price of 10 cannot be paid, so the tip offers gold and
        // no 1028 is sent.
        game.Server.SetReply(1020, Resources(titanium: 12, gold: 5));
        ProductionContent production = OpenTankSchool(game);
        Click(Choose(production, 2002).m_CreateButton);

        Click(Row<TankCreatingItemContent>(production.m_TankFactoryUI.m_ProductingContent.m_Table, 0).m_SpeedUpButton);

        Assert.StartsWith("进行这个操作需要10个钻石。", Tip().m_messageLabel.text);
        Assert.DoesNotContain(1028, game.Server.Commands);
    });

    [Fact]
    public void ARefusedOrderTakesNothingAndShowsTheReason() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ProductionContent production = OpenTankSchool(game);
        // An error code in the 1026 reply leaves titanium at 12 and the queue empty, and the
        // message is string 158 followed by the word for "insufficient".
        game.Server.SetReply(1026, "{\"res_code\":104}");

        Click(Choose(production, 2002).m_CreateButton);

        Assert.Equal(ResStrData.GetString(158) + "不足", Tip().m_messageLabel.text);
        Assert.Equal(12, User.m_resource.titanium.currentValue);
        Assert.Empty(User.m_userTankData.TankCreatingQueueData);
    });

    // refit

    [Fact]
    public void RefittingTakesTheCostAndTheTimerTurnsSourceTanksIntoTheNewType() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        RefitContent refit = OpenRefitFactory(game);
        RefitTankInfo info = Choose(refit, 2003);
        // The count is 1 because only one source tank 2002 is owned.
        Assert.Equal(1, info.m_ProgressUI.m_CurrentValue);

        Click(info.m_CreateButton);

        Assert.Equal("{\"instance_id\":\"bd_500011_0\",\"tempid\":2003,\"cnt\":1}", Body(game, 1080));
        // Refitting one tank 2003 costs 240 iron and 8 titanium.
        Assert.Equal(600 - 240, User.m_resource.iron.currentValue);
        Assert.Equal(12 - 8, User.m_resource.titanium.currentValue);
        Assert.Equal("重型歼击车*1", Row<TankCreatingItemContent>(refit.m_TankFactoryUI.m_ProductingContent.m_Table, 0).m_NameLabel.text);

        ServerClockPasses(game, 601);
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Contains(1082), 6f));
        Engine.RunFor(0.5f);

        Assert.Equal("{\"instance_id\":\"bd_500011_0\",\"instid\":\"rq_1\",\"gold\":0}", Body(game, 1082));
        // The source tank is consumed by the refit: 2002 goes from 1 to 0 and 2003 from 0 to 1.
        Assert.Equal(0, User.m_userTankData.GetTankCountData(2002).Count);
        Assert.Equal(1, User.m_userTankData.GetTankCountData(2003).Count);
        Assert.Empty(User.m_userTankData.TankCreatingQueueData);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void CancellingAWaitingRefitGivesItsWholeCostBack() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        RefitContent refit = OpenRefitFactory(game);
        game.Server.SetReply(1080, Order("rq_2", 1, 600));
        Click(Choose(refit, 2003).m_CreateButton);

        Click(Row<TankCreatingItemContent>(refit.m_TankFactoryUI.m_ProductingContent.m_Table, 0).m_CancelButton);
        Click(Tip().m_confirmButton);

        Assert.Equal("{\"instance_id\":\"bd_500011_0\",\"instid\":\"rq_2\",\"gold\":0}", Body(game, 1084));
        Assert.Equal(600, User.m_resource.iron.currentValue);
        // Cancelling the waiting refit through 1084 gives back both the iron and the source tank.
        Assert.Equal(1, User.m_userTankData.GetTankCountData(2002).Count);
        Assert.Empty(User.m_userTankData.TankCreatingQueueData);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void WhenARefitFinishesTheNextWaitingOneStartsRunning() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // rq_a is running and its end time is 10 s before Now, so it is already due at sign-in;
        // rq_b waits with status 1.
        game.Server.SetReply(1024, TankSync(tanks: Tanks(2002, 2), refits: Queued("rq_a", 0, Now - 10) + "," + Queued("rq_b", 1, 0)));
        // The 1082 reply reports bhave 1 and gives rq_b an end time 60 s after Now.
        game.Server.SetReply(1082, "{\"res_code\":0,\"bhave\":1,\"instid\":\"rq_b\",\"nowtime\":" + Now + ",\"endtime\":" + (Now + 60) + "}");

        Enter(game);

        // rq_a is collected right after entering City Base, with no change to the server clock.
        Assert.Equal("{\"instance_id\":\"bd_500011_0\",\"instid\":\"rq_a\",\"gold\":0}", Body(game, 1082));
        Assert.Equal(1, User.m_userTankData.GetTankCountData(2003).Count);
        TankCreatingQueueData next = User.m_userTankData.TankCreatingQueueData.Single();
        Assert.Equal(0, next.Status);
        // rq_b is now running; the range 58–60 allows for the seconds of frames that have passed.
        Assert.InRange(next.RemainingTime, 58, 60);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void WithoutTanksOfTheSourceTypeTheRefitButtonIsOff() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // A sync with no tanks leaves no source tank 2002 to refit.
        game.Server.SetReply(1024, TankSync());

        Assert.False(Choose(OpenRefitFactory(game), 2003).m_CreateButton.isEnabled);
    });

    // research

    [Fact]
    public void ResearchTakesItsCostAndTheTimerRaisesTheLevel() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        TechnologyItemContent iron = OpenScienceSchool(game);
        Assert.Equal("铁矿开采 (等级.0)", iron.m_TechName.text);

        Click(iron.m_ButtonBuild);

        Assert.Equal("{\"instance_id\":\"bd_500003_0\",\"type\":1}", Body(game, 1042));
        // Iron research level 1 costs 100 iron and 50 crystal.
        Assert.Equal(600 - 100, User.m_resource.iron.currentValue);
        Assert.Equal(5000 - 50, User.m_resource.crystal.currentValue);
        Assert.Equal("铁矿开采 等级.0[31F805]→等级.1", iron.m_TechName.text);
        Assert.True(iron.m_ButtonSpeedUp.gameObject.activeSelf);

        // 61 s is enough to run out this research's timer; as above, the heartbeat triggers the
        // 1044 collection.
        ServerClockPasses(game, 61);
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Contains(1044), 6f));
        Engine.RunFor(0.5f);

        Assert.Equal("{\"instance_id\":\"bd_500003_0\",\"type\":1,\"gold\":0}", Body(game, 1044));
        Assert.Equal(1, User.m_userTechnologyData.GetTechLevelData(1).Level);
        Assert.Empty(User.m_userTechnologyData.UserTechQueueDataList);
        Assert.Equal("铁矿开采 (等级.1)", iron.m_TechName.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void SpeedingUpResearchWithGoldRaisesTheLevelAtOnce() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        TechnologyItemContent iron = OpenScienceSchool(game);
        Click(iron.m_ButtonBuild);

        Click(iron.m_ButtonSpeedUp);
        // The price is read from research type 1's queue entry while the tip is open.
        int price = ConvertUtil.ConvertTimeToGold(User.m_userTechnologyData.GetUserTechQueueData(1).RemainingTime);
        Click(Tip().m_confirmButton);

        Assert.Equal("{\"instance_id\":\"bd_500003_0\",\"type\":1,\"gold\":1}", Body(game, 1044));
        Assert.Equal(70 - price, User.m_resource.gold.currentValue);
        Assert.Equal(1, User.m_userTechnologyData.GetTechLevelData(1).Level);
        Assert.Equal("铁矿开采 (等级.1)", iron.m_TechName.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void CancellingWaitingResearchGivesItsWholeCostBack() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        TechnologyItemContent iron = OpenScienceSchool(game);
        // Status 1 with end time 0 makes the research wait, and its label shows the waiting text.
        game.Server.SetReply(1042, "{\"res_code\":0,\"instance_id\":\"bd_500003_0\",\"type\":1,\"status\":1,\"nowtime\":1442962200,\"endtime\":0}");
        Click(iron.m_ButtonBuild);
        Assert.Equal("等待中", iron.m_LabelWait.text);

        Click(iron.m_ButtonCancel);
        Click(Tip().m_confirmButton);

        // Unlike the tank and refit cancels, 1046's body has no gold field.
        Assert.Equal("{\"instance_id\":\"bd_500003_0\",\"type\":1}", Body(game, 1046));
        Assert.Equal(600, User.m_resource.iron.currentValue);
        Assert.Equal(5000, User.m_resource.crystal.currentValue);
        Assert.Empty(User.m_userTechnologyData.UserTechQueueDataList);
        Assert.Equal("铁矿开采 (等级.0)", iron.m_TechName.text);
        Assert.Empty(Engine.Exceptions);
    });

    // workshop props

    [Fact]
    public void MakingPropsTakesCrystalAndSkillBooksAndTheTimerAddsTheProps() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        WorkShopPropContent props = OpenWorkshop(game);
        WorkShopPropInfo info = Choose(props);
        Assert.Equal(1, info.m_ProgressUI.m_CurrentValue);

        Click(info.m_CreateButton);

        // Each prop costs 100 crystal and one book 601205, and the order asks for one prop of
        // 601204.
        Assert.Equal("{\"instance_id\":\"bd_500007_0\",\"type\":601204,\"num\":1}", Body(game, 1048));
        Assert.Equal(5000 - 100, User.m_resource.crystal.currentValue);
        Assert.Equal(0, User.m_props.GetPropsCountByTemplateId(601205));
        WorkShopProduingContent queue = props._workShopUI.m_WorkShopProduingContent;
        Assert.Equal("指挥书*1", Row<WorkShopPropPropduingItem>(queue.m_Table, 0).m_NameLabel.text);

        ServerClockPasses(game, 61);
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Contains(1050), 6f));
        Engine.RunFor(0.5f);

        Assert.Equal("{\"instance_id\":\"bd_500007_0\",\"id\":1,\"gold\":0}", Body(game, 1050));
        Assert.Equal(2, User.m_props.GetPropsCountByTemplateId(601204));
        Assert.Empty(User.m_userWorkShopData.WorkShopPropQueueDataList);
        Assert.True(queue.m_NoneUI.gameObject.activeInHierarchy);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void SpeedingUpAPropOrderWithGoldAddsThePropsAtOnce() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        WorkShopPropContent props = OpenWorkshop(game);
        Click(Choose(props).m_CreateButton);
        WorkShopPropPropduingItem row = Row<WorkShopPropPropduingItem>(props._workShopUI.m_WorkShopProduingContent.m_Table, 0);

        Click(row.m_SpeedUpButton);
        int price = ConvertUtil.ConvertTimeToGold(row._propQueueData.m_RemainingTime);
        Click(Tip().m_confirmButton);

        Assert.Equal("{\"instance_id\":\"bd_500007_0\",\"id\":1,\"gold\":1}", Body(game, 1050));
        Assert.Equal(70 - price, User.m_resource.gold.currentValue);
        Assert.Equal(2, User.m_props.GetPropsCountByTemplateId(601204));
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void CancellingAWaitingPropOrderGivesItsWholeCostBackAndARunningOneTheShareOfItsTimeLeft() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // The bag reply gives 4 books, so the count starts at 4; the decrease brings it to 3: 300
        // crystal and 3 books are taken, leaving 1 book.
        game.Server.SetReply(1078, "{\"res_code\":0,\"bag\":[{\"instance_id\":\"it_2\",\"template_id\":601205,\"count\":4}]}");
        WorkShopPropContent props = OpenWorkshop(game);
        WorkShopPropInfo info = Choose(props);
        info.m_ProgressUI.ButtonDecrease();
        // Status 1 makes order 2 wait, so cancelling it must refund in full.
        game.Server.SetReply(1048, "{\"res_code\":0,\"instance_id\":\"bd_500007_0\",\"id\":2,\"status\":1,\"nowtime\":" + Now + ",\"endtime\":0}");
        Click(info.m_CreateButton);
        Assert.Equal(5000 - 3 * 100, User.m_resource.crystal.currentValue);
        Assert.Equal(1, User.m_props.GetPropsCountByTemplateId(601205));

        Click(Row<WorkShopPropPropduingItem>(props._workShopUI.m_WorkShopProduingContent.m_Table, 0).m_CancelButton);
        Click(Tip().m_confirmButton);

        Assert.Equal("{\"instance_id\":\"bd_500007_0\",\"id\":2}", Body(game, 1052));
        Assert.Equal(5000, User.m_resource.crystal.currentValue);
        Assert.Equal(4, User.m_props.GetPropsCountByTemplateId(601205));

        Click(props._workShopUI.m_SencondToggle);
        // Order 3 runs for 120 s. All 4 books are back, so the count is 4 and the order costs 400
        // crystal.
        game.Server.SetReply(1048, "{\"res_code\":0,\"instance_id\":\"bd_500007_0\",\"id\":3,\"status\":0,\"nowtime\":" + Now + ",\"endtime\":" + (Now + 120) + "}");
        Click(Choose(props).m_CreateButton);
        Assert.Equal(5000 - 4 * 100, User.m_resource.crystal.currentValue);

        Click(Row<WorkShopPropPropduingItem>(props._workShopUI.m_WorkShopProduingContent.m_Table, 0).m_CancelButton);
        Click(Tip().m_confirmButton);

        Assert.Equal("{\"instance_id\":\"bd_500007_0\",\"id\":3}", Body(game, 1052));
        // Cancelling a running order refunds in proportion to the time left: 4600 + 400 × (seconds
        // left / 120). The lower bound allows for a fraction of a second passing.
        Assert.InRange(User.m_resource.crystal.currentValue, 4798, 4800);
        Assert.Empty(User.m_userWorkShopData.WorkShopPropQueueDataList);
        Assert.Empty(Engine.Exceptions);
    });

    // repair

    [Fact]
    public void RepairingAllWithCrystalPutsTheDamagedTanksBack() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        ArmyUI army = OpenRepairTab(game);
        RepairTankContent repair = army.m_RepairTankContent;
        // The tip shows 2 damaged tank types.
        Assert.Equal("2", army.m_RepairToggle.m_TipLabel.text);
        // Repair costs 30 crystal per tank 2002 and 40 per tank 4002: 90 + 80 = 170.
        Assert.Equal((3 * 30 + 2 * 40).ToString(), repair.m_LabelTotalCrystal.text);

        Click(repair.m_ButtonCrystal);

        // bAll 1 with type 0 repairs every damaged tank with crystal.
        Assert.Equal("{\"bAll\":1,\"type\":0,\"tempid\":0}", Body(game, 1076));
        Assert.Equal(5000 - (3 * 30 + 2 * 40), User.m_resource.crystal.currentValue);
        // Each type's owned count rises by the repaired count: 1 + 3 and 1 + 2.
        Assert.Equal(1 + 3, User.m_userTankData.GetTankCountData(2002).Count);
        Assert.Equal(1 + 2, User.m_userTankData.GetTankCountData(4002).Count);
        Assert.Empty(User.m_userTankData.RepairTankDataList);
        Assert.Empty(repair.m_RepairTable.gameObject.GetComponentsInChildren<RepairTankItem>());
        Assert.False(army.m_RepairToggle.m_TipObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void RepairingOneTankTypeWithGoldPutsOnlyThoseBack() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        RepairTankContent repair = OpenRepairTab(game).m_RepairTankContent;
        // The row whose count reads 3 is tank 2002's.
        RepairTankItem row = repair.m_RepairTable.gameObject.GetComponentsInChildren<RepairTankItem>().First(r => r.m_TankCount.text == "3");

        Click(row.m_ButtonGold);

        // bAll 0 with type 1 repairs only tank 2002 with gold, which costs 1 gold.
        Assert.Equal("{\"bAll\":0,\"type\":1,\"tempid\":2002}", Body(game, 1076));
        Assert.Equal(70 - 1, User.m_resource.gold.currentValue);
        Assert.Equal(1 + 3, User.m_userTankData.GetTankCountData(2002).Count);
        Assert.Equal(4002, User.m_userTankData.RepairTankDataList.Single().TankId);
        Assert.Single(repair.m_RepairTable.gameObject.GetComponentsInChildren<RepairTankItem>());
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void RepairingWithTooLittleCrystalOnlySaysSo() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // 100 crystal is less than the 170 total, so nothing is sent and both repair entries stay.
        game.Server.SetReply(1020, Resources(12, 70, crystal: 100));
        RepairTankContent repair = OpenRepairTab(game).m_RepairTankContent;

        Click(repair.m_ButtonCrystal);

        Assert.Equal(ResStrData.GetString(154) + "不足", Tip().m_messageLabel.text);
        Assert.DoesNotContain(1076, game.Server.Commands);
        Assert.Equal(2, User.m_userTankData.RepairTankDataList.Count);
    });

    /// <summary>Signs in, enters City Base and opens the tank school's production tab from the main menu.</summary>
    static ProductionContent OpenTankSchool(TestGame game)
    {
        CityBaseScene city = Enter(game);
        Click(city.MainMenu.m_rightOperateButton);
        Click(city.MainMenu.m_produceTankButton);
        return city.UIControl.m_TankFactoryUI.m_ProductionContent;
    }

    /// <summary>Signs in, enters City Base, taps the refit factory and opens its production tab.</summary>
    static RefitContent OpenRefitFactory(TestGame game)
    {
        CityBaseScene city = Enter(game);
        // The refit factory is opened by tapping its building, and the wait that follows comes
        // before clicking the panel's toggle.
        city.City.GetBuilding(BUILDING_TYPE.CHANGE_FACTORY).OnClick();
        Engine.RunFor(0.6f);
        Click(city.UIControl.m_RefitFactoryUI.m_SecondToggle);
        return city.UIControl.m_RefitFactoryUI.m_ProductionContent;
    }

    /// <summary>Picks a tank of the refit list and returns its detail.</summary>
    static RefitTankInfo Choose(RefitContent refit, int tankId)
    {
        TankItemContent row = refit.m_ProductionTable.gameObject.GetComponentsInChildren<TankItemContent>().First(r => r._tankInfo.Id == tankId);
        Click(row.m_ToggleButton);
        return refit.m_TankCreationInfoContent;
    }

    /// <summary>Signs in, enters City Base, opens the science school's research tab from the main menu and returns the iron research (type 1).</summary>
    static TechnologyItemContent OpenScienceSchool(TestGame game)
    {
        CityBaseScene city = Enter(game);
        Click(city.MainMenu.m_rightOperateButton);
        Click(city.MainMenu.m_stButton);
        return Row<TechnologyItemContent>(city.UIControl.m_TechnologyUI.m_TechnologyContent.m_Table, 0);
    }

    /// <summary>Signs in, enters City Base and opens the workshop's production tab from the main menu.</summary>
    static WorkShopPropContent OpenWorkshop(TestGame game)
    {
        CityBaseScene city = Enter(game);
        Click(city.MainMenu.m_rightOperateButton);
        Click(city.MainMenu.m_producePropsButton);
        return city.UIControl.m_WorkShopUI.m_WorkShopPropContent;
    }

    /// <summary>Picks the workshop's prop (the list's only one) and returns its detail.</summary>
    static WorkShopPropInfo Choose(WorkShopPropContent props)
    {
        Click(Row<WorkShopPropItem>(props.m_ProductionTable, 0).m_ToggleButton);
        return props.m_WorkShopInfo;
    }

    /// <summary>
    /// Signs in with 3 tanks 2002 and 2 tanks 4002 to repair and a march under way, enters City Base,
    /// opens the army panel from the main menu's march button and its repair tab.
    /// </summary>
    static ArmyUI OpenRepairTab(TestGame game)
    {
        // The sync gives 1 owned tank of each type, 3 and 2 damaged tanks, and one march at stage
        // 2 that ends 600 s after Now.
        game.Server.SetReply(1024, TankSync(tanks: Tanks(2002, 1) + "," + Tanks(4002, 1),
            repair: "{\"tempid\":2002,\"cnt\":3,\"slot\":0},{\"tempid\":4002,\"cnt\":2,\"slot\":0}",
            marches: "{\"queueid\":1,\"stage\":2,\"endtime\":" + (Now + 600) + ",\"maxtime\":600,\"load\":0,\"name\":\"铁矿\",\"level\":1,\"x\":10,\"y\":10,\"amy\":[]}"));
        CityBaseScene city = Enter(game);
        Click(city.MainMenu.m_marchButton);
        // The army panel is found by type, so this relies on there being one ArmyUI in the scene.
        ArmyUI army = (ArmyUI)Object.FindObjectOfType(typeof(ArmyUI));
        Click(army.m_RepairToggle.m_ToggleObj);
        return army;
    }

    /// <summary>Picks a tank of the production list and returns its detail.</summary>
    static TankCreationInfoContent Choose(ProductionContent production, int tankId)
    {
        TankItemContent row = production.m_ProductionTable.gameObject.GetComponentsInChildren<TankItemContent>().First(r => r._tankInfo.Id == tankId);
        Click(row.m_ToggleButton);
        return production.m_TankCreationInfoContent;
    }

    static CityBaseScene Enter(TestGame game)
    {
        Assert.True(game.SignIn());
        CityBaseScene city = CityBaseScene.Enter();
        // The 0.5 s lets City Base run before the test clicks.
        Engine.RunFor(0.5f);
        return city;
    }

    /// <summary>A click as NGUI delivers it, then the frames its request and reply take.</summary>
    static void Click(GameObject go)
    {
        CityBaseScene.Click(go);
        // Every click is followed by 0.5 s of frames, so assertions see the reply already applied.
        Engine.RunFor(0.5f);
    }

    static void Click(Component c) => Click(c.gameObject);

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so the index counts only rows
    /// that are shown.
    /// </summary>
    static T Row<T>(UITable table, int index) where T : Component => table.gameObject.GetComponentsInChildren<T>()[index];

    static MessageTip Tip() => CommonUIManager.Instance.m_messageTip;

    /// <summary>
    /// The newest request of the command is serialised, so the comparisons also fix the field
    /// order.
    /// </summary>
    static string Body(TestGame game, int cmd) => game.Server.Requests.Last(r => (int)r["cmd"] == cmd)["body"].ToJson();

    /// <summary>The tank sync's answer (1025): owned tanks, tanks to repair, refit orders and marches (each a JSON list's items).</summary>
    static string TankSync(string tanks = "", string repair = "", string refits = "", string marches = "") =>
        "{\"res_code\":0,\"tankgroup\":[" + tanks + "],\"defensiveGroup\":[],\"repairGroup\":[" + repair + "],\"tankFactory\":[],\"modShop\":[" + refits + "]," +
        "\"troopgroup\":[" + marches + "],\"troopSending\":[],\"troopDefend\":[],\"lg_tp_seting\":0}";

    /// <summary>An owned tank type as the tank sync (1025) lists it.</summary>
    static string Tanks(int id, int count) =>
        "{\"tempid\":" + id + ",\"cnt\":" + count + ",\"attack\":0,\"blood\":0,\"precision\":0,\"crit\":0,\"crush_armor\":0,\"dodge\":0,\"armor\":0," +
        "\"protect\":0,\"blast_injury_rate\":0,\"toughness_rate\":0,\"combos_rate\":0}";

    /// <summary>A refit factory's order of one tank 2003 as the tank sync (1025) lists it.</summary>
    static string Queued(string id, int status, long endtime) =>
        "{\"instance_id\":\"bd_500011_0\",\"instid\":\"" + id + "\",\"tempid\":2003,\"cnt\":1,\"status\":" + status + ",\"endtime\":" + endtime + "}";

    /// <summary>The next heartbeat's server time is seconds later than now (the server's clock runs on).</summary>
    static void ServerClockPasses(TestGame game, int seconds) =>
        game.Server.SetReply(1138, "{\"res_code\":0,\"serverTime\":" + (Now + seconds) + "}");

    /// <summary>The server's answer to an order: its queue id, status (0 running, 1 waiting) and the seconds left.</summary>
    static string Order(string id, int status, int secondsLeft) =>
        "{\"res_code\":0,\"instid\":\"" + id + "\",\"status\":" + status + ",\"nowtime\":" + Now + ",\"endtime\":" + (Now + secondsLeft) + "}";

    /// <summary>The resources sync's answer (1021) of the start with other titanium and gold.</summary>
    static string Resources(int titanium, int gold, int crystal = 5000)
    {
        // Starts from the canned 1020 body, so the result differs from the starting resources only
        // in these three values.
        JsonData body = JsonMapper.ToObject(NetworkDebugCmd.GetDebugCmdStr(1020))["body"];
        body["base_value"]["crystal"] = crystal;
        body["base_value"]["titanium"] = titanium;
        body["base_value"]["gold"] = gold;
        return body.ToJson();
    }
}
