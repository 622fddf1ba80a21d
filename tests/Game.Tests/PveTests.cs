// J43-J45 (jobs.md §2.J): battle a level, raid a level, play a battle, from the BattleLevel scene
// through the army panel, the stand-in server's 1056/1057 and the 6vs6 scene.
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class PveTests
{
    /// <summary>Opens chapter 1 and level 3 in the BattleLevel scene and attacks it with the strongest formation.</summary>
    static ArmyUI AttackLevel3(PveGame game)
    {
        game.Sync();
        GameControl.GetInstance().SetState(22);
        Engine.RunFor(0.5f);
        Assert.Equal("BattleLevel", Engine.LoadedLevel);
        LevelChapterUI chapters = PveGame.Find<LevelChapterUI>();
        PveGame.Click(chapters.m_content.transform.GetChild(0).GetComponent<ChapterItemUI>().m_chapterSprite);
        Engine.RunFor(0.2f);
        BattleLevelUI levels = PveGame.Find<BattleLevelUI>();
        PveGame.Click(levels.m_ListContent.transform.GetChild(2).GetComponent<LevelItemUI>());
        Engine.RunFor(0.2f);
        PveGame.Click(PveGame.Find<LevelInfoUI>().m_attackButton);
        Engine.RunFor(0.2f);
        return PveGame.Find<ArmyUI>();
    }

    [Fact]
    public void BattleALevel() => Sandbox.Run(BattleALevelBody);

    static void BattleALevelBody()
    {
        try {
        using PveGame game = new PveGame();
        ArmyUI army = AttackLevel3(game);
        FormationAttackContent formation = army.m_FormationAttackContent;
        Assert.True(formation.gameObject.activeSelf);
        Assert.False(army.m_FormationDefendContent.gameObject.activeSelf);
        Assert.Equal(ArmyUI.ArmyUIType.AttackPVE, army._currentUIType);

        PveGame.Click(formation.m_ButtonAutoPower);
        Engine.RunFor(0.2f);
        System.IO.File.WriteAllText("/tmp/form.txt", string.Join(",", formation.FormationTankItemArray.Select(t => t.m_TankName.text + ":" + t.m_TankCount.text)));
        Assert.Equal("歼击车", formation.FormationTankItemArray[0].m_TankName.text);
        Assert.Equal("9", formation.FormationTankItemArray[0].m_TankCount.text);

        PveGame.Click(formation.m_ButtonAttack);
        Engine.RunUntil(() => Engine.LoadedLevel == "6vs6", 10);

        JsonData request = game.Server.Requests.Last(r => (int)r["cmd"] == 1056)["body"];
        Assert.Equal(3, (int)request["level_id"]);
        Assert.Equal(6, request["data"].Count);
        Assert.Equal(2002, (int)request["data"][0]["tempid"]);
        Assert.Equal(9, (int)request["data"][0]["cnt"]);
        Assert.Equal(9, User.m_resource.physical);
        Assert.Equal(5, GameControl.GetInstance().GetState());
        Assert.Equal(new[] { "BattleLevel", "Loading", "6vs6" }, Engine.LoadedLevels.ToArray());
        Assert.Equal(3, User.m_battleLevel.GetLevelStar(1, 3));
        Assert.Equal(4, User.m_battleLevel.currentLevelId);
        Assert.False(army.gameObject.activeSelf);
        } finally {
        System.IO.File.WriteAllText("/tmp/probe.txt", PveGame.Errors()); System.IO.File.WriteAllLines("/tmp/probe_log.txt", System.Linq.Enumerable.Select(Engine.Logs, l => l.Kind + ": " + l.Message));
        }
    }

    [Fact]
    public void PlayABattle() => Sandbox.Run(PlayABattleBody);

    static void PlayABattleBody()
    {
        try {
        using PveGame game = new PveGame();
        ArmyUI army = AttackLevel3(game);
        PveGame.Click(army.m_FormationAttackContent.m_ButtonAutoPower);
        PveGame.Click(army.m_FormationAttackContent.m_ButtonAttack);
        Engine.RunUntil(() => Engine.LoadedLevel == "6vs6", 10);
        ResultUI result = PveGame.Find<ResultUI>();
        BattleController battle = PveGame.Find<BattleController>();
        Engine.RunUntil(() => result.m_winWinUI.gameObject.activeSelf || result.m_loseWinUI.gameObject.activeSelf, 300);
        System.IO.File.WriteAllText("/tmp/turns.txt", battle.m_curTurn + " " + PveGame.Find<BattleUI>().m_turnLabel.text);
        Assert.True(result.m_winWinUI.gameObject.activeSelf);
        } finally {
        System.IO.File.WriteAllText("/tmp/probe.txt", PveGame.Errors()); System.IO.File.WriteAllLines("/tmp/probe_log.txt", System.Linq.Enumerable.Select(Engine.Logs, l => l.Kind + ": " + l.Message));
        }
    }
}
