/*
 * Fills a popup for one army group member and decides which action buttons the viewer gets.
 * SetData writes the labels, then compares the member's m_job with the viewer's own m_userjob from
 * User.s_armyGroupData. It then runs one of the private menu builders, which show or hide the six
 * shared buttons, relabel them and rebind their click handlers. The same panel is reused for every
 * member, so the buttons keep whatever state the last builder left them in. Actions that change a
 * member go through m_ui.m_net.StartEditMember with an operation code and finish in NetCallBack.
 */
using UnityEngine;

public class AGMemberSetUI : MonoBehaviour {
	/// <summary>
	/// Name of the child object under each button whose UILabel holds the button caption.
	/// </summary>
	public const string BUTTON_TEXT = "Label"; 
	public const string TI_REN_TEXT = "踢出军团";
	public const string EXIT_TEXT = "退出军团";
	public const string TANHE_TEXT = "弹劾";
	public const string ZHUANRAN_TEXT = "转让团长";
	public const string TIPA_TEXT = "提拔";
	public const string CIZHI_TEXT = "辞掉副团长";
	
	public ArmyGroupUI m_ui;
	public UILabel m_name;
	public UILabel m_gongxian;
	public UILabel m_level;
	public UILabel m_job;
	public UILabel m_power;
	public UILabel m_loginTime;
	
	public UIButton m_1Button;
	public UIButton m_2Button;
	public UIButton m_3Button;
	public UIButton m_4Button;
	public UIButton m_5Button;
	public UIButton m_6Button;
	
	/// <summary>
	/// Confirmation box that receives the Start* method to run when the user confirms a transfer or
	/// a kick.
	/// </summary>
	public ConformOKMessageBox m_okBoxUI;
	
	private  ArmyGroupMemberData m_data;
	private VoidDelegate m_4buttonCallBack;
	private VoidDelegate m_6buttonCallBack;
	
	/// <summary>
	/// Stores the member, fills the labels and picks the menu. Job codes 2, 1 and 0 get their own
	/// titles; any other value leaves the previous job text in place.
	/// </summary>
	public void SetData(ArmyGroupMemberData data)
	{
		m_data = data;
		
		m_name.text = m_data.m_name;
		m_level.text = ""+m_data.m_level;
		switch(m_data.m_job)
		{
		case 2: m_job.text = "团长";break;
		case 1: m_job.text = "副团长";break;
		case 0: m_job.text = "团员";break;
		}
		
		// The viewer's own row only offers leaving the group.
		if(m_data.m_id == User.m_playerInfo.uid)
		{
			SelfMenu();
		}
		else
		{
		// Equal job on both sides: only mail and chat.
		if(m_data.m_job == User.s_armyGroupData.m_userjob)
			{
				LevelVsLevelMenu();
			}
			else 
			if(m_data.m_job > User.s_armyGroupData.m_userjob)
			{
				LowVSHeightMenu();
			}
			else
			{
				// The viewer outranks the member. Pairs not matched below, such as job values
				// outside 0 to 2, run no menu builder, so the buttons keep the state the previous
				// member left.
				switch(User.s_armyGroupData.m_userjob)
				{
					case 2:
						switch(m_data.m_job)
						{
							case 1: LeadVsLead_vMenu();break;
							case 0: LeadVsMemberMenu();break;
						}
						break;
					case 1:
						switch(m_data.m_job)
						{
							case 0: Lead_vVsMemberMenu();break;
						}
						break;
				}
			} 
		}
		// Power is shortened via Util.ConvertIntToKMGString, and the panel is activated last,
		// after every label and button is set.
		m_power.text = Util.ConvertIntToKMGString(m_data.m_battlepower);
 		gameObject.SetActive(true);
	}
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Closes this popup before opening the mail composer addressed to the member's name.
	/// </summary>
	public void SendMail(GameObject obj)
	{
		CloseUI();
		MessageControl.Instance.ShowMailSendUI(0 ,m_data.m_name);
	}
	
	/// <summary>
	/// Closes the whole group screen (m_ui), not just this popup. It then opens chat, switches the
	/// channel and starts a conversation with the member by name.
	/// </summary>
	public void Chat(GameObject obj)
	{
		m_ui.CloseUI();
		ChatUI.s_self.OpenUI();
		ChatUI.s_self.m_chatWindow.ChangeSomeChannel();
		ChatUI.s_self.m_chatWindow.GotoSomeOneChat(m_data.m_name);
	}
	
