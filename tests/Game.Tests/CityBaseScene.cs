// The objects Unity's "City Base" scene would hold for the classes the city jobs start, each with
// just the widgets and references those classes read, named as the game's code names them:
//   "City" (City, CityNetworkManager, the AudioSource of its enter sound);
//   "ObjectRoot/Buildings": one Building object per entry of each type's BuildMapData, named as
//     City.m_buildObjNameStr says ("cangku1", "cangku2".. when a type has several), each with its
//     model "1"; "ObjectRoot/Ground": the plots "ground1".., "groundt1".. with their model;
//   the city camera and the land camera, each with DragPlane and tagged MainCamera (one is active at
//   a time: Camera.main is the 3D camera of the city mode or the land mode); TouchManager with
//     BuildTouch; the 3D UI camera; "Building2dUIs" with its own camera; "CityArmy" with its 24
//     tank slots "t_<n>/<level>"; "ChatNet" with its ChatUI; "TimeUpdateUtil" (ticks the production
//     and march queues);
//   "UI Root/Camera": BuildingUIControl with its eight panels (hidden until opened; a production
//     panel's tabs show their pages), MainMenuUI (with its ActivityUI), MainBottomUI, MenuUIControl,
//     PowerUPUI, and UserInfoControl with UserNetwork and the profile panels UserInfoUI, RankUI,
//     HonorUI and StorageUI (hidden); ChatUI (the last message and the hidden chat window);
//   "GuideCity" (the tutorial's steps) with the cameras and menus it points into;
//   the templates that the scene's prefab fields point at, under the hidden "Prefabs".
// Build() makes them; Enter() makes them when the game loads "City Base" and runs until the
// city's data (1012 -> 1013) is in. Other jobs add their own scene objects here.
using System;
using System.Reflection;
using UnityEngine;

public class CityBaseScene
{
    /// <summary>
    /// Handles to the main objects that Build creates, so callers reach the city, the panels and
    /// the guide without searching the scene. Build fills every one of them.
    /// </summary>
    public City City;
    public BuildingUIControl UIControl;
    public MainMenuUI MainMenu;
    public MainBottomUI MainBottom;
    public MenuUIControl MenuControl;
    public TouchManager Touch;
    public UserInfoControl UserInfo;
    public PowerUPUI PowerUP;
    public ChatUI Chat;
    public GuideCity Guide;

    /// <summary>Builds the scene when the game loads "City Base"; runs frames until the city has its data.</summary>
    public static CityBaseScene Enter()
    {
        // Stays null until the load event has built the scene. The wait condition checks it first,
        // so frames before the load keep waiting.
        CityBaseScene scene = null;
        // The handler is attached before any frame runs, so the load of City Base triggered by
        // earlier steps is not missed. The name check ignores loads of other levels.
        Engine.LevelLoaded += name =>
        {
            if (name == "City Base") scene = Build();
        };
        // The city counts as ready once GetAllExistBuilding returns a non-empty list. A null list
        // and an empty list both keep the wait going, up to the limit of 30.
        if (!Engine.RunUntil(() => scene != null && scene.City.GetAllExistBuilding() != null && scene.City.GetAllExistBuilding().Count > 0, 30f))
            throw new TimeoutException("the city did not get its data");
        return scene;
    }

    public static CityBaseScene Build()
    {
        CityBaseScene scene = new CityBaseScene();
        // Everything under this inactive root is a template. Unity defers Awake on objects below
        // an inactive parent, so the templates stay inert while their active clones run.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // NGUIAltasManager is created only when no instance exists yet, so building the scene a
        // second time keeps a single one.
        if (NGUIAltasManager.Instance == null)
            new GameObject("NGUIAltasManager").AddComponent<NGUIAltasManager>();
        // An object carrying the UICamera3d tag, found by its tag rather than through a field.
        new GameObject("UICamera3d").tag = "UICamera3d";

        GameObject cityObj = new GameObject("City");
        // The AudioSource for the enter sound sits on the same object as City.
        cityObj.AddComponent<AudioSource>();
        City city = cityObj.AddComponent<City>();
        city.m_net = cityObj.AddComponent<CityNetworkManager>();
        scene.City = city;

        GameObject objectRoot = new GameObject("ObjectRoot");
        // Buildings and ground plots live under separate roots that City reads through
        // m_buildObjRoot and m_gourndTr.
        city.m_buildObjRoot = Child(objectRoot, "Buildings").transform;
        city.m_gourndTr = Child(objectRoot, "Ground").transform;
        // Walks building types 1 to RESOURCE_BUILDING_MAX + 2. Types up to RESOURCE_BUILDING_MAX
        // get Building objects, and the two types above it get ground plots.
        for (int i = 1; i <= City.RESOURCE_BUILDING_MAX + 2; i++)
        {
            // A type gets as many objects as its map data has entries in m_buildingCmdLevelList.
            int count = BuildingMapDatas.GetInstance().GetData((BUILDING_TYPE)i).m_buildingCmdLevelList.Length;
            for (int j = 1; j <= count; j++)
            {
                // The base name comes from City's own table, indexed by type number, so the
                // objects carry the names City looks for.
                string name = City.m_buildObjNameStr[i];
                if (i > City.RESOURCE_BUILDING_MAX)
                    Child(Child(Child(Child(city.m_gourndTr.gameObject, name + j), name + j), "bg_2x2_3"), "bg_2x2_3");
                else
                    Child(Widget<Building>(city.m_buildObjRoot.gameObject, count > 1 ? name + j : name).gameObject, "1");
            }
        }
        // Template under Prefabs for the per-building UI that City clones.
        city.m_uiPositionFab = Widget<BuildUIManager>(prefabs, "BuildUI").gameObject;

        city.m_cityCameraRoot = new GameObject("CityCamera");
        // Each camera root holds a camera with DragPlane and a Target child.
        DragPlane cityDrag = CameraWithDrag(city.m_cityCameraRoot);
        cityDrag.gameObject.tag = "MainCamera";
        city.m_landCameraRoot = new GameObject("LandCamera");
        DragPlane landDrag = CameraWithDrag(city.m_landCameraRoot);
        // Both cameras carry the MainCamera tag. Hiding the land root leaves the city camera as
        // the only enabled one, so Camera.main resolves to it until the land root is shown.
        landDrag.gameObject.tag = "MainCamera";
        city.m_landCameraRoot.SetActive(false);

        GameObject touch = new GameObject("TouchManager");
        scene.Touch = touch.AddComponent<TouchManager>();
        // BuildTouch sits on the same object as TouchManager and points back to the city. The two
        // drag planes let touches pan whichever camera is active.
        scene.Touch.m_buildTouch = touch.AddComponent<BuildTouch>();
        scene.Touch.m_buildTouch.m_city = city;
        scene.Touch.m_dragPlane = cityDrag;
        scene.Touch.m_landDragPlane = landDrag;

        Building2dUIs uis = new GameObject("Building2dUIs").AddComponent<Building2dUIs>();
        uis.m_2dCamera = Widget<Camera>(uis.gameObject, "2dCamera");
        uis.m_list = new System.Collections.Generic.List<Building2dUI>(); // serialized: empty, not null
        // The 2D building overlay template holds a progress bar, time, an info background with
        // name and level, the icon button with its texture and create sprite, and the number
        // badge. Building2dUIs clones it through m_build2dUIFab.
        Building2dUI ui = Widget<Building2dUI>(prefabs, "Build2dUI");
        ui.m_processBar = Widget<UISlider>(ui.gameObject, "ProcessBar");
        ui.m_timelabel = Widget<UILabel>(ui.gameObject, "Time");
        ui.m_inforBackground = Widget<UISprite>(ui.gameObject, "Infor");
        ui.m_name = Widget<UILabel>(ui.m_inforBackground.gameObject, "Name");
        ui.m_level = Widget<UILabel>(ui.m_inforBackground.gameObject, "Level");
        ui.m_showIcon = Widget<UIImageButton>(ui.gameObject, "ShowIcon");
        ui.m_iconTexture = Widget<UITexture>(ui.m_showIcon.gameObject, "Icon");
        ui.m_createIcon = Widget<UISprite>(ui.m_showIcon.gameObject, "Create");
        ui.m_numberSprite = Widget<UISprite>(ui.gameObject, "Number");
        ui.m_numberLabel = Widget<UILabel>(ui.m_numberSprite.gameObject, "Label");
        uis.m_build2dUIFab = ui.gameObject;
        city.m_buildUIs = uis;

        city.m_army = new GameObject("CityArmy").AddComponent<CityArmy>();
        // Four slots t_1 to t_4, each with level children 1 to 6, give the 24 tank positions named
        // t_<n>/<level>.
        for (int n = 1; n <= 4; n++)
        {
            GameObject slot = Child(city.m_army.gameObject, "t_" + n);
            for (int level = 1; level <= 6; level++) Child(slot, level.ToString());
        }
        // CityArmy clones this tank template into the slots.
        city.m_army.m_cityArmyBoxFab = Widget<CityArmyTank>(prefabs, "CityArmyBox").gameObject;

        // ChatNet's link to the chat UI is set further down, once the chat has been built.
        ChatNet chatNet = new GameObject("ChatNet").AddComponent<ChatNet>();
        new GameObject("TimeUpdateUtil").AddComponent<TimeUpdateUtil>();

        // UI Root/Camera carries both a Camera and NGUI's UICamera, which delivers clicks to the
        // UI built beneath it.
        GameObject uiCamera = Child(new GameObject("UI Root"), "Camera");
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();

        // The building panel controller is given the city and gets its eight hidden panels from
        // BuildPanels.
        scene.UIControl = Widget<BuildingUIControl>(uiCamera, "BuildingUIControl");
        scene.UIControl.m_City = city;
        BuildPanels(scene.UIControl, prefabs);

        scene.MainMenu = BuildMainMenu(uiCamera);
        scene.MainBottom = Widget<MainBottomUI>(uiCamera, "MainBottomUI");
        // Three buttons and two mode roots of the bottom bar. The Land root starts hidden,
        // matching the hidden land camera.
        scene.MainBottom.m_battleLevelButton = Button(scene.MainBottom.gameObject, "BattleLevelButton");
        scene.MainBottom.m_taskButton = Button(scene.MainBottom.gameObject, "TaskButton");
        scene.MainBottom.m_mapButton = Button(scene.MainBottom.gameObject, "MapButton");
        scene.MainBottom.m_mainMenuObj = Child(scene.MainBottom.gameObject, "MainMenu");
        scene.MainBottom.m_landObj = Child(scene.MainBottom.gameObject, "Land");
        scene.MainBottom.m_landObj.SetActive(false);
        // City keeps its own reference to the bottom bar as well.
        city.m_mainBottomUI = scene.MainBottom;
        scene.MenuControl = Widget<MenuUIControl>(uiCamera, "MenuUIControl");
        // The activity window is built only after the main menu exists, because the menu holds the
        // reference.
        scene.MainMenu.m_activityUI = BuildActivity(uiCamera);
        scene.PowerUP = BuildPowerUP(uiCamera, prefabs);
        scene.UserInfo = BuildUserInfo(uiCamera, prefabs);
        // One assignment gives both ChatNet and the scene handle the same ChatUI.
        chatNet.m_cheatUI = scene.Chat = BuildChat(uiCamera, prefabs);

        // The guide gets the two 3D cameras, the UI camera, both menus and the map button as its
        // m_ClickToBaseMode object.
        scene.Guide = new GameObject("GuideCity").AddComponent<GuideCity>();
        scene.Guide.m_City3DCamera = cityDrag.GetComponent<Camera>();
        scene.Guide.m_Res3DCamera = landDrag.GetComponent<Camera>();
        scene.Guide.m_CityUICamera = uiCamera.GetComponent<Camera>();
        scene.Guide.m_MainMenuUI = scene.MainMenu;
        scene.Guide.m_BottomUI = scene.MainBottom;
        scene.Guide.m_ClickToBaseMode = scene.MainBottom.m_mapButton.gameObject;
        return scene;
    }

