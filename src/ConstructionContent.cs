/*
 * Shows the construction state of one building and its build, upgrade, cancel, speed-up and remove
 * actions. InitData stores the building, the city and the parent panel, creates four requirement
 * rows when none are assigned, and wires the buttons. Init then rebuilds the whole view from the
 * building's state. Each completion callback asks the parent, by SendMessage, to RefreshUI, and
 * the parent calls back into this RefreshUI, so changes are redrawn through the parent. While a
 * build or upgrade runs, Update moves the progress slider each frame until the state leaves those
 * two states.
 */
using UnityEngine;

public class ConstructionContent : MonoBehaviour 
{
	public UISprite m_BuildingIcon;
	public UILabel m_BuildingName;
	public UILabel m_UpgradeTime;
	public UILabel m_Description;
	public UILabel m_TypeLabel;
	public UILabel m_NeedLabel;
	public UILabel m_OwnLabel;
	public  NeedItem[] m_NeedItemArray;
	public UITable m_NeedItemTable;
	public UIButton m_Btn_Upgrade;
	public UILabel m_Btn_UpgrdeLabel;
	public UIButton m_Btn_Build;
	public UILabel m_Btn_BuildLabel;
	public UIButton m_Btn_Cancel;
	public UILabel m_Btn_CancelLabel;
	public UIButton m_Btn_Speedup;
	public UILabel m_Btn_SpeedupLabel;
	public UIButton m_Btn_Remove;
	public UILabel m_Btn_RemoveLabel;
	public UISlider m_UpgradeSlider;
	public UILabel m_UpgradeSliderTimeLabel;

	public GameObject m_Center;
	public GameObject m_CenterMaxLevel;
	public UILabel m_MaxLevelLabel;
	public UISprite m_SpriteTime;

	int _upgradeSliderTime;
	[HideInInspector]
	public Building _building;
	BuildingData _buildingData;
	bool _isUpdateSlider;
	City _city;
	bool _isCanCreate;
    bool _isStart=false;

	GameObject _parentGobj;

	void Start () {
	




	}

	/// <summary>
	/// Before InitData has run, this refresh is skipped and no handler is added, since _building is
	/// still unset; InitData adds the first handler itself.
	/// </summary>
	void OnEnable()
	{
		RefreshUI();

        if (_isStart)
        {
            _building.onFinish += OnFinish;
        }


	}

	void OnDisable()
	{
		// Pairs with the subscription in OnEnable or InitData, so a hidden panel is not redrawn
		// when the building finishes.
		_building.onFinish -= OnFinish;
	}

	public void InitData(Building building,GameObject parent)
	{

		_building = building;

		_city = BuildingUIControl.Instance.m_City;

		_parentGobj = parent;

		// Init indexes rows 0 to 3, so an array assigned in the inspector needs at least four
		// entries.
		if(m_NeedItemArray == null || m_NeedItemArray.Length==0)
		{
			m_NeedItemArray = UITools.InstantiateNeedItem(m_NeedItemTable, null, 4, true);
		}


		Init();

		UIEventListener listener = UIEventListener.Get(m_Btn_Upgrade.gameObject);
		listener.onClick = OnUpgradeButtonClick;

		listener = UIEventListener.Get(m_Btn_Build.gameObject);
		listener.onClick = OnBuildButtonClick;

		listener = UIEventListener.Get(m_Btn_Cancel.gameObject);
		listener.onClick = OnCancelButtonClick;

		listener = UIEventListener.Get(m_Btn_Speedup.gameObject);
		listener.onClick = OnSpeedupButtonClick;

		listener = UIEventListener.Get(m_Btn_Remove.gameObject);
		listener.onClick = OnRemoveButtonClick;

        _isStart = true;

		_building.onFinish += OnFinish;

	}





