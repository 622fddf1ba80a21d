// "Rank" scene (SCENES_NAME.RANK; nothing in the code loads it, and no code names RankMenu): the
// "RankMenu" object (RankMenu with its RankNet) and its three leaderboards, power, level and
// honour (RankListUI, each with a toggle and a grid); rows come from a template under an inactive
// "RankPrefabs" object, as a prefab would.
using UnityEngine;
using static SceneKit;

static class RankScene
{
    public static RankMenu Build()
    {
        GameObject row = View<RankListItemUI>(Child(null, "RankPrefabs", false).transform, "RankRow").gameObject;
        RankMenu menu = Add<RankMenu>(null, "RankMenu");
        menu.m_net = menu.m_rankNet = menu.gameObject.AddComponent<RankNet>();
        menu.m_powerList = List(menu, "Power", RankListUI.RANK_TYPE.POWER, row);
        menu.m_levelList = List(menu, "Level", RankListUI.RANK_TYPE.LEVEL, row);
        menu.m_rongyvList = List(menu, "Honour", RankListUI.RANK_TYPE.RONGYV, row);
        return menu;
    }

    static RankListUI List(RankMenu menu, string name, RankListUI.RANK_TYPE type, GameObject row)
    {
        RankListUI list = View<RankListUI>(menu.transform, name, false);
        list.m_net = menu.m_net;
        list.m_type = type;
        list.m_itemFab = row;
        list.m_scrollViewRoot = list.m_grid.transform;
        return list;
    }
}