    /// <summary>
    /// The chat: the last message and the open button on the main screen; the chat window with the
    /// channel buttons, the input, send and close, and a page a channel (world, private, legion)
    /// holding "Frame/ScrollView" (ChatScorllView, its grid first; it shows and hides its page, two
    /// levels up) and the name label of whom the private channel talks to.
    /// </summary>
    static ChatUI BuildChat(GameObject uiCamera, GameObject prefabs)
    {
        ChatUI chat = Widget<ChatUI>(uiCamera, "ChatUI");
        chat.m_lastMessageLabel = Widget<UILabel>(chat.gameObject, "LastMessage");
        chat.m_openButton = Button(chat.gameObject, "OpenButton");
        ChatMessageUI message = Widget<ChatMessageUI>(prefabs, "ChatMessage");
        message.m_headSprite = Widget<UITexture>(message.gameObject, "Head");
        message.m_name = Widget<UILabel>(message.gameObject, "Name");
        message.m_text = Widget<UILabel>(message.gameObject, "Text");
        message.m_textMuml = Widget<UILabel>(message.gameObject, "TextMultiline");
        // The chat window is a hidden window under ChatUI, made the same way StartScene makes its
        // windows.
        ChatWindow window = chat.m_chatWindow = StartScene.Window<ChatWindow>(chat.gameObject, "ChatWindow");
        // The order of the names is the order of the channel enum, because index i is cast to
        // CHAT_CHANNEL. So World is channel 0, Private 1 and Legion 2, and reordering the array
        // rewires the channels.
        string[] channels = { "World", "Private", "Legion" };
        window.m_channelButtons = new UIButton[channels.Length];
        window.m_scrollViews = new ChatScorllView[channels.Length];
        for (int i = 0; i < channels.Length; i++)
        {
            window.m_channelButtons[i] = Button(window.gameObject, channels[i] + "Button");
            // Each page holds Frame/ScrollView, which makes the page the view's grandparent.
            GameObject page = Child(window.gameObject, channels[i]);
            ChatScorllView view = Widget<ChatScorllView>(Child(page, "Frame"), "ScrollView");
            // The Grid is created as the view's first child, with rows 80 apart.
            Widget<UIGrid>(view.gameObject, "Grid").cellHeight = 80f;
            view.gameObject.AddComponent<UIScrollView>();
            // Every channel clones the same ChatMessage template from Prefabs.
            view.m_chatMessageFab = message.gameObject;
            view.m_channel = (CHAT_CHANNEL)i;
            // The name label sits on the page, two levels above the view.
            view.m_toChatNameLabel = Widget<UILabel>(page, "ToName");
            window.m_scrollViews[i] = view;
        }
        window.m_input = Widget<UIInput>(window.gameObject, "Input");
        window.m_sendButton = Button(window.gameObject, "SendButton");
        window.m_closeButton = Button(window.gameObject, "CloseButton");
        return chat;
    }

    /// <summary>
    /// Puts a camera under the root, with DragPlane on the camera's object and a Target child of
    /// the root as the drag target. Build calls it for the city camera and for the land camera.
    /// </summary>
    static DragPlane CameraWithDrag(GameObject root)
    {
        Camera camera = Widget<Camera>(root, "Camera");
        DragPlane drag = camera.gameObject.AddComponent<DragPlane>();
        drag.target = Child(root, "Target").transform;
        return drag;
    }

