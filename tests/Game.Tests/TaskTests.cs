// The task jobs: from the task button of City Base (CityBaseScene) through
// MenuUIControl, the task window (UI/Common/TaskUI), NetManager's TaskNetControl and the stand-in
// server, whose task list (replies/1090.json) has one finished main task, 2001.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test signs in, enters City Base and works the task window by clicking it; Row finds one
/// task row by its id, and Rows flattens a table into text.
/// </summary>
public class TaskTests
{
    [Fact]
    public void TheTaskButtonListsTheMainAndDailyTasksAndGoOpensTheTarget() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();

        CityBaseScene.Click(scene.MainBottom.m_taskButton.gameObject);

        TaskUI ui = scene.MenuControl.m_TaskUI;
        Assert.True(ui.gameObject.activeInHierarchy);
        // The main tab's badge counts the one task that is ready to claim.
        Assert.Equal("1", ui.m_FirstToggle.m_TipLabel.text);
        // No daily task is claimable, so the daily tab shows no badge.
        Assert.False(ui.m_SecondToggle.m_TipObj.activeSelf);
        // Group titles and task rows alternate in the main table, each task showing its title and
        // progress.
        Assert.Equal(new[] { "角色任务", "指挥官加点 进度：0/1", "基地建设", "指挥中心升到2级 进度：已完成", "资源任务", "拥有10000晶体 进度：5000/10000" },
            Rows(ui.m_TaskMainContent.m_TaskTable));
        Assert.Equal(new[] { "生产坦克 进度：2/5" }, Rows(ui.m_TaskNormalContent.m_TaskTable));
        Assert.Equal("1/3", ui.m_TaskNormalContent.m_ORItem.m_ProgressLabel.text);
        // A finished task has no go button, only a claim button.
        Assert.False(Row(ui, 2001).m_TaskGo.gameObject.activeSelf);
        // The main tab is selected, so the daily content stays hidden.
        Assert.False(ui.m_TaskNormalContent.gameObject.activeSelf);

        CityBaseScene.Click(Row(ui, 2001).m_TaskInfoButton.gameObject);
        TaskRewardMessageUI info = MessageControl.Instance.m_TaskRewardMessageUI;
        // The info button fills the shared reward message with the task's text and its two
        // rewards.
        Assert.Equal(new[] { "将指挥中心升级到2级", "进度：已完成" }, new[] { info.m_TaskInfo.text, info.m_TaskProgress.text });
        Assert.Equal(new[] { "资金 20", "属性实晶 1000" },
            info.m_RewardTable.gameObject.GetComponentsInChildren<RewardItem>().Select(r => r.m_LabelName.text + " " + r.m_LabelCount.text));

        // Task 3001's go button closes the task window and opens the resource window at the
        // crystal factory.
        CityBaseScene.Click(Row(ui, 3001).m_TaskGo.gameObject);

        Assert.False(ui.gameObject.activeSelf);
        Assert.True(scene.UIControl.m_ResoucesUI.gameObject.activeSelf);
        Assert.Equal("水晶工厂 等级:1", scene.UIControl.m_ResoucesUI.m_CommonBgUI.m_MainTitle.text);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void GettingFinishedTasksRewardsFromTheDailyBarAndTheListAddsThemShowsThemAndReloadsTheList() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        // Both the main task 2001 and the daily task 4002 come back finished and unclaimed.
        game.Server.SetReply(1090, "{\"res_code\":0,\"dataArr\":[{\"questid\":2001,\"target\":2,\"status\":1},{\"questid\":4002,\"target\":3,\"status\":1}]}");
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        scene.MenuControl.ShowTaskUI();
        TaskUI ui = scene.MenuControl.m_TaskUI;
        // The starting gold and crystal are kept so the rewards can be checked as differences.
        long gold = User.m_resource.gold.currentValue, crystal = User.m_resource.crystal.currentValue;