	void OnUpgradeButtonClick(GameObject sender)
	{
		// When every build queue slot is taken, only a prompt is shown and nothing starts.
		if(User.m_resource.m_buildQueue.currentValue >=User.m_resource.m_buildQueue.maxVaule)
		{
			string title = ResStrData.GetString(ResStr_Index.ST_PROMPT_TITLE);
			string content = ResStrData.GetString(ResStr_Index.ST_BUILD_QUEUE_FULL);


			CommonUIManager.Instance.m_messageTip.Show(title,content);

			return ;
		}

		// The same call is used with true as first argument to cancel and with 1 as second
		// argument to speed up; here both stay at the plain start form, and OnStartUpgrade redraws
		// once the call answers.
		_building.StartUpLevel(false,0,new IntDelegate(OnStartUpgrade))	;


	}

	void OnBuildButtonClick(GameObject sender)
	{
		// During the guide, when the current step has id 3, the click runs that guide step and
		// moves the guide on instead of building, skipping the queue check.
		if(GuideDataUtil.m_IsGuide)
		{
			if(GuideDataUtil.Instance._monoData.m_Id==3)
			{
				GuideCity.Instance.ExcuteStep3();
				GuideDataUtil.Instance.StepOver();
				return ;
			}

		}

		if(User.m_resource.m_buildQueue.currentValue >=User.m_resource.m_buildQueue.maxVaule)
		{
			string title = ResStrData.GetString(ResStr_Index.ST_PROMPT_TITLE);
			string content = ResStrData.GetString(ResStr_Index.ST_BUILD_QUEUE_FULL);
			
			
			CommonUIManager.Instance.m_messageTip.Show(title,content);
			
			return ;
		}

		_building.StartBuild(false,0,new IntDelegate(OnStartBuild));

	}

	void OnCancelButtonClick(GameObject sender)
	{
		MessageControl.Instance.m_MessageBoxContent.ShowBuildCancel(OnCancelConfirm); 

	}

	void OnCancelConfirm()
	{
		// The state is read again at confirm time, since it may change while the dialog is open;
		// any state other than the two below does nothing.
		Building.BUILDING_STATE state = _building.GetState();
		switch(state)
		{
		case Building.BUILDING_STATE.BUILDING:
            _building.StartBuild(true, 0, new IntDelegate(OnCancel));
			break;
		case Building.BUILDING_STATE.UP_LEVELING:
            _building.StartUpLevel(true, 0, new IntDelegate(OnCancel));
			break ;
	   }
		
	}

	void OnSpeedupButtonClick(GameObject sender)
	{
		int count = 0;
		Building.BUILDING_STATE state = _building.GetState();
		switch(state)
		{
		case Building.BUILDING_STATE.BUILDING:
			// The gold cost is derived from the remaining build time stored on the building data.
			count = TGConfig.ConvertRemainingTimeToGold(_buildingData.m_currentBuildTime);
			MessageControl.Instance.m_MessageBoxContent.ShowGoldSpeedUpAutoCheck(count,delegate {
				// The state is checked again inside the callback, so a build that finished while
				// the dialog was open is not sped up.
				if(_building.GetState()==Building.BUILDING_STATE.BUILDING)
				{
					_building.StartBuild(false,1,new IntDelegate(OnFinish));
					
				}
				
			});
			break;
		case Building.BUILDING_STATE.UP_LEVELING:
			count = TGConfig.ConvertRemainingTimeToGold(_buildingData.m_currentUpLevelTime);
			MessageControl.Instance.m_MessageBoxContent.ShowGoldSpeedUpAutoCheck(count,delegate {
				if(_building.GetState()==Building.BUILDING_STATE.UP_LEVELING)
				{
					_building.StartUpLevel(false,1,new IntDelegate(OnFinish));
					
				}
				
			});
			break ;
		}
	}

    void OnRemoveButtonClick(GameObject sender)
    {
        // Removal starts only after the player confirms this message.
        CommonUIManager.Instance.m_okMessageBox.SetData("您确定要移除此建筑?", OnOKRemoveButtonCallBack);
    }

