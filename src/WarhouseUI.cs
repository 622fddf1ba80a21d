/*
 * Drives a single-tab warehouse panel. InitData shows it, stores the building, fills the
 * construction section and title, hooks the close button and pauses touch input. CloseUI resumes
 * touch and hides the panel. RefreshUI redraws only after InitData and while the panel is active.
 * The description shows the resource volume from the warehouse data for the building's current
 * level.
 */
using UnityEngine;

public class WarhouseUI : MonoBehaviour
{
    public ConstructionContent m_ConstructionUI;
    public CommonBgUI m_CommonBgUI;
    public CommonToggleUI m_FirstToggle;
    BuildingData _buildingData;
    Building _building;
    /// <summary>
    /// False until InitData runs, which keeps RefreshUI from reading a null building.
    /// </summary>
    bool _isStart;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitData(Building building)
    {
        if(!gameObject.activeSelf)
            NGUITools.SetActive(gameObject, true);
        _building = building;
        _buildingData = building.m_data;
        m_FirstToggle.m_ToggleObj.Set(true);
        Init();
        UIEventListener closeListener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
        closeListener.onClick = OnCloseButtonClick;
        _isStart = true;
        if(TouchManager.s_instance != null)
            TouchManager.s_instance.PauseTouch();
    }

    void Init()
    {
        m_ConstructionUI.InitData(_building, gameObject);
        SetDescription();
        m_FirstToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);
    }
    public void RefreshUI()
    {
        if (_isStart && gameObject.activeSelf)
        {
            m_ConstructionUI.RefreshUI();
            SetDescription();
        }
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

    void SetDescription()
    {
        m_CommonBgUI.m_MainTitle.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TEXT_NAMELEVEL), _building.m_data.m_name, _building.m_data.m_level);
        // Loaded on every refresh, so a level change shows the new level's volume.
        WareHouseBaseData data = BuildBaseDataUtil.Inst.m_WareHouseDataUtil.GetWareHouseDataByLevel(_building.m_data.m_level);
        m_ConstructionUI.m_Description.text = string.Format("提高所有资源{0}的仓库容量，并保护这部分资源不被掠夺", data.m_ResVolume);
    }
}
