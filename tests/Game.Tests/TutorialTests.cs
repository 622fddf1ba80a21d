using UnityEngine;
using Xunit;

public class TutorialTests
{
    // A click on the guide's dialog, or on the frame of its mask when it points at a target.
    static void ClickGuide()
    {
        GuideUI guide = GuideControl.Instance.m_GuideUI;
        GameObject target = guide.m_MaskEffectUI.gameObject.activeSelf ? guide.m_MaskEffectUI.m_SpriteKuang.gameObject : guide.m_MessageUI.m_SpriteBg.gameObject;
        StartScene.Click(target);
    }

    [Fact]
    public void NewPlayerGetsTheTutorialWithItsDemoBattleThenTheCity() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1010, "{\"res_code\":14}");

        Assert.True(game.SignIn("newbie", "6vs6"), string.Join("\n", game.Steps));
        Assert.True(GuideDataUtil.m_IsGuide);
        Assert.Equal(0, GuideDataUtil.Instance._monoData.m_Id);
        Assert.True(DEBUG_TRACE.DEBUG_NET_COMMAND);
        Assert.True(CONFIG.CLOSE_NET_WORK);
        Assert.Equal(BattleData.BATTLE_MODE.DEMO, BattleData.GetInstance().M_mode);
        Assert.Equal("9695805721018383", User.m_playerInfo.uid);
        Assert.True(Engine.RunUntil(() => Engine.LoadedLevel == "6vs6", 30f));

        // The demo battle (another job's scene) holds a GuideCity; its MapBatlle1.CountFps shows
        // step 0 before the battle starts, and its ResultUI.Show step 1 when the battle ends.
        new GameObject("GuideCity").AddComponent<GuideCity>();
        bool fought = false;
        GuideCity.Instance.ShowStep0(() => fought = true);
        GuideUI guide = GuideControl.Instance.m_GuideUI;
        Assert.True(guide.gameObject.activeInHierarchy);
        Assert.Equal(GuideDataUtil.Instance.GetGuideMonoData(0).m_MessageInfo, guide.m_MessageUI.m_LabelInfo.text);
        ClickGuide();
        Assert.True(fought);

        new GameObject("ResultUI").AddComponent<ResultUI>().Show(0);
        Assert.Equal(2, GuideDataUtil.Instance._monoData.m_Id);
        ClickGuide();
        Assert.False(CONFIG.CLOSE_NET_WORK);
        Assert.Equal("City Base", GameControl.m_self.LoadSceneName);
        Assert.Equal(new[] { 1006, 1010 }, game.Server.Commands);
        Assert.Empty(Engine.Exceptions);
    });
}
