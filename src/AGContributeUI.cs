/*
 * Lists army group members ranked by weekly contribution. ShowList sorts the group's shared member
 * list in place and adds one AGMemberJunxianItem row per member. CloseUI destroys the rows, so the
 * next OpenUI rebuilds them from the current data.
 */
using UnityEngine;
using System.Collections.Generic;

public class AGContributeUI : MonoBehaviour {

	public ArmyGroupUI m_armyGroupUI;
	public GameObject m_itemFab;
	public int m_maxCount = 0;
	public Transform m_scrollViewRoot;
	public UIGrid m_grid;
	public float m_tishiWaitTime = 3;

	public UILabel m_numberLabel;

	private int m_curShowCount = 0;
	private List<ArmyGroupMemberData> m_list;

	public void ShowList()
	{
		
		m_maxCount = m_armyGroupUI.m_data.m_merberDatas.Count;

		m_list = m_armyGroupUI.m_data.m_merberDatas;
		// m_list is the same object as m_merberDatas, so this in-place sort also reorders the
		// member list every other screen reading the group data sees.
		m_list.Sort(ArmyGroupMemberData.SortByWeekContb);

		
		// m_curShowCount stays 0, so every member gets a row on each call.
		for (int i = m_curShowCount; i < m_maxCount; i ++)
		{
			GameObject item = Instantiate(m_itemFab) as GameObject;
			item.transform.parent = m_scrollViewRoot;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			AGMemberJunxianItem memberItemUI = item.GetComponent<AGMemberJunxianItem>();
			ArmyGroupMemberData memberData = m_list[i];
			bool isEnter = false;
			memberItemUI.ShowData(memberData);
		}
		m_grid.Reposition();
	}

	public void OpenUI()
	{
		ShowList();
		gameObject.SetActive(true);
	}

	public void CloseUI()
	{
		ClearData();
		gameObject.SetActive(false);
	}

	public void ClearData()
	{
		m_maxCount = 0;
		Util.DestoryChilds(m_scrollViewRoot);
		m_grid.enabled = true;
	}
	
	public void OnReturnUI()
	{
		CloseUI();
		m_armyGroupUI.m_haveUI.ShowInforUI();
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
