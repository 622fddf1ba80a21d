/*
 * An army group information screen with two tabs, each an AGSimpleInforUI. Opening the screen and
 * each tab switch send a fresh information request, passing this screen to the network layer.
 * Closing clears both tabs.
 */
using UnityEngine;

public class AGInformationUI : MonoBehaviour {
	

	public ArmyGroupUI m_ui;
	public AGSimpleInforUI m_inforUI_1;
	public AGSimpleInforUI m_inforUI_2;
	public UIToggle m_toggle1;
	public UIToggle m_toggle2;
	
	public void OpenUI()
	{
		gameObject.SetActive(true);
		UpdataList();
		// Resets the toggles to the first tab so the highlighted toggle matches the tab shown.
		m_toggle1.value = true;
		m_toggle2.value = false;
		m_inforUI_1.OpenUI();
		m_inforUI_2.CloseUI();
	}
	
	public void CloseUI()
	{
		m_inforUI_1.ClearData();
		m_inforUI_2.ClearData();
		m_inforUI_1.CloseUI();
		m_inforUI_2.CloseUI();
		gameObject.SetActive(false);
	}

	public void ShowArmyInfor()
	{
		UpdataList();
		m_inforUI_1.OpenUI();
		m_inforUI_2.CloseUI();
	}

	public void ShowPeoPleInfor()
	{
		UpdataList();
		m_inforUI_2.OpenUI();
		m_inforUI_1.CloseUI();
	}

	public void UpdataList()
	{
		m_ui.m_net.StartAGInformationData(this);
	}
	
	public void OnReturnUI()
	{
		CloseUI();
		m_ui.m_haveUI.ShowFunctionUI();
	}
	
	// Use this for initialization
	void Start () 
	{

		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
