using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SignInSyncsThePlayersDataThenAsksForCityBase() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();

        Assert.True(game.SignIn("alice"), string.Join("\n", game.Steps));

        Assert.Equal(new[] { 1006, 1010, 1020, 1078, 1070, 1040, 1090, 1024 }, game.Server.Commands.Take(8));
        Assert.All(game.Server.Commands.Skip(8), cmd => Assert.Equal(1138, cmd));
        Assert.Equal("alice", (string)game.Server.Requests[0]["body"]["uname"]);
        Assert.Equal("指挥官", User.m_playerInfo.playerName);
        Assert.Equal(1, User.m_playerInfo.level);
        Assert.Equal(2, User.m_resource.m_buildQueue.maxVaule);
        Assert.Equal(5000, User.m_resource.crystal.currentValue);
        Assert.Equal(70, User.m_resource.gold.currentValue);
        Assert.Equal(1, User.m_props.GetPropsCountByTemplateId(601204));
        Assert.Equal(1, User.m_userTankData.GetTankCountData(4002).Count);
        Assert.True(SyncData.m_LOADOVER);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void RefusedLoginShowsTheErrorAndGoesNoFurther() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1006, "{\"res_code\":2}");

        Assert.False(game.SignIn("alice"));

        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(tip.gameObject.activeInHierarchy);
        Assert.Equal(ResStrData.GetString(32), tip.m_titleLabel.text);
        Assert.Equal(ResStrData.GetString(33), tip.m_messageLabel.text);
        Assert.Equal(new[] { 1006 }, game.Server.Commands);
        Assert.True(LoginControl.currentControl.m_welcomeUI.gameObject.activeSelf);
    });
}
