/*
 * List of technology halls. OpenUI calls Init, which builds the rows from m_fab the first time,
 * then refreshes each row's titles, level and progress from User.s_armyGroupData. A row click
 * hides the list and opens the detail panel for that hall's type.
 */
using UnityEngine;

public class AGSCListUI : MonoBehaviour {
	
	public ArmyGroupUI m_armyGroupUI;
	
	public AGSCItemInforUI m_inforUI;
	
	public AGScItemUI[] m_list;
	public UIGrid m_grid;
	public GameObject m_fab;
	
	public void OpenUI()
	{
		Init();
		gameObject.SetActive(true);
	}
	
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
	
	public void UpdataListUI()
	{
	}	
	
	private int m_curShowCount; // 当前显示的item数量
	private bool m_isFull; 
	
	private void Init()
	{
		// Rows are created only while the array is empty, so later opens reuse them. Slot 0 is
		// never instantiated: with S_SC_COUNT at 11, rows fill slots 1 to 10.
		if(m_list.Length == 0)
		{
			m_list = new AGScItemUI[ArmyGroupData.S_SC_COUNT];
			for(int i = 1;i< ArmyGroupData.S_SC_COUNT ;i++)
			{
				GameObject go = Object.Instantiate(m_fab) as GameObject;
				go.transform.parent = m_grid.gameObject.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				
				m_list[i] = go.GetComponent<AGScItemUI>();
			}
			// Lays out the new children once, after all of them are parented.
			m_grid.Reposition();
		}
			
		for(int i =1; i< ArmyGroupData.S_SC_COUNT; i++)
		{	
			AGScItemUI sv = m_list[i];
			
			string upTitle = ResStrData.GetString(329 +(i - 1));
			AGScData data = User.s_armyGroupData.m_scDatas[i];
			int level = data.m_level;
			string downTitle= ResStrData.GetString(340 +(i - 1));
			// The type passed to the row is the slot plus one; slot 1 gives type 2, which
			// AGSCItemInforUI maps back to m_scDatas[1].
			int index = i+1;
			sv.InitStr(upTitle,downTitle,index,OnClickItem);
			sv.SetData(level, data.m_curExp,data.m_curExp+ data.m_nextExp);
		}
	}
	
	/// <summary>
	/// Hides the list and shows the group screen's function menu.
	/// </summary>
	public void OnReturnUI()
	{
		CloseUI();
		m_armyGroupUI.m_haveUI.ShowFunctionUI();
	}
	
	private void OnClickItem(int type)
	{
		CloseUI();
		m_inforUI.OpenUI(type);
	}
}
