/*
 * Window for choosing a resource building to place on an empty plot. InitData activates it, pauses
 * world touch, remembers the plot and its type, and passes the type to the picker content. CloseUI
 * resumes touch and hides the window, so each open should be matched by a close.
 */
using UnityEngine;

public class ResCreateUI : MonoBehaviour
{

	public BuilidingCreateContent m_BuilidingCreateContent;
	public CommonBgUI m_CommonBgUI;
	public CommonToggleUI m_FirstToggle;
	
	private BUILDING_TYPE _buildingType ;
	
	/// <summary>
	/// The picker reads this plot to start construction and to show guide steps on it.
	/// </summary>
	[HideInInspector]
	public Building _building;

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
		
		_buildingType = building.m_type;
		
		m_FirstToggle.m_ToggleObj.Set(true);

		Init ();
		
		UIEventListener closeListener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
		closeListener.onClick = OnButtonCloseClick;
	}
	
	private void Init()
	{
		m_CommonBgUI.m_MainTitle.text = "资源建筑";
		
		m_FirstToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);//建造	
		
		m_BuilidingCreateContent.InitData(this,_buildingType);
	}
	
	#endregion
	
	#region OnClick
	
	private void OnButtonCloseClick(GameObject gobj)
	{
		CloseUI();
	}
	
	public void CloseUI()
	{
		TouchManager.s_instance.ResumeTouch();
		NGUITools.SetActive(this.gameObject,false);
	}
	
	#endregion
}
