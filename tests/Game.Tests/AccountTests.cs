/*
 * Drives the account flows end to end against a scripted server: registering, creating a role
 * after the tutorial, logging in again after a data-out-of-sync tip or a session the server ends,
 * and changing account or server from the City Base options window. Each test runs in Sandbox.Run
 * with a fresh TestGame, works the UI through StartScene.Click or direct input values, and
 * advances the game with Engine.RunUntil, RunFor and RunFrame. game.Server keeps every command
 * number and request body in send order, and SetReply or SetError must be called before the
 * command is sent to change its answer. Most tests end by requiring Engine.Exceptions to be empty.
 */
using LitJson;
using UnityEngine;
using Xunit;

public class AccountTests
{
    // Nothing in the code opens the register window (the device's register activity stands for
    // it), so the test opens it with LoginControl's own state.
    static RegisterUI OpenRegister(TestGame game)
    {
        // The register form only becomes reachable once the welcome screen's login button is
        // ready, so the helper waits for that before switching LoginControl's state, then waits
        // again for the form's confirm button.
        StartScene start = game.Boot();
        Assert.True(Engine.RunUntil(() => StartScene.Ready(start.Welcome.mLoginButton), 10f));
        start.Login.SetState(LoginControl.LoginState.Register);
        Assert.True(Engine.RunUntil(() => StartScene.Ready(start.Register.mConfirmButton), 10f));
        return start.Register;
    }

    static void Fill(RegisterUI form, string name, string pwd, string confirm)
    {
        // Setting the input values is enough to drive the form's checks: the second test shows the
        // confirm button's enabled state following these assignments without any click.
        form.mUserNameInput.value = name;
        form.mPasswordInput.value = pwd;
        form.mConfirmPasswordInput.value = confirm;
    }

    [Fact]
    public void RegisterStoresTheServersKeyThenLogsInWithTheNewAccount() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        RegisterUI form = OpenRegister(game);

        Fill(form, "bob", "secret", "secret");
        StartScene.Click(form.mConfirmButton.gameObject);

        // The whole register-then-login chain is done when the choose-server enter button is
        // ready; 2005 is sent before the click, since the second test sees only it after a refused
        // confirm.
        Assert.True(Engine.RunUntil(() => StartScene.Ready(StartScene.Current.ChooseServer.m_enterGameButton), 10f));
        Assert.Equal(new[] { 2005, 1000, 1006 }, game.Server.Commands);
        // Requests are indexed like Commands, so [1] is the register body and [2] the login body
        // after it; the md5 value the login sends is the same one later read back under
        // CONFIG_KEY.MD.
        JsonData register = game.Server.Requests[1]["body"], login = game.Server.Requests[2]["body"];
        Assert.Equal("bob", (string)register["uname"]);
        Assert.Equal("secret", (string)register["pwd"]);
        Assert.Equal("bob", (string)login["uname"]);
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", (string)login["md5"]);
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", FileManager.GetGlobalConfig(CONFIG_KEY.MD));
        // Account and password are read back through GetDesGlobalConfig, not GetGlobalConfig as
        // the MD value is.
        Assert.Equal("bob", FileManager.GetDesGlobalConfig(CONFIG_KEY.ACCOUNT));
        Assert.Equal("secret", FileManager.GetDesGlobalConfig(CONFIG_KEY.PASSWORD));
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void RegisterFormWantsEveryFieldAndTheSamePasswordTwice() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        RegisterUI form = OpenRegister(game);

        Fill(form, "bob", "secret", "");
        // An empty confirm field keeps the button disabled; any non-empty value enables it even
        // when it differs ("secrets" against "secret"), so the mismatch is only caught on the
        // click.
        Assert.False(form.mConfirmButton.isEnabled);

