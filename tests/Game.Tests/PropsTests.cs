/*
 * Runs the game's UI inside Sandbox.Run. Each test builds a TestGame, signs in and enters the city
 * scene, then clicks buttons with CityBaseScene.Click and steps the engine with RunFrame, RunFor
 * or RunUntil until a view or User value changes. Replies are set per command on game.Server
 * before the click that sends them. The tests then check the requests the client sent, the User
 * resources, props and buffs, and the view labels. Tip and Banner read the shared CommonUIManager,
 * and every test ends with NoErrors, which fails on any error the engine logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Item and money jobs: the shop, the bag, props that add resources and buffs, VIP,
// recharge and activities, from the main menu and the views the game loads to the stand-in server
// and back to User and the views.
public class PropsTests
{
    /// <summary>
    /// Fails the test at once if sign-in does not succeed, so later failures never come from a city
    /// that was not entered.
    /// </summary>
    static CityBaseScene EnterCity(TestGame game)
    {
        Assert.True(game.SignIn());
        return CityBaseScene.Enter();
    }

    /// <summary>
    /// Both properties go through CommonUIManager.Instance on each access, so they report the
    /// current shared tip and banner, not a value captured earlier.
    /// </summary>
    static MessageTip Tip => CommonUIManager.Instance.m_messageTip;

    static string Banner => CommonUIManager.Instance.m_bannerTip.m_messageLabel.text;

    /// <summary>Clicks the main menu's shop button and returns the rows of the shop's resource tab once the mall is in.</summary>
    static Transform ShopRows(CityBaseScene city)
    {
        CityBaseScene.Click(city.MainMenu.m_shopButton.gameObject);
        Transform rows = city.MenuControl.m_shopPropsControl.m_shopUI.m_resListUI.m_scrollContent.transform;
        // Polls for up to 5 until the resource tab holds exactly two rows; if the count never
        // reaches two, the assert fails here instead of at a later GetChild.
        Assert.True(Engine.RunUntil(() => rows.childCount == 2, 5f));
        // One more frame passes after the rows appear, before the caller reads their labels.
        Engine.RunFrame();
        return rows;
    }

    [Fact]
    public void ShopButtonListsTheMallAndBuyingTakesGoldForTheProp() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = EnterCity(game);

        ShopItemUI first = ShopRows(city).GetChild(0).GetComponent<ShopItemUI>();
        Assert.Equal("水晶箱(小)", first.m_nameLabel.text);
        Assert.Equal("5", first.m_priceLabel.text);

        CityBaseScene.Click(first.m_purchaseButton.gameObject);
        Engine.RunFrame();
        Assert.Equal("花费5钻石购买1个水晶箱(小)？", Tip.m_messageLabel.text);
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        // The bag count for template 601010 is polled until it becomes 1, because confirming the
        // tip does not finish the purchase within the same frame.
        Assert.True(Engine.RunUntil(() => User.m_props.GetPropsCountByTemplateId(601010) == 1, 5f));

        // The last request with cmd 1088 must carry the bought template in props_id.
        Assert.Equal(601010, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1088)["body"]["props_id"]);
        // Gold starts at 70 in this game (the refusal test keeps 70), so one prop priced 5 leaves
        // 65.
        Assert.Equal(65, User.m_resource.gold.currentValue);
        Assert.Equal("购买水晶箱(小)成功！", Banner);

        ShopUI shop = city.MenuControl.m_shopPropsControl.m_shopUI;
        // Switching to the buff tab hides the resource list, and two frames pass before the buff
        // list's first row is read.
        CityBaseScene.Click(shop.m_bufferButton.gameObject);
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.False(shop.m_resListUI.gameObject.activeSelf);
        Assert.Equal("生产加速", shop.m_bufferListUI.m_scrollContent.GetComponentInChildren<ShopItemUI>().m_nameLabel.text);
        NoErrors();
    });

    [Fact]
    public void ShopPurchaseWithTooLittleGoldOffersTheDiamondShop() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = EnterCity(game);
        Transform rows = ShopRows(city);
        // Gold is lowered after the rows load, so a price of 5 against 3 owned gives the 2 still
        // needed in the tip text.
        User.m_resource.gold.currentValue = 3;

        CityBaseScene.Click(rows.GetChild(0).GetComponent<ShopItemUI>().m_purchaseButton.gameObject);
        Engine.RunFrame();
        Assert.Equal("进行这个操作需要5个钻石。\n您拥有3个钻石，\n还需要购买2个钻石，\n是否购买？", Tip.m_messageLabel.text);
        // Confirming this tip opens the purchase view instead of buying the prop.
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        Engine.RunFrame();

        PurchaseUI purchase = MessageControl.Instance.m_PurchaseUI;
        Assert.True(purchase.gameObject.activeInHierarchy);
        Assert.Equal("钻石数量：3", purchase.m_goldLabel.text);
        // No 1088 request may go out while gold is short.
        Assert.DoesNotContain(1088, game.Server.Commands);
        NoErrors();
    });

    [Fact]
    public void RefusedShopPurchaseKeepsTheGoldAndSaysItFailed() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // Set before sign-in, so the 1088 reply carries res_code 7 instead of the 0 that the
        // succeeding replies use.
        game.Server.SetReply(1088, "{\"res_code\":7}");
        CityBaseScene city = EnterCity(game);
        Transform rows = ShopRows(city);

        CityBaseScene.Click(rows.GetChild(0).GetComponent<ShopItemUI>().m_purchaseButton.gameObject);
        Engine.RunFrame();
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        Assert.True(Engine.RunUntil(() => Banner == "购买水晶箱(小)失败！", 5f));

        // Gold stays at 70 and no prop is added, so a refused reply must leave User unchanged.
        Assert.Equal(70, User.m_resource.gold.currentValue);
        Assert.Equal(0, User.m_props.GetPropsCountByTemplateId(601010));
        NoErrors();
    });

    /// <summary>
    /// Three bag entries with instance ids: 601010 with count 3, and 602001 and 603001 with count 1
    /// each. The tests set this as the reply to 1078.
    /// </summary>
    const string Bag = "{\"res_code\":0,\"bag\":[{\"instance_id\":\"it_601010_1\",\"template_id\":601010,\"count\":3}," +
        "{\"instance_id\":\"it_602001_1\",\"template_id\":602001,\"count\":1},{\"instance_id\":\"it_603001_1\",\"template_id\":603001,\"count\":1}]}";

    /// <summary>Opens the bag (MenuUIControl.ShowBag, the bag button's method) and returns the row of the prop.</summary>
    static PropsItemUI BagRow(CityBaseScene city, int templateId)
    {
        // ShowBag is called directly, and two frames let the list fill before its rows are
        // searched.
        city.MenuControl.ShowBag();
        Engine.RunFrame();
        Engine.RunFrame();
        // Single fails the test if the template has no row or more than one.
        return city.MenuControl.m_shopPropsControl.m_propsUI.m_allListUI.m_scrollContent.GetComponentsInChildren<PropsItemUI>()
            .Single(row => row.propsInfo.propsTemplateId == templateId);
    }

    [Fact]
    public void UsingAPropFromTheBagAddsItsResourceAndCountsItDown() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1078, Bag);
        // The reply sets crystal to 6000 and the prop's quantity to 2, and the test checks that
        // the client applies them over the starting 5000 and 3.
        game.Server.SetReply(1094, "{\"res_code\":0,\"sync_update\":{\"resource\":{\"crystal\":6000}," +
            "\"props\":[{\"instance_id\":\"it_601010_1\",\"props_id\":601010,\"cur_quantity\":2}]}}");
        CityBaseScene city = EnterCity(game);
        PropsItemUI row = BagRow(city, 601010);
        Assert.Equal("数量：3", row.m_numLabel.text);

        CityBaseScene.Click(row.m_useButton.gameObject);
        Assert.True(Engine.RunUntil(() => User.m_resource.crystal.currentValue == 6000, 5f));

        // The use request names the prop by its instance id, not its template id.
        Assert.Equal("it_601010_1", (string)game.Server.Requests.Last(r => (int)r["cmd"] == 1094)["body"]["instance_id"]);
        Assert.Equal(2, User.m_props.GetPropsCountByTemplateId(601010));
        // The open row's label follows the new count without the bag being reopened.
        Assert.Equal("数量：2", row.m_numLabel.text);
        Assert.Equal("水晶箱(小)使用成功", Banner);
        NoErrors();
    });

    [Fact]
    public void BatchUseSendsTheCountChosenBetweenNoneAndAllOwned() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1078, Bag);
        CityBaseScene city = EnterCity(game);
        PropsItemUI row = BagRow(city, 601010);
        BatchUseUI batch = city.MenuControl.m_shopPropsControl.m_batchUseUI;

        CityBaseScene.Click(row.m_batchButton.gameObject);
        Engine.RunFrame();
        // The batch panel opens with none chosen, so use and minus start disabled.
        Assert.False(batch.m_useButton.isEnabled);
        Assert.False(batch.m_subButton.isEnabled);
        CityBaseScene.Click(batch.m_addButton.gameObject);
        Assert.Equal(1f / 3f, batch.m_numProgress.value, 4); // the slider's step of 1 of 3
        // Two more adds reach 3 of 3, the owned count, and the add button disables at that top.
        for (int i = 0; i < 2; i++) CityBaseScene.Click(batch.m_addButton.gameObject);
        Assert.False(batch.m_addButton.isEnabled);
        Assert.Equal("[40CEFE]数量[-][70FF0A]3/3[-]", batch.m_useNumLabel.text);

        CityBaseScene.Click(batch.m_useButton.gameObject);
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Contains(1094), 5f));
        // The quantity field carries the chosen count of 3.
        Assert.Equal(3, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1094)["body"]["quantity"]);
        NoErrors();
    });

    [Fact]
    public void OpeningABoxListsThePropsAndTanksItGave() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1078, Bag);
        // The reply sets the box's quantity to 0, sets 601010 to 5 and lists 2 tanks of id 4002.
        game.Server.SetReply(1094, "{\"res_code\":0,\"sync_update\":{\"props\":[{\"instance_id\":\"it_603001_1\",\"props_id\":603001,\"cur_quantity\":0}," +
            "{\"instance_id\":\"it_601010_1\",\"props_id\":601010,\"cur_quantity\":5}],\"tank\":[{\"id\":4002,\"count\":2}]}}");
        CityBaseScene city = EnterCity(game);
        PropsItemUI row = BagRow(city, 603001);
        // This prop's row hides the batch button, so it can only be used one at a time.
        Assert.False(row.m_batchButton.gameObject.activeSelf);

        CityBaseScene.Click(row.m_useButton.gameObject);
        TreasureBoxUI box = city.MenuControl.m_shopPropsControl.m_treasureBoxUI;
        // The box view opens only after the reply, and two more frames lay out its reward rows.
        Assert.True(Engine.RunUntil(() => box.gameObject.activeInHierarchy, 5f));
        Engine.RunFrame();
        Engine.RunFrame();

        Assert.Equal("您开启了1个补给箱，获得如下物品：", box.m_contentLabel.text);
        Assert.Equal("水晶箱(小) (5)", box.m_scrollContent.GetComponentInChildren<RewardPropsUI>().m_desLabel.text);
        Assert.Equal("2", box.m_scrollContent.GetComponentInChildren<TaskArmyInfoItem>().m_TankCount.text);
        // The count becomes 5, the reply's cur_quantity as it stands, not 3 plus 5.
        Assert.Equal(5, User.m_props.GetPropsCountByTemplateId(601010));
        Assert.Equal(0, User.m_props.GetPropsCountByTemplateId(603001));
        NoErrors();
    });

    [Fact]
    public void RefusedPropUseChangesNothingAndSaysItFailed() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1078, Bag);
        game.Server.SetReply(1094, "{\"res_code\":9}");
        CityBaseScene city = EnterCity(game);
        PropsItemUI row = BagRow(city, 601010);

        CityBaseScene.Click(row.m_useButton.gameObject);
        Assert.True(Engine.RunUntil(() => Banner == "水晶箱(小)使用失败", 5f));
        // Count and crystal keep their starting 3 and 5000 when the reply's res_code is 9.
        Assert.Equal(3, User.m_props.GetPropsCountByTemplateId(601010));
        Assert.Equal(5000, User.m_resource.crystal.currentValue);
        NoErrors();
    });

    [Fact]
    public void StorageRowsListTheirPropsAndBuyOrUseThem() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // This bag lacks 601010, so the crystal row offers buy and use, and its tip prices that
        // prop at 5 as in the shop.
        game.Server.SetReply(1078, "{\"res_code\":0,\"bag\":[{\"instance_id\":\"it_601012_1\",\"template_id\":601012,\"count\":1}," +
            "{\"instance_id\":\"it_601013_1\",\"template_id\":601013,\"count\":1}]}");
        CityBaseScene city = EnterCity(game);
        StorageUI storage = city.UserInfo.m_storageUI;
        // The resource object opens storage, and the crystal operate button swaps the normal
        // content for the add panel.
        CityBaseScene.Click(city.MainMenu.m_resObj);
        Engine.RunFrame();
        CityBaseScene.Click(storage.m_crystal.m_operateButton.gameObject);
        Engine.RunFrame(); // the add panel comes in and lays its rows
        Engine.RunFrame();
        ResPropsUI row = storage.m_addResource.m_resPropsContent.transform.GetChild(0).GetComponent<ResPropsUI>();
        Assert.False(storage.m_normalContent.activeSelf);
        Assert.Equal(2, storage.m_addResource.m_resPropsContent.transform.childCount);
        Assert.Equal("购买并使用", row.m_useLabel.text);

        CityBaseScene.Click(row.m_useButton.gameObject);
        Engine.RunFrame();
        Assert.Equal("花费5钻石购买1个水晶箱(小)？", Tip.m_messageLabel.text);
        CityBaseScene.Click(Tip.m_confirmButton.gameObject);
        Assert.True(Engine.RunUntil(() => User.m_resource.crystal.currentValue == 6000, 5f));

        // Exactly one buy and one use request are sent, the buy first.
        Assert.Equal(new[] { 1088, 1094 }, game.Server.Commands.Where(c => c == 1088 || c == 1094));
        // 65 again: the prop priced 5, bought from 70.
        Assert.Equal(65, User.m_resource.gold.currentValue);
        Assert.Equal("水晶箱(小)使用成功", Banner);

        // Each other row lists its props; the owned oil and lead props are used (1094 names oil titanium, lead uranium).
        foreach ((ResItemUI res, string name, string key) in new[] { (storage.m_iron, "铁矿箱(小)", null), (storage.m_oil, "石油箱(小)", "titanium"),
            (storage.m_lead, "铅矿箱(小)", "uranium"), (storage.m_titanium, "钛矿箱(小)", null) })
        {
            // Each pass first clicks the add panel's own item button, then the next resource's.
            // row is still the first child, so its title must change for each resource.
            CityBaseScene.Click(storage.m_addResource.m_resItem.m_operateButton.gameObject);
            CityBaseScene.Click(res.m_operateButton.gameObject);
            Engine.RunFrame();
            Assert.Equal(2, storage.m_addResource.m_resPropsContent.transform.childCount);
            Assert.Equal(name, row.m_titleLabel.text);
            if (key == null) continue;
            // The reply names one resource key, and the wait below checks which User resource
            // receives it.
            game.Server.SetReply(1094, "{\"res_code\":0,\"sync_update\":{\"resource\":{\"" + key + "\":1600}}}");
            CityBaseScene.Click(row.m_useButton.gameObject);
            Assert.True(Engine.RunUntil(() => res.resourceInfo.currentValue == 1600, 5f));
            Assert.Equal(name + "使用成功", Banner);
        }
        NoErrors();
    });

    [Fact]
    public void BuffPropUsedFromTheBuffListStartsTheBuff() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1078, Bag);
        // The reply starts buff 1 for 86400 and sets the buff prop's quantity to 0.
        game.Server.SetReply(1094, "{\"res_code\":0,\"sync_update\":{\"buff\":[{\"id\":1,\"time\":86400,\"endtime\":1443048599}]," +
            "\"props\":[{\"instance_id\":\"it_602001_1\",\"props_id\":602001,\"cur_quantity\":0}]}}");
        CityBaseScene city = EnterCity(game);
        city.MenuControl.ShowBuffer();
        Engine.RunFrame();
        Engine.RunFrame();
        UserBufferUI buffers = city.MenuControl.m_bufferUI;
        UserBufferItemUI buff = buffers.m_scrollContent.GetComponentInChildren<UserBufferItemUI>();
        Assert.Equal("坦克生产速度提高25%", buff.m_bufferLabel.text);
        // Before use, the buff row shows no remaining time.
        Assert.False(buff.m_remainTime.activeSelf);

        CityBaseScene.Click(buff.m_operateButton.gameObject);
        Engine.RunFrame();
        ResPropsUI row = buffers.m_addBuffer.m_bufferPropsContent.GetComponentInChildren<ResPropsUI>();
        // The prop is owned, so the row reads use instead of buy and use.
        Assert.Equal("使用", row.m_useLabel.text);
        CityBaseScene.Click(row.m_useButton.gameObject);
        Assert.True(Engine.RunUntil(() => User.m_buffer.GetBufferInfoById(1) != null, 5f));

        // After the reply, the add panel's buff item shows the remaining time.
        Assert.True(buffers.m_addBuffer.m_bufferItem.m_remainTime.activeSelf);
        Assert.Equal(0, User.m_props.GetPropsCountByTemplateId(602001));
        NoErrors();
    });

    [Fact]
    public void BuffPropUsedWhileTheBuffRunsMovesItsEnd() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1078, Bag);
        game.Server.SetReply(1094, "{\"res_code\":0,\"sync_update\":{\"buff\":[{\"id\":1,\"time\":86400,\"endtime\":1443048599}]," +
            "\"props\":[{\"instance_id\":\"it_602001_1\",\"props_id\":602001,\"cur_quantity\":1}]}}");
        CityBaseScene city = EnterCity(game);
        PropsItemUI row = BagRow(city, 602001);
        CityBaseScene.Click(row.m_useButton.gameObject);
        Assert.True(Engine.RunUntil(() => User.m_buffer.GetBufferInfoById(1) != null, 5f));

        // The second reply doubles time to 172800 and moves endtime by 86400, from 1443048599 to
        // 1443134999. The client must overwrite the running buff's values.
        game.Server.SetReply(1094, "{\"res_code\":0,\"sync_update\":{\"buff\":[{\"id\":1,\"time\":172800,\"endtime\":1443134999}]}}");
        CityBaseScene.Click(row.m_useButton.gameObject);
        // Buff id 1 must still be found after the update, or this lookup throws.
        Assert.True(Engine.RunUntil(() => User.m_buffer.GetBufferInfoById(1).time == 172800, 5f));
        Assert.Equal(1443134999, User.m_buffer.GetBufferInfoById(1).endTime);
        NoErrors();
    });

    [Fact]
    public void ShortageRowOpensTheResourcePropsAndUsesAnOwnedOne() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1078, "{\"res_code\":0,\"bag\":[{\"instance_id\":\"it_601011_1\",\"template_id\":601011,\"count\":1}]}");
        // The reply sets the key aluminum to 1100, and the test waits for User iron to read 1100.
        game.Server.SetReply(1094, "{\"res_code\":0,\"sync_update\":{\"resource\":{\"aluminum\":1100}," +
            "\"props\":[{\"instance_id\":\"it_601011_1\",\"props_id\":601011,\"cur_quantity\":0}]}}");
        CityBaseScene city = EnterCity(game);
        // Iron is set to 100 so the iron need, second in m_NeedItemArray, shows its buy sprite.
        User.m_resource.iron.currentValue = 100;
        city.UIControl.InitData(city.City.GetBuilding(BUILDING_TYPE.COMMAND_POST));
        Engine.RunFrame();
        Engine.RunFrame();
        NeedItem iron = city.UIControl.m_CommondCenterUI.m_ConstructionUI.m_NeedItemArray[1];
        Assert.True(iron.m_SpriteBuy.gameObject.activeSelf);

        CityBaseScene.Click(iron.m_SpriteBuy.gameObject);
        ResoucesAddUI add = MessageControl.Instance.m_ResourcesAddUI;
        Assert.True(add.gameObject.activeSelf);
        Engine.RunFrame();
        // The last row in the add table is the owned iron prop.
        PropUseItem item = add.m_Table.gameObject.GetComponentsInChildren<PropUseItem>().Last();
        Assert.Equal("铁矿箱(小)", item.m_LabelProductName.text);
        CityBaseScene.Click(item.m_ButtonUse.gameObject);
        Assert.True(Engine.RunUntil(() => User.m_resource.iron.currentValue == 1100, 5f));

        CityBaseScene.Click(add.m_ButtonConfirm.gameObject);
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.False(add.gameObject.activeSelf);
        // Once iron reaches 1100 and the add view closes, the buy sprite on the iron need is
        // hidden.
        Assert.False(iron.m_SpriteBuy.gameObject.activeSelf);
        NoErrors();
    });

    [Fact]
    public void VipButtonShowsTheTiersAndATiersPrivileges() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = EnterCity(game);
        CityBaseScene.Click(city.MainMenu.m_vipButton.gameObject);
        Engine.RunFrame();
        Engine.RunFrame();
        VipUI vip = city.MenuControl.m_vipControl.m_vipUI;
        Assert.Equal("VIP_shuzi_0", vip.m_vipSprite.spriteName);
        Assert.Equal("再充值100钻石升级为贵宾1（赠送钻石不计）", vip.m_remarkLabel.text);
        // Eleven tier rows, and child 2 is the VIP2 row.
        Assert.Equal(11, vip.m_scrollContent.transform.childCount);

        VipItemUI vip2 = vip.m_scrollContent.transform.GetChild(2).GetComponent<VipItemUI>();
        Assert.Equal("VIP2", vip2.m_nameLabel.text);
        CityBaseScene.Click(vip2.m_operateButton.gameObject);
        // RunFor advances a whole second, not one frame, before the list and detail views are
        // checked.
        Engine.RunFor(1f);

        Assert.False(vip.m_listContent.activeSelf);
        Assert.Equal("VIP2", vip.m_detailUI.m_vipItem.m_nameLabel.text);
        Assert.Equal("2个生产和科研等待队列\n每天可购买3次能量\n同时出2战支部队\n军事演习购买次数0次\n生产坦克基础速度提高5%" +
            "\n每日赠送补给箱1个\n包含VIP1全部特权\n累计充值300钻石可达到", vip.m_detailUI.m_detailLabel.text);
        NoErrors();
    });

    [Fact]
    public void GoldButtonOpensTheDiamondPacksAndOnlyThePayCallbackRecharges() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = EnterCity(game);
        CityBaseScene.Click(city.MainMenu.m_goldObj);
        Engine.RunFrame();
        Engine.RunFrame();
        PurchaseUI purchase = MessageControl.Instance.m_PurchaseUI;
        Assert.Equal("再充值100钻石可达贵宾1", purchase.m_progressLabel.text);
        Transform packs = purchase.m_ItemsObj.transform;
        Assert.Equal(2, packs.childCount);
        GameObject pack100 = packs.GetChild(1).gameObject;
        Assert.Equal("100", pack100.GetComponent<PurchageItemUI>().m_goldLabel.text);

        CityBaseScene.Click(pack100);
        CityBaseScene.Click(purchase.m_purchaseButton.gameObject);
        // Two seconds after the pack and purchase clicks there is still no 1136 request and gold
        // is unchanged.
        Engine.RunFor(2f);
        Assert.DoesNotContain(1136, game.Server.Commands);
        Assert.Equal(70, User.m_resource.gold.currentValue);

        // The pay callback is called directly with "0". The 1136 request it leads to carries
        // parameters "1", and gold goes from 70 to 170, the 100 pack.
        purchase.DefrayMeishengPay("0");
        Assert.True(Engine.RunUntil(() => User.m_playerInfo.vip == 1, 5f));
        Assert.Equal("1", (string)game.Server.Requests.Last(r => (int)r["cmd"] == 1136)["body"]["parameters"]);
        Assert.Equal(170, User.m_resource.gold.currentValue);
        Assert.Equal("钻石数量：170", purchase.m_goldLabel.text);
        Assert.Equal("贵宾等级：1", purchase.m_vipLabel.text);
        // VIP2 needs 300 in total by the detail text above, so 300 - 100 = 200 remain.
        Assert.Equal("再充值200钻石可达贵宾2", purchase.m_progressLabel.text);
        NoErrors();
    });

    [Fact]
    public void ActivityButtonOpensTheActivitiesOnTheirList() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = EnterCity(game);
        ActivityUI activity = city.MainMenu.m_activityUI;
        CityBaseScene.Click(city.MainMenu.m_arrowButton.gameObject);
        CityBaseScene.Click(city.MainMenu.m_activityButton.gameObject);

        Assert.True(activity.gameObject.activeSelf);
        // The activity view opens on the first toggle, with the list shown and the day view and
        // m_annUI hidden.
        Assert.True(activity.m_toggle_1.value);
        Assert.True(activity.m_listUI.gameObject.activeSelf);
        Assert.False(activity.m_dayUI.gameObject.activeSelf);
        Assert.False(activity.m_annUI.gameObject.activeSelf);

        // These view methods are called directly, and each one hides the view that was shown
        // before it.
        activity.m_listUI.ShowFirstGoldUI();
        Assert.True(activity.m_listUI.m_fistGoldUI.gameObject.activeSelf);
        Assert.False(activity.m_listUI.gameObject.activeSelf);
        activity.ShowActDayUI();
        Assert.True(activity.m_dayUI.gameObject.activeSelf);
        Assert.False(activity.m_listUI.m_fistGoldUI.gameObject.activeSelf);
        NoErrors();
    });

    [Fact]
    public void ButtonsOfFeaturesNotOpenSaySo() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene city = EnterCity(game);
        CityBaseScene.Click(city.MainMenu.m_userObj);
        Engine.RunFrame();
        CityBaseScene.Click(city.MainMenu.m_arrowButton.gameObject);
        UserDetailUI detail = city.UserInfo.m_userInfoUI.m_detailUI;

        foreach (UIButton button in new[] { city.MainMenu.m_loginRewardButton, city.MainMenu.m_lotteryButton,
            city.MainMenu.m_dailyButton, detail.m_medalShopButton, detail.m_medalRankButton })
        {
            // The tip is closed before each click, so each button must open it again.
            Tip.Close();
            CityBaseScene.Click(button.gameObject);
            Assert.Equal("此功能暂未开启,敬请期待!", Tip.m_messageLabel.text);
        }
        NoErrors();
    });

    static void NoErrors()
    {
        // The joined error list is the failure message, so a failing test prints every logged
        // error.
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }
}
