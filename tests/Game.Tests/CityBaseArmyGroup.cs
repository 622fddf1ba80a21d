// City Base scene, army group part: the "ArmyGroupUI" object (ArmyGroupUI with ArmyGroupNet, the
// Army Group building's panel) with its sub-panels as the scene wires them: the menu (list, create,
// group detail, search) for a player without a group; the group's pages (info with settings and the
// typed-ok box, functions with hall, branch technology and intelligence, ranking, members with the
// member menu, contributions, applicants) for one with a group; list rows come from templates kept
// under an inactive "ArmyGroupPrefabs" object, as prefabs would. Built beside CityBaseScene's
// objects, once the game is in City Base.
using UnityEngine;
using static SceneKit;

/// <summary>
/// Wires the army group panel into the scene by hand. Each sub-panel gets the references its code
/// reads, and lists are pointed at row templates.
/// </summary>
static class CityBaseArmyGroup
{
    /// <summary>
    /// Creates the prefab holder first so that row templates exist before any list points at them.
    /// It then adds the root with its net and the menu, and after that the no-group views and the
    /// have-group pages. The returned ui and its net refer to each other.
    /// </summary>
    public static ArmyGroupUI Build()
    {
        Transform prefabs = Child(null, "ArmyGroupPrefabs", false).transform;
        // One group-row template serves both the group list and the group ranking further down.
        GameObject groupRow = Row<ArmyGroupItemUI>(prefabs);
        ArmyGroupUI ui = Add<ArmyGroupUI>(null, "ArmyGroupUI");
        ui.m_net = ui.gameObject.AddComponent<ArmyGroupNet>();
        ui.m_net.m_ui = ui;
        ui.m_menuObj = Child(ui.transform, "Menu", false);
        Transform menu = ui.m_menuObj.transform;
        ui.m_noJuntunRoot = Child(menu, "NoGroup");
        Widgets(ui);

        ArmyGruopListUI list = ui.m_listUI = View<ArmyGruopListUI>(ui.m_noJuntunRoot.transform, "List");
        list.m_itemFab = groupRow;
        // List rows are placed under the grid's own transform.
        list.m_scrollViewRoot = list.m_grid.transform;
        // The detail and search views hang under the menu, not under the no-group root. The
        // ranking reuses these same two objects instead of building its own.
        list.m_showItemUI = View<ShowArmyItemDataUI>(menu, "ShowItem", false);
        list.m_showItemUI.m_ui = ui;
        list.m_findUI = View<FindArmyGroupUI>(menu, "Find", false);
        list.m_findUI.m_ui = ui;
        CreateArmyGroupUI create = ui.m_createUI = View<CreateArmyGroupUI>(ui.m_noJuntunRoot.transform, "Create", false);
        // The cost types and amounts are paired by index, for example Crystal with 1000 and Lead
        // with 500, so both arrays must keep the same order and length. The 100 is a separate gold
        // cost.
        create.m_costType = new[] { ResourceType.Crystal, ResourceType.Iron, ResourceType.Oil, ResourceType.Lead };
        create.m_costNumber = new[] { 1000, 500, 500, 500 };
        create.m_costGoldNumber = 100;

        ArmyGrupHaveUI have = ui.m_haveUI = View<ArmyGrupHaveUI>(menu, "Have", false);
        have.m_ui = ui;
        // A single typed-ok box is shared by the info page and the member menu.
        ConformOKMessageBox okBox = View<ConformOKMessageBox>(menu, "OkBox", false);
        ArmyGroupInforUI info = have.m_inforUI = View<ArmyGroupInforUI>(have.transform, "Info");
        info.m_ui = ui;
        info.m_okBoxUI = okBox;
        info.m_manageUI = View<ArmyGroupManageUI>(info.transform, "Manage", false);
        info.m_manageUI.m_armyGroup = ui;

        ArmyGroupFcUI fc = have.m_fcUI = View<ArmyGroupFcUI>(have.transform, "Function", false);
        fc.m_haveUI = have;
        fc.m_hallUI = View<AGHallUI>(fc.transform, "Hall", false);
        fc.m_hallUI.m_ui = ui;
        // The hall and the technology info each get their own six donation slots from HallItems.
        fc.m_hallUI.m_items = HallItems(fc.m_hallUI.transform);
        fc.m_itemInforUI = View<AGSCItemInforUI>(fc.transform, "TechInfo", false);
        fc.m_itemInforUI.m_ui = ui;
        // Widgets is used here as an expression, and its result is stored as the info view's item.
        fc.m_itemInforUI.m_itemUI = Widgets(Add<AGScItemUI>(fc.m_itemInforUI.transform, "Item"));
        fc.m_itemInforUI.m_items = HallItems(fc.m_itemInforUI.transform);
        AGSCListUI techList = fc.m_scListUI = View<AGSCListUI>(fc.transform, "TechList", false);
        techList.m_armyGroupUI = ui;
        techList.m_inforUI = fc.m_itemInforUI;
        techList.m_fab = Row<AGScItemUI>(prefabs);
        // The technology list starts with an empty item array. The info view and the list are then
        // linked both ways.
        techList.m_list = new AGScItemUI[0];
        fc.m_itemInforUI.m_listUI = techList;
        AGInformationUI news = fc.m_informationUI = View<AGInformationUI>(fc.transform, "Information", false);
        news.m_ui = ui;
        news.m_inforUI_1 = NewsList(news.transform, "Group", ui, prefabs);
        news.m_inforUI_2 = NewsList(news.transform, "People", ui, prefabs);

        // The ranking is made with Add rather than View, so its scroll view and grid are built by
        // hand. Widgets runs only after the grid exists, and the grid becomes the rows' root.
        ArmyGroupRankUI rank = have.m_rankUI = Add<ArmyGroupRankUI>(have.transform, "Rank", false);
        rank.m_armyGroupUI = ui;
        rank.m_itemFab = groupRow;
        rank.m_grid = Add<UIGrid>(Add<UIScrollView>(rank.transform, "Scroll").transform, "Grid");
        Widgets(rank);
        rank.m_scrollViewRoot = rank.m_grid.transform;
        // The ranking shares the list's detail and search views.
        rank.m_showItemUI = list.m_showItemUI;
        rank.m_findUI = list.m_findUI;
        ArmyGroupMemberListUI members = have.m_memberListUI = View<ArmyGroupMemberListUI>(have.transform, "Members", false);
        members.m_armyGroupUI = ui;
        members.m_itemFab = Row<AGMemberItemUI>(prefabs);
        members.m_scrollViewRoot = members.m_grid.transform;
        members.m_setUI = View<AGMemberSetUI>(members.transform, "MemberSet", false);
        members.m_setUI.m_ui = ui;
        members.m_setUI.m_okBoxUI = okBox;
        AGContributeUI contribute = have.m_contributeUI = View<AGContributeUI>(have.transform, "Contribute", false);
        contribute.m_armyGroupUI = ui;
        contribute.m_itemFab = Row<AGMemberJunxianItem>(prefabs);
        contribute.m_scrollViewRoot = contribute.m_grid.transform;
        AGAplyForListUI apply = have.m_apllyForUI = View<AGAplyForListUI>(have.transform, "ApplyFor", false);
        apply.m_armyGroupUI = ui;
        apply.m_itemFab = Row<ApplyForItemUI>(prefabs);
        apply.m_scrollViewRoot = apply.m_grid.transform;
        return ui;
    }

