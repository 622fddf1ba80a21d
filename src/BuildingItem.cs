/*
 * One entry of the resource-building list, also used as the header of the detail panel. Init fills
 * the icon, name, level-1 output text and build time from the building data. Only list entries
 * call AddToggleClick, whose handler closes the list and opens the detail panel with this entry's
 * data. In the detail panel, the panel itself wires the same toggle to close it.
 */
using UnityEngine;

public class BuildingItem : MonoBehaviour
{

	public UISprite m_Icon;
	public UILabel m_NameLabel;
	public UILabel m_Info;
	public UILabel m_PerCreationTimeLabel;
	public GameObject m_ToggleButton;//开关按钮
	
	public BuildingData _buildingData;
	
	private BuilidingCreateContent _buildContent;
	
	#region Unity Life

	// Use this for initialization
	void Start ()
	{
	
	}
	
	#endregion
	
	#region Init Data
	
	public void InitData(BuilidingCreateContent content,BuildingData data)
	{
		_buildContent = content;
		_buildingData = data;
		
		Init();
	}
	
	public void AddToggleClick()
	{
		UIEventListener listener = UIEventListener.Get(m_ToggleButton);
		listener.onClick = OnToggleClick;
	}
	
	private void Init()
	{
		NGUIAltasManager.Instance.SetSprite(ref m_Icon,NGUIAltasManager.IconType.Resources,UITools.GetNguiAtlasBuildSpriteName(_buildingData.m_type));
		m_NameLabel.text = _buildingData.m_name;
		
		string infoStr = string.Empty;
		
		ResDataMono resData = null;
		
		// Stats are fixed at level 1 because this describes a building that is not built yet; only
		// these five types get text and stats.
		switch(_buildingData.m_type)
		{
			case BUILDING_TYPE.IRON_FATCORY:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetIronBuildDataByLevel(1);
				infoStr = "每小时生产{0}铝矿，并提供{1}的铝矿容量";
				break;
			case BUILDING_TYPE.OIL_WELL:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetOilBuildDataByLevel(1);
				infoStr = "每小时生产{0}钛矿，并提供{1}的钛矿容量";
				break;
			case BUILDING_TYPE.LEAD_FATCORY:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetLeadBuildDataByLevel(1);
				infoStr = "每小时生产{0}铀矿，并提供{1}的铀矿容量";
				break;
			case BUILDING_TYPE.TAI_FATCORY:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetTitaniumBuildDataByLevel(1);
				infoStr = "每小时生产{0}高能气，并提供{1}的高能气容量";
				break;
			case BUILDING_TYPE.CRYSTAL_FACTORY:
				resData = BuildBaseDataUtil.Inst.m_ResBuildUtil.GetCrystalBuildDataByLevel(1);
				infoStr = "每小时生产{0}水晶，并提供{1}的水晶容量";
				break;
		}
		
		
		// {0} is hourly output and {1} storage capacity, both shortened by ConvertIntToKMGString.
		m_Info.text = string.Format(infoStr,Util.ConvertIntToKMGString(resData.m_Res),Util.ConvertIntToKMGString(resData.m_Volume));
		m_PerCreationTimeLabel.text = Util.ConvertIntToHMSString(_buildingData.m_buildNeedTime);
	}
	#endregion
	
	#region OnClick

	private void OnToggleClick(GameObject gobj)
	{
		// The list is closed first, which turns its scroll collider off, and then the detail panel
		// is filled with this entry's data.
		_buildContent.CloseScrollView();
		_buildContent.m_BuildingInfoContent.InitData(_buildContent,_buildingData);	
	}
	
	#endregion
}
