/*
 * Runs the three-tab workshop panel for one building: construction, production and items in
 * production. InitData activates the panel, selects a tab, initializes the three content views,
 * wires the close button and pauses world touch. CloseUI resumes touch and hides the panel, so the
 * two must be called in pairs. RefreshUI works only after InitData while the panel is active, and
 * it re-checks which tabs the building state allows.
 */
using System;
using System.Text;
using UnityEngine;

using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;

public class WorkShopUI : MonoBehaviour
{
    public ConstructionContent m_ConstructionContent;
    public WorkShopPropContent m_WorkShopPropContent;
    public WorkShopProduingContent m_WorkShopProduingContent;
    public CommonBgUI m_CommonBgUI;

    public CommonToggleUI m_FirstToggle;
    public CommonToggleUI m_SencondToggle;
    public CommonToggleUI m_ThirdToggle;

    [HideInInspector]
    public Building _building;

    private bool _isStart = false;

    void Start()
    {


    }

    public void InitData(Building building)
    {
        InitData(building, TabType.Tab1);
    }

    public void InitData(Building building, TabType tabType)
    {
        // NGUITools.SetActive is used instead of plain SetActive because the panel's NGUI children
        // must be activated as well.
        if (!this.gameObject.activeSelf)
        {
            NGUITools.SetActive(this.gameObject, true);
        }
        _building = building;
        // Exactly one of the three toggles ends up set, matching tabType.
        SetToggleActive(tabType);
        Init();
        // The click handler is replaced, not added, so calling InitData again does not stack
        // handlers.
        UIEventListener closeBtnListener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
        closeBtnListener.onClick = OnCloseButtonClick;
        _isStart = true;
        //屏蔽Touch
        if (TouchManager.s_instance != null)
        {
            TouchManager.s_instance.PauseTouch();
        }
    }

    private void SetToggleActive(TabType tabType)
    {
        m_FirstToggle.m_ToggleObj.Set(tabType == TabType.Tab1);
        m_SencondToggle.m_ToggleObj.Set(tabType== TabType.Tab2);
        m_ThirdToggle.m_ToggleObj.Set(tabType == TabType.Tab3);
    }

    public void FucntionForbiddenCheck()
    {
        if(_building != null)
        {
            Building.BUILDING_STATE bstate = _building.GetState();
            // DISABLE and BUILDING turn off clicks on the production and producing tabs, while
            // NOMAL and UP_LEVELING turn them on. Any other state leaves the colliders as they
            // are.
            switch(bstate)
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

    /// <summary>
    /// Producted the toggle active.
    /// </summary>
    /// <param name="isActive">If set to <c>true</c> is active.</param>
    public void ProductionToggleActive(bool isActive)
    {
        // Only the colliders change, so the tabs remain visible when they cannot be clicked.
        m_SencondToggle.GetComponent<BoxCollider2D>().enabled = isActive;
        m_ThirdToggle.GetComponent<BoxCollider2D>().enabled = isActive;
    }

    public void RefreshUI()
    {
        if (this.gameObject.activeSelf && _isStart)
        {
            m_ConstructionContent.RefreshUI();
            m_WorkShopPropContent.RefreshUI();
            m_WorkShopProduingContent.RefreshUI();
            SetDescription();
            FucntionForbiddenCheck();
        }
    }

    private void Init()
    {
        // The content views receive the building or this panel before SetDescription runs, because
        // SetDescription reads _building.
        m_ConstructionContent.InitData(_building, this.gameObject);
        m_WorkShopPropContent.InitData(this);
        m_WorkShopProduingContent.InitData(this);
        SetDescription();
        FucntionForbiddenCheck();
        m_FirstToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);
        m_SencondToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_PRODUCE);
        m_ThirdToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_PRODUCING);
    }

    private void OnCloseButtonClick(GameObject gobj)
    {
        CloseUI();
    }

    public void ShowProductUI()
    {
        m_SencondToggle.m_ToggleObj.Set(true);
    }

    public void ShowPropingUI()
    {
        m_ThirdToggle.m_ToggleObj.Set(true);
    }

    public void CloseUI()
    {
        //恢复Touch
        if (TouchManager.s_instance != null)
        {
            TouchManager.s_instance.ResumeTouch();
        }
        NGUITools.SetActive(this.gameObject, false);
    }

    private void SetDescription()
    {
        // Format string ST_TEXT_NAMELEVEL receives the building name and then its level, in that order.
        m_CommonBgUI.m_MainTitle.text = String.Format(ResStrData.GetString(ResStr_Index.ST_TEXT_NAMELEVEL),_building.m_data.m_name,_building.m_data.m_level);
        WareHouseBaseData whbd = BuildBaseDataUtil.Inst.m_WareHouseDataUtil.GetWareHouseDataByLevel(_building.m_data.m_level);
        // The description is a fixed text and does not depend on the building's level.
        m_ConstructionContent.m_Description.text = "可制造道具";
    }
}