    static void BuildPanels(BuildingUIControl control, GameObject prefabs)
    {
        // One template tech row under Prefabs, with its four buttons, labels, icon and progress,
        // used by the technology panel's table.
        GameObject techItem = Widget<TechnologyItemContent>(prefabs, "TechItem").gameObject;
        TechnologyItemContent tech = techItem.GetComponent<TechnologyItemContent>();
        tech.m_ButtonBuild = Button(techItem, "BuildButton");
        tech.m_ButtonInfo = Button(techItem, "InfoButton");
        tech.m_ButtonCancel = Button(techItem, "CancelButton");
        tech.m_ButtonSpeedUp = Button(techItem, "SpeedUpButton");
        tech.m_TechIcon = Widget<UISprite>(techItem, "Icon");
        tech.m_TechName = Widget<UILabel>(techItem, "Name");
        tech.m_RemainingTime = Widget<UILabel>(techItem, "Time");
        tech.m_LabelWait = Widget<UILabel>(techItem, "Wait");
        tech.m_LabelLimit = Widget<UILabel>(techItem, "Limit");
        tech.m_ProgressSlider = Widget<UISlider>(techItem, "Progress");

        // The command centre gets construction and information content, but its toggles get no
        // pages through Tab.
        CommondCenterUI center = Panel<CommondCenterUI>(control, "CommondCenterUI", out CommonBgUI bg);
        control.m_CommondCenterUI = center;
        center.m_CommonBgUI = bg;
        center.m_ConstructionUI = Construction(center.gameObject);
        center.m_InfomationUI = Widget<InfomationContent>(center.gameObject, "Infomation");
        center.m_InfomationUI.m_InfomationLabel = Widget<UILabel>(center.m_InfomationUI.gameObject, "Label");
        center.m_FirstToggle = Toggle(center.gameObject, "FirstToggle");
        center.m_SecondToggle = Toggle(center.gameObject, "SecondToggle");

        TechnologyUI technology = Panel<TechnologyUI>(control, "TechnologyUI", out bg);
        control.m_TechnologyUI = technology;
        technology.m_CommonBgUI = bg;
        technology.m_ConstructionUI = Construction(technology.gameObject);
        technology.m_FirstToggle = Toggle(technology.gameObject, "FirstToggle");
        technology.m_SencondToggle = Toggle(technology.gameObject, "SecondToggle");
        technology.m_TechnologyContent = Widget<TechnologyContent>(technology.gameObject, "TechnologyContent");
        technology.m_TechnologyContent.m_TechItemPrefab = techItem;
        technology.m_TechnologyContent.m_ScrollView = Widget<UIScrollView>(technology.m_TechnologyContent.gameObject, "ScrollView");
        technology.m_TechnologyContent.m_Table = Widget<UITable>(technology.m_TechnologyContent.m_ScrollView.gameObject, "Table");
        // Only the technology panel's second toggle gets a page. Each panel below uses its own
        // group number (2, 3, 4), so toggles of different panels do not switch each other off.
        Tab(technology.m_SencondToggle, technology.m_TechnologyContent.gameObject, 1);

        // The warehouse and resource panels have only the construction tab.
        WarhouseUI warhouse = Panel<WarhouseUI>(control, "WarhouseUI", out bg);
        control.m_WarhouseUI = warhouse;
        warhouse.m_CommonBgUI = bg;
        warhouse.m_ConstructionUI = Construction(warhouse.gameObject);
        warhouse.m_FirstToggle = Toggle(warhouse.gameObject, "FirstToggle");

        ResoucesUI resouces = Panel<ResoucesUI>(control, "ResoucesUI", out bg);
        control.m_ResoucesUI = resouces;
        resouces.m_CommonBgUI = bg;
        resouces.m_ConstructionUI = Construction(resouces.gameObject);
        resouces.m_FirstToggle = Toggle(resouces.gameObject, "FirstToggle");

        WorkShopUI workShop = Panel<WorkShopUI>(control, "WorkShopUI", out bg);
        control.m_WorkShopUI = workShop;
        workShop.m_CommonBgUI = bg;
        workShop.m_ConstructionContent = Construction(workShop.gameObject);
        workShop.m_FirstToggle = Toggle(workShop.gameObject, "FirstToggle");
        workShop.m_SencondToggle = Toggle(workShop.gameObject, "SecondToggle");
        workShop.m_ThirdToggle = Toggle(workShop.gameObject, "ThirdToggle");
        WorkShopPropContent props = Widget<WorkShopPropContent>(workShop.gameObject, "PropContent");
        // The workshop's list clones PropItem; its detail gets a separate PropItem row, built by
        // PropInfo.
        props.m_PropItemPrefab = PropItemRow(prefabs, "PropItem");
        props.m_WorkShopInfo = PropInfo(props.gameObject);
        // List builds the scroll view, table and collider plus two tween triggers aimed at the
        // detail, so the detail has to exist first.
        props.m_ProductionScrollView = List(props.gameObject, props.m_WorkShopInfo.gameObject, out props.m_ProductionTable, out props.m_ScrollViewBoxCollider, out props.m_CloseScrollView, out props.m_CloseTankInfo);
        workShop.m_WorkShopPropContent = props;
        WorkShopProduingContent produing = Widget<WorkShopProduingContent>(workShop.gameObject, "ProduingContent");
        produing.m_WorkShopPropItemPrefab = PropQueueRow(prefabs, "PropProduingItem");
        // Queue returns the scroll view and hands the table and the empty-queue note back through
        // out parameters.
        produing.m_ScrollView = Queue(produing.gameObject, out produing.m_Table, out produing.m_NoneUI);
        workShop.m_WorkShopProduingContent = produing;
        // Both workshop pages share group 2, so turning one on turns the other off.
        Tab(workShop.m_SencondToggle, props.gameObject, 2);
        Tab(workShop.m_ThirdToggle, produing.gameObject, 2);

        TankFactoryUI tankFactory = Panel<TankFactoryUI>(control, "TankFactoryUI", out bg);
        control.m_TankFactoryUI = tankFactory;
        tankFactory.m_BgUI = bg;
        tankFactory.m_ConstructionUI = Construction(tankFactory.gameObject);
        tankFactory.m_FirstToggle = Toggle(tankFactory.gameObject, "FirstToggle");
        tankFactory.m_SencondToggle = Toggle(tankFactory.gameObject, "SecondToggle");
        tankFactory.m_ThirdToggle = Toggle(tankFactory.gameObject, "ThirdToggle");
        // One tank row template serves the list of both the tank factory and the refit factory.
        // true gives it the lock label.
        TankItemContent tankItem = TankItemRow(prefabs, "TankItem", true);
        ProductionContent production = Widget<ProductionContent>(tankFactory.gameObject, "ProductionContent");
        production.m_TankItemPrefab = tankItem;
        production.m_TankCreationInfoContent = TankInfo(production.gameObject);
        production.m_ProductionScrollView = List(production.gameObject, production.m_TankCreationInfoContent.gameObject, out production.m_ProductionTable, out production.m_ScrollViewBoxCollider, out production.m_CloseScrollView, out production.m_CloseTankInfo);
        tankFactory.m_ProductionContent = production;
        // Likewise, one queue row template serves the queues of both factories.
        TankCreatingItemContent creatingItem = TankQueueRow(prefabs, "TankCreatingItem");
        ProductingContent producting = Widget<ProductingContent>(tankFactory.gameObject, "ProductingContent");
        producting.m_TankCreatingItemPrefab = creatingItem;
        producting.m_ScrollView = Queue(producting.gameObject, out producting.m_Table, out producting.m_NoneUI);
        tankFactory.m_ProductingContent = producting;
        Tab(tankFactory.m_SencondToggle, production.gameObject, 3);
        Tab(tankFactory.m_ThirdToggle, producting.gameObject, 3);

        RefitFactoryUI refitFactory = Panel<RefitFactoryUI>(control, "RefitFactoryUI", out bg);
        control.m_RefitFactoryUI = refitFactory;
        refitFactory.m_CommonBgUI = bg;
        refitFactory.m_ConstructionUI = Construction(refitFactory.gameObject);
        refitFactory.m_FirstToggle = Toggle(refitFactory.gameObject, "FirstToggle");
        refitFactory.m_SecondToggle = Toggle(refitFactory.gameObject, "SecondToggle");
        refitFactory.m_ThirdToggle = Toggle(refitFactory.gameObject, "ThirdToggle");
        RefitContent refit = Widget<RefitContent>(refitFactory.gameObject, "RefitContent");
        refit.m_TankItemPrefab = tankItem;
        refit.m_TankCreationInfoContent = RefitInfo(refit.gameObject);
        refit.m_ProductionScrollView = List(refit.gameObject, refit.m_TankCreationInfoContent.gameObject, out refit.m_ProductionTable, out refit.m_ScrollViewBoxCollider, out refit.m_CloseScrollView, out refit.m_CloseTankInfo);
        refitFactory.m_ProductionContent = refit;
        RefitingContent refiting = Widget<RefitingContent>(refitFactory.gameObject, "RefitingContent");
        refiting.m_TankCreatingItemPrefab = creatingItem;
        refiting.m_ScrollView = Queue(refiting.gameObject, out refiting.m_Table, out refiting.m_NoneUI);
        refitFactory.m_ProductingContent = refiting;
        Tab(refitFactory.m_SecondToggle, refit.gameObject, 4);
        Tab(refitFactory.m_ThirdToggle, refiting.gameObject, 4);

        // The building creation panel has a single toggle and no construction tab.
        ResCreateUI resCreate = Panel<ResCreateUI>(control, "ResCreateUI", out bg);
        control.m_ResCreateUI = resCreate;
        resCreate.m_CommonBgUI = bg;
        resCreate.m_FirstToggle = Toggle(resCreate.gameObject, "FirstToggle");
        BuilidingCreateContent create = Widget<BuilidingCreateContent>(resCreate.gameObject, "BuilidingCreateContent");
        create.m_BuildingItemContentPrefab = BuildingItemRow(prefabs, "BuildingItem");
        // The detail is created before List because List aims its triggers at it. The detail's own
        // BuildingItem row and build button are added after.
        BuildingInfoContent info = Info<BuildingInfoContent>(create.gameObject);
        create.m_BuildingInfoScrollView = List(create.gameObject, info.gameObject, out create.m_BuildingItemTable, out create.m_ScrollViewBoxCollider, out create.m_CloseScrollView, out create.m_CloseBuildInfo);
        info.m_BuilidingItemContent = BuildingItemRow(info.gameObject, "BuildingItem");
        info.m_NeedItemTable = Widget<UITable>(info.gameObject, "NeedItemTable");
        info.m_TypeLabel = Widget<UILabel>(info.gameObject, "TypeLabel");
        info.m_NeedLabel = Widget<UILabel>(info.gameObject, "NeedLabel");
        info.m_OwnLabel = Widget<UILabel>(info.gameObject, "OwnLabel");
        info.m_Btn_Build = Button(info.gameObject, "BuildButton");
        info.m_Btn_BuildLabel = Widget<UILabel>(info.m_Btn_Build.gameObject, "Label");
        create.m_BuildingInfoContent = info;
        resCreate.m_BuilidingCreateContent = create;
    }

