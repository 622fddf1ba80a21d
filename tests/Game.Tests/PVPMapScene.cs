// The objects Unity's "PVPMap" scene would hold, each with just the widgets and
// references its classes read: under a UI camera, PVPMapControl with PVPMapNetwork; the map screen
// PVPMapUI (hidden until PVPMapControl.Start shows it) with its inputs and buttons; the clipped
// scroll view (960 x 640, hidden with the map screen) holding OreMapUI's cells and
// ScrollBackgroundUI's tiles; TargetTipUI, ScoutUI, CollectUI and CollectTipUI, hidden; and
// MenuUIControl, which loads ArmyUI under the camera; "TimeUpdateUtil" ticks the marches' timers
// (as City Base's does: no code of the game adds it). The cell, tile, location-flag and scout
// tank-slot prefabs sit under an inactive holder. PVPMapUI.ChenkInput, which no code calls, is the
// coordinate inputs' own change callback. Build() makes them; the map opens on the next frames.
// Open(), after TestGame.SignIn, enters City Base (CityBaseScene.Enter: the base's place on the
// map comes with the city's data), does what a test asks there, asks GameControl for the map (state 21, as TaskUI's jumps do),
// builds the scene when "PVPMap" loads and runs until the map's first cells (1062 -> 1063) are in.
using System;
using System.Reflection;
using UnityEngine;

public class PVPMapScene
{
    public PVPMapControl Control;
    public PVPMapUI Map;
    public OreMapUI Ore;
    public TargetTipUI Tip;
    public ScoutUI Scout;
    public MenuUIControl Menu;

    public static PVPMapScene Open(Action inCity = null)
    {
        PVPMapScene scene = null;
        CityBaseScene.Enter();
        if (inCity != null) inCity();
        Engine.LevelLoaded += name =>
        {
            if (name == "PVPMap") scene = Build();
        };
        GameControl.m_self.SetState(21);
        if (!Engine.RunUntil(() => scene != null && scene.Ore.transform.childCount > 0, 30f))
            throw new TimeoutException("the map did not get its cells");
        Engine.RunFrame();
        return scene;
    }

    public static PVPMapScene Build()
    {
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        GameObject prefabs = Child(camera, "Prefabs");
        prefabs.SetActive(false);

        GameObject control = new GameObject("PVPMapControl");
        control.SetActive(false);
        control.transform.parent = camera.transform;
        PVPMapControl map = control.AddComponent<PVPMapControl>();
        control.AddComponent<PVPMapNetwork>();

        GameObject scroll = Child(camera, "ScrollView");
        scroll.SetActive(false);
        UIPanel panel = scroll.AddComponent<UIPanel>();
        Set(panel, "mClipping", 2);
        Set(panel, "mClipRange", new Vector4(0, 0, 960, 640));
        UIScrollView scrollView = scroll.AddComponent<UIScrollView>();
        Set(scrollView, "movement", 2);
        GameObject content = Child(scroll, "Content");
        content.AddComponent<BoxCollider2D>();
        content.AddComponent<UIDragScrollView>().scrollView = scrollView;
        map.m_scrollView = scrollView;
        map.m_scrollContent = content;

        ScrollBackgroundUI background = Widget<ScrollBackgroundUI>(scroll, "Background");
        background.m_scrollView = scrollView;
        background.m_scrollContent = content;
        background.m_item = Widget<UISprite>(prefabs, "Tile").gameObject;

        OreMapUI ore = Widget<OreMapUI>(scroll, "OreMap");
        ore.m_scrollView = scrollView;
        ore.m_parent = scroll;
        ore.m_oreItem = Cell(prefabs);
        ore.m_locationFab = Widget<UISprite>(prefabs, "LocationFlag").gameObject;

        PVPMapUI mapUI = Hidden<PVPMapUI>(camera, "MapUI");
        mapUI.m_locationButton = Widget<UIButton>(mapUI.gameObject, "LocationButton");
        mapUI.m_collectButton = Widget<UIButton>(mapUI.gameObject, "CollectButton");
        mapUI.m_exploreButton = Widget<UIButton>(mapUI.gameObject, "ExploreButton");
        mapUI.m_searchButton = Widget<UIButton>(mapUI.gameObject, "SearchButton");
        mapUI.m_coordinateX = Widget<UIInput>(mapUI.gameObject, "CoordinateX");
        mapUI.m_coordinateY = Widget<UIInput>(mapUI.gameObject, "CoordinateY");
        mapUI.m_scrollView = scrollView;
        mapUI.m_backgroundUI = background;
        mapUI.m_oreMapUI = ore;
        map.m_mapUI = mapUI;

        map.m_collectUI = Hidden<CollectUI>(camera, "CollectUI");
        map.m_collectTip = Hidden<CollectTipUI>(camera, "CollectTip");
        map.m_targetTip = TargetTip(camera);
        map.m_scoutUI = ScoutWindow(camera, prefabs);

        new GameObject("TimeUpdateUtil").AddComponent<TimeUpdateUtil>();
        PVPMapScene scene = new PVPMapScene();
        scene.Menu = Widget<MenuUIControl>(camera, "MenuUIControl");
        control.SetActive(true);
        scene.Control = map;
        scene.Map = mapUI;
        scene.Ore = ore;
        scene.Tip = map.m_targetTip;
        scene.Scout = map.m_scoutUI;
        return scene;
    }

