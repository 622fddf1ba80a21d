using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>The server's usual player (1010 -> 1011) at this VIP tier.</summary>
    public static string PlayerAtVip(int vip)
    {
        JsonData reply = JsonMapper.ToObject(NetworkDebugCmd.GetDebugCmdStr(1010))["body"];
        reply["player"]["vip"] = vip;
        return reply.ToJson();
    }

    [Fact]
    public void SignInSyncsThePlayersDataThenAsksForCityBase() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1010, PlayerAtVip(3));

        // On failure, the steps sign-in went through are shown.
        Assert.True(game.SignIn("alice"), string.Join("\n", game.Steps));

        // Sign-in sends these nine commands in this order. Anything after them is only 1138.
        Assert.Equal(new[] { 2005, 1006, 1010, 1020, 1078, 1070, 1040, 1090, 1024 }, game.Server.Commands.Take(9));
        Assert.All(game.Server.Commands.Skip(9), cmd => Assert.Equal(1138, cmd));
        // The first request carries the client version, and the second the account name.
        Assert.Equal(CONFIG.VERSION, (string)game.Server.Requests[0]["body"]["ver"]);
        Assert.Equal("alice", (string)game.Server.Requests[1]["body"]["uname"]);
        Assert.Equal("指挥官", User.m_playerInfo.playerName);
        Assert.Equal(1, User.m_playerInfo.level);
        Assert.Equal(3, User.m_playerInfo.vip);
        Assert.Equal(4, User.m_resource.m_buildQueue.maxVaule);
        Assert.Equal(5000, User.m_resource.crystal.currentValue);
        Assert.Equal(70, User.m_resource.gold.currentValue);
        Assert.Equal(1, User.m_props.GetPropsCountByTemplateId(601204));
        Assert.Equal(1, User.m_userTankData.GetTankCountData(4002).Count);
        Assert.True(SyncData.m_LOADOVER);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void RefusedLoginShowsTheErrorAndAnExistingAccountLogsInOnTheLoginForm() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // With res_code 2 the sign-in stops after two commands and shows strings 32 and 33.
        game.Server.SetReply(1006, "{\"res_code\":2}");

        Assert.False(game.SignIn("alice"));

        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(tip.gameObject.activeInHierarchy);
        Assert.Equal(ResStrData.GetString(32), tip.m_titleLabel.text);
        Assert.Equal(ResStrData.GetString(33), tip.m_messageLabel.text);
        Assert.Equal(new[] { 2005, 1006 }, game.Server.Commands);
        Assert.True(LoginControl.currentControl.m_welcomeUI.gameObject.activeSelf);

        // res_code 8 comes with the account name and leads to the login form.
        game.Server.SetReply(1006, "{\"res_code\":8,\"uname\":\"alice\"}");
        StartScene.Current.ClickLogin();
        LoginUI form = StartScene.Current.Login.mLoginWindow.GetComponent<LoginUI>();
        Assert.True(Engine.RunUntil(() => StartScene.Ready(form.mConfirmButton), 10f));
        // Confirm is enabled only while both the name and the password are non-empty.
        Assert.False(form.mConfirmButton.isEnabled);
        form.mPasswordInput.value = "secret";
        Assert.True(form.mConfirmButton.isEnabled);
        form.mUserNameInput.value = "";
        Assert.False(form.mConfirmButton.isEnabled);
        form.mUserNameInput.value = "bob";
        Assert.True(form.mConfirmButton.isEnabled);
        game.Server.SetReply(1006, null);
        StartScene.Click(form.mConfirmButton.gameObject);
        Assert.True(Engine.RunUntil(() => StartScene.Ready(StartScene.Current.ChooseServer.m_enterGameButton), 10f));
        JsonData login = game.Server.Requests[3]["body"];
        Assert.Equal("bob", (string)login["uname"]);
        Assert.Equal("secret", (string)login["pwd"]);
    });
}
