/*
 * Drives a building panel with a construction tab and an information tab. InitData(Building,
 * TabType) shows the panel, pauses touch input, stores the building, selects the tab, fills both
 * child contents and wires the close button. CloseUI hides the panel and resumes touch, so each
 * opening must be matched by a close. The construction content calls back into this panel through
 * SendMessage with the names RefreshUI and CloseUI, so those method names must stay as they are.
 */
using UnityEngine;

public class CommondCenterUI : MonoBehaviour {

	public ConstructionContent m_ConstructionUI;
	public InfomationContent m_InfomationUI;
	
	public CommonBgUI m_CommonBgUI;

	public CommonToggleUI m_FirstToggle;
	public CommonToggleUI m_SecondToggle;
	
	private Building _building;

	private CommondCenterBaseData _centerBaseData;

	private bool _isStart = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitData(Building building)
	{
	
	
	}


	public void InitData(Building building,TabType tabType)
	{
		if(!gameObject.activeSelf)
		{
			NGUITools.SetActive(gameObject,true);
		}

		TouchManager.s_instance.PauseTouch();

		// Must be set before Init, which reads it through SetDescription and through the
		// construction content.
		_building = building;
		
		SetToggleActive(tabType);

		Init();

		UIEventListener listener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
		listener.onClick = OnCloseButtonClick;

		_isStart = true;


	}


	void SetToggleActive(TabType tabType)
	{
		m_FirstToggle.m_ToggleObj.Set(tabType == TabType.Tab1);
		m_SecondToggle.m_ToggleObj.Set(tabType == TabType.Tab2);

	}
	


	public void RefreshUI()
	{
		// Skips calls made while the panel is hidden or before the first InitData, when _building
		// is still unset.
		if(gameObject.activeSelf && _isStart)
		{
			m_ConstructionUI.RefreshUI();
			m_InfomationUI.RefreshUI();
			SetDescription();
		}
	
	}

	void Init()
	{
		m_ConstructionUI.InitData(_building,gameObject)	;
		
		string str=ResStrData.GetString(ResStr_Index.ST_CENTER_INFOMATIONTEXT);

		m_InfomationUI.InitData(str);


		m_FirstToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BUILD);
		m_SecondToggle.m_TitleLabel.text =ResStrData.GetString(ResStr_Index.ST_TEXT_INFOMATION);

		SetDescription();

	}
	
	void InitConstructionUI()
	{

	}

	void SetDescription()
	{
		m_CommonBgUI.m_MainTitle.text = string.Format(ResStrData.GetString(ResStr_Index.ST_TEXT_NAMELEVEL),_building.m_data.m_name,_building.m_data.m_level);
		// Production and volume come from the base data for the building's current level and are
		// shown in short K/M/G form.
		CommondCenterBaseData baseData = BuildBaseDataUtil.Inst.m_CommondCenterUtil.GetCommondCenterBaseData(_building.m_data.m_level);
		m_ConstructionUI.m_Description.text =  string.Format(ResStrData.GetString(ResStr_Index.ST_CENTER_INFOMATION),Util.ConvertIntToKMGString(baseData.production),Util.ConvertIntToKMGString(baseData.volume));

	}
	
	void OnCloseButtonClick(GameObject sender)
	{
		CloseUI()	;

	}

    public void CloseUI()
    {
        NGUITools.SetActive(gameObject, false);
        TouchManager.s_instance.ResumeTouch();

    }
}