	/// <summary>
	/// Only asks for confirmation, with the member's name inserted at {0}; the request itself is
	/// sent by StartZhuanRang through the box's callback.
	/// </summary>
	public void ZhuanRang(GameObject obj)
	{
		string zhuanrang  = "军团转让后,您将后请将降为团员,确定将团长转让给{0}吗?";
		zhuanrang = string.Format(zhuanrang,m_data.m_name);
		m_okBoxUI.SetData("提示",zhuanrang, "请输入ok并点击确定按扭", StartZhuanRang);
	}
	
	/// <summary>
	/// Sends operation code 1 for this member's id.
	/// </summary>
	public void StartZhuanRang()
	{
		m_ui.m_net.StartEditMember(m_data.m_id, 1, NetCallBack);
	}
	/// <summary>
	/// Only shows a notice; no request is sent.
	/// </summary>
	public void Tanhe(GameObject obj)
	{
		CommonUIManager.Instance.m_messageTip.Show("提示", "此功能暂未开启,敬请期待!");
	}
	
	public void Tiren(GameObject obj)
	{
		string tiren = "确定将{0}踢出军团吗?";
		tiren = string.Format(tiren,m_data.m_name);
		m_okBoxUI.SetData("提示",tiren, "请输入ok并点击确定按扭", StartTiren);
	}
	
	/// <summary>
	/// Sends operation code 3; it is reached through Tiren's confirmation box.
	/// </summary>
	public void StartTiren()
	{
		 m_ui.m_net.StartEditMember(m_data.m_id, 3, NetCallBack);
	}
	
	/// <summary>
	/// Sends operation code 0 straight away, with no confirmation.
	/// </summary>
	public void UpJob(GameObject obj)
	{
		m_ui.m_net.StartEditMember(m_data.m_id, 0, NetCallBack);
	}
	
	/// <summary>
	/// Sends operation code 2 straight away, with no confirmation.
	/// </summary>
	public void QuitJob(GameObject obj)
	{
		m_ui.m_net.StartEditMember(m_data.m_id, 2, NetCallBack);
	}
	/// <summary>
	/// Delegates to the info panel reached through m_ui.m_haveUI.
	/// </summary>
	public void ExitArmyGroup(GameObject obj)
	{
		m_ui.m_haveUI.m_inforUI.ExitArmyGroup();
	}
	
	
	
	/// <summary>
	/// Shared completion callback for every StartEditMember call in this class. It hides the popup,
	/// then calls StartReUpdateArmyGroup on the group screen.
	/// </summary>
	public void NetCallBack()
	{
		CloseUI();
		m_ui.m_haveUI.StartReUpdateArmyGroup();
	}
	
	/// <summary>
	/// Hides buttons 1 to 5 and turns button 6 into the exit button; no other handlers are rebound.
	/// </summary>
	private void SelfMenu()
	{
		m_1Button.gameObject.SetActive(false);
		m_2Button.gameObject.SetActive(false);
		m_3Button.gameObject.SetActive(false);
		m_4Button.gameObject.SetActive(false);
		m_5Button.gameObject.SetActive(false);
		m_6Button.gameObject.SetActive(true);
		
		m_6Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = EXIT_TEXT;
		UIEventListener.Get(m_6Button.gameObject).onClick = ExitArmyGroup;
	}
	
