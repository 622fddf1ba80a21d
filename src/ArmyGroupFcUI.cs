/*
 * Function hub of the group screen. Each Show method hides the summary object and the left toggle,
 * then opens one sub-panel; OpenUI shows them again. CloseUI closes all four sub-panels before
 * hiding itself, and the defence entry opens a separate UI through MessageControl.
 */
using UnityEngine;

public class ArmyGroupFcUI : MonoBehaviour {
		
	public ArmyGrupHaveUI m_haveUI;	
	public GameObject m_inforUI;
	public AGHallUI m_hallUI;
	//军团科技馆
	public AGSCListUI m_scListUI;
	public AGSCItemInforUI m_itemInforUI;
	public AGInformationUI m_informationUI;
	
	public void OpenUI()
	{
		gameObject.SetActive(true);
		
		m_inforUI.SetActive(true);
		m_haveUI.SetLeftToggle(true);
	}
	
	public void CloseUI()
	{
		m_hallUI.CloseUI();
		m_informationUI.CloseUI();
		m_scListUI.CloseUI();
		m_itemInforUI.CloseUI();
		
		gameObject.SetActive(false);
	}	
	
	public void ShowAGHall()
	{
		m_haveUI.SetLeftToggle(false);
		m_inforUI.SetActive(false);
		m_hallUI.OpenUI();
	}
	
	public void ShowInfor()
	{
		m_haveUI.SetLeftToggle(false);
		m_inforUI.SetActive(false);
		m_informationUI.OpenUI();
	}
	
	public void ShowArmyDefance()
	{
		MessageControl.Instance.ShowJuntuanGarrisonOptionUI();
	}
	
	public void ShowAGSCUI()
	{
		m_haveUI.SetLeftToggle(false);
		m_inforUI.SetActive(false);
		m_scListUI.OpenUI();
	}
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
