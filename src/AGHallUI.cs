/*
 * Shows the army group's name, level and experience, and sets up one AGHallItemUI per resource.
 * Each row's offer tier is chosen by how many donations of that resource were already made. When a
 * donation request's callback fires, the panel is reopened to refresh.
 */
using UnityEngine;

public class AGHallUI : MonoBehaviour {

	public const int MAX_OFFSET_COUNT = 6;
	
	public ArmyGroupUI m_ui;
	public UILabel m_name;



	public UILabel m_level;

	public UILabel m_upNeed;

	public UILabel m_curExp;
	public int[] m_offetCount;

	public AGHallItemUI[] m_items;

	public void OpenUI()
	{
		m_offetCount = User.s_armyGroupData.m_juanxianCount;
		int rank = User.s_armyGroupData.m_rank;

		m_name.text = User.s_armyGroupData.m_name;
		m_level.text = "LV" + User.s_armyGroupData.m_rank;
		
		m_curExp.text = "" + User.s_armyGroupData.m_curExp;
		m_upNeed.text = "" + User.s_armyGroupData.m_nextExp;
		
		for(int i = 0; i < m_items.Length; i++)
		{
			// Donation counts are read from index 1 on, so item i uses count i + 1.
			int temp = m_offetCount[i + 1];
			// At the cap of 6 there is no next tier, so tier index 5 is shown with count 6, which
			// hides its donate button.
			if(temp == 6)
			{
				m_items[i].SetData(m_ui.m_offerDatas[temp - 1],temp);
			}
			else
			{
				m_items[i].SetData(m_ui.m_offerDatas[temp],temp);
			}
		}
		gameObject.SetActive(true);
		
	}
	
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}

	public void UpExp(ResourceType type,long number)
	{
		switch(type)
		{
		case ResourceType.Gold:
			break;
		}
		if(DEBUG_TRACE.IS_TEST_JUAN_XIAN)
		{
			m_ui.m_net.StartUpTech(1,(int)type,number,UpExpCallBack);
		}
	}

	public void UpExpCallBack()
	{
		OpenUI();
	}

	public void OnReturnUI()
	{
		CloseUI();
		m_ui.m_haveUI.ShowFunctionUI();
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
