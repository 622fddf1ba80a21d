/*
 * Renders one tank entry in a factory list: icon, name, the user's current count, the per-unit
 * creation time and, when a lock label is assigned, whether the building level is high enough to
 * unlock it. Either InitData overload stores the tank and building data, renders, wires the info
 * button and marks the item started; RefreshUI re-renders only after that and while active. A
 * locked entry hides the time widgets, shows the required level and disables its toggle's
 * collider.
 */
using UnityEngine;

public class TankItemContent : MonoBehaviour
{
	public UISprite m_Icon;
	public UILabel m_NameLabel;
	public UILabel m_CurrentCountTitleLabel;
	public UILabel m_CountValueLabel;	
	public UILabel m_PerCreationTimeLabel;
    public UISprite m_SpriteTime;
    public UILabel m_LabelLock;
	public GameObject m_ToggleButton;
	public UIButton m_ButtonTankInfo;

	[HideInInspector]
	public TankPropertyInfo _tankInfo;
    private TankFactoryLimit _tankLimit;

	private ProductionContent _productionContent;
	private BuildingData _buildingData;
	private TankCountData _tankCountData;

    private bool isStart = false;

    void Start()
    {
    }

	public void InitData(TankPropertyInfo tankInfo,  BuildingData buildingData)
	{
		_tankInfo = tankInfo;
		_buildingData = buildingData;
		Init();

		if(m_ButtonTankInfo != null)
		{
			UIEventListener.Get(m_ButtonTankInfo.gameObject).onClick = OnButtonInfoClick;
		}
        isStart = true;
	}

    public void InitData(TankFactoryLimit tankInfo, BuildingData buildingData)
    {
        _tankLimit = tankInfo;
        _tankInfo = tankInfo.m_TankInfo;
        _buildingData = buildingData;
        Init();

        if (m_ButtonTankInfo != null)
        {
            UIEventListener.Get(m_ButtonTankInfo.gameObject).onClick = OnButtonInfoClick;
        }
        isStart = true;
    }

    public void RefreshUI()
    {
        if (gameObject.activeSelf && isStart)
        {
            Init();
        }
    }

    private void Init()
    {
		int tankCountValue = 0;	
		
		// No count entry for this tank id means the user owns none, shown as 0.
		_tankCountData = User.m_userTankData.GetTankCountData( _tankInfo.Id );
		if (_tankCountData != null)
		{
			tankCountValue = _tankCountData.Count;
		}

		NGUIAltasManager.Instance.SetSprite(ref m_Icon,NGUIAltasManager.IconType.Tank,_tankInfo.m_IconId);

		m_NameLabel.text = _tankInfo.TankName;
		m_CurrentCountTitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TANKFACTORY_CURRENTCOUNT);
		m_CountValueLabel.text = tankCountValue.ToString();
        float creationSpped = UITools.NORMALIZE_TANKSPEED;
		// Creation time is divided by the shared speed factor and rounded up, so 100 / 3 = 33.3
		// becomes 34 before formatting with Util.ConvertIntToHMSString.
		int tempTime = Mathf.CeilToInt(_tankInfo.Time_create / creationSpped);
        m_PerCreationTimeLabel.text = Util.ConvertIntToHMSString(tempTime);
        string str = ResStrData.GetString(ResStr_Index.ST_TANKFACTORY_NEEDLEVEL);
        if (m_LabelLock != null)
        {           
            // Building types other than TANK_SCHOOL and CHANGE_FACTORY keep maxLevel at 0, so any
            // open level above 0 locks the entry.
            int maxLevel = 0;
            if (_buildingData.m_type == BUILDING_TYPE.TANK_SCHOOL)
            {
                maxLevel = _buildingData.m_level;
            }
            else if (_buildingData.m_type == BUILDING_TYPE.CHANGE_FACTORY)
            {
                int factoryIndex = 9;
                // Takes the highest level among the buildings in this city slot; element 0 is read
                // before the loop, so the slot must hold at least one building.
                maxLevel = City.s_instance.m_buildings[factoryIndex][0].m_data.m_level;
                for (int i = 1; i < City.s_instance.m_buildings[factoryIndex].Count; i++ )
                {
                    int levelTemp = City.s_instance.m_buildings[factoryIndex][i].m_data.m_level;
                    if (levelTemp > maxLevel)
                    {
                        maxLevel = levelTemp;
                    }
                }
            }
            // This branch reads _tankLimit, which only the TankFactoryLimit overload sets. An open
            // level of 5 against a highest level of 4 locks the entry; 4 against 4 unlocks it.
            if (_tankLimit.m_OpenLevel > maxLevel)
            {
                NGUITools.SetActive(m_SpriteTime.gameObject, false);
                NGUITools.SetActive(m_PerCreationTimeLabel.gameObject, false);
                NGUITools.SetActive(m_LabelLock.gameObject, true);
                m_LabelLock.text = string.Format(str, _tankLimit.m_OpenLevel);
                m_ToggleButton.GetComponent<BoxCollider2D>().enabled = false;
            }
            else
            {
                NGUITools.SetActive(m_SpriteTime.gameObject, true);
                NGUITools.SetActive(m_PerCreationTimeLabel.gameObject, true);
                NGUITools.SetActive(m_LabelLock.gameObject, false);
                m_ToggleButton.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    private void OnButtonInfoClick(GameObject gobj)
    {
        MessageControl.Instance.ShowTankInfoMessageUI(_tankInfo);
    }
}