    /// <summary>The widget of map cell (x, y), or null while the map shows none there.</summary>
    public MapItemUI Cell(int x, int y)
    {
        Transform cell = Ore.transform.FindChild(string.Format("obj_{0}_{1}", x, y));
        return cell == null ? null : cell.GetComponent<MapItemUI>();
    }

    /// <summary>
    /// A drag of the map by a panel offset, as NGUI's scroll view reports one: drag start, half
    /// the move, a frame, drag end, the other half by the view's momentum, a frame, then the stop.
    /// </summary>
    public void Drag(Vector3 by)
    {
        UIScrollView view = Map.m_scrollView;
        view.onDragStarted();
        view.MoveRelative(by * 0.5f);
        Engine.RunFrame();
        view.onDragFinished();
        view.MoveRelative(by * 0.5f);
        Engine.RunFrame();
        view.onStoppedMoving();
    }

    /// <summary>A click, as NGUI delivers it.</summary>
    public static void Click(Component button) => StartScene.Click(button.gameObject);

    static GameObject Cell(GameObject parent)
    {
        MapItemUI item = Widget<MapItemUI>(parent, "MapCell");
        item.gameObject.AddComponent<UIDragScrollView>();
        item.m_sprite = Widget<UISprite>(item.gameObject, "Sprite");
        item.m_oreObj = Child(item.gameObject, "Ore");
        item.m_levelLabel = Widget<UILabel>(item.m_oreObj, "Level");
        item.m_playerObj = Child(item.gameObject, "Player");
        item.m_nameLabel = Widget<UILabel>(item.m_playerObj, "Name");
        item.m_playerLevelLabel = Widget<UILabel>(item.m_playerObj, "Level");
        item.m_vipSprite = Widget<UISprite>(item.m_playerObj, "Vip");
        item.m_medalSprite = Widget<UISprite>(item.m_playerObj, "Medal");
        return item.gameObject;
    }

