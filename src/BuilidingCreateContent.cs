/*
 * Drives the resource-building picker. InitData picks the building data ids for the plot type,
 * resets the list and detail views, and spawns one BuildingItem per id whose level-1 data loads.
 * Items and the detail panel call back into CloseScrollView, CloseBuildInfo and CreateRes.
 * CreateRes starts construction on the plot held by the owning ResCreateUI or, during the
 * tutorial, advances the guide instead. Spawned items live in _buildingItemList and are destroyed
 * on each rebuild and when the object is disabled. During certain guide steps the list is skipped,
 * and a chosen item's detail opens directly with the guide pointer on its build button.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuilidingCreateContent : MonoBehaviour
{
	public BuildingItem m_BuildingItemContentPrefab;
	public UITable m_BuildingItemTable;
	public UIScrollView m_BuildingInfoScrollView;
	public BuildingInfoContent m_BuildingInfoContent;
	public BoxCollider2D m_ScrollViewBoxCollider;

	
	public GameObject m_CloseScrollView;
	public GameObject m_CloseBuildInfo;
	
	/// <summary>
	/// InitData sets the ids for the two handled plot types; any other type keeps whatever array
	/// was there before.
	/// </summary>
	public string[] m_BuildingDataIdArr;
	private List<BuildingItem> _buildingItemList;
	
	private ResCreateUI _resUI;


	#region Unity Life

	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnDisable()
	{
		ClearItem();
	}
	
	#endregion
	
	#region Init Data
	
	public void InitData(ResCreateUI resUI,BUILDING_TYPE type)
	{
		_resUI = resUI;
		
		if(type == BUILDING_TYPE.NOMAO_RESOURCE)
		{
			m_BuildingDataIdArr = new string[]{"500012","500013","500014"};
		}
		else if(type == BUILDING_TYPE.TAI_RESOURCE)
		{
			m_BuildingDataIdArr = new string[]{"500015"};
		}
		
		Reset();
		
		Init ();
		
	}
	
	
	private void Init()
	{
		ClearItem();			
		
		_buildingItemList = new List<BuildingItem>();
		
		for(int i = 0;i < m_BuildingDataIdArr.Length;i++)
		{
			// The path fixes level 1, so id "500015" loads "BuildingData/BuildingData_500015_1".
			// Ids whose data fails to load are skipped, so the list can be shorter than the id
			// array.
			GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CITY,RES_TYPE.DATA,"BuildingData/BuildingData_"+m_BuildingDataIdArr[i]+"_1");
			
			if(obj != null)
			{
				BuildingData data = obj.GetComponent<BuildingData>();
				
				GameObject buildObj = (GameObject)GameObject.Instantiate(m_BuildingItemContentPrefab.gameObject);
				buildObj.transform.parent = m_BuildingItemTable.transform;
				buildObj.transform.localPosition = Vector3.zero;
				buildObj.transform.localScale = Vector3.one;
				
				BuildingItem item = buildObj.GetComponent<BuildingItem>();
				
				item.InitData(this,data);
				item.AddToggleClick();
				
				_buildingItemList.Add(item);
			}

		}
		
		// These run after all items exist, so the table lays out every entry and the scroll view
		// starts from its reset position.
		m_BuildingItemTable.Reposition();
		m_BuildingInfoScrollView.ResetPosition();
		
		// Guide step ids 15, 17 and 19 open the details of the first, second and third listed item
		// respectively; other ids leave the list showing.
		if(GuideDataUtil.m_IsGuide)
		{
			if(GuideDataUtil.Instance._monoData.m_Id == 15)
			{
				ShowFirstTankInfo(0);
			}
			else
			if(GuideDataUtil.Instance._monoData.m_Id == 17)
			{
				ShowFirstTankInfo(1);
			}
			else
			if(GuideDataUtil.Instance._monoData.m_Id == 19)
			{
				ShowFirstTankInfo(2);
			}
		}
	}
	
	#endregion
	
	#region OnClick Logic
	
	public void SetScrollColliderActive(bool active)
	{
		NGUITools.SetActive(m_ScrollViewBoxCollider.gameObject,active);
	}
	
	public void CloseScrollView()
	{
		SetScrollColliderActive(false);
		// SendMessage runs the OnClick handlers on that object, reusing its close behaviour as if
		// it had been clicked.
		m_CloseScrollView.SendMessage("OnClick",this);
	}
	
	public void CloseBuildInfo()
	{

		SetScrollColliderActive(true);
		m_CloseBuildInfo.SendMessage("OnClick",this);
	}
	
	public void CreateRes(BUILDING_TYPE type)
	{
		// In the tutorial the queue check and the build request are both skipped: the guide
		// advances, the UI closes and the next guide steps are shown for this plot.
		if(GuideDataUtil.m_IsGuide)
		{
			GuideDataUtil.Instance.StepOver();
			_resUI.CloseUI();
			
			if(GuideDataUtil.Instance._monoData.m_Id == 16)
			{
				GuideCity.Instance.ShowStep15(ref _resUI._building);
				GuideCity.Instance.ShowStep16();
			}
			else
			if(GuideDataUtil.Instance._monoData.m_Id == 18)
			{
				GuideCity.Instance.ShowStep17(ref _resUI._building);
				GuideCity.Instance.ShowStep18();
			}
			else
			if(GuideDataUtil.Instance._monoData.m_Id == 20)
			{
				GuideCity.Instance.ShowStep19(ref _resUI._building);
				GuideCity.Instance.ShowStep20();
			}
			
			return;
		}
		
	
		// A full build queue shows a prompt and returns before any request, leaving the UI open.
		if(User.m_resource.m_buildQueue.currentValue >= User.m_resource.m_buildQueue.maxVaule)
		{
			string title = ResStrData.GetString(ResStr_Index.ST_PROMPT_TITLE);
			string content = ResStrData.GetString(ResStr_Index.ST_BUILD_QUEUE_FULL);	
			CommonUIManager.Instance.m_messageTip.Show(title,content);
		
			return;
		}
		
		Building building = _resUI._building;
		building.StartBuildResoure(false,0,delegate(int resCode) {
			// A refused order leaves the plot empty again.
			if(resCode != 0)
			{
				Destroy(building.m_data.gameObject);
				building.m_data = null;
			}
		},type);
				
		_resUI.CloseUI();
		
	}
	#endregion
	
	#region Private Data
	
	private void Reset()
	{
		NGUITools.SetActive(m_BuildingInfoScrollView.gameObject,true);
		NGUITools.SetActive(m_BuildingInfoContent.gameObject,false);
		m_BuildingInfoScrollView.GetComponent<UITweener>().ResetToBeginning();
		m_BuildingInfoContent.GetComponent<UITweener>().ResetToBeginning();
		//解决ResetToBeginning延迟第一帧生效所做的修正
		m_BuildingInfoScrollView.GetComponent<UIPanel>().alpha = 1;
		SetScrollColliderActive(true);
	}
	
	#endregion
		
	#region Guide Logic
	
	/// <summary>
	/// index must be below the number of loaded items. Tweens are disabled and their end values set
	/// directly, so the detail panel appears at once instead of animating.
	/// </summary>
	public void ShowFirstTankInfo(int index)
	{
		NGUITools.SetActive(m_BuildingInfoScrollView.gameObject,false);
		NGUITools.SetActive(m_BuildingInfoContent.gameObject,true);

		m_BuildingInfoContent.GetComponent<TweenScale>().enabled = false;
		m_BuildingInfoContent.GetComponent<TweenAlpha>().enabled = false;
		m_BuildingInfoContent.transform.localScale = Vector3.one;
		m_BuildingInfoContent.GetComponent<UIWidget>().alpha = 1;
		//解决ResetToBeginning延迟第一帧生效所做的修正
		m_BuildingInfoScrollView.GetComponent<UIPanel>().alpha = 0;
		SetScrollColliderActive(false);
		
		m_BuildingInfoContent.InitData(this,_buildingItemList[index]._buildingData);
		
		RectInt tRect = GuideControl.GetRectIntFromGobj(m_BuildingInfoContent.m_Btn_Build.gameObject,GuideCity.Instance.m_CityUICamera);	
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData,tRect,m_BuildingInfoContent.m_Btn_Build.gameObject);

	}
	
	#endregion
	
	#region Recycle Memory
	
	//在UI消失的时候.回收资源
	private void ClearItem()
	{
		if(_buildingItemList != null)
		{
			for(int i = 0;i < _buildingItemList.Count;i++)
			{
				if(_buildingItemList[i] != null)
				{
					NGUITools.Destroy(_buildingItemList[i].gameObject);
				}
			}
			_buildingItemList = new List<BuildingItem>();
		}
	}
	#endregion
}