        form.mConfirmPasswordInput.value = "secrets";
        Assert.True(form.mConfirmButton.isEnabled);
        StartScene.Click(form.mConfirmButton.gameObject);
        // After the refused click the tip shows strings 30 and 31, the password is cleared, the
        // button is disabled again, and no command beyond the boot's 2005 reaches the server.
        Engine.RunFor(1f);

        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(tip.gameObject.activeInHierarchy);
        Assert.Equal(ResStrData.GetString(30), tip.m_titleLabel.text);
        Assert.Equal(ResStrData.GetString(31), tip.m_messageLabel.text);
        Assert.Equal("", form.mPasswordInput.value);
        Assert.False(form.mConfirmButton.isEnabled);
        Assert.Equal(new[] { 2005 }, game.Server.Commands);
    });

    [Fact]
    public void RegisterRefusedForAnExistingNameShowsWhyAndClearsThePasswords() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // The scripted res_code 4 answer to command 1000 is what the test name reads as a name
        // already taken; it shows title string 28, keeps the user name, empties the confirm field
        // and leaves the form open.
        game.Server.SetReply(1000, "{\"res_code\":4}");
        RegisterUI form = OpenRegister(game);

        Fill(form, "bob", "secret", "secret");
        StartScene.Click(form.mConfirmButton.gameObject);

        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(Engine.RunUntil(() => tip.gameObject.activeInHierarchy, 10f));
        Assert.Equal(ResStrData.GetString(28), tip.m_titleLabel.text);
        Assert.Equal(new[] { 2005, 1000 }, game.Server.Commands);
        Assert.Equal("bob", form.mUserNameInput.value);
        Assert.Equal("", form.mConfirmPasswordInput.value);
        Assert.True(form.gameObject.activeInHierarchy);
    });

    // What the tutorial leaves: the guide over and the zone server chosen before it.
    static RoleUI OpenRoleAfterTutorial(TestGame game)
    {
        // Both values must be set before Boot, since the helper then waits for the role screen's
        // start button rather than the welcome screen's login button.
        GuideDataUtil.m_IsOver = true;
        NetworkUtil.SetServerUrl(game.Server.Address);
        StartScene start = game.Boot();
        Assert.True(Engine.RunUntil(() => StartScene.Ready(start.Role.m_startButton), 10f));
        return start.Role;
    }

    [Fact]
    public void CreateRoleSendsTheChosenNameSexAndAvatarThenEntersTheGame() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        RoleUI role = OpenRoleAfterTutorial(game);
        // The name input starts filled with one of the names in RandomPlayerNameConfig's list.
        Assert.Contains(role.m_roleNameInput.value, RandomPlayerNameConfig.Instance.m_playerNameList);

        // Choosing woman and pressing right once is what the body checks below expect as gender 2
        // and face_url "13".
        StartScene.Click(role.m_womanButton.gameObject);
        StartScene.Click(role.m_rightButton.gameObject);
        Engine.RunFor(2f);
        StartScene.Click(role.m_startButton.gameObject);

        Assert.True(Engine.RunUntil(() => GameControl.m_self.LoadSceneName == "City Base", 30f), string.Join("\n", game.Steps));
        // Only the first three commands are fixed; any that follow on the way into City Base are
        // not checked.
        Assert.Equal(new[] { 1014, 1020, 1078 }, game.Server.Commands.GetRange(0, 3));
        JsonData body = game.Server.Requests[0]["body"];
        Assert.Equal(role.m_roleNameInput.value, (string)body["name"]);
        Assert.Equal(2, (int)body["gender"]);
        Assert.Equal("13", (string)body["face_url"]);
        // The stored player comes from the server's reply, not from what was sent: its name and
        // picture ("12") differ from the request's.
        Assert.Equal("9695805721018384", User.m_playerInfo.uid);
        Assert.Equal("雷霆", User.m_playerInfo.playerName);
        Assert.Equal("12", User.m_playerInfo.userPic);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void CreateRoleRefusesATooLongNameAndEmptiesTheNameTheServerRefuses() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1014, "{\"res_code\":4}");
        RoleUI role = OpenRoleAfterTutorial(game);
        MessageTip tip = CommonUIManager.Instance.m_messageTip;

        // Six characters are refused before anything is sent, with message string 39; the
        // five-character name below passes that check.
        role.m_roleNameInput.value = "一二三四五六";
        StartScene.Click(role.m_startButton.gameObject);
        Engine.RunFor(1f);
        Assert.Equal(ResStrData.GetString(39), tip.m_messageLabel.text);
        Assert.Empty(game.Server.Commands);

        role.m_roleNameInput.value = "一二三四五";
        StartScene.Click(role.m_startButton.gameObject);
        // The refusal scripted for 1014 then shows title string 28, empties the name and disables
        // the start button.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Count == 1 && tip.m_titleLabel.text == ResStrData.GetString(28), 10f));
        Assert.Equal("", role.m_roleNameInput.value);
        Assert.False(role.m_startButton.isEnabled);
    });

    [Fact]
    public void DataOutOfSyncTipLogsInAgainWithTheKeptAccount() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // A res_code 99 answer to 1010 makes SignIn fail and brings up the network tip with
        // strings 85 and 86.
        game.Server.SetReply(1010, "{\"res_code\":99}");
        Assert.False(game.SignIn("alice"));
        NetworkTip tip = CommonUIManager.Instance.m_networkTip;
        Assert.True(tip.gameObject.activeInHierarchy);
        Assert.Equal(ResStrData.GetString(85), tip.title);
        Assert.Equal(ResStrData.GetString(86), tip.message);

        // The reply is switched before the confirm click so that the second pass through 1010
        // succeeds.
        game.Server.SetReply(1010, StartTests.PlayerAtVip(10));
        StartScene.Click(tip.mConfirmButton.gameObject);

        Assert.True(Engine.RunUntil(() => GameControl.m_self.LoadSceneName == "City Base", 30f), string.Join("\n", game.Steps));
        // Confirming restarts the whole sequence from 2005, not only 1010; Requests[4] is the
        // second 1006, sent with "player1" and "123" rather than the "alice" given to SignIn.
        Assert.Equal(new[] { 2005, 1006, 1010, 2005, 1006, 1010, 1020 }, game.Server.Commands.GetRange(0, 7));
        Assert.Equal("player1", (string)game.Server.Requests[4]["body"]["uname"]);
        Assert.Equal("123", (string)game.Server.Requests[4]["body"]["pwd"]);
        Assert.False(User.IsAutoLogin);
        Assert.Equal("指挥官", User.m_playerInfo.playerName);
        // A build queue of 6 is what the test expects from the PlayerAtVip(10) reply.
        Assert.Equal(6, User.m_resource.m_buildQueue.maxVaule);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void SessionEndedByTheServerGoesBackToTheWelcomeScreenAndLogsInAgain() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn("alice"));
        // From here command 1138 answers with error 3; the test expects this to bring up a new
        // StartScene at the welcome screen, with gold reset to 0 and the server address kept.
        game.Server.SetError(1138, 3);
        StartScene first = StartScene.Current;

        Assert.True(Engine.RunUntil(() => StartScene.Current != first && StartScene.Ready(StartScene.Current.Welcome.mLoginButton), 30f));
        Assert.Equal(0, User.m_resource.gold.currentValue);
        Assert.Equal("http://" + game.Server.Address, NetworkUtil.m_serverUrl);

        // The scripted answer for 1138 is cleared before logging in again.
        game.Server.SetReply(1138, null);
        // Commands[sent] is the first command after the click: the new login starts with 1006,
        // without the 2005 the boot sent.
        int sent = game.Server.Commands.Count;
        StartScene.Current.ClickLogin();
        Assert.True(Engine.RunUntil(() => StartScene.Ready(StartScene.Current.ChooseServer.m_enterGameButton), 10f));
        Assert.Equal(1006, game.Server.Commands[sent]);
        Assert.Empty(Engine.Exceptions);
    });

    // The options window in City Base, from MenuUIControl.ShowSetting (nothing in the code calls
    // it; a button would).
    static SettingUI OpenOptions(TestGame game)
    {
        Assert.True(game.SignIn("alice"));
        CityBaseScene scene = CityBaseScene.Enter();
        scene.MenuControl.ShowSetting();
        // One frame after ShowSetting lets the window come up before its m_settingUI is read.
        Engine.RunFrame();
        return scene.MenuControl.m_settingControl.m_settingUI;
    }

    [Fact]
    public void ChangeAccountLeavesTheCityForTheWelcomeScreenWhereAnotherAccountSignsIn() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        SettingUI options = OpenOptions(game);
        StartScene first = StartScene.Current;

        StartScene.Click(options.m_changeAccountObj);

        Assert.True(Engine.RunUntil(() => StartScene.Current != first && StartScene.Ready(StartScene.Current.Welcome.mLoginButton), 10f));
        Assert.Equal("http://" + game.Server.Address, NetworkUtil.m_serverUrl);
        // Twenty seconds on the welcome screen with no new command show that nothing signs in by
        // itself after a change of account.
        int sent = game.Server.Commands.Count;
        Engine.RunFor(20f);
        Assert.Equal(sent, game.Server.Commands.Count);

        // The next login sends whatever name AndroidUserName holds, here "bob".
        Engine.AndroidUserName = "bob";
        StartScene.Current.ClickLogin();
        Assert.True(Engine.RunUntil(() => StartScene.Ready(StartScene.Current.ChooseServer.m_enterGameButton), 10f));
        Assert.Equal("bob", (string)game.Server.Requests[sent]["body"]["uname"]);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void ServerListPicksAnotherServerAndTheStartSceneEntersIt() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // The login reply is NetworkDebugCmd's canned 1006 body plus a second zone server (id 2,
        // "火星"), so the list builds two rows.
        JsonData login = JsonMapper.ToObject(NetworkDebugCmd.GetDebugCmdStr(1006))["body"];
        JsonData mars = JsonMapper.ToObject("{\"id\":2,\"name\":\"火星\",\"ip\":\"\",\"port\":0,\"state\":1}");
        login["zone_svr"].Add(mars);
        game.Server.SetReply(1006, login.ToJson());
        SettingUI options = OpenOptions(game);

        StartScene.Click(options.m_serverListObj);
        ServerUI servers = MenuUIControl.Instance.m_serverUI;
        Assert.True(Engine.RunUntil(() => servers.m_allListUI.m_scrollBackground.transform.childCount == 2, 5f));
        // One more frame after the second row appears, before its label is read.
        Engine.RunFrame();
        GameObject item = servers.m_allListUI.m_scrollBackground.transform.GetChild(1).gameObject;
        Assert.Equal("火星", item.GetComponent<ServerItemUI>().m_nameLabel.text);
        int sent = game.Server.Commands.Count;
        StartScene first = StartScene.Current;
        StartScene.Click(item);

        // Picking a row reloads the start scene showing that server, with ServerManager's
        // m_selectedServerInfo null; entering then sends 1010 first.
        Assert.True(Engine.RunUntil(() => StartScene.Current != first && StartScene.Ready(StartScene.Current.ChooseServer.m_enterGameButton), 10f));
        Assert.Equal("火星", StartScene.Current.ChooseServer.m_serverItem.m_nameLabel.text);
        Assert.Null(ServerManager.Instance.m_selectedServerInfo);
        StartScene.Current.ClickEnterGame();
        Assert.True(Engine.RunUntil(() => GameControl.m_self.LoadSceneName == "City Base" && game.Server.Commands.Count > sent, 30f));
        Assert.Equal(1010, game.Server.Commands[sent]);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void AnAccountSignedInAfterAChangeOfAccountReadsItsOwnSettingsFile() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        SettingUI options = OpenOptions(game);
        // Saves a battle setting while signed in as alice; after switching, the login reply's
        // uname is changed to "bob" too.
        User.m_battleConfigData.m_autoUseSkill = 1;
        User.m_battleConfigData.SaveSetting();
        StartScene first = StartScene.Current;
        StartScene.Click(options.m_changeAccountObj);
        Assert.True(Engine.RunUntil(() => StartScene.Current != first && StartScene.Ready(StartScene.Current.Welcome.mLoginButton), 10f));

        JsonData login = JsonMapper.ToObject(NetworkDebugCmd.GetDebugCmdStr(1006))["body"];
        login["uname"] = "bob";
        game.Server.SetReply(1006, login.ToJson());
        Engine.AndroidUserName = "bob";
        StartScene.Current.ClickLogin();
        Assert.True(Engine.RunUntil(() => StartScene.Ready(StartScene.Current.ChooseServer.m_enterGameButton), 10f));
        StartScene.Current.ClickEnterGame();

        Assert.True(Engine.RunUntil(() => GameControl.m_self.LoadSceneName == "City Base", 30f), string.Join("\n", game.Steps));
        Assert.Equal("bob", User.m_accountInfo.userName);
        // Bob's settings do not hold the "BattleAutoSkill" value the test expects alice's save to
        // have written.
        Assert.Null(FileManager.GetUserConfig("BattleAutoSkill"));
        Assert.Empty(Engine.Exceptions);
    });
}