    /// <summary>
    /// Names each template after its component type and returns its GameObject. Calling it twice
    /// for the same type, as NewsList does for AGInforItem, gives two holders' children with the
    /// same name.
    /// </summary>
    static GameObject Row<T>(Transform prefabs) where T : Component
    {
        return View<T>(prefabs, typeof(T).Name).gameObject;
    }

    /// <summary>One donation slot a resource kind, crystal to gold, as the hall reads them.</summary>
    static AGHallItemUI[] HallItems(Transform parent)
    {
        // Slot i is named "Donate" + (i + 1) and gets ResourceType i + 1. For example, i = 0 gives
        // Donate1 with type 1, and i = 5 gives Donate6 with type 6.
        AGHallItemUI[] items = new AGHallItemUI[6];
        for (int i = 0; i < 6; i++)
        {
            items[i] = View<AGHallItemUI>(parent, "Donate" + (i + 1));
            items[i].m_type = (ResourceType)(i + 1);
        }
        return items;
    }

    /// <summary>
    /// Each call builds its own list and its own row template. The template's text label gains a
    /// UILabelUtextOnclick component.
    /// </summary>
    static AGSimpleInforUI NewsList(Transform parent, string name, ArmyGroupUI ui, Transform prefabs)
    {
        AGSimpleInforUI news = View<AGSimpleInforUI>(parent, name, false);
        news.m_armyGroupUI = ui;
        news.m_scrollViewRoot = news.m_grid.transform;
        // Row returns a GameObject, so the AGInforItem component is fetched back from it.
        AGInforItem row = Row<AGInforItem>(prefabs).GetComponent<AGInforItem>();
        row.m_uText = row.m_text.gameObject.AddComponent<UILabelUtextOnclick>();
        news.m_itemFab = row.gameObject;
        return news;
    }
}
