/*
 * Drives the tank factory panel for one Building: three tabs titled from the build, produce and
 * producing strings, a background with a close button, and guide-step hooks. InitData opens the
 * panel, pauses city touch input, stores the building, picks the tab and calls Init, which
 * initializes the three content panels with the building or with this panel; CloseUI resumes touch
 * and hides it. While enabled, the panel holds TankFactoryNet.OnCreateFinish so finished
 * production refreshes the production views. RefreshUI and FucntionForbiddenCheck re-read the
 * building state and disable the production tabs while it is disabled or being built.
 */
using UnityEngine;

public class TankFactoryUI : MonoBehaviour
{
    public ConstructionContent m_ConstructionUI;
    public CommonToggleUI m_FirstToggle;
    public CommonToggleUI m_SencondToggle;
    public CommonToggleUI m_ThirdToggle;
    public CommonBgUI m_BgUI;
    public ProductionContent m_ProductionContent;
    public ProductingContent m_ProductingContent;

    [HideInInspector]
    public UserTankData _userTankData;

    [HideInInspector]
    public Building _building = null;

    private bool _isStart = false;

    private void Update()
    {
    }

    public void InitData(Building building)
    {
        InitData(building, TabType.Tab1);
    }

    public void InitData(Building building, TabType tabType)
    {
        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }
        // Paired with ResumeTouch in CloseUI, the only place in this class that resumes touch.
        TouchManager.s_instance.PauseTouch();

        _userTankData = User.m_userTankData;
        // Must be set before Init, which reads _building.m_data for the speed-up refresh and the
        // title.
        _building = building;

        SetToggleActive(tabType);

        Init();
        UIEventListener bg = UIEventListener.Get(m_BgUI.m_CloseObj.gameObject);
        bg.onClick = OnCloseButtonClick;

        _isStart = true;
    }

    private void SetToggleActive(TabType tabType)
    {
        // Exactly one toggle is switched on for Tab1 to Tab3; any other tab value turns all three
        // off.
        m_FirstToggle.m_ToggleObj.Set(tabType == TabType.Tab1);
        m_SencondToggle.m_ToggleObj.Set(tabType == TabType.Tab2);
        m_ThirdToggle.m_ToggleObj.Set(tabType == TabType.Tab3);
    }

    public void FucntionForbiddenCheck()
    {
        // Does nothing without a building; states other than the four listed leave the collider
        // flags unchanged.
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
            }
        }
    }

    public void RefreshUI()
    {
        // Ignored until InitData has run once and while the panel is hidden, because it
        // dereferences _building.
        if (gameObject.activeSelf && _isStart)
        {
            UITools.RefreshBuildingSpeedUp(_building.m_data.m_instanceId);

            m_ConstructionUI.RefreshUI();
            m_ProductionContent.RefreshUI();
            m_ProductingContent.RefreshUI();
            SetDescription();
            FucntionForbiddenCheck();
        }
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    private void Init()
    {
        UITools.RefreshBuildingSpeedUp(_building.m_data.m_instanceId);

        m_ConstructionUI.InitData(_building, gameObject);
        m_ProductionContent.InitData(this);
        m_ProductingContent.InitData(this);
        SetDescription();
        FucntionForbiddenCheck();

        m_FirstToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);
        m_SencondToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_PRODUCE);
        m_ThirdToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_PRODUCING);

        // Guide step 3 points the guide at the build button; step 5 overrides the requested tab
        // with the production tab and shows the first tank's info.
        if (GuideDataUtil.m_IsGuide)
        {
            if (GuideDataUtil.Instance._monoData.m_Id == 3)
            {
                RectInt rectInt3 = GuideControl.GetRectIntFromGobj(m_ConstructionUI.m_Btn_Build.gameObject, GuideCity.Instance.m_CityUICamera);
                GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, rectInt3, m_ConstructionUI.m_Btn_Build.gameObject);
            }
            else if (GuideDataUtil.Instance._monoData.m_Id == 5)
            {
                m_FirstToggle.m_ToggleObj.Set(false);
                m_SencondToggle.m_ToggleObj.Set(true);

                m_ProductionContent.ShowFirstTankInfo();
            }
        }
    }

    public void ShowProduingUI()
    {
        // Setting the producing toggle's value selects that tab; OnStartProduceTank uses this
        // after a production starts.
        m_ThirdToggle.m_ToggleObj.value = true;
    }

    public void ShowProductUI()
    {
        m_SencondToggle.m_ToggleObj.Set(true);
    }

    public void ProductionToggleActive(bool isActive)
    {
        // Turning off the BoxCollider2D makes the tab unclickable without hiding it.
        m_SencondToggle.GetComponent<BoxCollider2D>().enabled = isActive;
        m_ThirdToggle.GetComponent<BoxCollider2D>().enabled = isActive;
    }

    private void OnCloseButtonClick(GameObject sender)
    {
        CloseUI();
    }

    public void CloseUI()
    {
        TouchManager.s_instance.ResumeTouch();
        NGUITools.SetActive(gameObject, false);
        // When the guide is on step 6, closing the panel completes that step and moves the city
        // guide on to step 7.
        if (GuideDataUtil.m_IsGuide)
        {
            if (GuideDataUtil.Instance._monoData.m_Id == 6)
            {
                GuideDataUtil.Instance.StepOver();
                GuideCity.Instance.ShowStep7();
            }
        }
    }

    public void OnStartProduceTank()
    {
        m_ProductionContent.m_TankCreationInfoContent.RefreshUI();
        ShowProduingUI();
    }

    public void OnFinishProduceTank()
    {
        m_ProductionContent.RefreshUI();
        m_ProductingContent.RefreshUI();
    }

    public void OnCancelQueueTank()
    {
        if (m_ProductingContent.gameObject.activeSelf)
        {
            m_ProductingContent.RefreshUI();
        }
    }

    public void OnSpeedUpProduceTank()
    {
    }

    private void SetDescription()
    {
        m_BgUI.m_MainTitle.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TEXT_NAMELEVEL), _building.m_data.m_name, _building.m_data.m_level);
        m_ConstructionUI.m_Description.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TANKFACTORY_INFOMATION), 5);
    }

    private void OnEnable()
    {
        // Plain assignment replaces any earlier handler rather than adding to it; OnDisable sets
        // it back to null.
        NetManager.Instance.TankFactoryNet.OnCreateFinish = OnFinishProduceTank;
    }

    private void OnDisable()
    {
        if (NetManager.Instance != null)
        {
            NetManager.Instance.TankFactoryNet.OnCreateFinish = null;
        }
    }
}
