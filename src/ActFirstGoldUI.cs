using UnityEngine;

public class ActFirstGoldUI : MonoBehaviour {
	
	public ActivityListUI m_listUI;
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
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Returns to the activity list, which is hidden while this panel is open.
	/// </summary>
	public void OnCloseClick(){
		this.CloseUI();
		this.m_listUI.OpenUI();
	}
}
