using UnityEngine;
using Xunit;

public class TutorialTests
{
    static GuideUI Guide => GuideControl.Instance.m_GuideUI;

    // A click on the guide's dialog, or on the frame of its mask when it points at a target.
    static void ClickGuide()
    {
        GameObject target = Guide.m_MaskEffectUI.gameObject.activeSelf ? Guide.m_MaskEffectUI.m_SpriteKuang.gameObject : Guide.m_MessageUI.m_SpriteBg.gameObject;
        StartScene.Click(target);
    }

    static bool GuideShows(int step) => Engine.RunUntil(() => Guide.gameObject.activeSelf && GuideDataUtil.Instance._monoData.m_Id == step, 10f);

    // A new player (the passport login answers PLAYER_NOT_EXIST) enters the guide and the demo
    // battle. That battle (another job's scene) holds a GuideCity; its MapBatlle1.CountFps shows
    // step 0 before the battle starts.
    static void EnterDemoBattle(TestGame game)
    {
        game.Server.SetReply(1010, "{\"res_code\":14}");
        Assert.True(game.SignIn("newbie", "6vs6"), string.Join("\n", game.Steps));
        Assert.True(Engine.RunUntil(() => Engine.LoadedLevel == "6vs6", 30f));
        new GameObject("GuideCity").AddComponent<GuideCity>();
    }

    [Fact]
    public void NewPlayerGetsTheTutorialWithItsDemoBattleThenBuildsATankFactory() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        EnterDemoBattle(game);
        Assert.True(GuideDataUtil.m_IsGuide);
        Assert.True(DEBUG_TRACE.DEBUG_NET_COMMAND);
        Assert.True(CONFIG.CLOSE_NET_WORK);
        Assert.Equal(BattleData.BATTLE_MODE.DEMO, BattleData.GetInstance().M_mode);
        Assert.Equal("9695805721018383", User.m_playerInfo.uid);

        bool fought = false;
        GuideCity.Instance.ShowStep0(() => fought = true);
        Assert.Equal(GuideDataUtil.Instance.GetGuideMonoData(0).m_MessageInfo, Guide.m_MessageUI.m_LabelInfo.text);
        ClickGuide();
        Assert.True(fought);

        // The battle's end: its ResultUI shows step 1, whose click leaves for the city.
        new GameObject("ResultUI").AddComponent<ResultUI>().Show(0);
        ClickGuide();
        Assert.False(CONFIG.CLOSE_NET_WORK);
        CityBaseScene city = CityBaseScene.Enter();

        Building school = city.City.GetBuilding(BUILDING_TYPE.TANK_SCHOOL);
        Assert.True(GuideShows(2));
        Assert.Same(school.gameObject, Guide._clickGobj);
        ClickGuide();
        Assert.True(GuideShows(3));
        Assert.Same(city.UIControl.m_TankFactoryUI.m_ConstructionUI.m_Btn_Build.gameObject, Guide._clickGobj);
        ClickGuide();
        Assert.Equal(Building.BUILDING_STATE.BUILDING, school.GetState());

        // The faked build order ends a second later; then step 4 points at the built factory.
        ServerTimeUtil.GetInstance().SetServerLongTime(ServerTimeUtil.GetInstance().GetServerTime() + 2);
        Assert.True(GuideShows(4));
        Assert.Same(school.gameObject, Guide._clickGobj);
        Assert.True(Engine.RunUntil(() => school.GetState() == Building.BUILDING_STATE.NOMAL, 5f));
        Assert.Equal(new[] { 1006, 1010 }, game.Server.Commands);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void ClosingTheTutorialEndsItAndOpensRoleCreation() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        EnterDemoBattle(game);
        GuideCity.Instance.ShowStep0(() => { });

        StartScene.Click(Guide.m_MessageUI.m_ButtonClose.gameObject);
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(tip.gameObject.activeInHierarchy);
        Assert.False(Guide.gameObject.activeSelf);
        Engine.RunFrame();
        StartScene.Click(tip.m_confirmButton.gameObject);

        Assert.True(Engine.RunUntil(() => StartScene.Ready(StartScene.Current.Role.m_startButton), 10f));
        Assert.False(GuideDataUtil.m_IsGuide);
        Assert.False(GuideDataUtil.m_IsOver);
        Assert.False(DEBUG_TRACE.DEBUG_NET_COMMAND);
        Assert.False(CONFIG.CLOSE_NET_WORK);
        Assert.Equal("Start", Engine.LoadedLevel);
        Assert.Empty(Engine.Exceptions);
    });
}
