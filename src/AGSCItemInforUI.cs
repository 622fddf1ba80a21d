/*
 * Detail panel for one technology hall. OpenUI reads the hall's data by type, fills the shared
 * AGScItemUI header and one AGHallItemUI row per donation slot. UpExp sends a donation, and its
 * callback reopens the panel with the same type to refresh it; closing returns to the list.
 */
using UnityEngine;

public class AGSCItemInforUI : MonoBehaviour {
	
	public const int MAX_OFFSET_COUNT = 6;
	
	public ArmyGroupUI m_ui;
	public AGScItemUI m_itemUI;
	public AGSCListUI m_listUI;
	
	public int[] m_offetCount;
	public AGHallItemUI[] m_items; 
	
	private AG_TECH_TYPE m_type;
	
	public void OpenUI(int type)
	{
		m_type = (AG_TECH_TYPE)type;
		// Type is 1-based against m_scDatas and offset by 2 against the string ids, matching
		// AGSCListUI. For example, list slot 1 passes type 2, which reads m_scDatas[1] and strings
		// 329 and 340.
		AGScData data = User.s_armyGroupData.m_scDatas[type-1];
		m_offetCount = data.m_juanxianCount;
		string upTitle = ResStrData.GetString(329 +(type-2));
		int level = data.m_level;
		string downTitle = ResStrData.GetString(340 +(type-2));
		m_itemUI.InitStr(upTitle,downTitle,type,OnClickClose);
		m_itemUI.SetData(level, data.m_curExp,data.m_curExp+ data.m_nextExp);
		
		for(int i = 0;i< m_items.Length;i++)
		{
			// Rows start at slot 1 of the counts array, so the array needs at least m_items.Length
			// + 1 entries.
			int index = m_offetCount[i+1];
			// A count equal to MAX_OFFSET_COUNT is clamped to the last entry: a count of 6 reads
			// m_offerDatas[5], while a count of 3 reads m_offerDatas[3].
			if(index == MAX_OFFSET_COUNT)
			{
				m_items[i].SetData(m_ui.m_offerDatas[index-1],index);
			}
			else
			{
				m_items[i].SetData(m_ui.m_offerDatas[index],index);
			}
		}
		
		gameObject.SetActive(true);
	}

	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
	
	public void UpExp(ResourceType type,long number )
	{
		m_ui.m_net.StartUpTech((int)m_type, (int)type,number, UpExpCallBack);
	}
	
	/// <summary>
	/// Refreshes the panel by reopening it with the stored type.
	/// </summary>
	public void UpExpCallBack()
	{
		OpenUI((int)m_type);
	}
	
	/// <summary>
	/// The int argument is ignored; the list is opened before this panel hides.
	/// </summary>
	public void OnClickClose(int i)
	{
		m_listUI.OpenUI();
		CloseUI();
	}
}