    /// <summary>A hidden panel under the control with its background (title, close button).</summary>
    static T Panel<T>(BuildingUIControl control, string name, out CommonBgUI bg) where T : Component
    {
        // StartScene.Window makes the panel hidden under the control. The background's close
        // object is the close button's GameObject.
        T panel = StartScene.Window<T>(control.gameObject, name);
        bg = Widget<CommonBgUI>(panel.gameObject, "CommonBg");
        bg.m_MainTitle = Widget<UILabel>(bg.gameObject, "Title");
        bg.m_CloseObj = Button(bg.gameObject, "CloseButton").gameObject;
        return panel;
    }

    /// <summary>A tab's page, shown while its toggle is on; the tabs of a panel share a group number (one on at a time).</summary>
    static void Tab(CommonToggleUI toggle, GameObject page, int group)
    {
        // The page starts hidden, and UIToggledObjects shows it while the toggle is on.
        page.SetActive(false);
        // The group is set on UIToggle through reflection. Toggles sharing a non-zero group switch
        // each other off, which is why each panel's tabs take a number of their own.
        Set(toggle.m_ToggleObj, "group", group);
        toggle.gameObject.AddComponent<UIToggledObjects>().activate.Add(page);
    }

    static CommonToggleUI Toggle(GameObject panel, string name)
    {
        CommonToggleUI toggle = Widget<CommonToggleUI>(panel, name);
        // The collider lets the toggle take clicks. The UIToggle on the same object is kept as
        // m_ToggleObj so that Tab can set its group.
        toggle.gameObject.AddComponent<BoxCollider2D>();
        toggle.m_ToggleObj = toggle.gameObject.AddComponent<UIToggle>();
        toggle.m_TitleLabel = Widget<UILabel>(toggle.gameObject, "Title");
        // The tip is a child object with its own label, so it can be shown and hidden as a whole.
        toggle.m_TipObj = Child(toggle.gameObject, "Tip");
        toggle.m_TipLabel = Widget<UILabel>(toggle.m_TipObj, "Label");
        return toggle;
    }

    /// <summary>The build tab of a building panel: costs, time and the build, upgrade, cancel, speed-up and remove buttons.</summary>
    static ConstructionContent Construction(GameObject panel)
    {
        ConstructionContent c = Widget<ConstructionContent>(panel, "ConstructionContent");
        GameObject go = c.gameObject;
        c.m_BuildingIcon = Widget<UISprite>(go, "BuildingIcon");
        c.m_BuildingName = Widget<UILabel>(go, "BuildingName");
        c.m_SpriteTime = Widget<UISprite>(go, "SpriteTime");
        c.m_UpgradeTime = Widget<UILabel>(go, "UpgradeTime");
        c.m_Description = Widget<UILabel>(go, "Description");
        // Center groups the type, need and own labels with the cost table. CenterMaxLevel and its
        // label form a separate object, and each button holds a Label child for its text.
        c.m_Center = Child(go, "Center");
        c.m_TypeLabel = Widget<UILabel>(c.m_Center, "TypeLabel");
        c.m_NeedLabel = Widget<UILabel>(c.m_Center, "NeedLabel");
        c.m_OwnLabel = Widget<UILabel>(c.m_Center, "OwnLabel");
        c.m_NeedItemTable = Widget<UITable>(c.m_Center, "NeedItemTable");
        c.m_CenterMaxLevel = Child(go, "CenterMaxLevel");
        c.m_MaxLevelLabel = Widget<UILabel>(c.m_CenterMaxLevel, "Label");
        c.m_Btn_Upgrade = Button(go, "UpgradeButton");
        c.m_Btn_UpgrdeLabel = Widget<UILabel>(c.m_Btn_Upgrade.gameObject, "Label");
        c.m_Btn_Build = Button(go, "BuildButton");
        c.m_Btn_BuildLabel = Widget<UILabel>(c.m_Btn_Build.gameObject, "Label");
        c.m_Btn_Cancel = Button(go, "CancelButton");
        c.m_Btn_CancelLabel = Widget<UILabel>(c.m_Btn_Cancel.gameObject, "Label");
        c.m_Btn_Speedup = Button(go, "SpeedupButton");
        c.m_Btn_SpeedupLabel = Widget<UILabel>(c.m_Btn_Speedup.gameObject, "Label");
        c.m_Btn_Remove = Button(go, "RemoveButton");
        c.m_Btn_RemoveLabel = Widget<UILabel>(c.m_Btn_Remove.gameObject, "Label");
        c.m_UpgradeSlider = Widget<UISlider>(go, "UpgradeSlider");
        c.m_UpgradeSliderTimeLabel = Widget<UILabel>(c.m_UpgradeSlider.gameObject, "Time");
        return c;
    }

    /// <summary>
    /// The list part of a production tab: a scroll view (tweened) with its table and collider, and
    /// the two tween triggers the content clicks: one brings the detail in, one takes it out.
    /// </summary>
    static UIScrollView List(GameObject content, GameObject info, out UITable table, out BoxCollider2D collider, out GameObject closeList, out GameObject closeInfo)
    {
        UIScrollView scroll = Widget<UIScrollView>(content, "ScrollView");
        // The scroll view gets its own UIPanel and a TweenAlpha so the list can be faded.
        scroll.gameObject.AddComponent<UIPanel>();
        scroll.gameObject.AddComponent<TweenAlpha>();
        table = Widget<UITable>(scroll.gameObject, "Table");
        collider = Widget<BoxCollider2D>(content, "ScrollCollider");
        // CloseScrollView plays the detail's tweens forward and enables the detail first if it is
        // hidden.
        closeList = Trigger(content, "CloseScrollView", info, "ifDisabledOnPlay", "EnableThenPlay");
        // CloseInfo plays the detail's tweens in reverse and disables the detail when they finish.
        // The direction is set on the next line because Trigger sets only one field besides the
        // target.
        closeInfo = Trigger(content, "CloseInfo", info, "disableWhenFinished", "DisableAfterReverse");
        Set(closeInfo.GetComponent<UIPlayTween>(), "playDirection", "Reverse");
        return scroll;
    }

    /// <summary>A UIPlayTween on its own object that plays the target's tweens, set as its private fields say.</summary>
    static GameObject Trigger(GameObject parent, string name, GameObject target, string field, string value)
    {
        UIPlayTween play = Widget<UIPlayTween>(parent, name);
        // tweenTarget and the given field are private fields of UIPlayTween, set through Set. The
        // value names an enum member, for example EnableThenPlay for ifDisabledOnPlay.
        Set(play, "tweenTarget", target);
        Set(play, field, value);
        return play.gameObject;
    }

