// The host's part, not the game: the objects Unity's "Start" scene would hold for the classes the
// start path runs (GameControl, its login root with LoginControl, LoginNetwork and the login
// windows, the role window with its avatar list, the UI camera with MenuUIControl for the server
// list, and the persistent BattleData that SyncData finds by name and the battle scenes by tag),
// each with just the widgets and references those classes read. The windows start hidden;
// LoginControl opens them. The form checks are wired to the inputs' onChange, as the views do.
using System.Reflection;
using UnityEngine;

public class StartScene
{
    public GameControl Game;
    public LoginControl Login;
    public WelcomeUI Welcome;
    public ChooseServerUI ChooseServer;
    public RegisterUI Register;
    public RoleUI Role;

    /// <summary>The Start scene built last (the game loads "Start" again on a change of account).</summary>
    public static StartScene Current;

    public static StartScene Build()
    {
        StartScene scene = new StartScene();

        GameObject loginRoot = new GameObject("LoginRoot");
        loginRoot.SetActive(false);
        LoginControl login = loginRoot.AddComponent<LoginControl>();
        loginRoot.AddComponent<LoginNetwork>();

        login.m_updateVerControl = Window<UpdateVerControl>(loginRoot, "UpdateVersion");
        login.m_updateVerControl.m_title = Widget<UILabel>(login.m_updateVerControl.gameObject, "Title");
        login.m_updateVerControl.m_progressText = Widget<UILabel>(login.m_updateVerControl.gameObject, "Progress");

        WelcomeUI welcome = Window<WelcomeUI>(loginRoot, "Welcome");
        welcome.mQuickEnterButton = Widget<UIButton>(welcome.gameObject, "QuickEnterButton");
        welcome.mLoginButton = Widget<UIButton>(welcome.gameObject, "LoginButton");
        welcome.mRegisterButton = Widget<UIButton>(welcome.gameObject, "RegisterButton");
        welcome.mAccountLabel = Widget<UILabel>(welcome.gameObject, "AccountLabel");
        login.m_welcomeUI = welcome;

        LoginUI loginUI = Window<LoginUI>(loginRoot, "LoginWindow");
        loginUI.mTitleLabel = Widget<UILabel>(loginUI.gameObject, "Title");
        loginUI.m_closeButton = Widget<UIButton>(loginUI.gameObject, "CloseButton");
        loginUI.mContentLabel = Widget<UILabel>(loginUI.gameObject, "Content");
        loginUI.mUserNameLabel = Widget<UILabel>(loginUI.gameObject, "UserNameLabel");
        loginUI.mPasswordLabel = Widget<UILabel>(loginUI.gameObject, "PasswordLabel");
        loginUI.mRememberPasswordLabel = Widget<UILabel>(loginUI.gameObject, "RememberLabel");
        loginUI.mUserNameInput = Widget<UIInput>(loginUI.gameObject, "UserNameInput");
        loginUI.mPasswordInput = Widget<UIInput>(loginUI.gameObject, "PasswordInput");
        loginUI.mConfirmButton = Widget<UIButton>(loginUI.gameObject, "ConfirmButton");
        loginUI.mCancelButton = Widget<UIButton>(loginUI.gameObject, "CancelButton");
        loginUI.mRemenberPasswordToggle = Widget<UIToggle>(loginUI.gameObject, "RememberToggle");
        foreach (UIInput input in new[] { loginUI.mUserNameInput, loginUI.mPasswordInput })
            input.onChange.Add(new EventDelegate(loginUI.ChenkInput));
        login.mLoginWindow = loginUI.GetComponent<UIPanel>();

        RegisterUI registerUI = Window<RegisterUI>(loginRoot, "RegisterWindow");
        registerUI.mTitleLabel = Widget<UILabel>(registerUI.gameObject, "Title");
        registerUI.m_closeButton = Widget<UIButton>(registerUI.gameObject, "CloseButton");
        registerUI.mContentLabel = Widget<UILabel>(registerUI.gameObject, "Content");
        registerUI.mUserNameLabel = Widget<UILabel>(registerUI.gameObject, "UserNameLabel");
        registerUI.mPasswordLabel = Widget<UILabel>(registerUI.gameObject, "PasswordLabel");
        registerUI.mConfirmPasswordLabel = Widget<UILabel>(registerUI.gameObject, "ConfirmPasswordLabel");
        registerUI.mUserNameInput = Widget<UIInput>(registerUI.gameObject, "UserNameInput");
        registerUI.mPasswordInput = Widget<UIInput>(registerUI.gameObject, "PasswordInput");
        registerUI.mConfirmPasswordInput = Widget<UIInput>(registerUI.gameObject, "ConfirmPasswordInput");
        registerUI.mConfirmButton = Widget<UIButton>(registerUI.gameObject, "ConfirmButton");
        registerUI.mCancelButton = Widget<UIButton>(registerUI.gameObject, "CancelButton");
        foreach (UIInput input in new[] { registerUI.mUserNameInput, registerUI.mPasswordInput, registerUI.mConfirmPasswordInput })
            input.onChange.Add(new EventDelegate(registerUI.ChenkInput));
        login.mRegisterWindow = registerUI.GetComponent<UIPanel>();

        RoleUI role = Window<RoleUI>(loginRoot, "RoleWindow");
        role.m_randomButton = Widget<UIButton>(role.gameObject, "RandomButton");
        role.m_roleNameInput = Widget<UIInput>(role.gameObject, "NameInput");
        role.m_roleNameInput.onChange.Add(new EventDelegate(role.ChenkInput));
        role.m_manButton = Widget<UIButton>(role.gameObject, "ManButton");
        role.m_womanButton = Widget<UIButton>(role.gameObject, "WomanButton");
        role.m_startButton = Widget<UIButton>(role.gameObject, "StartButton");
        role.m_leftButton = Widget<UIButton>(role.gameObject, "LeftButton");
        role.m_rightButton = Widget<UIButton>(role.gameObject, "RightButton");
        role.m_avatarListUI = AvatarList(role.gameObject);
        login.mRoleWindow = role.GetComponent<UIPanel>();

        ChooseServerUI chooseServer = Window<ChooseServerUI>(loginRoot, "ChooseServer");
        chooseServer.m_enterGameButton = Widget<UIButton>(chooseServer.gameObject, "EnterGameButton");
        ServerItemUI serverItem = Widget<ServerItemUI>(chooseServer.gameObject, "ServerItem");
        serverItem.m_stateSprite = Widget<UISprite>(serverItem.gameObject, "State");
        serverItem.m_nameLabel = Widget<UILabel>(serverItem.gameObject, "Name");
        serverItem.mSelectImage = Widget<UISprite>(serverItem.gameObject, "Selected").gameObject;
        chooseServer.m_serverItem = serverItem;
        login.m_chooseServerUI = chooseServer;

        GameObject game = new GameObject("GameControl");
        game.SetActive(false);
        scene.Game = game.AddComponent<GameControl>();
        scene.Game.m_loginRoot = loginRoot;
        game.SetActive(true);

        // Named and tagged "BattleData" (TAG.BATTLE_DATA): SyncData finds it by name, the battle
        // scenes (MapBattle, MapBatlle1, BattleController) by tag, as BattleData.GetInstance makes it.
        // Its teach battles, played by SetDemoModeData(n > 0) (the tutorial's guided battle is 1):
        // the project's own expected battle (data/tools/testcmd, a reply less its closing brace).
        GameObject battleData = new GameObject("BattleData");
        battleData.tag = "BattleData";
        string battle = ((TextAsset)Resources.Load("data/tools/testcmd")).text.Split('\n')[0] + "}";
        battleData.AddComponent<BattleData>().m_teachSkillDatas = new[] { "", LitJson.JsonMapper.ToObject(battle)["body"].ToJson() };

        GameObject uiCamera = Widget<Camera>(new GameObject("UI Root"), "Camera").gameObject;
        uiCamera.AddComponent<UICamera>();
        Widget<MenuUIControl>(uiCamera, "MenuUIControl");

        scene.Login = login;
        scene.Welcome = welcome;
        scene.ChooseServer = chooseServer;
        scene.Register = registerUI;
        scene.Role = role;
        Current = scene;
        return scene;
    }

