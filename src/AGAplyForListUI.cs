/*
 * Shows the army group's pending join requests as a scrolling list, with one row per entry in the
 * group data's m_addDatas. OpenUI builds the rows before showing the panel, and CloseUI destroys
 * them, so each opening rebuilds the list from the current data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AGAplyForListUI : MonoBehaviour {

	public ArmyGroupUI m_armyGroupUI;
	public IList<int> m_addEnterData;
	public GameObject m_itemFab;
	public int m_maxCount = 0;
	public Transform m_scrollViewRoot;
	public UIGrid m_grid;
	public float m_tishiWaitTime = 3;
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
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
	
	public void ShowList()
	{
		
		// The row count comes from the shared group data, not from m_addEnterData; zero entries
		// builds no rows.
		m_maxCount = m_armyGroupUI.m_data.m_addDatas.Count;
		for (int i = 0; i < m_maxCount; i ++)
		{
			GameObject item = Instantiate(m_itemFab) as GameObject;
			item.transform.parent = m_scrollViewRoot;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			ApplyForItemUI applyForItemUI = item.GetComponent<ApplyForItemUI>();
			ArmyGroupAddEnterData addData = m_armyGroupUI.m_data.m_addDatas[i];
			applyForItemUI.ShowData(addData, this);
		}
		m_grid.Reposition();
	}

	public void ClearData()
	{
		m_maxCount = 0;
		// Rows are children of m_scrollViewRoot, so destroying its children undoes what ShowList
		// built.
		Util.DestoryChilds(m_scrollViewRoot);
		m_grid.enabled = true;
	}

	public void OnReturnUI()
	{
		CloseUI();
		m_armyGroupUI.m_haveUI.ShowInforUI();
	}
}