    static void Set(Component component, string field, object value)
    {
        // GetField searches only the runtime type's non-public instance fields and does not return
        // private fields declared on a base class. A name it does not find gives null, and
        // SetValue on that null throws NullReferenceException.
        FieldInfo f = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        // A string reaches an enum field only through Enum.Parse, so "Reverse" for playDirection
        // becomes that enum member. Any other value, such as the int passed for group, is stored
        // as given and must already fit the field's type.
        f.SetValue(component, value is string name && f.FieldType.IsEnum ? Enum.Parse(f.FieldType, name) : value);
    }

    /// <summary>The detail part of a production tab, a widget tweened (faded and scaled) in over the list.</summary>
    static T Info<T>(GameObject content) where T : Component
    {
        T info = Widget<T>(content, "Info");
        // UIWidget gives the detail a widget for TweenAlpha to fade, and TweenScale scales it in.
        info.gameObject.AddComponent<UIWidget>();
        info.gameObject.AddComponent<TweenAlpha>();
        info.gameObject.AddComponent<TweenScale>();
        return info;
    }

    /// <summary>The queue tab: a scroll view with its table, and the note shown while the queue is empty.</summary>
    static UIScrollView Queue(GameObject content, out UITable table, out ProductingNoneUI none)
    {
        UIScrollView scroll = Widget<UIScrollView>(content, "ScrollView");
        table = Widget<UITable>(scroll.gameObject, "Table");
        // The empty note holds its text and a direct button with a label.
        none = Widget<ProductingNoneUI>(content, "None");
        none.m_LabelText = Widget<UILabel>(none.gameObject, "Text");
        none.m_DirectButton = Button(none.gameObject, "DirectButton");
        none.m_DirectLabel = Widget<UILabel>(none.m_DirectButton.gameObject, "Label");
        return scroll;
    }

    /// <summary>A row of a tank list: icon, name, count owned, time a tank, the lock label (list rows only) and its toggle.</summary>
    static TankItemContent TankItemRow(GameObject parent, string name, bool locks)
    {
        TankItemContent item = Widget<TankItemContent>(parent, name);
        GameObject go = item.gameObject;
        item.m_Icon = Widget<UISprite>(go, "Icon");
        item.m_NameLabel = Widget<UILabel>(go, "Name");
        item.m_CurrentCountTitleLabel = Widget<UILabel>(go, "CountTitle");
        item.m_CountValueLabel = Widget<UILabel>(go, "Count");
        item.m_SpriteTime = Widget<UISprite>(go, "SpriteTime");
        item.m_PerCreationTimeLabel = Widget<UILabel>(go, "Time");
        // Detail rows pass false and keep m_LabelLock null; only list rows have the lock label.
        if (locks) item.m_LabelLock = Widget<UILabel>(go, "Lock");
        item.m_ToggleButton = Button(go, "ToggleButton").gameObject;
        item.m_ButtonTankInfo = Button(go, "InfoButton");
        return item;
    }

    /// <summary>The detail of the tank school's production tab: the tank, its stats, costs, count and create button.</summary>
    static TankCreationInfoContent TankInfo(GameObject content)
    {
        TankCreationInfoContent info = Info<TankCreationInfoContent>(content);
        GameObject go = info.gameObject;
        // The detail's own tank row is built without the lock label.
        info.m_TrankItemContent = TankItemRow(go, "TankItem", false);
        info.m_Hp = Widget<UILabel>(go, "Hp");
        info.m_Attack = Widget<UILabel>(go, "Attack");
        info.m_AttackType = Widget<UILabel>(go, "AttackType");
        info.m_CreateTotalTime = Widget<UILabel>(go, "TotalTime");
        info.m_CreateButton = Button(go, "CreateButton");
        info.m_ShowInfoButton = Button(go, "InfoButton");
        // Needs builds the cost labels and table on the detail and returns the count picker; its
        // outs fill the detail's fields.
        info.m_ProgressUI = Needs(go, out info.m_TypeLabel, out info.m_NeedLabel, out info.m_OwnLabel, out info.m_NeedItemTable);
        return info;
    }

    /// <summary>The same for the refit factory.</summary>
    static RefitTankInfo RefitInfo(GameObject content)
    {
        RefitTankInfo info = Info<RefitTankInfo>(content);
        GameObject go = info.gameObject;
        info.m_TrankItemContent = TankItemRow(go, "TankItem", false);
        info.m_Hp = Widget<UILabel>(go, "Hp");
        info.m_Attack = Widget<UILabel>(go, "Attack");
        // The refit detail differs from TankInfo only by the attack type icon.
        info.m_AttackTypeSprite = Widget<UISprite>(go, "AttackTypeIcon");
        info.m_AttackType = Widget<UILabel>(go, "AttackType");
        info.m_CreateTotalTime = Widget<UILabel>(go, "TotalTime");
        info.m_CreateButton = Button(go, "CreateButton");
        info.m_ShowInfoButton = Button(go, "InfoButton");
        info.m_ProgressUI = Needs(go, out info.m_TypeLabel, out info.m_NeedLabel, out info.m_OwnLabel, out info.m_NeedItemTable);
        return info;
    }

    /// <summary>The cost table of a production detail (its rows made from UI/Common/NeedItem) with its titles, and the count picker.</summary>
    static ProgressUI Needs(GameObject go, out UILabel type, out UILabel need, out UILabel own, out UITable table)
    {
        type = Widget<UILabel>(go, "TypeLabel");
        need = Widget<UILabel>(go, "NeedLabel");
        own = Widget<UILabel>(go, "OwnLabel");
        table = Widget<UITable>(go, "NeedItemTable");
        // The count picker is a Progress object holding a Label and a Slider.
        ProgressUI progress = Widget<ProgressUI>(go, "Progress");
        progress.m_Label = Widget<UILabel>(progress.gameObject, "Label");
        progress.m_Slider = Widget<UISlider>(progress.gameObject, "Slider");
        return progress;
    }

    /// <summary>A row of the tank queues: icon, name, progress and time, the waiting note, cancel and speed-up.</summary>
    static TankCreatingItemContent TankQueueRow(GameObject parent, string name)
    {
        TankCreatingItemContent row = Widget<TankCreatingItemContent>(parent, name);
        GameObject go = row.gameObject;
        row.m_Icon = Widget<UISprite>(go, "Icon");
        row.m_NameLabel = Widget<UILabel>(go, "Name");
        row.m_UpgradeSlider = Widget<UISlider>(go, "Progress");
        row.m_UpgradeSliderTimeLabel = Widget<UILabel>(go, "Time");
        row.m_WaitLabel = Widget<UILabel>(go, "Wait");
        row.m_CancelButton = Button(go, "CancelButton");
        row.m_SpeedUpButton = Button(go, "SpeedUpButton");
        return row;
    }

    /// <summary>The same for the workshop's queue.</summary>
    static WorkShopPropPropduingItem PropQueueRow(GameObject parent, string name)
    {
        WorkShopPropPropduingItem row = Widget<WorkShopPropPropduingItem>(parent, name);
        GameObject go = row.gameObject;
        row.m_Icon = Widget<UISprite>(go, "Icon");
        row.m_NameLabel = Widget<UILabel>(go, "Name");
        row.m_UpgradeSlider = Widget<UISlider>(go, "Progress");
        row.m_UpgradeSliderTimeLabel = Widget<UILabel>(go, "Time");
        // Same layout as TankQueueRow, except that the workshop row's waiting label field is
        // m_LabelWait instead of m_WaitLabel.
        row.m_LabelWait = Widget<UILabel>(go, "Wait");
        row.m_CancelButton = Button(go, "CancelButton");
        row.m_SpeedUpButton = Button(go, "SpeedUpButton");
        return row;
    }

