/*
 * Runs a two-tab task panel and sends the player from a chosen task to the screen where it can be
 * done. InitData shows the panel, picks a tab, fills the titles and counters, passes itself to the
 * main and normal content views, hooks up the close button, pauses touch and marks the panel as
 * started. While the object is enabled, each task network event refreshes the counters and both
 * content views, but only after InitData has run. CloseUI hides the panel, resumes touch and may
 * trigger a guide step. The static TargetJumpByTask turns a task's content type into navigation to
 * the city or land view, a building UI, battle levels, the map, user info or the shop.
 */
using UnityEngine;

public class TaskUI : MonoBehaviour
{
    public TaskMainContent m_TaskMainContent;
    public TaskNormalContent m_TaskNormalContent;
    public CommonBgUI m_CommonBgUI;
    public CommonToggleUI m_FirstToggle;
    public CommonToggleUI m_SecondToggle;
    /// <summary>
    /// Only InitData sets this to true, and nothing shown resets it. RefreshUI checks it so a
    /// network event that arrives before the first InitData never touches content views that have
    /// not been initialised.
    /// </summary>
    private bool _isStart = false;
    void Start()
    {

    }
    /// <summary>
    /// The handler is added here and removed in OnDisable, so it stays on the shared TaskNet event
    /// only while the panel is active. Both methods must stay paired, or a handler could be added
    /// twice or left behind after the object is disabled.
    /// </summary>
    void OnEnable()
    {
        NetManager.Instance.TaskNet.onTaskData += OnTaskDataCallBack;
    }
    void OnDisable()
    {
        NetManager.Instance.TaskNet.onTaskData -= OnTaskDataCallBack;
    }

    public void InitData()
    {
        InitData(TabType.Tab1);
    }
    /// <summary>
    /// Any tabType other than Tab2 selects the first toggle. SetActive runs first, so OnEnable
    /// subscribes before Init fills the views. Touch stays paused until CloseUI calls ResumeTouch.
    /// </summary>
    public void InitData(TabType tabType)
    {
        NGUITools.SetActive(gameObject, true);
        switch (tabType)
        {
            case TabType.Tab1:
                m_FirstToggle.m_ToggleObj.Set(true);
                break;
            case TabType.Tab2:
                m_SecondToggle.m_ToggleObj.Set(true);
                break;
            default:
                m_FirstToggle.m_ToggleObj.Set(true);
                break;
        }
        Init();
        // Assigning onClick with '=' replaces any earlier handler, so calling InitData again does
        // not stack several close handlers.
        UIEventListener.Get(m_CommonBgUI.m_CloseObj).onClick = OnCloseUI;
        if (TouchManager.s_instance != null)
        {
            TouchManager.s_instance.PauseTouch();
        }
        _isStart = true;
    }

    /// <summary>
    /// Both conditions must hold: the panel is active and InitData has run at least once. Otherwise
    /// the call does nothing, even if task data has changed.
    /// </summary>
    public void RefreshUI()
    {
        if (gameObject.activeSelf && _isStart)
        {
            RefreshTagCount();
            m_TaskMainContent.RefreshUI();
            m_TaskNormalContent.RefreshUI();
        }
    }
    private void Init()
    {
        m_CommonBgUI.m_MainTitle.text = "任务";
        m_FirstToggle.m_TitleLabel.text = "主线任务";
        m_SecondToggle.m_TitleLabel.text = "日常任务";
        RefreshTagCount();
        m_TaskMainContent.InitData(this);
        m_TaskNormalContent.InitData(this);
    }

    /// <summary>
    /// Each tip badge is shown only for a positive count, but its label text is always updated. For
    /// example, with mainNum 3 and normalNum 0, the first badge shows "3" and the second badge is
    /// hidden while its label holds "0".
    /// </summary>
    private void RefreshTagCount()
    {
        int mainNum = User.m_userTaskData.m_AllMainTaskCount;
        int normalNum = User.m_userTaskData.m_AllNormalTaskCount;
        SetTagActive(mainNum > 0, normalNum > 0);
        m_FirstToggle.m_TipLabel.text = mainNum.ToString();
        m_SecondToggle.m_TipLabel.text = normalNum.ToString();
    }
    private void SetTagActive(bool main, bool normal)
    {
        NGUITools.SetActive(m_FirstToggle.m_TipObj, main);
        NGUITools.SetActive(m_SecondToggle.m_TipObj, normal);
    }

