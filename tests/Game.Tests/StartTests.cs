/*
 * Checks the start path: the commands sent during sign-in and the User data they fill in, a
 * refused login followed by the login form, and a patch download that verifies each patch's MD5.
 * PlayerAtVip edits the server's usual player reply so a test can sign in at any VIP tier. The
 * update test runs a local HttpListener on a background thread to serve two zip patches built by
 * Zip. The 2005 reply lists both patches with MD5s of the intended bytes, but the second patch is
 * served with different bytes, so only the first can be unpacked.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>The server's usual player (1010 -> 1011) at this VIP tier.</summary>
    public static string PlayerAtVip(int vip)
    {
        // Starts from the project's own 1010 debug reply and changes only the body's vip field.
        JsonData reply = JsonMapper.ToObject(NetworkDebugCmd.GetDebugCmdStr(1010))["body"];
        reply["player"]["vip"] = vip;
        return reply.ToJson();
    }

    [Fact]
    public void SignInSyncsThePlayersDataThenAsksForCityBase() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1010, PlayerAtVip(3));

        // If sign-in fails, the recorded steps become the assert message.
        Assert.True(game.SignIn("alice"), string.Join("\n", game.Steps));

        // The first nine commands must come in exactly this order; everything after them must be
        // 1138.
        Assert.Equal(new[] { 2005, 1006, 1010, 1020, 1078, 1070, 1040, 1090, 1024 }, game.Server.Commands.Take(9));
        Assert.All(game.Server.Commands.Skip(9), cmd => Assert.Equal(1138, cmd));
        // The first request carries the client version in body.ver.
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
        // Login reply code 2 refuses the login.
        game.Server.SetReply(1006, "{\"res_code\":2}");

        Assert.False(game.SignIn("alice"));

        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(tip.gameObject.activeInHierarchy);
        Assert.Equal(ResStrData.GetString(32), tip.m_titleLabel.text);
        Assert.Equal(ResStrData.GetString(33), tip.m_messageLabel.text);
        // After the refusal nothing else is sent: only the version check and the login went out.
        Assert.Equal(new[] { 2005, 1006 }, game.Server.Commands);
        Assert.True(LoginControl.currentControl.m_welcomeUI.gameObject.activeSelf);

        // Code 8 together with uname makes the next login open the login form with the name filled
        // in.
        game.Server.SetReply(1006, "{\"res_code\":8,\"uname\":\"alice\"}");
        StartScene.Current.ClickLogin();
        LoginUI form = StartScene.Current.Login.mLoginWindow.GetComponent<LoginUI>();
        Assert.True(Engine.RunUntil(() => StartScene.Ready(form.mConfirmButton), 10f));
        // The confirm button is off because the password is empty; the name is already filled.
        Assert.False(form.mConfirmButton.isEnabled);
        form.mPasswordInput.value = "secret";
        Assert.True(form.mConfirmButton.isEnabled);
        form.mUserNameInput.value = "";
        // Clearing either field disables confirm again.
        Assert.False(form.mConfirmButton.isEnabled);
        form.mUserNameInput.value = "bob";
        Assert.True(form.mConfirmButton.isEnabled);
        game.Server.SetReply(1006, null);
        StartScene.Click(form.mConfirmButton.gameObject);
        Assert.True(Engine.RunUntil(() => StartScene.Ready(StartScene.Current.ChooseServer.m_enterGameButton), 10f));
        // Request 3 is the form's login: version check, refused login, the code 8 login, then this
        // one.
        JsonData login = game.Server.Requests[3]["body"];
        Assert.Equal("bob", (string)login["uname"]);
        Assert.Equal("secret", (string)login["pwd"]);
    });

    [Fact]
    public void AnUpdateUnzipsEachPatchWhoseMd5MatchesAndStopsAtOneThatDoesNot() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        byte[] first = Zip("first.txt"), second = Zip("second.txt");
        // Binding to port 0 gets a free port from the system; the listener is stopped so the
        // HttpListener can take that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string host = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        using HttpListener patches = new HttpListener();
        patches.Prefixes.Add(host);
        patches.Start();
        // The second patch comes altered on its way: its bytes are not the ones its md5 names.
        new System.Threading.Thread(() =>
        {
            try
            {
                while (true)
                {
                    // GetContext blocks until a request arrives; the exception it throws when the
                    // listener is disposed ends the loop, and the catch swallows it.
                    HttpListenerContext request = patches.GetContext();
                    // Any path other than /1.zip gets a different archive, so the second patch's
                    // MD5 cannot match.
                    byte[] body = request.Request.Url.AbsolutePath == "/1.zip" ? first : Zip("altered.txt");
                    request.Response.OutputStream.Write(body, 0, body.Length);
                    request.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        // res_code 1 offers an update, listing both patches with the MD5 of first and second.
        game.Server.SetReply(2005, "{\"res_code\":1,\"version\":[{\"patch_ver\":\"9.9.9\",\"force_update\":0,\"patch_url\":[" +
            "{\"patch_url\":\"" + host + "1.zip\",\"patch_size\":\"0.5\",\"patch_hash\":\"" + Convert.ToHexString(MD5.HashData(first)) + "\"}," +
            "{\"patch_url\":\"" + host + "2.zip\",\"patch_size\":\"0.5\",\"patch_hash\":\"" + Convert.ToHexString(MD5.HashData(second)) + "\"}]}]}");

        // Boot starts the game without signing in, so the update prompt appears before login.
        game.Boot();
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(Engine.RunUntil(() => StartScene.Ready(tip.m_confirmButton), 10f));
        StartScene.Click(tip.m_confirmButton.gameObject);
        // An error naming 2.zip shows the mismatch was caught at the second patch.
        Assert.True(Engine.RunUntil(() => Engine.Errors.Any(e => e.Message.Contains("2.zip")), 10f));

        Assert.True(File.Exists(Path.Combine(Engine.PersistentDataPath, "first.txt")));
        Assert.False(File.Exists(Path.Combine(Engine.PersistentDataPath, "altered.txt")));
        // The version does not become 9.9.9 after the failed update, and the welcome screen stays
        // hidden.
        Assert.NotEqual("9.9.9", CONFIG.VERSION);
        Assert.False(LoginControl.currentControl.m_welcomeUI.gameObject.activeSelf);
    });

    /// <summary>A zip archive holding one file of this name.</summary>
    static byte[] Zip(string name)
    {
        MemoryStream stream = new MemoryStream();
        // leaveOpen keeps the stream usable after the archive closes; the archive writes its
        // directory on dispose, so ToArray runs only after the using block.
        using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            using (StreamWriter file = new StreamWriter(zip.CreateEntry(name).Open()))
                file.Write(name);
        return stream.ToArray();
    }
}