    /// <summary>A tile of the workshop's prop list: icon, name, count held, time a prop and its toggle.</summary>
    static WorkShopPropItem PropItemRow(GameObject parent, string name)
    {
        WorkShopPropItem item = Widget<WorkShopPropItem>(parent, name);
        GameObject go = item.gameObject;
        item.m_Icon = Widget<UISprite>(go, "Icon");
        item.m_NameLabel = Widget<UILabel>(go, "Name");
        item.m_CurrentCountTitleLabel = Widget<UILabel>(go, "CountTitle");
        item.m_CountValueLabel = Widget<UILabel>(go, "Count");
        item.m_SpriteTime = Widget<UISprite>(go, "SpriteTime");
        item.m_PerCreationTimeLabel = Widget<UILabel>(go, "Time");
        // Unlike TankItemRow, this row has no info button and no lock label.
        item.m_ToggleButton = Button(go, "ToggleButton").gameObject;
        return item;
    }

    /// <summary>The detail of the workshop's production tab: the prop, its costs, count and create button.</summary>
    static WorkShopPropInfo PropInfo(GameObject content)
    {
        WorkShopPropInfo info = Info<WorkShopPropInfo>(content);
        // The detail's PropItem row is a new row inside the detail, separate from the list
        // template under Prefabs.
        info.m_WorkShopPropItem = PropItemRow(info.gameObject, "PropItem");
        info.m_CreateTotalTime = Widget<UILabel>(info.gameObject, "TotalTime");
        info.m_CreateButton = Button(info.gameObject, "CreateButton");
        info.m_ProgressUI = Needs(info.gameObject, out info.m_TypeLabel, out info.m_NeedLabel, out info.m_OwnLabel, out info.m_NeedItemTable);
        return info;
    }

    static BuildingItem BuildingItemRow(GameObject parent, string name)
    {
        // Used both as the Prefabs template of the creation list and as the row inside that list's
        // detail.
        BuildingItem item = Widget<BuildingItem>(parent, name);
        item.m_Icon = Widget<UISprite>(item.gameObject, "Icon");
        item.m_NameLabel = Widget<UILabel>(item.gameObject, "Name");
        item.m_Info = Widget<UILabel>(item.gameObject, "Info");
        item.m_PerCreationTimeLabel = Widget<UILabel>(item.gameObject, "Time");
        item.m_ToggleButton = Button(item.gameObject, "ToggleButton").gameObject;
        return item;
    }

    static MainMenuUI BuildMainMenu(GameObject uiCamera)
    {
        MainMenuUI menu = Widget<MainMenuUI>(uiCamera, "MainMenuUI");
        GameObject go = menu.gameObject;
        // The user block is a button whose children are the picture, the name and the experience
        // and energy bars.
        menu.m_userObj = Button(go, "User").gameObject;
        menu.m_userPic = Widget<UITexture>(menu.m_userObj, "Pic");
        menu.m_nameLabel = Widget<UILabel>(menu.m_userObj, "Name");
        menu.m_expProgress = Widget<UIProgressBar>(menu.m_userObj, "Exp");
        menu.m_energyProgress = Widget<UIProgressBar>(menu.m_userObj, "Energy");
        menu.m_battlePower = Widget<PropertyUI>(go, "BattlePower");
        menu.m_battlePower.m_title = Widget<UILabel>(menu.m_battlePower.gameObject, "Title");
        menu.m_battlePower.m_content = Widget<UILabel>(menu.m_battlePower.gameObject, "Content");
        menu.m_vipButton = Button(go, "VipButton");
        // The resource strip is a button holding one ResUI per resource; gold is a separate button
        // with a label.
        menu.m_resObj = Button(go, "Res").gameObject;
        menu.m_crystal = Res(menu.m_resObj, "Crystal");
        menu.m_iron = Res(menu.m_resObj, "Iron");
        menu.m_oil = Res(menu.m_resObj, "Oil");
        menu.m_lead = Res(menu.m_resObj, "Lead");
        menu.m_titanium = Res(menu.m_resObj, "Titanium");
        menu.m_goldObj = Button(go, "Gold").gameObject;
        menu.m_goldLabel = Widget<UILabel>(menu.m_goldObj, "Label");

        // The right operate button and four of the buttons under RightOperate are function buttons
        // with tip badges. The build site button is a plain button with a position tween.
        menu.m_rightOperateButton = FuncButton(go, "RightOperateButton");
        menu.m_rightOperateObj = Child(go, "RightOperate");
        menu.m_buildSiteButton = Button(menu.m_rightOperateObj, "BuildSiteButton");
        menu.m_buildSiteButton.gameObject.AddComponent<TweenPosition>();
        menu.m_produceTankButton = FuncButton(menu.m_rightOperateObj, "ProduceTankButton");
        menu.m_buildingButton = FuncButton(menu.m_rightOperateObj, "BuildingButton");
        menu.m_stButton = FuncButton(menu.m_rightOperateObj, "STButton");
        menu.m_producePropsButton = FuncButton(menu.m_rightOperateObj, "ProducePropsButton");

        // Status is a UITable whose object holds the march, attacked and garrison buttons.
        menu.m_statusChildObj = Widget<UITable>(go, "Status").gameObject;
        menu.m_marchButton = FuncButton(menu.m_statusChildObj, "MarchButton");
        menu.m_attackedButton = FuncButton(menu.m_statusChildObj, "AttackedButton");
        menu.m_garrisonButton = FuncButton(menu.m_statusChildObj, "GarrisonButton");

        menu.m_shopButton = Button(go, "ShopButton");
        menu.m_arrowButton = Button(go, "ArrowButton");
        menu.m_arrowChildObj = Child(go, "Arrow");
        // The arrow drawer gets a background with a scale tween.
        Widget<TweenScale>(menu.m_arrowChildObj, "Background");
        menu.m_loginRewardButton = Button(menu.m_arrowChildObj, "LoginRewardButton");
        menu.m_activityButton = Button(menu.m_arrowChildObj, "ActivityButton");
        menu.m_lotteryButton = Button(menu.m_arrowChildObj, "LotteryButton");
        menu.m_dailyButton = Button(menu.m_arrowChildObj, "DailyButton");
        // Passing true includes inactive objects, so every button under Arrow gets its
        // TweenPosition, whatever its state, before the drawer is hidden.
        foreach (UIButton b in menu.m_arrowChildObj.GetComponentsInChildren<UIButton>(true))
            b.gameObject.AddComponent<TweenPosition>();
        // The drawer starts closed.
        menu.m_arrowChildObj.SetActive(false);
        return menu;
    }

    /// <summary>The activities window (hidden): its three tabs, the list with its first-recharge and growth-fund pages, the daily and announcement pages.</summary>
    static ActivityUI BuildActivity(GameObject uiCamera)
    {
        // ActivityUI is added to a child that is hidden at once; its tabs, list and pages are made
        // beneath it while hidden.
        ActivityUI activity = Child(uiCamera, "ActivityUI").AddComponent<ActivityUI>();
        activity.gameObject.SetActive(false);
        GameObject go = activity.gameObject;
        activity.m_toggle_1 = Widget<UIToggle>(go, "Toggle1");
        activity.m_toggle_2 = Widget<UIToggle>(go, "Toggle2");
        activity.m_toggle_3 = Widget<UIToggle>(go, "Toggle3");
        activity.m_listUI = Widget<ActivityListUI>(go, "List");
        // The first-recharge and growth-fund pages sit under the activity window itself, not under
        // the list, and both link back to the list.
        activity.m_listUI.m_fistGoldUI = Widget<ActFirstGoldUI>(go, "FirstGold");
        activity.m_listUI.m_growUI = Widget<ActGrowUI>(go, "Grow");
        activity.m_listUI.m_fistGoldUI.m_listUI = activity.m_listUI;
        activity.m_listUI.m_growUI.m_listUI = activity.m_listUI;
        activity.m_dayUI = Widget<ActDayUI>(go, "Day");
        activity.m_annUI = Widget<AnnUI>(go, "Ann");
        return activity;
    }