    static TargetTipUI TargetTip(GameObject parent)
    {
        TargetTipUI tip = Hidden<TargetTipUI>(parent, "TargetTip");
        GameObject go = tip.gameObject;
        tip.m_titleLabel = Widget<UILabel>(go, "Title");
        tip.m_background = Child(go, "Background");
        tip.m_targetLabel = Widget<UILabel>(go, "Target");
        tip.m_coordinateLabel = Widget<UILabel>(go, "Coordinate");
        tip.m_powerLabel = Widget<UILabel>(go, "Power");
        tip.m_corpsLabel = Widget<UILabel>(go, "Corps");
        tip.m_otherObj = Child(go, "Other");
        tip.m_mailButton = Button(tip.m_otherObj, "MailButton");
        tip.m_collectButton = Button(tip.m_otherObj, "CollectButton");
        tip.m_scoutButton = Button(tip.m_otherObj, "ScoutButton");
        tip.m_attackButton = Button(tip.m_otherObj, "AttackButton");
        tip.m_ownObj = Child(go, "Own");
        tip.m_enterButton = Button(tip.m_ownObj, "EnterButton");
        return tip;
    }

    static ScoutUI ScoutWindow(GameObject parent, GameObject prefabs)
    {
        ScoutUI scout = Hidden<ScoutUI>(parent, "ScoutUI");
        GameObject go = scout.gameObject;
        scout.m_titleLabel = Widget<UILabel>(go, "Title");
        scout.m_closeButton = Widget<UIButton>(go, "CloseButton");
        scout.m_targetTitleLabel = Widget<UILabel>(go, "TargetTitle");
        scout.m_locationLabel = Widget<UILabel>(go, "Location");
        scout.m_timeLabel = Widget<UILabel>(go, "Time");
        scout.m_garrisonLabel = Widget<UILabel>(go, "Garrison");
        scout.m_resLabel = Widget<UILabel>(go, "ResTitle");
        scout.m_platerContentObj = Child(go, "PlayerRes");
        scout.m_crystalLabel = Widget<UILabel>(scout.m_platerContentObj, "Crystal");
        scout.m_ironLabel = Widget<UILabel>(scout.m_platerContentObj, "Iron");
        scout.m_oilLabel = Widget<UILabel>(scout.m_platerContentObj, "Oil");
        scout.m_leadLabel = Widget<UILabel>(scout.m_platerContentObj, "Lead");
        scout.m_titaniumLabel = Widget<UILabel>(scout.m_platerContentObj, "Titanium");
        scout.m_oreContentObj = Child(go, "OreRes");
        scout.m_oreContentLabel = Widget<UILabel>(scout.m_oreContentObj, "Text");
        scout.m_troopsObj = Child(go, "Troops");
        scout.m_troopsLabel = Widget<UILabel>(scout.m_troopsObj, "Title");
        scout.m_troopsContent = Child(scout.m_troopsObj, "Content");
        scout.m_expeditionButton = Widget<UIButton>(go, "ExpeditionButton");
        scout.m_delButton = Widget<UIButton>(go, "DeleteButton");

        TaskArmyInfoItem slot = Widget<TaskArmyInfoItem>(prefabs, "TankSlot");
        slot.m_TankIcon = Widget<UISprite>(slot.gameObject, "Icon");
        slot.m_TankName = Widget<UILabel>(slot.gameObject, "Name");
        slot.m_tankBgObj = Child(slot.gameObject, "Bg");
        slot.m_tankNumObj = Child(slot.gameObject, "Num");
        slot.m_TankCount = Widget<UILabel>(slot.m_tankNumObj, "Count");
        scout.m_tankFab = slot.gameObject;
        return scout;
    }

    static UIButton Button(GameObject parent, string name)
    {
        UIButton button = Widget<UIButton>(parent, name);
        Widget<UILabel>(button.gameObject, "Label");
        return button;
    }

    static T Hidden<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = Child(parent, name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static T Widget<T>(GameObject parent, string name) where T : Component => StartScene.Widget<T>(parent, name);

    static GameObject Child(GameObject parent, string name) => StartScene.Child(parent, name);

    /// <summary>Sets a view's private serialized setting, as the scene file would.</summary>
    static void Set(object target, string field, object value)
    {
        FieldInfo info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        info.SetValue(target, info.FieldType.IsEnum ? System.Enum.ToObject(info.FieldType, value) : value);
    }
}
