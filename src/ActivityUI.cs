/*
 * Switches between three tab panels: the activity list, the day panel and the announcement panel.
 * Each Show call opens one panel and closes the other two.
 */
using UnityEngine;

public class ActivityUI : MonoBehaviour {
	
	public UIToggle m_toggle_1;
	public UIToggle m_toggle_2;
	public UIToggle m_toggle_3;
	
	public ActivityListUI m_listUI;
	public ActDayUI m_dayUI;
	public AnnUI m_annUI;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OpenUI(){
		
		// Resets the tabs to the first one before activating, so reopening always lands on the
		// list panel that ShowActListUI opens below.
		this.m_toggle_1.value = true;
		this.m_toggle_2.value = false;
		this.m_toggle_3.value = false;
		
		this.gameObject.SetActive(true);
		
		this.ShowActListUI();
	}
	
	public void CloseUI(){
		this.gameObject.SetActive(false);
	}
	
	public void ShowActListUI(){
		this.m_listUI.OpenUI();
		this.m_dayUI.CloseUI();
		this.m_annUI.CloseUI();
	}
	
	public void ShowActDayUI(){
		this.m_listUI.CloseUI();
		this.m_dayUI.OpenUI();
		this.m_annUI.CloseUI();
	}
	
	public void ShowAnnUI(){
		this.m_listUI.CloseUI();
		this.m_dayUI.CloseUI();
		this.m_annUI.OpenUI();
	}
}
