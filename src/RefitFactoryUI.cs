//资源转换工厂总界面
using UnityEngine;

/// <summary>
/// Main window of the refit factory, with three tabs: construction, the list of producible tanks,
/// and the running queues. A building opens it through InitData, and CloseUI hides it and resumes
/// the touch input paused on open.
/// </summary>
public class RefitFactoryUI : MonoBehaviour
{
    public ConstructionContent m_ConstructionUI = null;
    public CommonBgUI m_CommonBgUI = null;
    public CommonToggleUI m_FirstToggle = null;
    public CommonToggleUI m_SecondToggle = null;
    public CommonToggleUI m_ThirdToggle = null;
    public RefitContent m_ProductionContent = null;
    public RefitingContent m_ProductingContent = null;

    [HideInInspector]
    public UserTankData _userTankData = null;
    /// <summary>
    /// Set in InitData; Init, RefreshUI and SetDescription all read it without a null check.
    /// </summary>
    [HideInInspector]
    public Building _building = null;
    
    /// <summary>
    /// Set after the first InitData; RefreshUI does nothing before that.
    /// </summary>
    bool _isStart = false;

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 初始化函数，由建筑传参
    /// </summary>
    /// <param name="building"></param>
    public void InitData(Building building)
    {
        // Opens on the first tab by default.
        InitData(building, TabType.Tab1);
    }

    public void InitData(Building building, TabType tabType)
    {
        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }

        // Touch input stays paused while the window is open, until CloseUI resumes it.
        TouchManager.s_instance.PauseTouch();

        {
            _userTankData = User.m_userTankData;
            _building = building;
            SetToggleActive(tabType);
            Init();

            // Assigning onClick replaces the handler, so reopening the window does not stack
            // handlers.
            UIEventListener closeButton = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
            closeButton.onClick = OnCloseButtonClick;
        }

        _isStart = true;
    }

    /// <summary>
    /// Each toggle is switched on only when it matches tabType.
    /// </summary>
    void SetToggleActive(TabType tabType)
    {
        m_FirstToggle.m_ToggleObj.Set(tabType == TabType.Tab1);
        m_SecondToggle.m_ToggleObj.Set(tabType == TabType.Tab2);
        m_ThirdToggle.m_ToggleObj.Set(tabType == TabType.Tab3);
    }

    //建筑是否可操作
    public void FucntionForbiddenCheck() 
    {
        // The DISABLE and BUILDING states lock the production and queue tabs; NOMAL and
        // UP_LEVELING unlock them; any other state leaves them unchanged.
        if (_building != null)
        {
            Building.BUILDING_STATE state = _building.GetState();
            switch (state)
            {
                case Building.BUILDING_STATE.DISABLE:
                    ProductionToggleActive(false);
                    break;
                case Building.BUILDING_STATE.BUILDING:
                    ProductionToggleActive(false);
                    break;
                case Building.BUILDING_STATE.NOMAL:
                    ProductionToggleActive(true);
                    break;
                case Building.BUILDING_STATE.UP_LEVELING:
                    ProductionToggleActive(true);
                    break;
                default:
                    break;
            }

        }
    }
    public void RefreshUI()
    {
        if(gameObject.activeSelf && _isStart)
        {
            // 将加速按钮刷新，目前多数显示在生产和改造中
            UITools.RefreshBuildingSpeedUp(_building.m_data.m_instanceId);
            m_ConstructionUI.RefreshUI();
            m_ProductionContent.RefreshUI();
            m_ProductingContent.RefreshUI();
            SetDescription();
            FucntionForbiddenCheck();   
        }
    }
    void Init()
    {
        // 将加速按钮刷新，目前多数显示在生产和改造中
        UITools.RefreshBuildingSpeedUp(_building.m_data.m_instanceId);
        m_ConstructionUI.InitData(_building, gameObject);
        // RefitContent receives this window so it can read _building and hand OnStartProduceTank
        // to the create request.
        m_ProductionContent.InitData(this);
        m_ProductingContent.InitData(this);
        SetDescription();
        FucntionForbiddenCheck();
        //title名称
        m_FirstToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);
        m_SecondToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_PRODUCE);
        m_ThirdToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_PRODUCING);
    }

    public void ShowProductUI() 
    {
        m_SecondToggle.m_ToggleObj.Set(true);
    }
    public void ShowProduingUI()
    {
        m_ThirdToggle.m_ToggleObj.value = true;
    }

    public void ProductionToggleActive(bool isActive) 
    {
        // Only the colliders are switched, so locked tabs stay visible but cannot be clicked.
        m_SecondToggle.GetComponent<BoxCollider2D>().enabled = isActive;
        m_ThirdToggle.GetComponent<BoxCollider2D>().enabled = isActive;
    }
    
    void OnCloseButtonClick(GameObject sender)
    {
        CloseUI();
    }

    public void CloseUI()
    {
        TouchManager.s_instance.ResumeTouch();
        NGUITools.SetActive(gameObject, false);
    }

    //开始生产坦克
    public void OnStartProduceTank()
    {
        //改造队列不会刷新，这里做个手动刷新
        m_ProductionContent.m_TankCreationInfoContent.RefreshUI();
        // Switches to the third tab so the newly queued refit is shown.
        ShowProduingUI();
    }
    //生产坦克完成
    public void OnFinishProduceTank()
    {
        m_ProductionContent.RefreshUI();
        m_ProductingContent.RefreshUI();
    }

    public void OnCancelQueueTank()
    {
        // The queue list is refreshed only while it is shown.
        if (m_ProductingContent.gameObject.activeSelf)
        {
            m_ProductingContent.RefreshUI();
        }
    }

    //立刻完成，暂时不支持
    public void OnSpeedUpProduceTank()
    {

    }

    void SetDescription()
    {
        m_CommonBgUI.m_MainTitle.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TEXT_NAMELEVEL), _building.m_data.m_name, _building.m_data.m_level);
        m_ConstructionUI.m_Description.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TANKFACTORY_INFOMATION), 5);
    }

    void OnEnable()
    {
        // Finish replies reach this window only while it is enabled, because OnDisable clears the
        // hook again.
        NetManager.Instance.RefitFactoryNet.OnCreateFinish = OnFinishProduceTank;
    }
    void OnDisable()
    {
        if (NetManager.Instance != null) {
        NetManager.Instance.RefitFactoryNet.OnCreateFinish = null; 
        }
    }
}
