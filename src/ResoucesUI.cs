/*
 * Window for an existing resource building. InitData activates it, pauses touch, stores the
 * building and selects the first tab. It then fills the construction content, the title and the
 * output description for the building's current level. RefreshUI redoes the construction content
 * and the description only after InitData has run and while the window is shown. CloseUI resumes
 * touch and hides the window.
 */
using UnityEngine;

public class ResoucesUI : MonoBehaviour
{
	
	public ConstructionContent m_ConstructionUI;
	public CommonBgUI m_CommonBgUI;
	public CommonToggleUI m_FirstToggle;
	
	private BuildingData _buildingData;
	private Building _building;
	
	/// <summary>
	/// Set by InitData so that RefreshUI does nothing before the building is known.
	/// </summary>
	private bool _isStart;
	
	#region Unity Life

	// Use this for initialization
	void Start ()
	{
	
	}
	
	#endregion
	
	#region Init Data
	
	public void InitData(Building building)
	{
		if(!this.gameObject.activeSelf)
		{
			NGUITools.SetActive(this.gameObject,true);
		}
		
		TouchManager.s_instance.PauseTouch();
		
		_building = building;
		_buildingData = building.m_data;

		m_FirstToggle.m_ToggleObj.Set(true);
		
		Init ();
		
		UIEventListener closeListener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
		closeListener.onClick = OnCloseButtonClick;
		
		_isStart = true;
		
	}
	
	private void Init()
	{
		m_ConstructionUI.InitData(_building,this.gameObject);
		
		SetDescription();
		
		m_FirstToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);		
	}
	
	public void RefreshUI()
	{
		if(this.gameObject.activeSelf&&_isStart)
		{
			m_ConstructionUI.RefreshUI();
			SetDescription();
		}
	}
	#endregion
	
	#region OnClick
	
	private void OnCloseButtonClick(GameObject sender)
	{
		CloseUI();
	}
	
	public void CloseUI()
	{
		TouchManager.s_instance.ResumeTouch();
		NGUITools.SetActive(this.gameObject,false);
	}
	
	#endregion

	private void SetDescription()
	{
		// The title is a format string filled with the building's name and level.
		m_CommonBgUI.m_MainTitle.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TEXT_NAMELEVEL),_building.m_data.m_name,_building.m_data.m_level);
		
		string infoStr = string.Empty;
		ResDataMono resData = null;
		
		// Stats use the building's current level, unlike the build picker's level 1, so the text
		// follows upgrades; only these five types get a description.
		switch(_building.m_type)
		{
			case BUILDING_TYPE.IRON_FATCORY:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetIronBuildDataByLevel(_building.m_data.m_level);
				infoStr = "每小时生产{0}铝矿，并提供{1}的铝矿容量";
				break;
			case BUILDING_TYPE.OIL_WELL:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetOilBuildDataByLevel(_building.m_data.m_level);
				infoStr = "每小时生产{0}钛矿，并提供{1}的钛矿容量";
				break;
			case BUILDING_TYPE.LEAD_FATCORY:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetLeadBuildDataByLevel(_building.m_data.m_level);
				infoStr = "每小时生产{0}铀矿，并提供{1}的铀矿容量";
				break;
			case BUILDING_TYPE.TAI_FATCORY:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetTitaniumBuildDataByLevel(_building.m_data.m_level);
				infoStr = "每小时生产{0}高能气，并提供{1}的高能气容量";
				break;
			case BUILDING_TYPE.CRYSTAL_FACTORY:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetCrystalBuildDataByLevel(_building.m_data.m_level);
				infoStr = "每小时生产{0}水晶，并提供{1}的水晶容量";
				break;
		}
		
		m_ConstructionUI.m_Description.text = string.Format(infoStr,Util.ConvertIntToKMGString(resData.m_Res),Util.ConvertIntToKMGString(resData.m_Volume));
	}
	
}
