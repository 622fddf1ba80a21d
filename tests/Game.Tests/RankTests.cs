/*
 * Drives each leaderboard through the methods its tab calls and checks the rows built from the
 * game server's replies to command 1128. Page builds a reply of count identical rows. Rows
 * collects the row views under a list's grid. Wait blocks until the server has seen a given number
 * of 1128 requests. The request bodies carry the list type (0 power, 1 level, 3 arena) and the
 * page number.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Leaderboards: RankMenu's lists (the "Rank" scene's objects, which nothing loads) and the
// arena's ranking, started from the methods their tab buttons call.
public class RankTests
{
    static string Page(string name, int count)
    {
        // Rank 4 and number 4200 come back as a row's rank label and, in the level list, its star
        // label.
        string row = "{\"uid\":\"7\",\"name\":\"" + name + "\",\"level\":9,\"number\":4200,\"rank\":4}";
        return "{\"res_code\":0,\"data\":[" + string.Join(",", Enumerable.Repeat(row, count)) + "]}";
    }

    static RankListItemUI[] Rows(RankListUI list)
    {
        return list.m_scrollViewRoot.gameObject.GetComponentsInChildren<RankListItemUI>();
    }

    static void Wait(TestGame game, int requests)
    {
        // Requests are counted, not replies, so the extra 0.2 seconds lets the reply be applied
        // before rows are read.
        Assert.True(Engine.RunUntil(() => game.Server.Commands.Count(c => c == 1128) == requests, 5));
        Engine.RunFor(0.2f);
    }

    [Fact]
    public void TheLeaderboardsShowTheirRowsAndPageOn() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        CityBaseScene.Enter();
        RankMenu menu = RankScene.Build();

        menu.ShowPowerList();
        Wait(game, 1);
        RankListItemUI[] rows = Rows(menu.m_powerList);
        Assert.Equal(21, rows.Length);
        Assert.Equal(new[] { "test1", "12", "UI_paihang_one" }, new[] { rows[0].m_name.text, rows[0].m_battlePower.text, rows[0].m_rankSprite.spriteName });
        // The first page's 20 rows come from the server's default reply; the 21st row stays
        // hidden, and its button asks for the next page.
        Assert.False(rows[20].m_root.activeSelf);

        game.Server.SetReply(1128, Page("page2", 20));
        rows[20].m_button.gameObject.SendMessage("OnClick");
        Wait(game, 2);
        rows = Rows(menu.m_powerList);
        // 20 + 20 + the trailing row: the new page is appended, and rows[20] is its first row.
        Assert.Equal(41, rows.Length);
        Assert.Equal(new[] { "page2", "4" }, new[] { rows[20].m_name.text, rows[20].m_rank.text });
        rows[40].m_button.gameObject.SendMessage("OnClick");
        Wait(game, 3);

        menu.ShowLevelList();
        Wait(game, 4);
        Assert.Equal("4200", Rows(menu.m_levelList)[0].m_star.text);
        Assert.False(menu.m_powerList.gameObject.activeSelf);
        Assert.Equal(new[] { "0:0", "0:1", "0:2", "1:0" }, game.Server.Requests.Where(r => (int)r["cmd"] == 1128)
            .Select(r => r["body"]["type"] + ":" + r["body"]["page"]));
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void TheArenaRankingIsFetchedOnceUntilTheArenaCloses() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        game.Server.SetReply(1128, Page("ace", 3));
        Assert.True(game.SignIn());
        CityBaseScene.Enter();
        ArnaMenu menu = CityBaseArena.Build();
        menu.OpenUI();
        Engine.RunFor(0.5f);

        menu.ShowRankList();
        Wait(game, 1);
        Assert.Equal(3, (int)game.Server.Requests.Last(r => (int)r["cmd"] == 1128)["body"]["type"]);
        Assert.Equal(3, Rows(menu.m_powerList).Length);
        menu.ShowBattleList();
        menu.ShowRankList();
        Engine.RunFor(0.5f);
        // Switching tabs and back reuses the ranking already fetched.
        Assert.Equal(1, game.Server.Commands.Count(c => c == 1128));

        menu.CloseUI();
        menu.OpenUI();
        menu.ShowRankList();
        Wait(game, 2);
        // Reopening fetches again, and still only 3 rows show, so the earlier rows are replaced
        // rather than appended.
        Assert.Equal(3, Rows(menu.m_powerList).Length);
    });
}
