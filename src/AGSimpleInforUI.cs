/*
 * Scrollable list panel tied to the group screen. OpenUI runs ShowList, which reads the member
 * count and repositions the grid. AddItemData adds one AGInforItem row per chat message under
 * m_scrollViewRoot, and OpenInforUI hands a message to the chat info panel. ClearData destroys all
 * rows and resets the count.
 */
using UnityEngine;

public class AGSimpleInforUI : MonoBehaviour {


	public ArmyGroupUI m_armyGroupUI;
	
	public GameObject m_itemFab;
	
	/// <summary>
	/// Set from the member count in ShowList and reset to 0 by ClearData.
	/// </summary>
	public int m_maxCount ;
	
	public Transform m_scrollViewRoot;
	
	public UIGrid m_grid;
	
	private int m_curShowCount; // 当前显示的item数量
	private bool m_isFull; 
	
	public ChatInforUI m_inforUI;
	public float m_tishiWaitTime = 3.0f;//3秒提示两个时间都出来
	
	public void OpenUI()
	{
		ShowList();
		
		gameObject.SetActive(true);
	}
	
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
	
	public void ClearData()
	{
		m_maxCount = 0;
		Util.DestoryChilds(m_scrollViewRoot);
		m_grid.enabled = true;
	}
	
	public void ShowList()
	{
		m_maxCount = m_armyGroupUI.m_data.m_merberDatas.Count;
		for(int i = m_curShowCount ; i < m_maxCount ;i++)
		{
		}
		m_grid.Reposition();
	}
	
	public void AddItemData(ChatMessage message)
	{
		// New rows are parented to the scroll root with unit scale and zero local position; the
		// grid is not repositioned here.
		GameObject go = Object.Instantiate(m_itemFab) as GameObject;
		go.transform.parent = m_scrollViewRoot;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		
		AGInforItem item =  go.GetComponent<AGInforItem>();
		// Passing this panel gives the row a reference back to it.
		item.SetData(message,this);
	}	
	
	public void UpdataListUI()
	{
	}
	
	public void ShowArmyInfor()
	{
	}	
	
	public void ShowPeopleInfor()
	{
	}
	
	public void OpenInforUI(ChatMessage message)
	{
		m_inforUI.OpenUI(message);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
