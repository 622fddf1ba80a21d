/*
 * Drives one city building slot: it holds the slot's BuildingData, decides which 3D model (built
 * or locked) is visible, charges resources and counts down build and upgrade timers against server
 * time. Player clicks enter through OnClick, which opens the create or enter menu after a short
 * delay, while StartBuild, StartUpLevel and StartRebuild pass requests to the city's network
 * manager with a callback. Update polls the remaining time each frame and, at zero, starts the
 * finish request whose reply lands in FinishActionNetCallBack, which swaps in next-level data,
 * returns to NOMAL and fires onFinish. SetState is the hub that turns a state into model
 * visibility, timer flags and UI calls. Most members expect InitUIData and SetData to have run
 * first, since those supply m_ui, m_data and the 3D model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One building slot. State moves DISABLE -&gt; BUILD -&gt; BUILDING -&gt; NOMAL for construction,
/// and NOMAL -&gt; UP_LEVEL -&gt; UP_LEVELING -&gt; NOMAL for an upgrade. The build queue counter
/// goes up on each upgrade start and down on each upgrade finish or cancel.
/// </summary>
public class Building : MonoBehaviour {

    /// <summary>
    /// BUILD and UP_LEVEL are entry states: SetState does their setup and immediately moves on to
    /// BUILDING or UP_LEVELING, so GetState never reports them once SetState returns.
    /// </summary>
    public enum BUILDING_STATE{
        NOMAL,
        DISABLE,
        BUILD,
        BUILDING,//缓冲开始建造
        UP_LEVEL,
        UP_LEVELING,//缓冲开始建造
    }

    /// <summary>
    /// Chooses which click handler SetShowIcon attaches to the icon: none, the create menu or the
    /// enter menu.
    /// </summary>
    public enum ICON_ACTION {
        NOMAL,
        CREATE,
        ENTER,
    }

    private const string ICON_CREAE = "icon_create.png";

    private const string ANIMATION_BUILD = "build";

    private const int BUILD_NO_ANMATION_TIME = 2;//建造动画时长,
 
    /// <summary>
    /// PlayAnimation uses this both as playback speed and as the divisor for the wait before
    /// ProAnimationDone, so a 4-second clip at the default 2 plays and is handled after 2 seconds.
    /// </summary>
    public static float s_animationTimeScale = 2f;
    /// <summary>
    /// Shared by every building: OnClick sets it and ignores further clicks until
    /// ShowCreateBuildMenu, ShowEnterBuildMenu or ShowLockPrompt clears it; Awake also resets it.
    /// </summary>
    public static bool s_isWaitOnClickState = false;

    public int m_id;
    public string m_name;
    public string m_modeStr;
    public int m_index;
    public string m_buildModeStr;

    public BuildingData m_data;

    public BuildUIManager m_ui;
    public int m_maxLevel;
    public BUILDING_TYPE m_type;
    public int m_position;
    public City m_city;

    /// <summary>
    /// Click-effect model, created on the first click and re-parented under the current model's
    /// "click" child on each later click.
    /// </summary>
    private GameObject m_click3dMode;

    private BUILDING_STATE m_state;
    private Transform m_thisTransform;
    private Animation m_animation;

    /// <summary>
    /// Model of the built building; m_lock3dmodeObj below is the locked-plot model, created on
    /// demand in DISABLE, and SetState shows one while hiding the other.
    /// </summary>
    private GameObject m_3dmodeObj;
    private GameObject m_lock3dmodeObj;

    /// <summary>
    /// Guards the one-time Init2dUI call shared by MakeBuild and InitUI.
    /// </summary>
    private bool m_initUI = false;
    /// <summary>
    /// "Build/" plus the type's resource name, set by Init3dMode and reused by SetState to load the
    /// locked model.
    /// </summary>
    private string m_3dModeName;

    /// <summary>
    /// Index 0 names the built model (also the child looked up under this transform) and index 1
    /// the locked model, both loaded under m_3dModeName.
    /// </summary>
    private static string[] NOMAL_3DMODE_STR = new string[]{"1","2"};

    private bool m_isSendUpLevelFinish = false;

    //处理中
    private bool m_isPause;
    /// <summary>
    /// While m_isPause is set, Update does nothing; m_isResume makes Update park a running
    /// countdown in m_isWaitSyncTime until the server time update is over.
    /// </summary>
    private bool m_isResume;
    private bool m_isWaitSyncTime;
    private bool m_isFinishUpLevel;
    private bool m_isFinishBuild;
    /// <summary>
    /// True while Update should poll the remaining time; it is cleared on reaching zero, on cancel
    /// and in QuciklyFinish, so a finish is started only once.
    /// </summary>
    private bool m_isBeginCoutTime;
    /// <summary>
    /// Selects the upgrade branch in Update, ShowUI and FinishActionNetCallBack; set in UP_LEVEL
    /// and cleared in NOMAL.
    /// </summary>
    private bool m_isUpLevelIng;
    /// <summary>
    /// Set in BUILD and cleared in NOMAL; Update counts build time and ProAnimationDone reveals the
    /// model only while it is set.
    /// </summary>
    private bool m_isMakeBuild;
    /// <summary>
    /// Enables the OnGUI test buttons for build, cancel build, upgrade and cancel upgrade.
    /// </summary>
    private bool m_isShowDebugMenu = false;
    /// <summary>
    /// Set while an upgrade-finish request is out, cleared in FinishActionNetCallBack.
    /// </summary>
    private bool m_isSendFinishQuest;
    /// <summary>
    /// Called with the result code at the very end of FinishActionNetCallBack, after state and UI
    /// have been updated.
    /// </summary>
    public IntDelegate onFinish;

    /// <summary>
    /// 初始化ui数据每一个建筑都单独创一个,放在一个特定的位置显示,管理方便
    /// </summary>
    /// <param name="uiFab">建筑UIprefab.</param>
    public void InitUIData(GameObject uiFab)
    {
		// Needs m_thisTransform from Awake and at least one child; the UI is parented under that
		// child's "build" node when present so it follows it, otherwise under the slot itself.
		Transform buildTransform = m_thisTransform.GetChild(0).Find(ANIMATION_BUILD);
		if (buildTransform != null) {
			GameObject ui =  Instantiate(
				uiFab, 
				buildTransform.position,
				buildTransform.rotation) as GameObject;
			ui.transform.parent = buildTransform;
			m_ui = ui.GetComponent<BuildUIManager> ();	
		} else {
			GameObject ui =Instantiate(
				uiFab,
				m_thisTransform.position,
				m_thisTransform.rotation) as GameObject;
			ui.transform.parent = m_thisTransform;
			m_ui = ui.GetComponent<BuildUIManager>();	
		}
    }

    /// <summary>
    /// 设置建筑数据同时检查并设置当前建筑状态
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="city">City.</param>
    public void SetData(BuildingData data,City city)
    {  
        m_city = city;

        // A previous data object is destroyed so only one BuildingData stays parented to this
        // slot.
        if (m_data != null)
        {
            Destroy(m_data.gameObject);
        }
        // The data object becomes a child of the slot and takes the slot's index and position.
        data.transform.parent = m_thisTransform;
        m_data = data;
        m_data.m_index = m_index;
        data.m_postion = m_position;

        // Init3dMode needs m_data already assigned, because it reads m_data.m_type to build the
        // model path.
        Init3dMode();
        // A non-zero upgrade finish time means an upgrade was running, so it takes a build-queue
        // slot and resumes its countdown through UP_LEVEL; otherwise the lock flag picks DISABLE
        // or NOMAL.
        if (m_data.m_finishUpLevelServerTime > 0)//建造中
        {
            User.m_resource.m_buildQueue.currentValue++;
            SetState(BUILDING_STATE.UP_LEVEL);
        }
        else if (m_data.m_isLock)
        {
            SetState(BUILDING_STATE.DISABLE);
        
        }
        else
        {
            SetState(BUILDING_STATE.NOMAL);
        }

        m_type = data.m_type;
    }

    /// <summary>
    /// Instantiates the prefab BuildingData/BuildingData_{id}_{level}, e.g. id 3 at level 2 loads
    /// BuildingData_3_2, and copies m_maxLevel from the map data of the prefab's own type; the new
    /// object sits at scene root until a caller parents it.
    /// </summary>
    public static BuildingData MakeBuildingDataFormId(int buildId, int level)
    {
        string resStr = string.Format("BuildingData/BuildingData_{0}_{1}", buildId, level);
        GameObject obj = Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CITY, RES_TYPE.DATA, resStr)) as GameObject;
        BuildingData data = obj.GetComponent<BuildingData>();
        BuildingMapData mapdata = BuildingMapDatas.GetInstance().GetData(data.m_type);
        data.m_maxLevel = mapdata.m_maxLevel;
        return data;
    }

    /// <summary>
    /// 开始建造，初始化ui
    /// </summary>
    public void MakeBuild()
    {
        if (!m_initUI)
        {
            m_initUI = true;
            m_ui.Init2dUI(Building2dUIs.s_instance);
        }
        m_ui.CloseCreateIcon();
        // The four creation costs are subtracted after SetState(BUILD) has already started the
        // build countdown.
        SetState(BUILDING_STATE.BUILD);

        //扣费
        User.m_resource.iron.currentValue -= m_data.m_createIronNumber;
        User.m_resource.oil.currentValue -= m_data.m_createOilNumber;
        User.m_resource.lead.currentValue -= m_data.m_createLeadNumber;
        User.m_resource.titanium.currentValue -= m_data.m_createTaiNumber;
    }

    /// <summary>
    ///  取消建造
    /// </summary>
    public void CalcelBuild()
    {
        // The countdown is cleared before ShowUI so the slider closes, then DISABLE brings back
        // the locked model; costs charged in MakeBuild are not refunded here.
        m_isBeginCoutTime = false;
        ShowUI();
        SetState(BUILDING_STATE.DISABLE);
    }

    /// <summary>
    /// The removed resource building leaves its plot empty, to be built on again.
    /// </summary>
    public void ReBuild()
    {
        // City buildings are grouped by type value minus one, so a type with value 5 is removed
        // from list 4.
        m_city.m_buildings[(int)m_type - 1].Remove(this);
        m_city.GetAllExistBuilding().Remove(this);
        m_ui.CloseInfor();
        // Model and data are destroyed and the type reset to NOMAO_RESOURCE while m_state is left
        // as is, so a later OnClick sees m_data null and opens the create menu.
        Destroy(m_3dmodeObj);
        Destroy(m_data.gameObject);
        m_3dmodeObj = null;
        m_data = null;
        m_type = BUILDING_TYPE.NOMAO_RESOURCE;
    }

    /// <summary>
    /// 升级建筑buildData
    /// </summary>
    public void UpLevel()
    {
        // m_finishUpLevelServerTime must already hold the new finish time, because UP_LEVEL reads
        // it to start the countdown; the queue counter rises after SetState, matching the
        // decrements in CancelUpLevel and FinishActionNetCallBack.
        User.m_resource.iron.currentValue -= m_data.m_upLevelIronNumber;
        User.m_resource.oil.currentValue -= m_data.m_upLevelOilNumber;
        User.m_resource.lead.currentValue -= m_data.m_upLevelLeadNumber;
        User.m_resource.titanium.currentValue -= m_data.m_upLevelTaiNumber;
        SetState(BUILDING_STATE.UP_LEVEL);
        User.m_resource.m_buildQueue.currentValue++;
    }

    //取消正在升级
    public void CancelUpLevel()
    {
        // Clearing the countdown first makes ShowUI close the slider; the level data stays
        // unchanged.
        m_isBeginCoutTime = false;
        ShowUI();
        SetState(BUILDING_STATE.NOMAL);
        User.m_resource.m_buildQueue.currentValue--;
    }
    /// <summary>
    /// 指挥部等级，给与开放条件检测使用（不检测在建造建筑）
    /// </summary>
    /// <param name="level">Level.</param>
    public  void SetCmdCenterLevel(int level)
    {
        // A create icon appears only for a locked plot whose unlock level the command center has
        // reached, and never for types IsNotOpenBuild3dMode accepts or DOWN_STORE; m_data must be
        // set.
        if (!IsNotOpenBuild3dMode(m_type) && m_type != BUILDING_TYPE.DOWN_STORE && m_data.m_isLock && m_data.m_unlockLevel <= level)//可以建造
        {
            Texture texture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.CITY,RES_TYPE.DATA,ICON_CREAE);
            SetShowIcon(null,ICON_ACTION.CREATE);
        }
    }

    public void SetShowIcon(Texture texture,ICON_ACTION action)
    {
        // CREATE ignores the texture, and NOMAL shows the texture with no click handler.
        switch(action)
        {
            case ICON_ACTION.NOMAL:
                m_ui.ShowUIIcon(texture, null);
                break;
            case ICON_ACTION.CREATE:
                m_ui.ShowCreateIcon(ShowCreateBuildMenu);
                break;
            case ICON_ACTION.ENTER:
                m_ui.ShowUIIcon(texture,ShowEnterBuildMenu);
                break;
        }
    }

    public void ShowUI()
    {
        // InitUI makes sure the 2D UI exists before any slider or info call.
        InitUI();
        // The slider follows m_isBeginCoutTime, and m_isUpLevelIng tells it which timer to show.
        if (m_isBeginCoutTime)
        {
            m_ui.OpenSlider(this, m_isUpLevelIng);
        }
        else
        {
            m_ui.CloseSlider();
        }
        // Locked plots only get the create-icon check; unlocked ones also get the info panel and
        // lose the empty icon.
        if (m_data != null)
        {
            SetCmdCenterLevel(m_city.m_cmdCenterLevel);
            if (!m_data.m_isLock)
            {
                 m_ui.OpenInfor(this);
            }
        }

        if (!m_data.m_isLock)
        {
            m_ui.CloseEmptyIcon();
        }
    }

    public void InitUI()
    {
        if (!m_initUI)
        {
            m_initUI = true;
            m_ui.Init2dUI(Building2dUIs.s_instance);
        }
    }

    public void OnClick( )
    {
        // During the guide, a building click advances the guide when its current step id is 2 or
        // 4.
        if (GuideDataUtil.m_IsGuide)
        {
            if (GuideDataUtil.Instance._monoData.m_Id == 2)
            {
                GuideDataUtil.Instance.StepOver();
            }
            else if (GuideDataUtil.Instance._monoData.m_Id == 4)
            {
                GuideDataUtil.Instance.StepOver();
            }
        }

        // Only one click is handled at a time across all buildings; the menu or prompt this click
        // opens clears the flag again.
        if (!s_isWaitOnClickState)
        {
            s_isWaitOnClickState = true;
            // An empty plot, as left by ReBuild, goes straight to the create menu.
            if (m_data == null)
            {
                SetState(BUILDING_STATE.DISABLE);
                ShowCreateBuildMenu();
            }
            else if (m_state == BUILDING_STATE.DISABLE)//建造
            {
                // Locked plot: listed types and DOWN_STORE always get the lock prompt; other types
                // open the create menu once the command center reaches m_unlockLevel, e.g. unlock
                // level 5 with center level 4 gives the prompt.
                if (IsNotOpenBuild3dMode(m_type) || m_type == BUILDING_TYPE.DOWN_STORE)
                {
                    ShowLockPrompt();
                }
                else if (m_city.m_cmdCenterLevel >= m_data.m_unlockLevel)
                {
                    if (m_click3dMode == null)
                    {
                        m_click3dMode = Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CITY, RES_TYPE.DATA, "Build/s_buildclick")) as GameObject;
                    }
                    m_click3dMode.transform.parent = m_3dmodeObj.transform.FindChild("click");
                    m_click3dMode.transform.localPosition = Vector3.zero;
                    m_click3dMode.transform.localEulerAngles = Vector3.zero;
                    m_click3dMode.transform.localScale = Vector3.one;
                    City.s_instance.m_buildUIs.CloseBuild2dUI();

                    // Invoke calls by method name, so renaming ShowCreateBuildMenu silently breaks
                    // this delayed call.
                    Invoke("ShowCreateBuildMenu",0.5f);
                }
                else
                {
                    ShowLockPrompt();
                }
            }
            else//进入建筑内部
            {
                // Every other state, including building and upgrading, leads to the enter menu.
                if (m_click3dMode == null)
                {
                    m_click3dMode = Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CITY, RES_TYPE.DATA, "Build/s_buildclick")) as GameObject;
                }
                m_click3dMode.transform.parent = m_3dmodeObj.transform.FindChild("click");
                m_click3dMode.transform.localPosition = Vector3.zero;
                m_click3dMode.transform.localEulerAngles = Vector3.zero;
                m_click3dMode.transform.localScale = Vector3.one;
                City.s_instance.m_buildUIs.CloseBuild2dUI();

                // Same name-based Invoke as above, here for ShowEnterBuildMenu.
                Invoke("ShowEnterBuildMenu",0.5f);
            }
        }
    }

    /// <summary>
    /// Picks the event by priority: cancel first, then UP_LEVEL_FINISH when diamonds are spent,
    /// otherwise SET_POSITION; this method changes no local state and callBack receives the reply.
    /// </summary>
    public void StartUpLevel(bool cancel,int usediamond,IntDelegate callBack)
    {
        if (cancel)
        {
            m_city.m_net.StartUpLevelBuild(m_data, CityNetworkManager.ENEY_TYPE.CANCEL_UP_LEVEL, usediamond,callBack);
        }
        else if (usediamond > 0)
        {
            m_city.m_net.StartUpLevelBuild(m_data,CityNetworkManager.ENEY_TYPE.UP_LEVEL_FINISH,usediamond,callBack);
        }
        else
        {
            m_city.m_net.StartUpLevelBuild(m_data,CityNetworkManager.ENEY_TYPE.SET_POSITION,usediamond,callBack);
        }
    }

    /// <summary>
    /// Same priority as StartUpLevel: CANCEL_CREATE, then CREATE_FINISH when diamonds are spent,
    /// otherwise CREATE.
    /// </summary>
    public void StartBuild(bool cancel,int usediamond,IntDelegate callBack)
    {
        if (cancel)
        {
            m_city.m_net.StartCreateBuild(m_data,CityNetworkManager.ENEY_TYPE.CANCEL_CREATE,usediamond,callBack);
        }
        else if(usediamond > 0)
        {
            m_city.m_net.StartCreateBuild(m_data, CityNetworkManager.ENEY_TYPE.CREATE_FINISH,usediamond,callBack);
        }
        else
        {
             m_city.m_net.StartCreateBuild(m_data, CityNetworkManager.ENEY_TYPE.CREATE,usediamond,callBack);
        }
    }

    public void StartRebuild(IntDelegate callBack)
    {
        // The remove goes to the server as event REBUILD; its reply calls ReBuild.
        m_city.m_net.StartCreateBuild(m_data, CityNetworkManager.ENEY_TYPE.REBUILD, 0, callBack);
    }

    public BUILDING_STATE GetState()
    {
        return m_state;
    }

    /// <summary>
    /// 建造资源建筑
    /// </summary>
    /// <param name="cancel">If set to <c>true</c> cancel.</param>
    /// <param name="usediamond">Usediamond.</param>
    /// <param name="callBack">Call back.</param>
    /// <param name="type">Type.</param>
    public void StartBuildResoure(bool cancel,int usediamond,IntDelegate callBack,BUILDING_TYPE type)
    {
        // Replaces m_data with fresh level-1 data for the chosen type, taken from the type's map
        // data m_dataId, before sending the build request.
        BuildingMapData mapDatat = BuildingMapDatas.GetInstance().GetData(type);
        BuildingData data =  MakeBuildingDataFormId(mapDatat.m_dataId,1);
        m_data = data;
        m_data.m_postion = m_position;
        data.m_index = m_index;
        StartBuild(cancel,usediamond,callBack);
    }

    /// <summary>
    /// Plots of these three types only get the lock prompt while locked and never a create icon;
    /// when built, ARMY_GROUP and BATTLE_CENTER open their own screens.
    /// </summary>
    public static bool IsNotOpenBuild3dMode(BUILDING_TYPE type)
    {
        switch (type)
        {
            case BUILDING_TYPE.ARMY_GROUP:
            case BUILDING_TYPE.BATTLE_CENTER:
			case BUILDING_TYPE.ARMY_SCHOOL:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Stops the countdown so Update cannot start another finish, then completes locally through
    /// the shared callback with result 0, sending no request.
    /// </summary>
    public void QuciklyFinish()
    {
        m_isBeginCoutTime = false;
        FinishActionNetCallBack(0);
    }

    void Awake()
    {
        // The click lock is static and outlives scenes, so each new building resets it and a
        // leftover true cannot block clicks.
        s_isWaitOnClickState = false;
        m_thisTransform = transform;
        m_animation = null;
    }

    void OnGUI() 
    {
        if (m_isShowDebugMenu)
        {

            // Buttons stack downward by buttonHeight, one per matching state, and call the same
            // request paths as the real UI with no callback.
            int width = 120;
            int height = 30;
            int x = 10;
            int y = 10;
            int buttonHeight = 80;

            if (m_state == BUILDING_STATE.DISABLE)
            {
                if (GUI.Button(new Rect(x, y, width, buttonHeight), ("建造")))
                {

                    // Test build always makes an IRON_FATCORY.
                    StartBuildResoure(false, 0, null, BUILDING_TYPE.IRON_FATCORY);
                }
            }
            if (m_state == BUILDING_STATE.BUILDING)
            {
                y += buttonHeight;
                if (GUI.Button(new Rect(x, y, width, buttonHeight), ("取消建造")))
                {
                    StartBuild(true, 0, null);
                }
            }

            if (m_state == BUILDING_STATE.NOMAL)
            {
                y += buttonHeight;
                if (GUI.Button(new Rect(x, y, width, buttonHeight), ("升级")))
                {
                    StartUpLevel(false, 0, null);
                }
            }

            if (m_state == BUILDING_STATE.UP_LEVELING)
            {
                y += buttonHeight;
                if (GUI.Button(new Rect(x, y, width, buttonHeight), ("取消升级")))
                {
                    StartUpLevel(true, 0, null);
                }
            }
        }

    }

    void Start()
    {
    }

    void Update()
    {
        if(m_isPause)
        {
            return;
        }

        // After a resume, counting waits until CommonNetwork's time update finishes, so
        // GetLengTime is read only against the updated time.
        if(m_isWaitSyncTime)
        {
            if(!CommonNetwork.GetInstance().IsUpdateTimeIng())
            {
                Debug.Log("end wait sync");
                m_isBeginCoutTime = true;
                m_isWaitSyncTime = false;
            }
            return;
        }

        // A resume only parks a running countdown; when none was running the flag is just cleared.
        if(m_isResume)
        {
            m_isResume = false;
            if(m_isBeginCoutTime)
            {
                m_isWaitSyncTime = true;
                m_isBeginCoutTime = false;
                Debug.Log("begin wait sync");
            }
            return;
        }

        // Remaining time is recomputed each frame from the absolute server finish time, and the
        // flag is cleared before the finish starts so it runs once.
        if (m_isBeginCoutTime)
        {
            // The upgrade timer wins: if both flags were set, only the upgrade is checked.
            if (m_isUpLevelIng)
            {
                m_data.m_currentUpLevelTime = ServerTimeUtil.GetInstance().GetLengTime(m_data.m_finishUpLevelServerTime);
                if (m_data.m_currentUpLevelTime <= 0)
                {
                    m_isBeginCoutTime = false;
                    StartFinishUpLevel();
                }
            }
            else if (m_isMakeBuild)
            {
                m_data.m_currentBuildTime = ServerTimeUtil.GetInstance().GetLengTime(m_data.m_finishBuildServerTime);
                if (m_data.m_currentBuildTime <= 0)
                {
                    m_isBeginCoutTime = false;
                    StartFinishCreate();
                }
            }
        }
    }

    void PlayAnimation(string animationName)
    {
        // The completion coroutine is started and stopped by its string name, so both calls must
        // keep the string form; in NOMAL no completion is scheduled, and a 3 s clip at scale 2
        // waits 1.5 s.
        StopCoroutine("AnimationDone");

        StopAllAnimation();
        if (m_state != BUILDING_STATE.NOMAL)
        {
            float time = 0f;
            time = m_animation[animationName].length;
            StartCoroutine("AnimationDone", time / s_animationTimeScale);
        }
        m_animation[animationName].speed = s_animationTimeScale;
        m_animation.Play(animationName);
    }

    IEnumerator AnimationDone(float time)
    {
        yield return new WaitForSeconds(time);
        ProAnimationDone();
    }

    public void StopAllAnimation()
    {
        m_animation.Stop();
    }

    /// <summary>
    /// During construction the finished animation swaps the lock model out for the built one.
    /// </summary>
    void ProAnimationDone()
    {
        if (m_isMakeBuild)
        {
            m_3dmodeObj.SetActive(true);
            if (m_lock3dmodeObj != null)
            {
                m_lock3dmodeObj.SetActive(false);
            }
        }   
    }

    private void SetState(BUILDING_STATE state)
    {
        m_state = state;
        switch (state)
        {
            // Clears both progress flags and shows the built model, which must already exist.
            case BUILDING_STATE.NOMAL:
                m_isMakeBuild = false;
                m_isUpLevelIng = false;
                m_3dmodeObj.SetActive(true);
                if (m_lock3dmodeObj != null)
                {
                    m_lock3dmodeObj.SetActive(false);
                }
                break;
            // With data, the locked model is loaded once from m_3dModeName and
            // NOMAL_3DMODE_STR[1], placed at the slot's origin and shown instead of the built
            // model; without data nothing changes.
            case BUILDING_STATE.DISABLE:
                if (m_data != null)
                {
                    if (m_lock3dmodeObj == null)
                    {
                        m_lock3dmodeObj = Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CITY,RES_TYPE.DATA,m_3dModeName + "/" + NOMAL_3DMODE_STR[1])) as GameObject;
                        if (m_lock3dmodeObj != null)
                        {
                            m_lock3dmodeObj.transform.parent = m_thisTransform;
                            m_lock3dmodeObj.transform.localScale = Vector3.one;
                            m_lock3dmodeObj.transform.localPosition = Vector3.zero;
                        }
                        else
                        {
                            Debug.LogError(m_3dModeName + "3dmode is null");
                        }
                    }
                    m_lock3dmodeObj.SetActive(true);
                    m_3dmodeObj.SetActive(false);
                }
                else
                {
                }
                break;
            // Creates the model if missing, hides the lock model while the data is still locked,
            // starts the countdown and stores the whole-second build time, e.g. 90.7 s left stores
            // 90.
            case BUILDING_STATE.BUILD:
                m_isMakeBuild = true;
                if (m_3dmodeObj == null)
                {
                    m_type = m_data.m_type;
                    Init3dMode();
                }
                if (m_data.m_isLock)
                {
                    m_lock3dmodeObj.SetActive(false);
                }
                m_3dmodeObj.SetActive(true);

                m_isBeginCoutTime = true;
                m_data.m_buildNeedTime = (int)ServerTimeUtil.GetInstance().GetLengTime(m_data.m_finishBuildServerTime);


                // The nested call only records BUILDING, since that case does nothing else; the
                // slider opens after it.
                SetState(BUILDING_STATE.BUILDING);
                m_ui.OpenSlider(this, false);
                break;
            case BUILDING_STATE.BUILDING:
                break;
            case BUILDING_STATE.UP_LEVELING:
                break;
            // Total and current upgrade time both come from m_finishUpLevelServerTime, the total
            // truncated to whole seconds and the current kept fractional; ShowUI runs while the
            // state is still UP_LEVEL.
            case BUILDING_STATE.UP_LEVEL:
                m_isUpLevelIng = true;
                m_data.m_upLevelNeedTime = (int)ServerTimeUtil.GetInstance().GetLengTime(m_data.m_finishUpLevelServerTime);
                m_data.m_currentUpLevelTime = ServerTimeUtil.GetInstance().GetLengTime(m_data.m_finishUpLevelServerTime);
                m_isBeginCoutTime = true;
                ShowUI();
                SetState(BUILDING_STATE.UP_LEVELING);
                break;
        }
    }

    //显示创建建筑菜单
    void ShowCreateBuildMenu()
    {
        // Reached by name from OnClick's Invoke and as the create-icon handler; it releases the
        // shared click lock before opening the build UI.
        City.s_instance.PlayEndterSound();
        BuildingUIControl.Instance.InitData(this);

        s_isWaitOnClickState = false;
        City.s_instance.m_buildUIs.OpenBuild2dUI();
    }

    void ShowLockPrompt()
    {
        string description = string.Empty;
        string title = ResStrData.GetString(ResStr_Index.ST_PROMPT_TITLE);
        string cancelStr = ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM);

        // Picks one of four messages: listed types, DOWN_STORE, types with m_maxBuildNumber above
        // 1, or the single-building case; each is formatted with the building name as argument 0
        // and the unlock level as argument 1.
        if (IsNotOpenBuild3dMode(m_type))
        {
            description = ResStrData.GetString(ResStr_Index.ST_BUILD_UNLOCK_TEXT_4);
        }
        else if (m_type == BUILDING_TYPE.DOWN_STORE)
        {
            description = ResStrData.GetString(ResStr_Index.ST_BUILD_UNLOCK_TEXT_3);
        }
        else if (m_data.m_maxBuildNumber > 1)
        {
            description = ResStrData.GetString(ResStr_Index.ST_BUILD_UNLOCK_TEXT_2);
        }
        else
        {
            description = ResStrData.GetString(ResStr_Index.ST_BUILD_UNLOCK_TEXT_1);
        }
        description = string.Format(description, m_data.m_name, m_data.m_unlockLevel);

        CommonUIManager.Instance.m_messageTip.Show(title,description,cancelStr,true);

        // Releases the shared click lock so the next click is handled.
        s_isWaitOnClickState = false;
    }

    //如果成功建造显示，如果没有成功由NetWorkManager代码处理
    void ShowEnterBuildMenu()
    {
        City.s_instance.PlayEndterSound();

        // ARMY_GROUP and BATTLE_CENTER open their own screens; every other type uses the shared
        // building menu.
        if (m_data.m_type == BUILDING_TYPE.ARMY_GROUP)//部队管理
        {
            ArmyGroupUI.s_self.OpenUI();
        }
        else if (m_data.m_type == BUILDING_TYPE.BATTLE_CENTER)//战场竞技
        {
            ArnaMenu.s_instace.OpenUI();
        }
		else
		{
			BuildingUIControl.Instance.InitData(this);
		}
        

        s_isWaitOnClickState = false;
        City.s_instance.m_buildUIs.OpenBuild2dUI();
    }

    void StartFinishUpLevel()
    {
        // With networking off the upgrade completes at once; otherwise completion waits for the
        // server reply in FinishActionNetCallBack.
        if (CONFIG.CLOSE_NET_WORK)
        {
            FinishActionNetCallBack(0);
        }
        else
        {
            m_isSendFinishQuest = true;
            m_city.m_net.StartUpLevelBuild(m_data, CityNetworkManager.ENEY_TYPE.UP_LEVEL_FINISH, 0,FinishActionNetCallBack);
        }
    }

    void StartFinishCreate()
    {
		// During the guide, step id 4 shows its next guide step when a build finishes.
		if (GuideDataUtil.m_IsGuide )
		{
			if(GuideDataUtil.Instance._monoData.m_Id == 4)
				GuideCity.Instance.ShowStep4();
		}

        if (CONFIG.CLOSE_NET_WORK)
        {
            FinishActionNetCallBack(0);
        }
        else if (m_data.m_buildNeedTime > 0)
        {
            m_city.m_net.StartCreateBuild(m_data,CityNetworkManager.ENEY_TYPE.CREATE_FINISH,0,FinishActionNetCallBack);
        }
        else
        {
            FinishActionNetCallBack(0);
        }
    }

    /// <summary>
    /// Shared completion for both timers and for QuciklyFinish, with m_isUpLevelIng deciding which;
    /// it runs for any rescode, which only reaches onFinish.
    /// </summary>
    public void FinishActionNetCallBack(int rescode)
    {
        if (m_isUpLevelIng)
        {
            // SetLevelData must run before SetState(NOMAL), since it acts only while
            // m_isUpLevelIng is true; level 3 becomes 4, and a COMMAND_POST also updates the
            // city's command-center level.
            SetLevelData(m_data.m_level + 1);
            if (m_type == BUILDING_TYPE.COMMAND_POST)
            {
                m_city.SetCmdCenterLevel(m_data.m_level);
            }
            SetState(BUILDING_STATE.NOMAL);
            User.m_resource.m_buildQueue.currentValue--;
        }
        else
        {
            // Build path: unlocks the data, creates the model if needed and registers the building
            // with the city.
            m_data.m_isLock = false;
            if (m_3dmodeObj == null)
            {
                m_type = m_data.m_type;
                Init3dMode();
            }
            SetState(BUILDING_STATE.NOMAL);
            m_city.AddBuilding(this);
            UITools.RefreshBuildingExitData();
        }
        m_ui.CloseSlider();
        m_ui.OpenInfor(this);
        m_isSendFinishQuest = false;
        if(onFinish != null)
        {
            onFinish(rescode);
        }
    }


    private void SetLevelData(int level)
    {
        int oldModelid = m_data.m_modeId;
        // Loads the prefab for the new level and carries over the instance id, index and position,
        // then parents it to the slot.
        if (m_data.m_level != level && m_isUpLevelIng)
        {
            BuildingData data = MakeBuildingDataFormId(m_data.m_id,level);
            data.m_instanceId = m_data.m_instanceId;
            m_data = data;
            m_data.m_index = m_index;
            m_data.m_postion = m_position;

            data.transform.parent = m_thisTransform;
        }
    }

    private void Init3dMode()
    {
        
        // When a child named by NOMAL_3DMODE_STR[0] exists, that scene object is used as the
        // model; otherwise the prefab is loaded once and placed at the origin of the bg_2x2_3 node
        // under this slot.
        Transform child = m_thisTransform.FindChild(NOMAL_3DMODE_STR[0]);
        if ( child != null)
        {
            m_3dmodeObj = child.gameObject;
            m_3dModeName = "Build/" + City.GetBuildResNameStr(m_data.m_type);
            
            Debug.Log("init build 3d mode : " + m_3dModeName);

            if (m_3dmodeObj == null)
            {
                m_3dmodeObj = Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CITY, RES_TYPE.DATA, m_3dModeName + "/" + NOMAL_3DMODE_STR[0])) as GameObject;
            }

            m_3dmodeObj.SetActive(true);
            
            //如果同时存在需要关闭
            if (m_lock3dmodeObj != null)
            {
                m_lock3dmodeObj.SetActive(false);
            }
        }
        else//在5x5和bg_2x2_3
        {
            m_3dModeName = "Build/" + City.GetBuildResNameStr(m_data.m_type);
            if (m_3dmodeObj == null)
            {
                m_3dmodeObj = Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CITY, RES_TYPE.DATA,m_3dModeName + "/" + NOMAL_3DMODE_STR[0])) as GameObject;
            }

            Transform trans = m_thisTransform.FindChild(name + "/bg_2x2_3/bg_2x2_3");
            m_3dmodeObj.transform.parent = trans;
            m_3dmodeObj.transform.localPosition = Vector3.zero;
            m_3dmodeObj.transform.localEulerAngles = Vector3.zero;
            m_3dmodeObj.transform.localScale = Vector3.one;

        }
    }

}
