// City Base scene, arena part: the "ArnaMenu" object (ArnaMenu with ArnaNet and RankNet, the Battle
// Centre building's panel). Its first child holds the content: the battle list (ArnaBattleUI with
// five opponent rows and the battle record list), the arena ranking (RankListUI, arena type) and
// the rewards; its toggles follow. List rows come from templates under an inactive "ArenaPrefabs"
// object, as prefabs would. Built beside CityBaseScene's objects, once the game is in City Base.
using UnityEngine;
using static SceneKit;

static class CityBaseArena
{
    public static ArnaMenu Build()
    {
        Transform prefabs = Child(null, "ArenaPrefabs", false).transform;
        ArnaMenu menu = Add<ArnaMenu>(null, "ArnaMenu");
        menu.m_net = menu.gameObject.AddComponent<ArnaNet>();
        menu.m_net.m_menu = menu;
        RankNet rankNet = menu.gameObject.AddComponent<RankNet>();
        Transform content = Child(menu.transform, "Content", false).transform;
        Widgets(menu);

        ArnaBattleUI battle = menu.m_battleUI = View<ArnaBattleUI>(content, "Battle", false);
        battle.m_timeLabel.gameObject.SetActive(false);
        battle.m_recordNumberLabel = Add<UILabel>(Child(battle.transform, "RecordBadge", false).transform, "Number");
        battle.m_list = new RankListItemUI[5];
        for (int i = 0; i < battle.m_list.Length; i++)
            battle.m_list[i] = View<RankListItemUI>(battle.transform, "Opponent" + i, false);
        BattleRecordUI records = battle.m_recordUI = View<BattleRecordUI>(content, "Records", false);
        records.m_itemFab = View<BattleRecordItemUI>(prefabs, "RecordRow").gameObject;

        RankListUI ranking = menu.m_powerList = View<RankListUI>(content, "Ranking", false);
        ranking.m_net = rankNet;
        ranking.m_type = RankListUI.RANK_TYPE.JJC;
        ranking.m_scrollViewRoot = ranking.m_grid.transform;
        ranking.m_itemFab = View<RankListItemUI>(prefabs, "RankRow").gameObject;

        menu.m_rewardUI = View<ArnaRewardUI>(content, "Reward", false);
        menu.m_rewardUI.m_rankUI = Add<ArnaRankRewardUI>(menu.m_rewardUI.transform, "Rank");
        menu.m_rewardUI.m_scoreUI = View<ArnaScoreUI>(menu.m_rewardUI.transform, "Score");
        menu.m_rewardUI.m_scoreUI.m_list = new ArnaScoreItemUI[0];
        return menu;
    }
}
