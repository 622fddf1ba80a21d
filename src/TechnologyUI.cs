/*
 * Drives a two-tab building panel. InitData shows the panel, pauses touch input, stores the
 * building, selects a tab and fills both content sections. CloseUI hides the panel and resumes
 * touch. RefreshUI redraws the same pieces, but only after InitData has run and while the panel is
 * active, so callers can invoke it at any time. The building's state decides whether the second
 * tab's collider accepts clicks.
 */
using UnityEngine;

public class TechnologyUI : MonoBehaviour
{
    public ConstructionContent m_ConstructionUI;
    public TechnologyContent m_TechnologyContent;
    public CommonBgUI m_CommonBgUI;
    public CommonToggleUI m_FirstToggle;
    public CommonToggleUI m_SencondToggle;
    [HideInInspector]
    public Building _building;
    /// <summary>
    /// Set by InitData. RefreshUI does nothing until it is true, because _building is null before
    /// then.
    /// </summary>
    bool _isStart = false;
    // Use this for initialization
    void Start()
    {	

    }

    public void InitData(Building building)
    {
        // The single-argument form opens the panel on the first tab.
        InitData(building, TabType.Tab1);
    }

    public void InitData(Building building,TabType tabType)
    {
        if(!gameObject.activeSelf)
            NGUITools.SetActive(gameObject, true);
        TouchManager.s_instance.PauseTouch();
        // Must be stored before Init, which reads _building for the speed refresh, the content
        // sections and the title.
        _building = building;
        SetToggleActive(tabType);
        Init();
        _isStart = true;
        UIEventListener closeListener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
        // Assigned with = rather than +=, so reopening the panel replaces the handler instead of
        // stacking duplicates.
        closeListener.onClick = OnCloseButtonClick;
    }

    void SetToggleActive(TabType type)
    {
        m_FirstToggle.m_ToggleObj.Set(type == TabType.Tab1);
        m_SencondToggle.m_ToggleObj.Set(type == TabType.Tab2);
    }

    public void RefreshUI()
    {
        if (gameObject.activeSelf && _isStart)
        {
            // Called for its side effect of updating the shared UITools speed values before the
            // content sections redraw.
            UITools.RefreshBuildingSpeedUp(_building.m_data.m_instanceId);
            m_ConstructionUI.RefreshUI();
            m_TechnologyContent.RefreshUI();
            SetDescription();
            FucntionForbiddenCheck();
        }
    }
    void Init()
    {
        UITools.RefreshBuildingSpeedUp(_building.m_data.m_instanceId);
        m_ConstructionUI.InitData(_building,gameObject);
        m_TechnologyContent.InitData(this);
        SetDescription();
        FucntionForbiddenCheck();
        m_FirstToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);
        m_SencondToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_RESEARCH);
    }

    void OnCloseButtonClick(GameObject gobj)
    {
        CloseUI();
    }

    public void CloseUI()
    {
        NGUITools.SetActive(gameObject, false);
        TouchManager.s_instance.ResumeTouch();
    }

    void Update()
    {        
    }

    /// <summary>
    /// 建筑状态检测
    /// </summary>
    public void FucntionForbiddenCheck()
    {
        if (_building != null)
        {
            Building.BUILDING_STATE state = _building.GetState();
            // The DISABLE and BUILDING states make the second tab unclickable, while NOMAL and
            // UP_LEVELING enable it. Any other state, or a null building, leaves the collider as
            // it was.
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

    public void ProductionToggleActive(bool isActive)
    {
        // Only the collider is toggled, so when false the tab stays visible but ignores clicks.
        m_SencondToggle.GetComponent<BoxCollider2D>().enabled = isActive;
    }

    void SetDescription()
    {
        m_CommonBgUI.m_MainTitle.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TEXT_NAMELEVEL), _building.m_data.m_name, _building.m_data.m_level);
        m_ConstructionUI.m_Description.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TECHNOLOGY_INFOMATION), 5);
    }
}
