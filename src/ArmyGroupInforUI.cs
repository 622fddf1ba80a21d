/*
 * Group summary panel. OpenUI copies the group fields from m_ui.m_data into the labels, chooses
 * the join-mode text and shows the edit button only for members whose job is above 0. It then
 * activates itself and unchecks the three toggles. ExitArmyGroup asks for confirmation, passing
 * the screen's exit request as the callback.
 */
using UnityEngine;

public class ArmyGroupInforUI : MonoBehaviour {
	
	public UITexture m_headImg;
	public UILabel m_name;
	public UILabel m_level;
	public UILabel m_power;
	public UILabel m_leadName;
	public UILabel m_number;
	public UILabel m_goldNumber;
	public UILabel m_insideText;
	public UILabel m_addTypeText;
	public UILabel m_addContionText;
		
	public ArmyGroupUI m_ui;
	public UIButton m_editButton;
	
	public UIToggle m_toogel1;
	public UIToggle m_toogel2;
	public UIToggle m_toogel3;
	public ArmyGroupManageUI m_manageUI;
	
	public ConformOKMessageBox m_okBoxUI;
	
	private ArmyGroupData m_data;
	
	public void ExitArmyGroup()
	{
		// The method group is passed, not called, so the exit request is sent only from the box's
		// callback.
		m_okBoxUI.SetData("提示","退出军团则贡献度清零确定退出军团吗?","请输入ok并点击确定按扭",m_ui.m_net.StartExitArmyGroup);
	}
	
	public void OpenUI()
	{
		m_data = m_ui.m_data;
		m_name.text  = m_data.m_name;
		m_level.text = "LV"+m_data.m_rank;
		m_power.text = Util.ConvertIntToKMGString(m_data.m_battlePower) ;
		m_leadName.text = m_data.m_headName;
		m_number.text =""+ m_data.m_number+"/"+m_data.m_maxNumber;
		m_goldNumber.text = Util.ConvertIntToKMGString(m_data.m_money) ;

		m_insideText.text = m_data.m_announcement;
		
		// A positive m_addType is shown as approval required; 0 or negative is shown as joining on
		// request.
		if(m_data.m_addType >0)
		{
			m_addTypeText.text = "申请后，需要接受才可加入";
		}
		else
		{
			m_addTypeText.text = "申请即可加入";
		}

		// Jobs 1 and 2 see the edit button; job 0 does not.
		if(m_data.m_userjob > 0)
		{
			m_editButton.gameObject.SetActive(true);
		}
		else 
		{
			m_editButton.gameObject.SetActive(false);
		}
		gameObject.SetActive(true);
		
		// The toggles are reset after activation, each time the panel opens.
		m_toogel1.Set(false);
		m_toogel2.Set(false);
		m_toogel3.Set(false);
	}
	
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
	
	public void OpenManagerUI()
	{
		m_manageUI.OpenUI();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