    /// <summary>The battle power window: PowerUPUI, whose first child is the (hidden) window with the five power rows in a grid.</summary>
    static PowerUPUI BuildPowerUP(GameObject uiCamera, GameObject prefabs)
    {
        GameObject go = Child(uiCamera, "PowerUPUI");
        // The object is hidden before PowerUPUI is added, so the component's Awake waits until
        // SetActive(true) at the end, when every field is set.
        go.SetActive(false);
        PowerUPUI power = go.AddComponent<PowerUPUI>();
        GameObject window = Child(go, "Window");
        // The window itself stays hidden after the object is shown.
        window.SetActive(false);
        power.m_title = Widget<UILabel>(window, "Title");
        power.m_text = Widget<UILabel>(window, "Text");
        power.m_powerText = Widget<UILabel>(window, "Power");
        power.m_bar = Widget<UIProgressBar>(window, "Bar");
        power.m_curProgressLabel = Widget<UILabel>(window, "Progress");
        power.m_scorll = Widget<UIScrollView>(window, "ScrollView");
        // The scroll view gets a Grid child for the power rows.
        Widget<UIGrid>(power.m_scorll.gameObject, "Grid");
        PowerItemUI item = Widget<PowerItemUI>(prefabs, "PowerItem");
        item.m_Icon = Widget<UISprite>(item.gameObject, "Icon");
        item.m_upTitle = Widget<UILabel>(item.gameObject, "UpTitle");
        item.m_downTitle = Widget<UILabel>(item.gameObject, "DownTitle");
        item.m_value = Widget<UILabel>(item.gameObject, "Value");
        item.m_bar = Widget<UIProgressBar>(item.gameObject, "Bar");
        power.m_powerItemFab = item.gameObject;
        // m_number is 5, matching the five power rows.
        power.m_number = 5;
        go.SetActive(true);
        return power;
    }

    /// <summary>
    /// The profile: UserInfoControl with UserNetwork on its object, and its four hidden panels: UserInfoUI
    /// (detail, skill and build tabs, each a toggle showing its page), RankUI, HonorUI and StorageUI.
    /// </summary>
    static UserInfoControl BuildUserInfo(GameObject uiCamera, GameObject prefabs)
    {
        GameObject go = Child(uiCamera, "UserInfoControl");
        // UserNetwork sits on the same object as UserInfoControl.
        go.AddComponent<UserNetwork>();
        UserInfoControl control = go.AddComponent<UserInfoControl>();

        // Each profile panel is a hidden window under the control's object.
        UserInfoUI info = StartScene.Window<UserInfoUI>(go, "UserInfoUI");
        info.m_CommonBgUI = Bg(info.gameObject);
        info.m_detailUI = BuildUserDetail(info.gameObject);
        info.m_skillUI = BuildUserSkill(info.gameObject, prefabs);
        info.m_buildUI = Child(info.gameObject, "Build").AddComponent<UserBuildUI>();
        info.m_buildUI.gameObject.SetActive(false);
        info.m_buildUI.m_scrollView = Widget<UIScrollView>(info.m_buildUI.gameObject, "ScrollView");
        info.m_buildUI.m_scrollContent = Child(info.m_buildUI.m_scrollView.gameObject, "Content");
        // The three tabs all take group 1, so only one of detail, skill and build is on at a time,
        // and each shows its page while on.
        info.m_detailButton = Tab(info.gameObject, "DetailTab", info.m_detailUI.gameObject, out info.m_detailLabel);
        info.m_skillButton = Tab(info.gameObject, "SkillTab", info.m_skillUI.gameObject, out info.m_skillLabel);
        info.m_buildButton = Tab(info.gameObject, "BuildTab", info.m_buildUI.gameObject, out info.m_BuildLabel);
        control.m_userInfoUI = info;

        RankUI rank = StartScene.Window<RankUI>(go, "RankUI");
        rank.m_titleLabel = Widget<UILabel>(rank.gameObject, "Title");
        rank.m_closeButton = Button(rank.gameObject, "CloseButton");
        rank.m_rankIcon = Widget<UISprite>(rank.gameObject, "RankIcon");
        rank.m_userNameLabel = Widget<UILabel>(rank.gameObject, "UserName");
        rank.m_userRankNameLabel = Widget<UILabel>(rank.gameObject, "RankName");
        rank.m_rankInfoButton = Button(rank.gameObject, "RankInfoButton");
        rank.m_medalStatisticsLabel = Widget<UILabel>(rank.gameObject, "MedalStatistics");
        // Three property rows, each with a title and content, for the medal counts.
        rank.m_todayMedal = Property(rank.gameObject, "TodayMedal");
        rank.m_totalMedal = Property(rank.gameObject, "TotalMedal");
        rank.m_currentMedal = Property(rank.gameObject, "CurrentMedal");
        control.m_rankUI = rank;

        HonorUI honor = StartScene.Window<HonorUI>(go, "HonorUI");
        honor.m_titleLabel = Widget<UILabel>(honor.gameObject, "Title");
        honor.m_closeButton = Button(honor.gameObject, "CloseButton");
        honor.m_remarkLabel = Widget<UILabel>(honor.gameObject, "Remark");
        honor.m_honorContent = Child(honor.gameObject, "Content");
        // Honor rows are cloned from this template under Prefabs.
        HonorItemUI honorItem = Widget<HonorItemUI>(prefabs, "HonorItem");
        honorItem.m_icon = Widget<UISprite>(honorItem.gameObject, "Icon");
        honorItem.m_nameLabel = Widget<UILabel>(honorItem.gameObject, "Name");
        honorItem.m_consumeLabel = Widget<UILabel>(honorItem.gameObject, "Consume");
        honorItem.m_operateButton = Button(honorItem.gameObject, "OperateButton");
        honor.m_honorItemFab = honorItem.gameObject;
        control.m_honorUI = honor;

        StorageUI storage = StartScene.Window<StorageUI>(go, "StorageUI");
        storage.m_titleLabel = Widget<UILabel>(storage.gameObject, "Title");
        storage.m_closeButton = Button(storage.gameObject, "CloseButton");
        storage.m_protectResLabel = Widget<UILabel>(storage.gameObject, "ProtectRes");
        storage.m_normalContent = Child(storage.gameObject, "Normal");
        // Five resource rows under Normal: crystal, iron, lead, oil and titanium.
        storage.m_crystal = ResItem(storage.m_normalContent, "Crystal");
        storage.m_iron = ResItem(storage.m_normalContent, "Iron");
        storage.m_lead = ResItem(storage.m_normalContent, "Lead");
        storage.m_oil = ResItem(storage.m_normalContent, "Oil");
        storage.m_titanium = ResItem(storage.m_normalContent, "Titanium");
        // The add panel: a hidden widget that the list's close trigger tweens (fades and scales) in.
        AddResourceUI add = Widget<AddResourceUI>(storage.gameObject, "AddResource");
        add.gameObject.AddComponent<UIWidget>();
        add.gameObject.AddComponent<TweenAlpha>();
        add.gameObject.AddComponent<TweenScale>();
        add.gameObject.SetActive(false);
        add.m_resItem = ResItem(add.gameObject, "ResItem");
        add.m_scrollView = Widget<UIScrollView>(add.gameObject, "ScrollView");
        add.m_resPropsContent = Child(add.m_scrollView.gameObject, "Content");
        // The row template comes from Resources at UI/Common/BufferPanel/ResProps. Resources.Load
        // returns null when nothing is found there, and the cast keeps that null.
        add.m_resPropsFab = (GameObject)Resources.Load("UI/Common/BufferPanel/ResProps");
        storage.m_addResource = add;
        // As in List, one trigger enables the add panel and plays its tweens forward; the other
        // plays them backward and disables the panel at the end.
        storage.m_playCloseList = Trigger(storage.gameObject, "PlayCloseList", add.gameObject, "ifDisabledOnPlay", "EnableThenPlay");
        storage.m_PlayCloseAddContent = Trigger(storage.gameObject, "PlayCloseAdd", add.gameObject, "disableWhenFinished", "DisableAfterReverse");
        Set(storage.m_PlayCloseAddContent.GetComponent<UIPlayTween>(), "playDirection", "Reverse");
        control.m_storageUI = storage;
        return control;
    }

