/*
 * Acts as the hub for the activity list. Showing either detail panel hides the list itself.
 * Closing the list also closes both detail panels, and their own close buttons reopen this list.
 */
using UnityEngine;

public class ActivityListUI : MonoBehaviour {
	
	public ActFirstGoldUI m_fistGoldUI;
	public ActGrowUI m_growUI;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OpenUI(){
		this.gameObject.SetActive(true);
	}
	
	public void CloseUI(){
		
		this.m_fistGoldUI.CloseUI();
		this.m_growUI.CloseUI();
		
		this.gameObject.SetActive(false);
	}
	
	public void ShowFirstGoldUI(){
		this.gameObject.SetActive(false);
		
		this.m_fistGoldUI.OpenUI();
		this.m_growUI.CloseUI();
	}
	
	public void ShowGrowUI(){
		this.gameObject.SetActive(false);
		
		this.m_fistGoldUI.CloseUI();
		this.m_growUI.OpenUI();
	}
}
