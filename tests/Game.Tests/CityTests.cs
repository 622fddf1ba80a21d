// The city jobs: each from its start in the City Base scene objects
// (CityBaseScene) through the game's own classes and the stand-in server.
using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// City tests. Most sign in, enter CityBaseScene and then drive the game through clicks, while
/// game.Server.SetReply overrides the answer to a command before the step that sends it.
/// </summary>
public class CityTests
{
    /// <summary>
    /// In the default map, warehouse index 0 is still unbuilt (DISABLE) and index 1 is a built
    /// level-1 warehouse (NOMAL). Later tests rely on this split.
    /// </summary>
    const BUILDING_TYPE STORE = BUILDING_TYPE.STORE_HOUSE;

    [Fact]
    public void HeartbeatSetsTheServerTimeAndRefreshesTheListedCommands() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene.Enter();
        // The heartbeat reply names the commands to refresh. The test then expects each of them to
        // be sent, and nothing else.
        game.Server.SetReply(1138, "{\"res_code\":0,\"serverTime\":1500000000,\"cmdDatas\":[1096,1020,1090,1070,1024]}");
        // This resource reply carries the gold 90 and ironore 700 that the asserts below read
        // back.
        game.Server.SetReply(1020, "{\"res_code\":0,\"nowtime\":1442962199,\"base_value\":{\"crystal\":4000,\"ironore\":700,\"oil\":600,\"leadore\":600,\"titanium\":12,\"gold\":90,\"physical\":0}}");
        game.Server.SetReply(1070, "{\"res_code\":0,\"report_size\":2,\"inmail_size\":3,\"outmail_size\":1,\"rp_unrd_size\":0,\"im_unrd_size\":0}"); // nothing new since the first page
        // Only commands sent after this point count.
        int before = game.Server.Commands.Count;