    static UserDetailUI BuildUserDetail(GameObject parent)
    {
        // The detail page starts hidden until its tab turns on.
        UserDetailUI d = Child(parent, "Detail").AddComponent<UserDetailUI>();
        GameObject go = d.gameObject;
        go.SetActive(false);
        d.m_userPic = Widget<UITexture>(go, "Pic");
        d.m_nameLabel = Widget<UILabel>(go, "Name");
        d.m_battlePowerLabel = Widget<UILabel>(go, "BattlePower");
        d.m_troopsNumLabel = Widget<UILabel>(go, "TroopsNum");
        d.m_levelLabel = Widget<UILabel>(go, "Level");
        d.m_expProgress = Widget<UIProgressBar>(go, "Exp");
        // Progress bars carry their numbers as a Label child.
        d.m_expProgressLabel = Widget<UILabel>(d.m_expProgress.gameObject, "Label");
        d.m_energyLabel = Widget<UILabel>(go, "EnergyTitle");
        d.m_energyProgress = Widget<UIProgressBar>(go, "Energy");
        d.m_energyProgressLabel = Widget<UILabel>(d.m_energyProgress.gameObject, "Label");
        d.m_energyUpgradeButton = Button(go, "EnergyButton");
        d.m_rankIcon = Widget<UISprite>(go, "RankIcon");
        d.m_rankLabel = Widget<UILabel>(go, "Rank");
        d.m_medalLabel = Widget<UILabel>(go, "Medal");
        d.m_medalTroopsLabel = Widget<UILabel>(go, "MedalTroops");
        d.m_medalRankButton = Button(go, "MedalRankButton");
        d.m_medalShopButton = Button(go, "MedalShopButton");
        d.m_rankListButton = Button(go, "RankListButton");
        d.m_commandLabel = Widget<UILabel>(go, "CommandTitle");
        d.m_commandLevelLabel = Widget<UILabel>(go, "CommandLevel");
        d.m_commandTroopsLabel = Widget<UILabel>(go, "CommandTroops");
        d.m_commandInfoButton = Button(go, "CommandInfoButton");
        d.m_commandUpgradeButton = Button(go, "CommandUpgradeButton");
        d.m_prestigeLabel = Widget<UILabel>(go, "Prestige");
        d.m_prestigeProgress = Widget<UIProgressBar>(go, "PrestigeProgress");
        d.m_prestigeProgressLabel = Widget<UILabel>(d.m_prestigeProgress.gameObject, "Label");
        d.m_prestigeRemarkLabel = Widget<UILabel>(go, "PrestigeRemark");
        d.m_prestigeInfoButton = Button(go, "PrestigeInfoButton");
        d.m_prestigeUpgradeButton = Button(go, "PrestigeUpgradeButton");
        return d;
    }

    static UserSkillUI BuildUserSkill(GameObject parent, GameObject prefabs)
    {
        UserSkillUI s = Child(parent, "Skill").AddComponent<UserSkillUI>();
        // The skill page starts hidden as well.
        s.gameObject.SetActive(false);
        s.m_scrollView = Widget<UIScrollView>(s.gameObject, "ScrollView");
        s.m_scrollContent = Child(s.m_scrollView.gameObject, "Content");
        SkillItemUI item = Widget<SkillItemUI>(prefabs, "SkillItem");
        // UIDragScrollView lets a drag on a skill row scroll the list.
        item.gameObject.AddComponent<UIDragScrollView>();
        item.m_skillIcon = Widget<UISprite>(item.gameObject, "Icon");
        item.m_nameLabel = Widget<UILabel>(item.gameObject, "Name");
        item.m_infoButton = Button(item.gameObject, "InfoButton");
        item.m_upgradeButton = Button(item.gameObject, "UpgradeButton");
        s.m_skillItemFab = item.gameObject;
        s.m_autoUpgradeButton = Button(s.gameObject, "AutoUpgradeButton");
        s.m_resetButton = Button(s.gameObject, "ResetButton");
        s.m_buyButton = Button(s.gameObject, "BuyButton");
        s.m_honorMedalLabel = Widget<UILabel>(s.gameObject, "SkillBooks");
        s.m_skillTip = SceneKit.View<SkillTipUI>(s.transform, "SkillTip", false);
        return s;
    }

    /// <summary>A panel's background: its title and close button.</summary>
    static CommonBgUI Bg(GameObject panel)
    {
        // The same background that Panel makes, used for the profile panel, which is not built
        // through Panel.
        CommonBgUI bg = Widget<CommonBgUI>(panel, "CommonBg");
        bg.m_MainTitle = Widget<UILabel>(bg.gameObject, "Title");
        bg.m_CloseObj = Button(bg.gameObject, "CloseButton").gameObject;
        return bg;
    }

    /// <summary>A tab: one of a group of toggles, showing its page while it is on.</summary>
    static UIToggle Tab(GameObject panel, string name, GameObject page, out UILabel label)
    {
        UIToggle toggle = Widget<UIToggle>(panel, name);
        // This overload always uses group 1; the CommonToggleUI overload takes the group as a
        // parameter.
        Set(toggle, "group", 1);
        // The collider lets the tab take clicks, and UIToggledObjects ties the page to the
        // toggle's state.
        toggle.gameObject.AddComponent<BoxCollider2D>();
        toggle.gameObject.AddComponent<UIToggledObjects>().activate.Add(page);
        label = Widget<UILabel>(toggle.gameObject, "Label");
        return toggle;
    }

    static PropertyUI Property(GameObject parent, string name)
    {
        PropertyUI p = Widget<PropertyUI>(parent, name);
        p.m_title = Widget<UILabel>(p.gameObject, "Title");
        p.m_content = Widget<UILabel>(p.gameObject, "Content");
        return p;
    }

    /// <summary>A storage row: the resource's name, icon, output and fill, and its add button; the row takes clicks too.</summary>
    static ResItemUI ResItem(GameObject parent, string name)
    {
        ResItemUI r = Widget<ResItemUI>(parent, name);
        // The collider on the row itself makes the whole row take clicks, besides its operate
        // button.
        r.gameObject.AddComponent<BoxCollider2D>();
        r.m_nameLabel = Widget<UILabel>(r.gameObject, "Name");
        r.m_resIcon = Widget<UISprite>(r.gameObject, "Icon");
        r.m_outputLabel = Widget<UILabel>(r.gameObject, "Output");
        r.m_progress = Widget<UIProgressBar>(r.gameObject, "Progress");
        r.m_progressLabel = Widget<UILabel>(r.m_progress.gameObject, "Label");
        r.m_operateButton = Button(r.gameObject, "OperateButton");
        return r;
    }

    static ResUI Res(GameObject parent, string name)
    {
        ResUI res = Widget<ResUI>(parent, name);
        // A main menu resource: its value label and fill bar.
        res.m_textLabel = Widget<UILabel>(res.gameObject, "Label");
        res.m_progressBar = Widget<UIProgressBar>(res.gameObject, "Progress");
        return res;
    }

    /// <summary>A main menu function button: title, tip badge with its count; it moves in with a tween.</summary>
    static FuncButtonUI FuncButton(GameObject parent, string name)
    {
        // Button builds the sprite, collider and UIButton first; FuncButtonUI and the tween go on
        // that same object.
        FuncButtonUI button = Button(parent, name).gameObject.AddComponent<FuncButtonUI>();
        button.gameObject.AddComponent<TweenPosition>();
        button.m_titleLabel = Widget<UILabel>(button.gameObject, "Title");
        button.m_tipObj = Child(button.gameObject, "Tip");
        button.m_tipLabel = Widget<UILabel>(button.m_tipObj, "Label");
        return button;
    }

    /// <summary>A button as NGUI makes one: a sprite, the button and the collider that takes the clicks.</summary>
    public static UIButton Button(GameObject parent, string name)
    {
        UISprite sprite = Widget<UISprite>(parent, name);
        // The BoxCollider2D is what Click checks before it delivers a click.
        sprite.gameObject.AddComponent<BoxCollider2D>();
        return sprite.gameObject.AddComponent<UIButton>();
    }

    /// <summary>A click as NGUI delivers it: only to a shown object whose collider takes clicks.</summary>
    public static void Click(GameObject go)
    {
        // Refuses an object that is hidden anywhere up its hierarchy or whose collider is
        // disabled; an object with no collider still takes the click. For example, a button under
        // a hidden panel throws InvalidOperationException naming the button.
        Collider2D collider = go.GetComponent<Collider2D>();
        if (!go.activeInHierarchy || (collider != null && !collider.enabled))
            throw new InvalidOperationException(go.name + " takes no clicks");
        // DontRequireReceiver lets the click reach an object that has no OnClick method without
        // raising an error.
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Both helpers forward to StartScene's, so the objects here are made the same way as in the
    /// start scene.
    /// </summary>
    static GameObject Child(GameObject parent, string name) => StartScene.Child(parent, name);

    static T Widget<T>(GameObject parent, string name) where T : Component => StartScene.Widget<T>(parent, name);
}
