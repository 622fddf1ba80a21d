/*
 * Opens the window: InitData shows it, sets the title, fills the garrison list and hooks the close
 * object to CloseUI, which deactivates the window.
 */
using UnityEngine;

public class JuntuanArmyUI : MonoBehaviour {

	public CommonBgUI m_CommonBgUI;
	public JuntuanArmyContent m_JuntuanArmyContent;
	
	public void InitData()
	{
		ShowUI ();
		Init ();
		
		UIEventListener.Get (m_CommonBgUI.m_CloseObj).onClick = OnCloseClick;
	}
	
	void Init ()
	{
		m_CommonBgUI.m_MainTitle.text = "友军部队";
		m_JuntuanArmyContent.InitData ();
	}
	
	void OnCloseClick(GameObject gobj)
	{
		CloseUI ();
	}
	
	public void ShowUI()
	{
		if (!gameObject.activeSelf) {
			NGUITools.SetActive (gameObject, true);
		}
	}
	
	public void CloseUI()
	{
		
		NGUITools.SetActive (gameObject, false);
	}
}
