using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static GuideUI Guide => GuideControl.Instance.m_GuideUI;

    // A click, a frame after it shows, on the guide's dialog, or on the frame of its mask when it
    // points at a target.
    static void ClickGuide()
    {
        Engine.RunFrame();
        GameObject target = Guide.m_MaskEffectUI.gameObject.activeSelf ? Guide.m_MaskEffectUI.m_SpriteKuang.gameObject : Guide.m_MessageUI.m_SpriteBg.gameObject;
        StartScene.Click(target);
    }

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

    // The guide's dialog of a step shows (steps that point on at once show their text one id on).
    static bool Shows(int step, float seconds = 10f) => Engine.RunUntil(() => Guide.gameObject.activeSelf && Guide.m_MessageUI.m_LabelInfo.text == GuideDataUtil.Instance.GetGuideMonoData(step).m_MessageInfo, seconds);

    [Fact]
    public void NewPlayerGetsTheTutorialFromTheDemoBattleThroughTheCityAndTheGuidedBattleToRoleCreation() => Sandbox.Run(() =>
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
        Assert.True(Shows(0));
        ClickGuide();
        Assert.True(fought);

        // The battle's end: its ResultUI shows step 1, whose click syncs the data and enters the city.
        new GameObject("ResultUI").AddComponent<ResultUI>().Show(0);
        ClickGuide();
        Assert.False(CONFIG.CLOSE_NET_WORK);
        CityBaseScene city = CityBaseScene.Enter();
        Assert.Equal(5000, User.m_resource.crystal.currentValue);
        PveScenes.BuildOnLoad();

        // Each step points at what to click: the tank school, build, the school again, produce a
        // tank, close, the battle-level button, chapter 1, level 1, auto formation, attack. Attack
        // starts the guided battle (teach battle 1, in the turn-based 6vs6 scene).
        for (int step = 2; step <= 11; step++)
        {
            // The clock moves on two seconds a step: the faked build order ends in one.
            ServerTimeUtil.GetInstance().SetServerLongTime(ServerTimeUtil.GetInstance().GetServerTime() + 2);
            Assert.True(Shows(step), "step " + step);
            if (step == 6) Assert.Single(User.m_userTankData.TankCreatingQueueData); // step 5's faked order
            ClickGuide();
        }
        Assert.Equal(Building.BUILDING_STATE.NOMAL, city.City.GetBuilding(BUILDING_TYPE.TANK_SCHOOL).GetState());
        Assert.Equal(BattleData.BATTLE_MODE.SKILL_TEACH, BattleData.GetInstance().M_mode);
        Assert.Equal(5, GameControl.m_self.GetState());

        // The guided battle plays to its end; its ResultUI shows step 12 on the win window's close
        // button, whose click ends the battle (MapBatlle1.SetGameOver) back to City Base: its city
        // data (1012, answered in debug mode) adds the tank school the guide built and shows step 13
        // on the world button.
        Assert.True(Shows(12, 300f), "step 12");
        Assert.Equal("6vs6", Engine.LoadedLevel);
        Assert.True(((ResultUI)Object.FindObjectOfType(typeof(ResultUI))).m_winWinUI.gameObject.activeSelf);
        ClickGuide();
        Assert.True(Shows(13), "step 13");
        Assert.Equal(new[] { "6vs6", "Loading", "City Base" }, Engine.LoadedLevels.Skip(Engine.LoadedLevels.Count - 3));
        City town = City.s_instance;
        Assert.Equal(1, town.GetBuilding(BUILDING_TYPE.TANK_SCHOOL).m_data.m_level);

        // The world button goes out to the land: its three plots become an iron mine, an oil well
        // and a lead mine on the client alone; then back to the base, the tasks (faked lists), the
        // commander (command level, a skill), the storage and a crystal prop.
        long crystal = User.m_resource.crystal.currentValue;
        for (int step = 13; step <= 32; step++)
        {
            Assert.True(Shows(step), "step " + step);
            if (step == 15) Assert.Equal(City.MODE.LAND, town.GetCityMode());
            if (step == 21) Assert.Equal(City.MODE.CITY, town.GetCityMode());
            if (step == 22) Assert.Equal(1, User.m_userTaskData.GetTaskListByMainType(UserTaskData.TaskMainType.Role).Single(t => t.m_TaskId == 6001).m_Status);
            ClickGuide();
        }
        Assert.Equal(new[] { BUILDING_TYPE.IRON_FATCORY, BUILDING_TYPE.OIL_WELL, BUILDING_TYPE.LEAD_FATCORY },
            Enumerable.Range(1, 3).Select(n => town.m_gourndTr.Find("ground" + n).GetComponent<Building>().m_type));
        Assert.Equal(5, Enumerable.Range(1, 3).Sum(n => User.m_userTaskData.GetTaskListByMainType((UserTaskData.TaskMainType)n).Count));
        Assert.Equal(2, User.m_playerInfo.commandLevel);
        Assert.Equal(1, User.m_skill.precisionLevel);
        Assert.Equal(crystal + 10000, User.m_resource.crystal.currentValue);

        // Step 33, the last, ends the guide data as it shows (GuideDataUtil.StepOver past the end);
        // its click reloads: back to the Start scene and role creation.
        Assert.True(Engine.RunUntil(() => Guide.gameObject.activeSelf && Guide.m_MessageUI.m_LabelInfo.text == "引导结束，祝你旗开得胜！", 10f));
        Assert.False(GuideDataUtil.m_IsGuide);
        Assert.True(GuideDataUtil.m_IsOver);
        Assert.False(DEBUG_TRACE.DEBUG_NET_COMMAND);
        ClickGuide();
        Assert.True(Engine.RunUntil(() => StartScene.Ready(StartScene.Current.Role.m_startButton), 10f));
        Assert.Equal("Start", Engine.LoadedLevel);
        Assert.Null(Object.FindObjectOfType(typeof(GuideControl)));
        Assert.False(GuideDataUtil.m_IsOver);
        Assert.False(CONFIG.CLOSE_NET_WORK);
        Assert.Equal(new[] { 2005, 1006, 1010 }, game.Server.Commands);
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