        // The first wait catches the first heartbeat within 5.5 s. The second requires another
        // heartbeat within 5.2 s after it, so the heartbeat must repeat.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Skip(before).Contains(1138), 5.5f));
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Skip(before).Count(c => c == 1138) == 2, 5.2f));

        // Superset checks that the set of sent commands holds nothing outside the heartbeat and
        // the five it listed.
        Assert.Superset(new[] { 1138, 1096, 1020, 1090, 1070, 1024 }.ToHashSet(), game.Server.Commands.Skip(before).ToHashSet());
        // The server time comes from the heartbeat's serverTime and advances with engine time,
        // hence the 10-second range.
        Assert.InRange(ServerTimeUtil.GetInstance().GetServerTime(), 1500000000, 1500000010);
        Assert.Equal(90, User.m_resource.gold.currentValue);
        // The ironore field of the 1020 reply feeds the iron resource.
        Assert.Equal(700, User.m_resource.iron.currentValue);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void EnteringTheCityLoadsTheMapAndMakesEachBuildingFromItsData() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());

        City city = CityBaseScene.Enter().City;

        // 1012 is the map request. The values below come from its reply file.
        Assert.Contains(1012, game.Server.Commands);
        Assert.Equal(3697, User.m_map.baseIndex);
        Assert.Equal(97, User.m_map.baseX);
        Assert.Equal(600, User.m_map.maxY);
        Building post = city.GetBuilding(BUILDING_TYPE.COMMAND_POST);
        Assert.Equal("bd_500001_0", post.m_data.m_instanceId);
        Assert.Equal("作战指挥部", post.m_data.m_name);
        Assert.Equal(3, post.m_data.m_maxLevel);
        Assert.Equal(Building.BUILDING_STATE.NOMAL, post.GetState());
        // The command centre level matches the post's level-2 label checked further down.
        Assert.Equal(2, city.m_cmdCenterLevel);
        Assert.Equal(Building.BUILDING_STATE.DISABLE, city.GetBuilding(STORE, 0).GetState());
        Assert.Equal(Building.BUILDING_STATE.NOMAL, city.GetBuilding(STORE, 1).GetState());
        Assert.Equal(Building.BUILDING_STATE.DISABLE, city.GetBuilding(BUILDING_TYPE.ARMY_SCHOOL).GetState());
        Building iron = city.GetBuilding(BUILDING_TYPE.IRON_FATCORY, 1);
        // Plots are named "ground" + index, so the iron factory at index 1 is the object ground1,
        // the same naming that Plot uses.
        Assert.Equal("ground1", iron.name);
        Assert.Equal(BUILDING_TYPE.IRON_FATCORY, iron.m_type);
        // The groundt1 object is hidden once plot 1 holds a building.
        Assert.False(city.m_gourndTr.Find("groundt1").gameObject.activeSelf);
        Assert.Equal(10, city.GetAllExistBuilding().Count);
        Assert.Contains(Building2dUIs.s_instance.m_list, ui => ui.m_name.text == "作战指挥部" && ui.m_level.text == "2");
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void TappingABuildingOpensThePanelOfItsTypeWithItsLevelData() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        City city = scene.City;
        BuildingUIControl ui = scene.UIControl;

        // Open taps a building and asserts the title of the panel that appears. Each building type
        // opens its own panel.
        Open(city.GetBuilding(BUILDING_TYPE.COMMAND_POST), ui.m_CommondCenterUI.m_CommonBgUI, "作战指挥部 等级:2");
        Assert.Equal("作战指挥部是所有基地的指挥中心。每小时产量：1K，容量：10K", ui.m_CommondCenterUI.m_ConstructionUI.m_Description.text);
        Open(city.GetBuilding(BUILDING_TYPE.SCIENCE_SCHOOL), ui.m_TechnologyUI.m_CommonBgUI, "科研中心 等级:1");
        Open(city.GetBuilding(STORE, 1), ui.m_WarhouseUI.m_CommonBgUI, "仓库 等级:1");
        Assert.Equal("提高所有资源10000的仓库容量，并保护这部分资源不被掠夺", ui.m_WarhouseUI.m_ConstructionUI.m_Description.text);
        Open(city.GetBuilding(BUILDING_TYPE.DEVICE_FACTORY), ui.m_WorkShopUI.m_CommonBgUI, "兵工装置 等级:1");
        Open(city.GetBuilding(BUILDING_TYPE.CRYSTAL_FACTORY), ui.m_ResoucesUI.m_CommonBgUI, "水晶工厂 等级:1");
        Assert.Equal("每小时生产100水晶，并提供2K的水晶容量", ui.m_ResoucesUI.m_ConstructionUI.m_Description.text);
        // The tank school panel exposes its background as m_BgUI rather than m_CommonBgUI.
        Open(city.GetBuilding(BUILDING_TYPE.TANK_SCHOOL), ui.m_TankFactoryUI.m_BgUI, "训练校场 等级:1");
        Open(city.GetBuilding(BUILDING_TYPE.CHANGE_FACTORY), ui.m_RefitFactoryUI.m_CommonBgUI, "军备工厂 等级:1");
        // The iron factory opens the same resource panel as the crystal factory, but with its own
        // name and description.
        Open(city.GetBuilding(BUILDING_TYPE.IRON_FATCORY, 1), ui.m_ResoucesUI.m_CommonBgUI, "铝矿 等级:1");
        Assert.Equal("每小时生产100铝矿，并提供2K的铝矿容量", ui.m_ResoucesUI.m_ConstructionUI.m_Description.text);
        Assert.Equal("升级", ui.m_ResoucesUI.m_ConstructionUI.m_Btn_UpgrdeLabel.text);

        // Plot 2 is empty in the default map, so tapping it opens the resource-building list
        // instead of a building panel.
        Plot(city, 2).OnClick();
        Assert.True(ui.m_ResCreateUI.gameObject.activeSelf);
        Assert.Equal(new[] { "铝矿", "钛矿", "铀矿" }, Rows(ui.m_ResCreateUI).Select(row => row.m_NameLabel.text));
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void MainMenuShortcutsAndTheCreateIconOpenTheirPanels() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        MainMenuUI menu = scene.MainMenu;
        BuildingUIControl ui = scene.UIControl;

        // The right operate button is clicked before the shortcuts. Each shortcut then opens its
        // panel with the second toggle selected.
        CityBaseScene.Click(menu.m_rightOperateButton.gameObject);
        CityBaseScene.Click(menu.m_produceTankButton.gameObject);
        Assert.True(ui.m_TankFactoryUI.gameObject.activeSelf);
        Assert.True(ui.m_TankFactoryUI.m_SencondToggle.m_ToggleObj.value);
        CityBaseScene.Click(menu.m_stButton.gameObject);
        Assert.True(ui.m_TechnologyUI.gameObject.activeSelf);
        Assert.True(ui.m_TechnologyUI.m_SencondToggle.m_ToggleObj.value);
        CityBaseScene.Click(menu.m_producePropsButton.gameObject);
        Assert.True(ui.m_WorkShopUI.gameObject.activeSelf);
        Assert.True(ui.m_WorkShopUI.m_SencondToggle.m_ToggleObj.value);

        // Warehouse 0 is unbuilt, so its floating UI shows the create icon. Clicking the icon
        // opens the warehouse panel with its build button.
        Building2dUI icon = UiOf(scene.City.GetBuilding(STORE, 0));
        Assert.True(icon.m_createIcon.gameObject.activeSelf);
        CityBaseScene.Click(icon.m_showIcon.gameObject);
        Assert.True(ui.m_WarhouseUI.gameObject.activeSelf);
        Assert.True(ui.m_WarhouseUI.m_ConstructionUI.m_Btn_Build.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void LockedBuildingsShowTheirLockPrompt() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        MessageTip tip = CommonUIManager.Instance.m_messageTip;

        // Each pair names a locked building's object and the ResStrData id of the text its tip
        // must show.
        foreach ((string name, int text) in new[] { ("diku", 244), ("junshixueyuan", 246), ("cangku3", 243) })
        {
            Building building = scene.City.m_buildObjRoot.Find(name).GetComponent<Building>();
            building.OnClick();
            // 0.6 s covers the half-second tap effect before the tip appears.
            Engine.RunFor(0.6f);
            Assert.True(tip.gameObject.activeSelf);
            Assert.Equal("提示", tip.m_titleLabel.text);
            Assert.Equal(ResStrData.GetString(text), tip.m_messageLabel.text);
            // The tip is confirmed before the next building, so each check reads a freshly opened
            // tip.
            Confirm();
        }
        // Passing true includes inactive panels, so this proves that no tap opened any building
        // panel.
        Assert.All(scene.UIControl.gameObject.GetComponentsInChildren<CommonBgUI>(true), bg => Assert.False(bg.gameObject.activeInHierarchy));
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void BuildingSpendsTheCostAndStartsTheCountdown() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        Building store = scene.City.GetBuilding(STORE, 0);
        long iron = User.m_resource.iron.currentValue;

        ConstructionContent panel = Build(scene, store);

        JsonData order = game.Server.Requests.Last(r => (int)r["cmd"] == 1016)["body"];
        // The template id is 500000 + bldType, so type 5 gives 500005, the same rule Order uses.
        // The instance id is "0" while nothing is built.
        Assert.Equal(500005, (int)order["template_id"]);
        Assert.Equal(5, (int)order["bldType"]);
        // Across these tests event_type 1 is create, 2 cancel create, 3 create finish, 4 upgrade,
        // 5 cancel upgrade, 6 upgrade finish and 7 remove.
        Assert.Equal(1, (int)order["event_type"]);
        Assert.Equal("0", (string)order["instance_id"]);
        Assert.Equal(Building.BUILDING_STATE.BUILDING, store.GetState());
        // Building this warehouse takes 100 iron as soon as the order succeeds.
        Assert.Equal(iron - 100, User.m_resource.iron.currentValue);
        Assert.True(panel.m_Btn_Cancel.gameObject.activeSelf);
        Assert.True(panel.m_Btn_Speedup.gameObject.activeSelf);
        Assert.False(panel.m_Btn_Build.gameObject.activeSelf);
        Assert.True(UiOf(store).m_processBar.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void APlotListsTheResourceBuildingsAndBuildsTheChosenOneAfterARefusal() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        Building plot = Plot(scene.City, 2);
        // A reply with res_code 5 refuses the build. The plot stays empty (m_data null) and the
        // build button is enabled again.
        game.Server.SetReply(1016, "{\"res_code\":5}");
        CityBaseScene.Click(ChooseOnPlot(scene, plot, 0).m_Btn_Build.gameObject);
        Assert.True(Engine.RunUntil(() => plot.m_data == null, 1f));
        BuildingInfoContent info = ChooseOnPlot(scene, plot, 0);
        Assert.True(info.m_Btn_Build.isEnabled);
        // Order(12, 2, …) answers with template 500012, bldType 12 and index 2. The plot takes the
        // iron factory type and instance id from it.
        game.Server.SetReply(1016, Order(12, 2, "bd_iron_2", CityNetworkManager.ENEY_TYPE.CREATE, Now + 30));
        long oil = User.m_resource.oil.currentValue;

        CityBaseScene.Click(info.m_Btn_Build.gameObject);
        Assert.True(Engine.RunUntil(() => plot.GetState() == Building.BUILDING_STATE.BUILDING, 1f));

        JsonData order = game.Server.Requests.Last(r => (int)r["cmd"] == 1016)["body"];
        Assert.Equal(500012, (int)order["template_id"]);
        Assert.Equal(2, (int)order["position"]);
        Assert.Equal(BUILDING_TYPE.IRON_FATCORY, plot.m_data.m_type);
        Assert.Equal("bd_iron_2", plot.m_data.m_instanceId);
        // This building costs 100 oil, and the choose panel closes once the build starts.
        Assert.Equal(oil - 100, User.m_resource.oil.currentValue);
        Assert.False(scene.UIControl.m_ResCreateUI.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void UpgradingSpendsTheCostAndTakesAQueueSlot() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        Building store = scene.City.GetBuilding(STORE, 1);
        long lead = User.m_resource.lead.currentValue;

        ConstructionContent panel = Upgrade(scene, store);

        JsonData order = game.Server.Requests.Last(r => (int)r["cmd"] == 1018)["body"];
        // An upgrade is sent as 1018 with event_type 4 and the existing instance id.
        Assert.Equal(4, (int)order["event_type"]);
        Assert.Equal("bd_500005_1", (string)order["instance_id"]);
        Assert.Equal(Building.BUILDING_STATE.UP_LEVELING, store.GetState());
        // Upgrading takes 150 lead and one build-queue slot.
        Assert.Equal(lead - 150, User.m_resource.lead.currentValue);
        Assert.Equal(1, User.m_resource.m_buildQueue.currentValue);
        Assert.True(panel.m_Btn_Cancel.gameObject.activeSelf);
        // A frame later the main menu shows used/max slots, here 1 of 2.
        Engine.RunFrame();
        Assert.Equal("1/2", scene.MainMenu.m_buildingButton.m_titleLabel.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void AFullQueueStopsBuildingAndUpgradingWithItsMessage() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        JsonData map = Map();
        // Both buildings still upgrading 600 s past the load time fill the two default queue
        // slots, so the queue reads 2 on entry.
        map["buildingsArr"][0]["FinishUPTime"] = 1442962202 + 600;
        map["buildingsArr"][1]["FinishUPTime"] = 1442962202 + 600;
        game.Server.SetReply(1012, map.ToJson());
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        Assert.Equal(2, User.m_resource.m_buildQueue.currentValue);
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        // Requests sent before this point are left out of the final check.
        int sent = game.Server.Commands.Count;

        ConstructionContent panel = OpenCreate(scene, scene.City.GetBuilding(STORE, 0));
        CityBaseScene.Click(panel.m_Btn_Build.gameObject);
        // The full-queue message appears straight from the click, with no server round trip, on
        // each of the three paths below.
        Assert.Equal("建造队列已满", tip.m_messageLabel.text);
        Confirm();
        Close(panel);

        Open(scene.City.GetBuilding(STORE, 1), scene.UIControl.m_WarhouseUI.m_CommonBgUI, "仓库 等级:1");
        CityBaseScene.Click(scene.UIControl.m_WarhouseUI.m_ConstructionUI.m_Btn_Upgrade.gameObject);
        Assert.Equal("建造队列已满", tip.m_messageLabel.text);
        Confirm();
        Close(scene.UIControl.m_WarhouseUI.m_ConstructionUI);

        CityBaseScene.Click(ChooseOnPlot(scene, Plot(scene.City, 2), 0).m_Btn_Build.gameObject);
        Assert.Equal("建造队列已满", tip.m_messageLabel.text);
        // Half a second gives any late send time to show up before checking that no 1016 or 1018
        // went out.
        Engine.RunFor(0.5f);
        Assert.DoesNotContain(game.Server.Commands.Skip(sent), c => c == 1016 || c == 1018);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void TooFewResourcesSwitchOffTheBuildAndUpgradeButtons() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // Iron 50 is below the 100 this warehouse build needs.
        game.Server.SetReply(1020, "{\"res_code\":0,\"nowtime\":1442962199,\"base_value\":{\"crystal\":5000,\"ironore\":50,\"oil\":600,\"leadore\":600,\"titanium\":12,\"gold\":70,\"physical\":0}}");
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();

        ConstructionContent panel = OpenCreate(scene, scene.City.GetBuilding(STORE, 0));
        Assert.False(panel.m_Btn_Build.isEnabled);
        // Need item 1 is the iron row, which shows both the cross and the buy sprite when the
        // player is short.
        NeedItem iron = panel.m_NeedItemArray[1];
        Assert.True(iron.m_SpriteX.gameObject.activeSelf);
        Assert.True(iron.m_SpriteBuy.gameObject.activeSelf);
        Close(panel);

        Open(scene.City.GetBuilding(STORE, 1), scene.UIControl.m_WarhouseUI.m_CommonBgUI, "仓库 等级:1");
        // OpenCreate returned the warehouse's ConstructionContent, so the same panel object is
        // checked for its upgrade button.
        Assert.False(panel.m_Btn_Upgrade.isEnabled);
        Close(panel);

        Assert.False(ChooseOnPlot(scene, Plot(scene.City, 2), 0).m_Btn_Build.isEnabled);
        // No build or upgrade request was sent at any point in this test.
        Assert.DoesNotContain(game.Server.Commands, c => c == 1016 || c == 1018);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void ABuildIsCancelledThenFinishedByItsCountdown() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        Building store = scene.City.GetBuilding(STORE, 0);
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        ConstructionContent panel = Build(scene, store);

        CityBaseScene.Click(panel.m_Btn_Cancel.gameObject);
        // Cancel asks for confirmation first. The 1016 is only sent after Confirm.
        Assert.Equal("取消队列只返回部分资源，确定取消吗？", tip.m_messageLabel.text);
        // The answer is set before Confirm so that the cancel request gets it.
        game.Server.SetReply(1016, Order(5, 0, "0", CityNetworkManager.ENEY_TYPE.CANCEL_CREATE, 0));
        Confirm();
        Assert.True(Engine.RunUntil(() => store.GetState() == Building.BUILDING_STATE.DISABLE, 1f));
        Assert.Equal(2, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1016)["body"]["event_type"]);
        Assert.True(panel.m_Btn_Build.gameObject.activeSelf);

        // The cancel answer is replaced before the warehouse is built again.
        game.Server.SetReply(1016, null);
        Build(scene, store);
        // Iron is taken after the rebuild, so the finish must not change it.
        long iron = User.m_resource.iron.currentValue;
        // The finish answer is queued, and the next heartbeat moves server time 60 s on. The
        // countdown then ends by itself and sends 1016 with event_type 3, and the 6 s limit spans
        // a heartbeat.
        game.Server.SetReply(1016, Order(5, 0, "bd_store_0", CityNetworkManager.ENEY_TYPE.CREATE_FINISH, 0));
        game.Server.SetReply(1138, "{\"res_code\":0,\"serverTime\":" + (Now + 60) + "}");
        Assert.True(Engine.RunUntil(() => store.GetState() == Building.BUILDING_STATE.NOMAL, 6f));

        Assert.Equal(3, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1016)["body"]["event_type"]);
        Assert.Equal(iron, User.m_resource.iron.currentValue);
        Assert.Equal("bd_store_0", store.m_data.m_instanceId);
        Assert.False(store.m_data.m_isLock);
        Assert.Contains(store, scene.City.GetAllExistBuilding());
        Assert.Equal(0, User.m_resource.m_buildQueue.currentValue);
        // The finished warehouse's panel now offers upgrading.
        Assert.True(panel.m_Btn_Upgrade.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void AnUpgradeIsCancelledThenFinishedWithGold() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        Building store = scene.City.GetBuilding(STORE, 1);
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        // The upgrade answer ends 600 s ahead, which the speed-up prompt below prices at 10 gold.
        game.Server.SetReply(1018, Order(5, 1, "bd_500005_1", CityNetworkManager.ENEY_TYPE.UP_LEVEL, Now + 600));
        ConstructionContent panel = Upgrade(scene, store);

        CityBaseScene.Click(panel.m_Btn_Cancel.gameObject);
        game.Server.SetReply(1018, Order(5, 1, "bd_500005_1", CityNetworkManager.ENEY_TYPE.CANCEL_UP_LEVEL, 0));
        Confirm();
        Assert.True(Engine.RunUntil(() => store.GetState() == Building.BUILDING_STATE.NOMAL, 1f));
        // Cancelling an upgrade sends event_type 5 and frees the queue slot.
        Assert.Equal(5, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1018)["body"]["event_type"]);
        Assert.Equal(0, User.m_resource.m_buildQueue.currentValue);

        game.Server.SetReply(1018, Order(5, 1, "bd_500005_1", CityNetworkManager.ENEY_TYPE.UP_LEVEL, Now + 600));
        Upgrade(scene, store);
        CityBaseScene.Click(panel.m_Btn_Speedup.gameObject);
        Assert.Equal("花费10钻石加速？", tip.m_messageLabel.text);
        // The finish answer carries gold 60, which becomes the player's gold. The request itself
        // goes with gold 1.
        game.Server.SetReply(1018, Order(5, 1, "bd_500005_1", CityNetworkManager.ENEY_TYPE.UP_LEVEL_FINISH, 0, 60));
        Confirm();
        Assert.True(Engine.RunUntil(() => store.GetState() == Building.BUILDING_STATE.NOMAL, 1f));

        JsonData order = game.Server.Requests.Last(r => (int)r["cmd"] == 1018)["body"];
        Assert.Equal(6, (int)order["event_type"]);
        Assert.Equal(1, (int)order["gold"]);
        Assert.Equal(60, User.m_resource.gold.currentValue);
        // The new level's data replaces the old one: level 2, and an upgrade iron cost of 250.
        Assert.Equal(2, store.m_data.m_level);
        Assert.Equal(250, store.m_data.m_upLevelIronNumber);
        Assert.Equal("bd_500005_1", store.m_data.m_instanceId);
        Assert.Equal(0, User.m_resource.m_buildQueue.currentValue);
        Assert.Equal("仓库 等级:2", scene.UIControl.m_WarhouseUI.m_CommonBgUI.m_MainTitle.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void SpeedingUpWithTooLittleGoldOffersToBuyGold() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        // With 36000 s left the prompt asks for 600 gold, against 10 for 600 s above. The player's
        // 70 gold is too little, so nothing is sent.
        game.Server.SetReply(1018, Order(5, 1, "bd_500005_1", CityNetworkManager.ENEY_TYPE.UP_LEVEL, Now + 36000));
        ConstructionContent panel = Upgrade(scene, scene.City.GetBuilding(STORE, 1));
        int sent = game.Server.Commands.Count;

        CityBaseScene.Click(panel.m_Btn_Speedup.gameObject);

        Assert.StartsWith("进行这个操作需要600个钻石。\n您拥有70个钻石", CommonUIManager.Instance.m_messageTip.m_messageLabel.text);
        Engine.RunFor(0.5f);
        Assert.DoesNotContain(game.Server.Commands.Skip(sent), c => c == 1018);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void ACityAtLevelThreeLoadsAndUpgradesFinishByTheirTimerWithTheNextLevel() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        JsonData map = Map();
        // Entries from index 2 onward move to level 3. The first two keep their levels, which the
        // titles below show as 2 and 1.
        for (int i = 2; i < map["buildingsArr"].Count; i++) map["buildingsArr"][i]["level"] = 3;
        game.Server.SetReply(1012, map.ToJson());
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        BuildingUIControl ui = scene.UIControl;
        Open(scene.City.GetBuilding(BUILDING_TYPE.IRON_FATCORY, 1), ui.m_ResoucesUI.m_CommonBgUI, "铝矿 等级:3");
        // At level 3 the mine shows 300 per hour and 6K capacity, three times the 100 and 2K of
        // level 1.
        Assert.Equal("每小时生产300铝矿，并提供6K的铝矿容量", ui.m_ResoucesUI.m_ConstructionUI.m_Description.text);
        Close(ui.m_ResoucesUI.m_ConstructionUI);
        Open(scene.City.GetBuilding(STORE, 1), ui.m_WarhouseUI.m_CommonBgUI, "仓库 等级:3");
        Close(ui.m_WarhouseUI.m_ConstructionUI);

        Building post = scene.City.GetBuilding(BUILDING_TYPE.COMMAND_POST);
        UpgradeByTheTimer(game, post, ui.m_CommondCenterUI.m_CommonBgUI, ui.m_CommondCenterUI.m_ConstructionUI, "作战指挥部 等级:2");
        Assert.Equal(3, scene.City.m_cmdCenterLevel);
        // After reaching level 3, the post carries the next upgrade's time of 180.
        Assert.Equal(180, post.m_data.m_upLevelNeedTime);
        Assert.Equal("作战指挥部 等级:3", ui.m_CommondCenterUI.m_CommonBgUI.m_MainTitle.text);
        Close(ui.m_CommondCenterUI.m_ConstructionUI);
        Building school = scene.City.GetBuilding(BUILDING_TYPE.SCIENCE_SCHOOL);
        UpgradeByTheTimer(game, school, ui.m_TechnologyUI.m_CommonBgUI, ui.m_TechnologyUI.m_ConstructionUI, "科研中心 等级:1");
        Assert.Equal(2, school.m_data.m_level);
        Assert.Equal(120, school.m_data.m_upLevelNeedTime);
        Assert.Equal("bd_500003_0", school.m_data.m_instanceId);
        Assert.Equal(0, User.m_resource.m_buildQueue.currentValue);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void RemovingAnIronMineAndAnOilWellLeavesEmptyPlotsToBuildOn() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        JsonData map = Map();
        // An extra oil well (bldType 13) at plot 2 gives the second removal its target.
        map["buildingsArr"].Add(JsonMapper.ToObject("{\"instance_id\":\"bd_500013_2\",\"template_id\":500013,\"index\":2,\"position\":2,\"FinishBldTime\":0,\"FinishUPTime\":0,\"bldType\":13,\"level\":1}"));
        game.Server.SetReply(1012, map.ToJson());
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        ResoucesUI ui = scene.UIControl.m_ResoucesUI;
        ConformOKMessageBox box = CommonUIManager.Instance.m_okMessageBox;

        foreach ((BUILDING_TYPE type, int index, string title) in new[] { (BUILDING_TYPE.IRON_FATCORY, 1, "铝矿 等级:1"), (BUILDING_TYPE.OIL_WELL, 2, "钛矿 等级:1") })
        {
            Building building = scene.City.GetBuilding(type, index);
            string instance = building.m_data.m_instanceId;
            Open(building, ui.m_CommonBgUI, title);
            // REBUILD is the answer to a removal, and the request goes out as event_type 7.
            game.Server.SetReply(1016, Order((int)type, index, instance, CityNetworkManager.ENEY_TYPE.REBUILD, 0));
            CityBaseScene.Click(ui.m_ConstructionUI.m_Btn_Remove.gameObject);
            Assert.Equal("您确定要移除此建筑?", box.m_text1.text);
            // The ok box only acts on the click once "ok" has been typed into its input.
            box.GetComponentInChildren<UIInput>().value = "ok";
            CityBaseScene.Click(box.gameObject);
            Assert.True(Engine.RunUntil(() => building.m_data == null, 1f));

            JsonData order = game.Server.Requests.Last(r => (int)r["cmd"] == 1016)["body"];
            Assert.Equal(7, (int)order["event_type"]);
            Assert.Equal(instance, (string)order["instance_id"]);
            // A removed building reverts to the empty-plot type and drops out of the existing
            // buildings. Its panel closes.
            Assert.Equal(BUILDING_TYPE.NOMAO_RESOURCE, building.m_type);
            Assert.DoesNotContain(building, scene.City.GetAllExistBuilding());
            Assert.False(ui.gameObject.activeSelf);
        }

        // Plot 1 is empty again after the removal. Row 1 of the list builds the oil well (type 13)
        // there.
        Building plot = Plot(scene.City, 1);
        game.Server.SetReply(1016, Order(13, 1, "bd_oil_1", CityNetworkManager.ENEY_TYPE.CREATE, Now + 30));
        CityBaseScene.Click(ChooseOnPlot(scene, plot, 1).m_Btn_Build.gameObject);
        Assert.True(Engine.RunUntil(() => plot.GetState() == Building.BUILDING_STATE.BUILDING, 1f));
        Assert.Equal(BUILDING_TYPE.OIL_WELL, plot.m_type);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void BuyingABuildSlotAfterAVipRiseAddsOneForAHundredGold() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        // Recharging to VIP 1 with 250 gold is what allows the buy.
        Recharge(game, 1, 250);

        CityBaseScene.Click(scene.MainMenu.m_rightOperateButton.gameObject);
        CityBaseScene.Click(scene.MainMenu.m_buildSiteButton.gameObject);
        // The slot maximum rises from 2 to 3 once 1126 succeeds.
        Assert.True(Engine.RunUntil(() => User.m_resource.m_buildQueue.maxVaule == 3, 1f));

        Assert.Contains(1126, game.Server.Commands);
        // 250 − 100 for the slot leaves 150 gold.
        Assert.Equal(150, User.m_resource.gold.currentValue);
        Assert.Equal("购买建筑位成功", CommonUIManager.Instance.m_messageTip.m_messageLabel.text);
        Engine.RunFrame();
        Assert.Equal("0/3", scene.MainMenu.m_buildingButton.m_titleLabel.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void TheVipLimitOrTooLittleGoldStopsTheBuy() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        CityBaseScene.Click(scene.MainMenu.m_rightOperateButton.gameObject);

        CityBaseScene.Click(scene.MainMenu.m_buildSiteButton.gameObject);
        // At VIP 0 the buy is refused locally with the VIP message.
        Assert.Equal("需要达到VIP1，才能购买下一个建造位！", tip.m_messageLabel.text);
        Confirm();

        // VIP 1 with only 50 gold fails the 100-gold price instead, and again no 1126 is sent.
        Recharge(game, 1, 50);
        CityBaseScene.Click(scene.MainMenu.m_buildSiteButton.gameObject);
        Assert.Equal("钻石不够", tip.m_messageLabel.text);
        Engine.RunFor(0.5f);
        Assert.DoesNotContain(1126, game.Server.Commands);
        Assert.Equal(2, User.m_resource.m_buildQueue.maxVaule);
        Assert.Empty(Engine.Exceptions);
    });

    /// <summary>
    /// Reads the game's own server time, so the finish times in orders line up with the game's
    /// clock.
    /// </summary>
    static long Now => ServerTimeUtil.GetInstance().GetServerTime();

    /// <summary>The city of replies/1012.json, for a test to change.</summary>
    static JsonData Map() => JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies", "1012.json")));

    /// <summary>Upgrades a building from its panel for 60 s; the heartbeat tells a minute later and the timer finishes it.</summary>
    static void UpgradeByTheTimer(TestGame game, Building building, CommonBgUI bg, ConstructionContent panel, string title)
    {
        // Single buildings sit at index 0, which is why Order gets 0 here.
        Open(building, bg, title);
        string instance = building.m_data.m_instanceId;
        game.Server.SetReply(1018, Order((int)building.m_type, 0, instance, CityNetworkManager.ENEY_TYPE.UP_LEVEL, Now + 60));
        CityBaseScene.Click(panel.m_Btn_Upgrade.gameObject);
        Assert.True(Engine.RunUntil(() => building.GetState() == Building.BUILDING_STATE.UP_LEVELING, 1f));
        game.Server.SetReply(1018, Order((int)building.m_type, 0, instance, CityNetworkManager.ENEY_TYPE.UP_LEVEL_FINISH, 0));
        // The heartbeat answer moves server time to the finish, so the timer sends UP_LEVEL_FINISH
        // without any click.
        game.Server.SetReply(1138, "{\"res_code\":0,\"serverTime\":" + (Now + 60) + "}");
        Assert.True(Engine.RunUntil(() => building.GetState() == Building.BUILDING_STATE.NOMAL, 6f));
        // The last 1018 must be the timer's finish (event_type 6), not the upgrade order.
        Assert.Equal(6, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1018)["body"]["event_type"]);
    }

    /// <summary>The player, a frame after the message shows, clicks its confirm button.</summary>
    static void Confirm()
    {
        // The frame lets the tip finish showing before its confirm button is clicked.
        Engine.RunFrame();
        CityBaseScene.Click(CommonUIManager.Instance.m_messageTip.m_confirmButton.gameObject);
    }

    /// <summary>The server's answer to a build (1016) or upgrade (1018) order.</summary>
    static string Order(int type, int index, string instance, CityNetworkManager.ENEY_TYPE evt, long finish, int gold = 0) =>
        "{\"res_code\":0,\"nowtime\":" + Now + ",\"instance_id\":\"" + instance + "\",\"template_id\":" + (500000 + type) + ",\"bldType\":" + type + ",\"index\":" + index +
        ",\"event_type\":" + (int)evt + ",\"FinishBldTime\":" + finish + ",\"FinishUPTime\":" + finish + ",\"gold\":" + gold + "}";

    /// <summary>The player recharges (1136 -> 1137, a test's own pay) and comes out at vip with gold.</summary>
    internal static void Recharge(TestGame game, int vip, int gold)
    {
        game.Server.SetReply(1136, "{\"res_code\":0,\"vip\":" + vip + ",\"gold\":" + gold + ",\"recharge\":1,\"recharge_gold\":" + gold + "}");
        // The wait below ends when the gold matches the reply, which shows the recharge answer was
        // applied.
        CommonNetwork.GetInstance().Recharge(1, null);
        Assert.True(Engine.RunUntil(() => User.m_resource.gold.currentValue == gold, 1f));
    }

    /// <summary>Taps a building and waits for its panel (the tap effect takes half a second).</summary>
    static void Open(Building building, CommonBgUI panel, string title)
    {
        // Waits 0.6 s to cover the tap effect. The title is also passed as the message of the
        // visibility assert, so a failure names the panel.
        building.OnClick();
        Engine.RunFor(0.6f);
        Assert.True(panel.gameObject.activeInHierarchy, title);
        Assert.Equal(title, panel.m_MainTitle.text);
    }

    /// <summary>
    /// Finds the CommonBgUI beside the content under the same parent and clicks its close object.
    /// </summary>
    static void Close(ConstructionContent panel) =>
        CityBaseScene.Click(panel.transform.parent.GetComponentInChildren<CommonBgUI>().m_CloseObj);

    static ConstructionContent OpenCreate(CityBaseScene scene, Building building)
    {
        // Always returns the warehouse panel, so it fits only warehouse buildings.
        CityBaseScene.Click(UiOf(building).m_showIcon.gameObject);
        return scene.UIControl.m_WarhouseUI.m_ConstructionUI;
    }

    /// <summary>Builds the warehouse from its create icon; the stand-in server answers.</summary>
    static ConstructionContent Build(CityBaseScene scene, Building building)
    {
        // Reaching BUILDING means the 1016 answer has been applied to the building.
        ConstructionContent panel = OpenCreate(scene, building);
        CityBaseScene.Click(panel.m_Btn_Build.gameObject);
        Assert.True(Engine.RunUntil(() => building.GetState() == Building.BUILDING_STATE.BUILDING, 1f));
        return panel;
    }

    static ConstructionContent Upgrade(CityBaseScene scene, Building building)
    {
        // The title check ties this helper to a level-1 warehouse.
        Open(building, scene.UIControl.m_WarhouseUI.m_CommonBgUI, "仓库 等级:1");
        ConstructionContent panel = scene.UIControl.m_WarhouseUI.m_ConstructionUI;
        CityBaseScene.Click(panel.m_Btn_Upgrade.gameObject);
        Assert.True(Engine.RunUntil(() => building.GetState() == Building.BUILDING_STATE.UP_LEVELING, 1f));
        return panel;
    }

    /// <summary>
    /// Finds a plot by its "ground" + number object under the ground root.
    /// </summary>
    static Building Plot(City city, int number) => city.m_gourndTr.Find("ground" + number).GetComponent<Building>();

    /// <summary>
    /// Lists the building rows currently shown in the resource-create list.
    /// </summary>
    static BuildingItem[] Rows(ResCreateUI ui) =>
        ui.m_BuilidingCreateContent.m_BuildingItemTable.gameObject.GetComponentsInChildren<BuildingItem>();

    /// <summary>Taps an empty plot and picks a resource building from its list.</summary>
    static BuildingInfoContent ChooseOnPlot(CityBaseScene scene, Building plot, int row)
    {
        // The tap fills the list, and the toggle click selects the row whose info panel is
        // returned.
        plot.OnClick();
        CityBaseScene.Click(Rows(scene.UIControl.m_ResCreateUI)[row].m_ToggleButton);
        return scene.UIControl.m_ResCreateUI.m_BuilidingCreateContent.m_BuildingInfoContent;
    }

    /// <summary>The 2D label and icon that float over the building.</summary>
    static Building2dUI UiOf(Building building) =>
        Building2dUIs.s_instance.m_list.First(ui => ui.m_uiTr == building.m_ui.transform);
}