    void OnOKRemoveButtonCallBack()
    {
        _building.StartRebuild(RemoveBuildNetCallBack);
    }
	
	private void RemoveBuildNetCallBack(int resCode)
	{
		// Only result code 0 closes the parent panel; any other code leaves everything as it is.
		if(resCode == 0)
		{
			// The building is gone: the next enable waits for InitData, as the first one does.
			_isStart = false;
			_parentGobj.SendMessage("CloseUI",SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// OnStartBuild, OnStartUpgrade, OnFinish and OnCancel all do the same: the parent's RefreshUI
	/// redraws the parent and, through it, this content. The null check covers calls made before
	/// InitData set the parent.
	/// </summary>
	public void OnStartBuild(int rescode)
	{
		if(_parentGobj != null)
		{
			_parentGobj.SendMessage("RefreshUI",SendMessageOptions.DontRequireReceiver);
		}
		
	}


	public void OnStartUpgrade(int rescode)
	{

		if(_parentGobj != null)
		{
			_parentGobj.SendMessage("RefreshUI",SendMessageOptions.DontRequireReceiver);
		}


	}

	public void OnFinish(int rescode)
	{
		if(_parentGobj != null)
		{
			_parentGobj.SendMessage("RefreshUI",SendMessageOptions.DontRequireReceiver);
		}


	
	}

	public void OnCancel(int rescode)
	{
		if(_parentGobj != null)
		{
			_parentGobj.SendMessage("RefreshUI",SendMessageOptions.DontRequireReceiver);
		}
		


	}


	public void RefreshUI()
	{
		if(gameObject.activeSelf && _isStart)
		{
			Init()	;

		}
	}

	void Init()
	{
		_buildingData = _building.m_data;

		// Every action button and the slider are hidden first; each state below turns on only the
		// ones it needs.
		ButtonActiveToFalse();

		NGUIAltasManager.Instance.SetSprite(ref m_BuildingIcon,NGUIAltasManager.IconType.Buidling,UITools.GetNguiAtlasBuildSpriteName(_buildingData.m_type));


		m_BuildingName.text = _buildingData.m_name;


		Building.BUILDING_STATE state=_building.GetState();
		// The max-level view applies only to a built building; a building not yet built or still
		// under construction always shows its requirements.
		if( state == Building.BUILDING_STATE.NOMAL ||state == Building.BUILDING_STATE.UP_LEVELING )
		{
			if(_buildingData.m_level >= _buildingData.m_maxLevel)
			{
				NGUITools.SetActive(m_Center,false);
				NGUITools.SetActive(m_CenterMaxLevel,true);
				NGUITools.SetActive(m_SpriteTime.gameObject,false);
				NGUITools.SetActive(m_UpgradeTime.gameObject,false);

				m_MaxLevelLabel.text = ResStrData.GetString(ResStr_Index.ST_CENTER_MAXLEVEL);
				// Returns early, so the requirement rows and the button enable flags are not
				// updated in this case.
				return ;

			}
		}         

		NGUITools.SetActive(m_Center,true);
		NGUITools.SetActive(m_CenterMaxLevel,false);
		NGUITools.SetActive(m_SpriteTime.gameObject,true);
		NGUITools.SetActive(m_UpgradeTime.gameObject,true);


		m_TypeLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_TYPE);
		m_NeedLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_NEED);
		m_OwnLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_OWN);
		
		
		m_Btn_UpgrdeLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_UPGRADE);
		m_Btn_BuildLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);
		m_Btn_CancelLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_CANCEL);
		m_Btn_SpeedupLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_SPEEDUP);
		m_Btn_RemoveLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_DESTROY);


		long needIronCount =0 ;
		long needOilCount =0 ;
		long needLeadCount =0 ;

		NGUITools.SetActive(m_UpgradeTime.gameObject,true);

		// This is the level the requirement row checks the command post against: the unlock level
		// while unbuilt or building, otherwise the next level. For example, a level 4 building at
		// rest asks for command post level 5.
		int buildingLevel = _buildingData.m_level;

		switch(state)
		{
		case Building.BUILDING_STATE.DISABLE:

			buildingLevel = _buildingData.m_unlockLevel;
			needIronCount = _buildingData.m_createIronNumber;
			needOilCount = _buildingData.m_createOilNumber;
			needLeadCount = _buildingData.m_createLeadNumber;
			
			m_UpgradeTime.text = Util.ConvertIntToHMSString(_buildingData.m_buildNeedTime);
			
			NGUITools.SetActive(m_Btn_Build.gameObject,true);
			
			break;
		case Building.BUILDING_STATE.BUILDING:

			buildingLevel = _buildingData.m_unlockLevel;
			needIronCount = _buildingData.m_createIronNumber;
			needOilCount = _buildingData.m_createOilNumber;
			needLeadCount = _buildingData.m_createLeadNumber;
			
			m_UpgradeTime.text = Util.ConvertIntToHMSString(_buildingData.m_buildNeedTime);
			
			_isUpdateSlider=true;
			UpdateSliderTime();

			
			
			NGUITools.SetActive(m_Btn_Cancel.gameObject,true);
			NGUITools.SetActive(m_Btn_Speedup.gameObject,true );
			NGUITools.SetActive(m_UpgradeSlider.gameObject,true);
			
			
			break;
		case Building.BUILDING_STATE.NOMAL:

			
			needIronCount = _buildingData.m_upLevelIronNumber;
			needOilCount = _buildingData.m_upLevelOilNumber ;
			needLeadCount = _buildingData.m_upLevelLeadNumber ;
			
			m_UpgradeTime.text =Util.ConvertIntToHMSString(_buildingData.m_upLevelNeedTime);
			
			
			NGUITools.SetActive(m_Btn_Upgrade.gameObject,true);

			// Remove is offered only for these three resource building types, and only when no
			// work is running.
			if(_building.m_type==BUILDING_TYPE.IRON_FATCORY || _building.m_type==BUILDING_TYPE.OIL_WELL || _building.m_type==BUILDING_TYPE.LEAD_FATCORY)
			{
				NGUITools.SetActive(m_Btn_Remove.gameObject,true);
			}

			buildingLevel ++;
			
			break;
		case Building.BUILDING_STATE.UP_LEVELING:

			needIronCount = _buildingData.m_upLevelIronNumber;
			needOilCount = _buildingData.m_upLevelOilNumber ;
			needLeadCount = _buildingData.m_upLevelLeadNumber ;
			
			m_UpgradeTime.text = Util.ConvertIntToHMSString(_buildingData.m_upLevelNeedTime);
			
			_isUpdateSlider=true;
			UpdateSliderTime();
			
			NGUITools.SetActive(m_Btn_Cancel.gameObject,true);
			NGUITools.SetActive(m_Btn_Speedup.gameObject,true);
			NGUITools.SetActive(m_UpgradeSlider.gameObject,true);
			buildingLevel ++ ;
			break;
		}


		// Holds one result per row, where 1 means not met; the buttons stay usable only when no
		// entry is 1.
		int[]  result= new int[4];

		if(_buildingData.m_type != BUILDING_TYPE.COMMAND_POST)
		{
			NGUITools.SetActive(m_NeedItemArray[0].gameObject,true);
			
			// The row's need is buildingLevel and its owned value is the command post's level;
			// with the post at 4 and a need of 5, the row returns 1 and upgrade is disabled.
			Building mainBuilding = _city.GetBuilding(BUILDING_TYPE.COMMAND_POST);
			result[0] = m_NeedItemArray[0].Init(NeedItemType.Build, string.Empty,ResStrData.GetString(ResStr_Index.ST_CENTER_NAME) ,buildingLevel,mainBuilding.m_data.m_level);
		}
		else
		{
			// The command post is not checked against itself: the row is hidden and counted as
			// met.
			NGUITools.SetActive(m_NeedItemArray[0].gameObject,false);
			result[0] = 0;
		}

		// Resource rows get RefreshUI as their buy callback, so buying a resource redraws this
		// whole view with the new amounts.
		result[1] =  m_NeedItemArray[1].Init(NeedItemType.Resouce,UITools.GetNguiAtlasResourecsSpriteName(2),ResStrData.GetString(ResStr_Index.ST_RES_IRON),needIronCount,User.m_resource.iron.currentValue,RefreshUI);
		result[2] = m_NeedItemArray[2].Init(NeedItemType.Resouce,UITools.GetNguiAtlasResourecsSpriteName(3),ResStrData.GetString(ResStr_Index.ST_RES_OIL),needOilCount,User.m_resource.oil.currentValue,RefreshUI);
		result[3] = m_NeedItemArray[3].Init(NeedItemType.Resouce,UITools.GetNguiAtlasResourecsSpriteName(4),ResStrData.GetString(ResStr_Index.ST_RES_LEAD),needLeadCount,User.m_resource.lead.currentValue,RefreshUI);
		
		_isCanCreate=true;
		foreach(int temp in result)
		{
			if(temp == 1)
			{
				_isCanCreate = false	;
			}
		}
		
		if(m_Btn_Build.gameObject.activeSelf)
		{
			// Both the button state and its 2D collider are switched, so a disabled button also
			// takes no clicks. Only a button this state has shown is touched.
			m_Btn_Build.isEnabled = _isCanCreate;
			m_Btn_Build.GetComponent<Collider2D>().enabled =_isCanCreate;
		}
		
		if(m_Btn_Upgrade.gameObject.activeSelf)
		{
			m_Btn_Upgrade.isEnabled = _isCanCreate;
			m_Btn_Upgrade.GetComponent<Collider2D>().enabled =_isCanCreate;
		}

		// Lays the table out again, since rows may have been shown or hidden.
		m_NeedItemTable.repositionNow=true;
	}

	void UpdateSliderTime()
	{
		if(_isUpdateSlider)
		{
			SliderTime();
		}
	}

	public void SliderTime()
	{
		float value=0;
		int sliderTime =0 ;
		Building.BUILDING_STATE state = _building.GetState();
		switch(state)
		{
		case Building.BUILDING_STATE.BUILDING:
			// Progress is the finished share of the total time: with 600 needed and 150 remaining,
			// 1 - 150/600 gives 0.75. The label shows the remaining time.
			value = 1 - (_buildingData.m_currentBuildTime*1.0f/ _buildingData.m_buildNeedTime);
			sliderTime = (int)_buildingData.m_currentBuildTime;

			break;
		case Building.BUILDING_STATE.UP_LEVELING:
			value = 1- (_buildingData.m_currentUpLevelTime*1.0f/_buildingData.m_upLevelNeedTime);
			sliderTime = (int)_buildingData.m_currentUpLevelTime;
			break;
		// Any other state ends the per-frame updates until Init starts them again.
		default:
			_isUpdateSlider= false;
			return;
		}

		m_UpgradeSlider.value = value;
		
		m_UpgradeSliderTimeLabel.text = Util.ConvertIntToHMSString(sliderTime);
		
	}

	void Update () {
	
		UpdateSliderTime();
	}

	void ButtonActiveToFalse()
	{

		// The slider starts from 0; SliderTime sets it again when a job is running.
		m_UpgradeSlider.value=0;

		NGUITools.SetActive(m_Btn_Upgrade.gameObject,false);
		NGUITools.SetActive(m_Btn_Build.gameObject,false);
		NGUITools.SetActive(m_Btn_Cancel.gameObject,false);
		NGUITools.SetActive(m_Btn_Speedup.gameObject,false);
		NGUITools.SetActive(m_UpgradeSlider.gameObject,false);
        NGUITools.SetActive(m_Btn_Remove.gameObject, false);

	}
}
