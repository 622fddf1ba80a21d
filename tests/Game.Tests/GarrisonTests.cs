/*
 * Runs the garrison flow against the test server. Enter adds one allied queue to the sign-in sync
 * and opens City Base, and Sent waits for a command's nth request and returns its body. The first
 * test accepts the queue and then sends it back through the info window, checking each 1124 body,
 * User's garrison data and the labels. The second test checks that the 1122 garrison setting
 * sticks after a normal reply and is kept at its old value after a reply with res_code 1.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

// Allied troops garrisoned in my base: the main menu's garrison button in City Base and the
// army group's defence option, through TaskArmyNet's 1124 and 1122.
public class GarrisonTests
{
    /// <summary>Signs in with one allied queue (41, standing by) garrisoned in the base; enters the city.</summary>
    static CityBaseScene Enter(TestGame game)
    {
        // Starts from the canned 1024 body and adds troopDefend, so the sync carries queue 41 at
        // stage 2 with load 3000 and one slot of 3 tanks 4002.
        JsonData sync = JsonMapper.ToObject(NetworkDebugCmd.GetDebugCmdStr(1024))["body"];
        sync["troopDefend"] = JsonMapper.ToObject("[{\"queueid\":41,\"stage\":2,\"endtime\":0,\"maxtime\":0,\"load\":3000," +
            "\"name\":\"副官\",\"level\":8,\"x\":97,\"y\":6,\"amy\":[{\"tempid\":4002,\"cnt\":3,\"slot\":0}]}]");
        // Set before SignIn so that the sign-in gets this reply rather than the canned one.
        game.Server.SetReply(1024, sync.ToJson());
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        Engine.RunFrame();
        return scene;
    }

    static JsonData Sent(TestGame game, int cmd, int n)
    {
        // Counting matches rather than testing for presence lets the second call wait for the
        // second 1124 instead of returning on the first; the 0.2 s that follows lets the reply be
        // applied.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Count(c => c == cmd) == n, 5), "no " + cmd);
        Engine.RunFor(0.2f);
        return game.Server.Requests.Last(r => (int)r["cmd"] == cmd)["body"];
    }

    [Fact]
    public void AnAlliedQueueIsAcceptedThenSentBack() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        CityBaseScene scene = Enter(game);

        scene.MainMenu.m_garrisonButton.gameObject.SendMessage("OnClick");
        JuntuanArmyContent list = scene.MenuControl.m_JuntuanArmyUI.m_JuntuanArmyContent;
        JuntuanDefendItem row = list.m_Table.gameObject.GetComponentsInChildren<JuntuanDefendItem>().Single();
        // The label reads 1/5 for the one garrisoned queue, and the row shows the standing-by
        // status of stage 2.
        Assert.Equal(new[] { "驻防部队：1/5", "部队已待命" }, new[] { list.m_ArmyInfo.text, row.m_LabelTankStaus.text });
        row.m_ButtonInfo.gameObject.SendMessage("OnClick");
        JuntuanArmyInfoUI info = MessageControl.Instance.m_JuntuanArmyInfoUI;
        Assert.True(info.gameObject.activeInHierarchy);
        Assert.True(info.m_ButtonAccept.isEnabled && info.m_ButtonAccept.gameObject.activeSelf);
        // A load of 3000 is shown as 3K.
        Assert.Equal("载重：3K", info.m_LabelArmyRes.text);

        info.m_ButtonAccept.gameObject.SendMessage("OnClick");
        JsonData accept = Sent(game, 1124, 1);
        // Accepting sends queue 41 with type 1 and opt 1, after which the queue's stage is 3 and
        // the accept button is hidden.
        Assert.Equal(new[] { 41, 1, 1 }, new[] { (int)accept["queueid"], (int)accept["type"], (int)accept["opt"] });
        Assert.Equal(3, User.m_userTaskExecuteData.GetMyGarrisonQueueData(41).Stage);
        Assert.False(info.m_ButtonAccept.gameObject.activeSelf);
        Assert.Equal("驻军防守中", list.m_Table.gameObject.GetComponentsInChildren<JuntuanDefendItem>().Single().m_LabelTankStaus.text);

        info.m_ButtonBack.gameObject.SendMessage("OnClick");
        // Sending back is the second 1124, with opt 0; the count drops to 0, the window closes and
        // the label reads 0/5.
        Assert.Equal(0, (int)Sent(game, 1124, 2)["opt"]);
        Assert.Equal(0, User.m_userTaskExecuteData.m_MyGarrisonCount);
        Assert.False(info.gameObject.activeSelf);
        Assert.Equal("驻防部队：0/5", list.m_ArmyInfo.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void TheGarrisonOptionChangesOnlyWhenTheServerTakesIt() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Enter(game);
        ArmyGroupUI ui = CityBaseArmyGroup.Build();
        Engine.RunFrame();
        ui.m_haveUI.m_fcUI.ShowArmyDefance();
        JuntuanGarrisonOptionUI option = MessageControl.Instance.m_JuntuanGarrisonOptionUI;
        Assert.Equal("战力高部队优先驻防", option.m_LabelItem3.text);

        option.m_ToggleItem3.gameObject.SendMessage("OnClick");
        // With the default reply the choice is kept, so the setting becomes 3.
        Assert.Equal(3, (int)Sent(game, 1122, 1)["type"]);
        Assert.Equal(3, User.m_userTaskExecuteData.m_GarrisonSetting);
        Assert.True(option.m_ToggleItem3.value);

        // From here on 1122 answers res_code 1, so the next choice must leave the setting at 3 and
        // put the toggles back.
        game.Server.SetReply(1122, "{\"res_code\":1}");
        option.m_ToggleItem2.gameObject.SendMessage("OnClick");
        Sent(game, 1122, 2);
        Assert.Equal(3, User.m_userTaskExecuteData.m_GarrisonSetting);
        Assert.True(option.m_ToggleItem3.value);
        Assert.False(option.m_ToggleItem2.value);
        Assert.Empty(Engine.Exceptions);
    });
}