	/// <summary>
	/// A vice leader looking at a member can kick only. The promote label is set on a hidden
	/// button, and mail and chat get their own click handlers here.
	/// </summary>
	private void Lead_vVsMemberMenu(){
		UIEventListener.Get(m_1Button.gameObject).onClick = SendMail;
		UIEventListener.Get(m_2Button.gameObject).onClick = Chat;
		m_1Button.gameObject.SetActive(true);
		m_2Button.gameObject.SetActive(true);
		m_3Button.gameObject.SetActive(false);
		m_4Button.gameObject.SetActive(true);
		
		m_3Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = TIPA_TEXT;
		m_4Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = TI_REN_TEXT;
		
		
		UIEventListener.Get(m_4Button.gameObject).onClick = Tiren;
			
		m_5Button.gameObject.SetActive(false);
		
		m_6Button.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Leader viewing an ordinary member: mail, chat, promote, kick and transfer on buttons 1 to 5.
	/// Button 6 is labelled and bound but is deactivated at the end of the method, so it stays
	/// hidden.
	/// </summary>
	private void LeadVsMemberMenu()
	{
		m_1Button.gameObject.SetActive(true);
		m_2Button.gameObject.SetActive(true);
		m_3Button.gameObject.SetActive(true);
		m_4Button.gameObject.SetActive(true);
		m_5Button.gameObject.SetActive(true);
		
		m_3Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = TIPA_TEXT;
		m_4Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = TI_REN_TEXT;
		m_5Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = ZHUANRAN_TEXT;
		m_6Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = CIZHI_TEXT;
		
		UIEventListener.Get(m_1Button.gameObject).onClick = SendMail;
		UIEventListener.Get(m_2Button.gameObject).onClick = Chat;
		UIEventListener.Get(m_3Button.gameObject).onClick = UpJob;
		UIEventListener.Get(m_4Button.gameObject).onClick = Tiren;
		UIEventListener.Get(m_5Button.gameObject).onClick = ZhuanRang;
		UIEventListener.Get(m_6Button.gameObject).onClick = QuitJob;
		
		m_6Button.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Leader viewing a vice leader: every button except 3 is visible. Button 3 still gets the
	/// promote caption and the UpJob handler while it is hidden.
	/// </summary>
	private void LeadVsLead_vMenu()
	{
		m_1Button.gameObject.SetActive(true);
		m_2Button.gameObject.SetActive(true);
		m_3Button.gameObject.SetActive(false);
		m_4Button.gameObject.SetActive(true);
		m_5Button.gameObject.SetActive(true);
		m_6Button.gameObject.SetActive(true);
		
		m_3Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = TIPA_TEXT;
		m_4Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = TI_REN_TEXT;
		m_5Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = ZHUANRAN_TEXT;
		m_6Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = CIZHI_TEXT;
		
		UIEventListener.Get(m_1Button.gameObject).onClick = SendMail;
		UIEventListener.Get(m_2Button.gameObject).onClick = Chat;
		UIEventListener.Get(m_3Button.gameObject).onClick = UpJob;
		UIEventListener.Get(m_4Button.gameObject).onClick = Tiren;
		UIEventListener.Get(m_5Button.gameObject).onClick = ZhuanRang;
		UIEventListener.Get(m_6Button.gameObject).onClick = QuitJob;
	}

	/// <summary>
	/// Only mail and chat are shown and rebound. Buttons 3 to 6 are hidden, with their old captions
	/// and handlers left as they were.
	/// </summary>
	private void LevelVsLevelMenu()
	{
		m_1Button.gameObject.SetActive(true);
		m_2Button.gameObject.SetActive(true);
		m_3Button.gameObject.SetActive(false);
		m_4Button.gameObject.SetActive(false);
		m_5Button.gameObject.SetActive(false);
		m_6Button.gameObject.SetActive(false);
		
		
		
		UIEventListener.Get(m_1Button.gameObject).onClick = SendMail;
		UIEventListener.Get(m_2Button.gameObject).onClick = Chat;
	}
	
	/// <summary>
	/// Viewer with a lower job than the member: mail, chat, and button 6 relabelled for Tanhe,
	/// which only shows a notice. Handlers for buttons 3 to 5 are rebound, although those buttons
	/// stay hidden.
	/// </summary>
	private void LowVSHeightMenu()
	{
		m_1Button.gameObject.SetActive(true);
		m_2Button.gameObject.SetActive(true);
		m_3Button.gameObject.SetActive(false);
		m_4Button.gameObject.SetActive(false);
		m_5Button.gameObject.SetActive(false);
		m_6Button.gameObject.SetActive(true);
		
		m_6Button.transform.FindChild(BUTTON_TEXT).GetComponent<UILabel>().text = TANHE_TEXT;
		
		
		UIEventListener.Get(m_1Button.gameObject).onClick = SendMail;
		UIEventListener.Get(m_2Button.gameObject).onClick = Chat;
		UIEventListener.Get(m_3Button.gameObject).onClick = UpJob;
		UIEventListener.Get(m_4Button.gameObject).onClick = Tiren;
		UIEventListener.Get(m_5Button.gameObject).onClick = ZhuanRang;
		UIEventListener.Get(m_6Button.gameObject).onClick = Tanhe;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
