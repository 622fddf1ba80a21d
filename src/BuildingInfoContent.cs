/*
 * Detail panel for one resource building that can be built: it shows the building's header item, a
 * four-row requirement table (command post level, iron, oil, lead) and a build button. The button
 * is enabled only when no row's Init returns 1. InitData stores the parent list and the data,
 * creates the rows once, fills them and wires the clicks. RefreshUI re-runs only the row check,
 * for example after stock changes. The header's toggle asks the parent to close this panel, and
 * the build button asks the parent to create the building's type.
 */
using UnityEngine;


public class BuildingInfoContent : MonoBehaviour
{

	public BuildingItem m_BuilidingItemContent;
	public NeedItem[] m_NeedItemArray;
	public UITable m_NeedItemTable;
	public UILabel m_TypeLabel;// 类型
	public UILabel m_NeedLabel;// 需求
	public UILabel m_OwnLabel;// 拥有
	public UIButton m_Btn_Build;
	public UILabel m_Btn_BuildLabel;
	
	private BuildingData _buildingData;
	private BuilidingCreateContent _buildContent;
	
	#region Unity Life

	// Use this for initialization
	void Start ()
	{
	
	}
	#endregion
	
	#region Init Data
	
	public void InitData(BuilidingCreateContent buildContent,BuildingData data)
	{
		_buildContent = buildContent;
		_buildingData = data;
		
		// Rows are created only on the first call; later calls for other buildings reuse the same
		// four NeedItems.
		if(m_NeedItemArray == null || m_NeedItemArray.Length == 0)
		{
			m_NeedItemArray = UITools.InstantiateNeedItem(m_NeedItemTable,null,4,false);
		}
		
		Init();
		
		// Assigning onClick replaces any earlier handler, so calling InitData again for another
		// building does not stack clicks.
		UIEventListener BuildListener = UIEventListener.Get(m_Btn_Build.gameObject);
		BuildListener.onClick = OnButtonBuildClick;
		
		UIEventListener ToggleListener = UIEventListener.Get(m_BuilidingItemContent.m_ToggleButton.gameObject);
		ToggleListener.onClick = OnToggleClick;
	}
	
	public void RefreshUI()
	{
		InitNeedItem();
	}
	
	
	private void Init()
	{ 
		m_BuilidingItemContent.InitData(_buildContent,_buildingData);
		
		m_TypeLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_TYPE);
		m_NeedLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_NEED);
		m_OwnLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_OWN);
		m_Btn_BuildLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);
		
		InitNeedItem();
	}
	
	private void InitNeedItem()
	{
		int[] canBuilds = new int[4];

		Building cNeed = BuildingUIControl.Instance.m_City.GetBuilding(BUILDING_TYPE.COMMAND_POST);
		int level = _buildingData.m_level;
		// Row 0 compares this building's required level with the current command post level; the
		// other rows compare the create cost with the player's current stock.
		canBuilds[0] = m_NeedItemArray[0].Init(NeedItemType.Build,string.Empty,ResStrData.GetString(ResStr_Index.ST_CENTER_NAME),level,cNeed.m_data.m_level);
		canBuilds[1] = m_NeedItemArray[1].Init(NeedItemType.Resouce,UITools.GetNguiAtlasResourecsSpriteName(2),ResStrData.GetString(ResStr_Index.ST_RES_IRON),_buildingData.m_createIronNumber,User.m_resource.iron.currentValue);
		canBuilds[2] = m_NeedItemArray[2].Init(NeedItemType.Resouce,UITools.GetNguiAtlasResourecsSpriteName(3),ResStrData.GetString(ResStr_Index.ST_RES_OIL),_buildingData.m_createOilNumber,User.m_resource.oil.currentValue);
		canBuilds[3] = m_NeedItemArray[3].Init(NeedItemType.Resouce,UITools.GetNguiAtlasResourecsSpriteName(4),ResStrData.GetString(ResStr_Index.ST_RES_LEAD),_buildingData.m_createLeadNumber,User.m_resource.lead.currentValue);

		m_NeedItemTable.repositionNow = true;	
		
		bool can = true;
		
		// Any row returning 1 blocks building: for example, results {0,0,1,0} leave can false and
		// disable the button.
		foreach(int i in canBuilds)
		{
			if(i == 1)
			{
				can = false;
			}
		}
	
		m_Btn_Build.isEnabled = can;
	}
	
	#endregion
	
	#region OnClick
	
	private void OnToggleClick(GameObject gobj)
	{
		// With the data cleared, RefreshUI must not run again until InitData supplies new data.
		_buildingData = null;
		_buildContent.CloseBuildInfo();
	}
	

	private void OnButtonBuildClick(GameObject gobj)
	{
		_buildContent.CreateRes(_buildingData.m_type);
	}
	
	#endregion
}