    private void OnCloseUI(GameObject gobj)
    {
        CloseUI();
    }
    /// <summary>
    /// Hiding comes before ResumeTouch, which reverses the PauseTouch done in InitData. The guide
    /// call fires only when guiding is active and the current guide data id equals 25.
    /// </summary>
    public void CloseUI()
    {
        NGUITools.SetActive(gameObject, false);
        if (TouchManager.s_instance != null)
        {
            TouchManager.s_instance.ResumeTouch();
        }
        
        if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 25)
        {
            GuideCity.Instance.ShowStep25();
        }
    }

    private void OnTaskDataCallBack()
    {
        RefreshUI();
    }

    /// <summary>
    /// CloseUI runs first, so the task panel is already hidden and touch resumed before the target
    /// screen opens.
    /// </summary>
    public void TargetJump(TaskBaseData data)
    {
        CloseUI();
        TargetJumpByTask(data);
    }
    public static void TargetJumpByTask(TaskBaseData data)
    {
        Building bui;
        // Enum.ToObject casts m_ContentTypeId to the enum without checking it. A value that
        // matches no member falls through every case, and no navigation happens.
        TaskExcuteType type = (TaskExcuteType)System.Enum.ToObject(typeof(TaskExcuteType), data.m_ContentTypeId);
        switch (type)
        {
            case TaskExcuteType.PVE_Level:
                // The flag is set before ShowBattleLevel, so the battle level screen opens with it
                // already true. The DayPVECount path opens the same screen without setting it.
                User.m_battleLevel.m_IsTaskOpen = true;
                MenuUIControl.Instance.ShowBattleLevel();
                break;
            case TaskExcuteType.PVP_Map:
                GameControl.GetInstance().SetState((int)GameControl.STATE.PVPMAP);
                break;
            case TaskExcuteType.Pristige:
                UserInfoControl.Instance.ShowUserInfo();//个人信息UI
                break;
            case TaskExcuteType.Rank:
                UserInfoControl.Instance.ShowUserInfo();//个人信息UI
                break;
            case TaskExcuteType.BuildingLevel:
                // int.Parse throws a FormatException when m_TargetId is not an integer string. An
                // id missing from GetBuildingTypeById gives EMPTY, which matches no inner case, so
                // nothing opens. For example, "500010" maps to TANK_SCHOOL, which switches to CITY
                // mode and opens that building's UI.
                BUILDING_TYPE type1 = GetBuildingTypeById(int.Parse(data.m_TargetId));
                switch (type1)
                {
                    // These building types are looked up after switching to CITY mode. The
                    // resource buildings below need LAND mode, so the city mode has to be set
                    // before GetBuilding is called for each group.
                    case BUILDING_TYPE.COMMAND_POST:
                    case BUILDING_TYPE.SCIENCE_SCHOOL:
                    case BUILDING_TYPE.DOWN_STORE:
                    case BUILDING_TYPE.DEVICE_FACTORY:
                    case BUILDING_TYPE.CRYSTAL_FACTORY:
                    case BUILDING_TYPE.TANK_SCHOOL:
                    case BUILDING_TYPE.CHANGE_FACTORY:
                        City.s_instance.SetCityMode(City.MODE.CITY);
                        bui = City.s_instance.GetBuilding(type1);
                        BuildingUIControl.Instance.InitData(bui);
                        break;
                    case BUILDING_TYPE.IRON_FATCORY:
                    case BUILDING_TYPE.OIL_WELL:
                    case BUILDING_TYPE.LEAD_FATCORY:
                    case BUILDING_TYPE.TAI_FATCORY:
                        City.s_instance.SetCityMode(City.MODE.LAND);
                        bui = City.s_instance.GetBuilding(type1);
                        BuildingUIControl.Instance.InitData(bui);
                        break;
                }
                break;
            // TankProduce, DayTankProduce and DayTechUpgrade open their building's UI on Tab2. The
            // other building jumps use the default InitData overload.
            case TaskExcuteType.TankProduce:
                City.s_instance.SetCityMode(City.MODE.CITY);
                bui = City.s_instance.GetBuilding(BUILDING_TYPE.TANK_SCHOOL);
                BuildingUIControl.Instance.InitData(bui, TabType.Tab2);
                break;
            case TaskExcuteType.Crystal:
                City.s_instance.SetCityMode(City.MODE.CITY);
                bui = City.s_instance.GetBuilding(BUILDING_TYPE.CRYSTAL_FACTORY);
                BuildingUIControl.Instance.InitData(bui);
                break;
            case TaskExcuteType.Iron:
                City.s_instance.SetCityMode(City.MODE.LAND);
                bui = City.s_instance.GetBuilding(BUILDING_TYPE.IRON_FATCORY);
                BuildingUIControl.Instance.InitData(bui);
                break;
            case TaskExcuteType.Oil:
                City.s_instance.SetCityMode(City.MODE.LAND);
                bui = City.s_instance.GetBuilding(BUILDING_TYPE.OIL_WELL);
                BuildingUIControl.Instance.InitData(bui);
                break;
            case TaskExcuteType.Lead:
                City.s_instance.SetCityMode(City.MODE.LAND);
                bui = City.s_instance.GetBuilding(BUILDING_TYPE.LEAD_FATCORY);
                BuildingUIControl.Instance.InitData(bui);
                break;
            case TaskExcuteType.Titanium:
                City.s_instance.SetCityMode(City.MODE.LAND);
                bui = City.s_instance.GetBuilding(BUILDING_TYPE.TAI_FATCORY);
                BuildingUIControl.Instance.InitData(bui);
                break;
            case TaskExcuteType.BuildingCreate:
                // LAND mode is set for every target, then some types are changed before the camera
                // moves. For example, "500013" maps to OIL_WELL and becomes NOMAO_RESOURCE, while
                // "500015" maps to TAI_FATCORY and becomes TAI_RESOURCE. Every other type,
                // including EMPTY, is passed on unchanged.
                City.s_instance.SetCityMode(City.MODE.LAND);
                BUILDING_TYPE type2 = GetBuildingTypeById(int.Parse(data.m_TargetId));
                switch (type2)
                {
                    case BUILDING_TYPE.IRON_FATCORY:
                    case BUILDING_TYPE.OIL_WELL:
                    case BUILDING_TYPE.LEAD_FATCORY:
                        type2 = BUILDING_TYPE.NOMAO_RESOURCE;
                        break;
                    case BUILDING_TYPE.TAI_FATCORY:
                        type2 = BUILDING_TYPE.TAI_RESOURCE;
                        break;
                }
                City.s_instance.MoveCameraBuildType(type2);
                break;
            case TaskExcuteType.Commander:
                UserInfoControl.Instance.ShowUserInfo();//个人信息UI
                break;
            case TaskExcuteType.DayTankProduce:
                City.s_instance.SetCityMode(City.MODE.CITY);
                bui = City.s_instance.GetBuilding(BUILDING_TYPE.TANK_SCHOOL);
                BuildingUIControl.Instance.InitData(bui, TabType.Tab2);
                break;
            // DayBuildingUpgrade and DaySpeedUpCount both open ShowUserBuild. Pristige, Rank and
            // Commander all open ShowUserInfo.
            case TaskExcuteType.DayBuildingUpgrade:
                UserInfoControl.Instance.ShowUserBuild();
                break;
            case TaskExcuteType.DayPartsUpgrade:
                break;
            case TaskExcuteType.DayTechUpgrade:
                City.s_instance.SetCityMode(City.MODE.CITY);
                bui = City.s_instance.GetBuilding(BUILDING_TYPE.SCIENCE_SCHOOL);
                BuildingUIControl.Instance.InitData(bui, TabType.Tab2);
                break;
            case TaskExcuteType.DayPVPCount:
                GameControl.GetInstance().SetState((int)GameControl.STATE.PVPMAP);//跳转到大地图
                break;
            case TaskExcuteType.DayPVECount:
                MenuUIControl.Instance.ShowBattleLevel();//关卡UI
                break;
            case TaskExcuteType.DayPointCount:
                GameControl.GetInstance().SetState((int)GameControl.STATE.PVPMAP);//跳转到大地图
                break;
            case TaskExcuteType.DayPVResCount:
                GameControl.GetInstance().SetState((int)GameControl.STATE.PVPMAP);//跳转到大地图
                break;
            case TaskExcuteType.DayExerciseCount:
                break;
            case TaskExcuteType.DayGetNeedCount:
                break;
            case TaskExcuteType.DayProtectCount:
                break;
            case TaskExcuteType.DayGroupStoreCount:
                break;
            case TaskExcuteType.DayDonateCount:
                break;
            case TaskExcuteType.DayPVGroupCount:
                break;
            case TaskExcuteType.DaySpeedUpCount:
                UserInfoControl.Instance.ShowUserBuild();
                break;
            case TaskExcuteType.DayPayCount:
                // DayPayCount and DayStorePayCount both open the props shop. DayPointCount,
                // DayPVResCount and DayPVPCount all switch the game state to the PVP map.
                ShopPropsControl.Instance.ShowShop();
                break;
            case TaskExcuteType.DayDrawCount:
                break;
            case TaskExcuteType.DayStorePayCount:
                ShopPropsControl.Instance.ShowShop();
                break;
            case TaskExcuteType.DayFazhan:
                break;
            case TaskExcuteType.DayZhandou:
                break;
            case TaskExcuteType.DayJuntuan:
                break;
            case TaskExcuteType.DayTequan:
                break;
        }
    }
    /// <summary>
    /// This is a fixed table that maps each id from 500001 to 500017 to one building type. Any
    /// other id, whether negative, zero or out of range, returns EMPTY. Callers route only some of
    /// the returned types, so ids such as 500002 (ARMY_GROUP) lead to no jump in the BuildingLevel
    /// path.
    /// </summary>
    static BUILDING_TYPE GetBuildingTypeById(int id)
    {
        BUILDING_TYPE type = BUILDING_TYPE.EMPTY;
        switch (id)
        {
            case 500001:
                type = BUILDING_TYPE.COMMAND_POST;
                break;
            case 500002:
                type = BUILDING_TYPE.ARMY_GROUP;
                break;
            case 500003:
                type = BUILDING_TYPE.SCIENCE_SCHOOL;
                break;
            case 500004:
                type = BUILDING_TYPE.BATTLE_CENTER;
                break;
            case 500005:
                type = BUILDING_TYPE.STORE_HOUSE;
                break;
            case 500006:
                type = BUILDING_TYPE.DOWN_STORE;
                break;
            case 500007:
                type = BUILDING_TYPE.DEVICE_FACTORY;
                break;
            case 500008:
                type = BUILDING_TYPE.ARMY_SCHOOL;
                break;
            case 500009:
                type = BUILDING_TYPE.CRYSTAL_FACTORY;
                break;
            case 500010:
                type = BUILDING_TYPE.TANK_SCHOOL;
                break;
            case 500011:
                type = BUILDING_TYPE.CHANGE_FACTORY;
                break;
            case 500012:
                type = BUILDING_TYPE.IRON_FATCORY;
                break;
            case 500013:
                type = BUILDING_TYPE.OIL_WELL;
                break;
            case 500014:
                type = BUILDING_TYPE.LEAD_FATCORY;
                break;
            case 500015:
                type = BUILDING_TYPE.TAI_FATCORY;
                break;
            case 500016:
                type = BUILDING_TYPE.NOMAO_RESOURCE;
                break;
            case 500017:
                type = BUILDING_TYPE.TAI_RESOURCE;
                break;
        }
        return type;
    }
}