        CityBaseScene.Click(ui.m_SecondToggle.gameObject);
        Assert.False(ui.m_TaskMainContent.gameObject.activeSelf);
        // This claims the daily bar's reward.
        CityBaseScene.Click(ui.m_TaskNormalContent.m_ORItem.m_TaskGet.gameObject);
        // The app loses and regains focus before the reply comes: the reply still pays the claim.
        NetManager.Instance.TaskNet.gameObject.SendMessage("OnApplicationFocus", true);
        // The claim pays 500 crystal, and the list is reloaded with 1090 once the reply is
        // handled.
        Assert.True(Engine.RunUntil(() => User.m_resource.crystal.currentValue == crystal + 500 && game.Server.Commands.Last() == 1090, 5f));
        // The next reload reports 2001 as already claimed, which sets the row's progress text.
        game.Server.SetReply(1090, "{\"res_code\":0,\"dataArr\":[{\"questid\":2001,\"target\":2,\"status\":2}]}");
        CityBaseScene.Click(ui.m_FirstToggle.gameObject);
        CityBaseScene.Click(Row(ui, 2001).m_TaskGet.gameObject);
        Assert.True(Engine.RunUntil(() => Row(ui, 2001).m_Progress.text == "进度：已领取奖励", 5f));

        // The last claim request names task 2001 in its questid.
        Assert.Equal(2001, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1092)["body"]["questid"]);
        Assert.Equal(1090, game.Server.Commands.Last());
        Assert.Equal(gold + 20, User.m_resource.gold.currentValue);
        // 500 crystal from the daily claim + 1000 from task 2001 = 1500.
        Assert.Equal(crystal + 1500, User.m_resource.crystal.currentValue);
        Assert.Equal(3, User.m_props.GetPropsCountByTemplateId(601204));
        // Several reward tips can exist, so the last active one is read.
        RewardTipMessageUI tip = MessageControl.Instance.gameObject.GetComponentsInChildren<RewardTipMessageUI>().Last(t => t.gameObject.activeSelf);
        Assert.Equal("任务完成，您获得", tip.m_TipTitleLabel.text);
        Assert.Equal(new[] { "资金: 20", "属性实晶: 1000" }, tip.m_Table.gameObject.GetComponentsInChildren<UILabel>().Select(l => l.text));
        // With nothing left to claim, the main tab's badge hides.
        Assert.False(ui.m_FirstToggle.m_TipObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void AClaimGoesOnceUntilItsReplyAndARefusalShowsItsMessageAndGivesNothing() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene scene = CityBaseScene.Enter();
        scene.MenuControl.ShowTaskUI();
        GameObject get = Row(scene.MenuControl.m_TaskUI, 2001).m_TaskGet.gameObject;
        // Every claim is refused with res_code 16.
        game.Server.SetReply(1092, "{\"res_code\":16}");
        long gold = User.m_resource.gold.currentValue;

        CityBaseScene.Click(get);
        // The second click comes before the reply, so it sends nothing.
        CityBaseScene.Click(get);
        MessageTip tip = CommonUIManager.Instance.m_messageTip;
        Assert.True(Engine.RunUntil(() => tip.isShow, 5f));
        // The extra second leaves time for any late duplicate claim to show up.
        Engine.RunFor(1f);

        Assert.Equal("数据错误！", tip.m_messageLabel.text);
        // Exactly one claim went out, and nothing was sent after it.
        Assert.Single(game.Server.Commands, 1092);
        Assert.Equal(1092, game.Server.Commands.Last());
        // A refusal pays nothing.
        Assert.Equal(gold, User.m_resource.gold.currentValue);
        CityBaseScene.Click(get);
        // Once the refusal arrives, the button sends a claim again.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Count(c => c == 1092) == 2, 5f));
    });

    static TaskInfoItem Row(TaskUI ui, int task)
    {
        // Single throws if no row has this task id, or more than one does.
        return ui.gameObject.GetComponentsInChildren<TaskInfoItem>().Single(r => r.m_TaskId == task);
    }

    /// <summary>The table's rows in order: a group title, or a task's title and progress.</summary>
    static string[] Rows(UITable table)
    {
        return Enumerable.Range(0, table.transform.childCount).Select(i => table.transform.GetChild(i))
            .Select(t => t.GetComponent<TaskInfoItem>() is TaskInfoItem row ? row.m_Title.text + " " + row.m_Progress.text : t.GetComponent<UILabel>().text)
            .ToArray();
    }
}