    // The avatar strip: a scroll view whose centred child is the chosen avatar, three avatars 300
    // apart (the middle one centred), and the avatar template it adds while dragging.
    static RoleAvatarListUI AvatarList(GameObject parent)
    {
        RoleAvatarListUI list = Widget<RoleAvatarListUI>(parent, "AvatarList");
        list.m_scrollView = Widget<UIScrollView>(list.gameObject, "ScrollView");
        // Its panel clips (NGUI's soft clip, the window's width, serialized in the view): scrolling
        // moves the clip region, whose middle picks the centred avatar.
        UIPanel strip = list.m_scrollView.gameObject.AddComponent<UIPanel>();
        FieldInfo clipping = typeof(UIPanel).GetField("mClipping", BindingFlags.Instance | BindingFlags.NonPublic);
        clipping.SetValue(strip, System.Enum.Parse(clipping.FieldType, "SoftClip"));
        typeof(UIPanel).GetField("mClipRange", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(strip, new Vector4(0, 0, 960, 256));
        list.m_centerOnChild = Widget<UICenterOnChild>(list.m_scrollView.gameObject, "Avatars");
        for (int i = 0; i < 3; i++)
            Avatar(list.m_centerOnChild.gameObject, list.m_scrollView).transform.localPosition = new Vector3(300 * (i - 1), 0, 0);
        GameObject template = new GameObject("Template");
        template.transform.parent = list.transform;
        template.SetActive(false);
        list.m_roleAvatarFab = Avatar(template, null).gameObject;
        return list;
    }

    static RoleAvatar Avatar(GameObject parent, UIScrollView view)
    {
        RoleAvatar avatar = Widget<RoleAvatar>(parent, "Avatar");
        avatar.gameObject.AddComponent<UIDragScrollView>().scrollView = view;
        avatar.mAvatarTexture = Widget<UITexture>(avatar.gameObject, "Texture");
        avatar.mAvatarTexture.gameObject.AddComponent<UIDragScrollView>().scrollView = view;
        return avatar;
    }

    /// <summary>A click on the Welcome screen's login button, as NGUI delivers it.</summary>
    public void ClickLogin()
    {
        Click(Welcome.mLoginButton.gameObject);
    }

    /// <summary>A click on "enter game" on the server screen.</summary>
    public void ClickEnterGame()
    {
        Click(ChooseServer.m_enterGameButton.gameObject);
    }

    /// <summary>Whether the window is shown and its Start has hooked up its buttons.</summary>
    public static bool Ready(UIButton button)
    {
        return button.gameObject.activeInHierarchy && button.GetComponent<UIEventListener>() != null;
    }

    public static void Click(GameObject button)
    {
        button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>A hidden window under parent: an object with a UIPanel and T.</summary>
    public static T Window<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        return go.AddComponent<T>();
    }

    /// <summary>A child object of parent with a T.</summary>
    public static T Widget<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>An empty child object of parent.</summary>
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
