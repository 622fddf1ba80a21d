/*
 * Shows one leaderboard in pages of up to 20 rows. OpenUI requests page 0 through RankNet when no
 * rows are loaded. RankNet appends the returned rows to m_listData, sets m_maxCount and m_page,
 * and calls ShowList. A full page adds a next-page row, whose click asks for page m_page + 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankListUI : MonoBehaviour
{
	public const int MAX_LIST_COUNT = 20;

	public enum RANK_TYPE
	{
		POWER = 0,	//战力排行榜
		LEVEL,		//等级排行榜
		RONGYV,		//荣誉排行榜
		JJC,		//竞技场排行榜
		JJC_LIST,	//竞技场列表
	}
	
	public RankNet m_net;
	public GameObject m_itemFab;
	public int m_maxCount = 0;
	public Transform m_scrollViewRoot;
	public UIGrid m_grid;
	public List<RankMemberData> m_listData;
	public float m_tishiWaitTime = 3;
	public UIToggle m_toggle;
	public RANK_TYPE m_type;
	private RankListItemUI m_nextButton;


	public int m_page = 0;
	public int m_curCount = 0;


	public void OpenUI()
	{
		m_page = 0;
		// m_maxCount is 0 until a page arrives or after ClearData, so reopening a loaded board
		// sends no request.
		if(m_maxCount == 0)
		{
			// When the network flag is closed, only the arena board skips the request.
			if(!ArnaMenu.IS_CLOSE_NETWORK)
			{
				m_net.StartGetRankData((int)m_type,m_page,this);
			}
			else if(m_type != RANK_TYPE.JJC)
			{
				m_net.StartGetRankData((int)m_type,m_page,this);
			}
		}
		gameObject.SetActive(true);
		if(m_toggle != null && !m_toggle.value)
		{
			m_toggle.value = true;
		}
	}

	public void CloseUI()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// m_listData grows across pages; the rows shown are its last m_maxCount entries. Row 0 reuses
	/// the previous next-page button so it does not stay at the end of the list.
	/// </summary>
	public void ShowList()
	{
		for (int i = 0; i < m_maxCount; i ++)
		{
			GameObject item;
			if(i == 0 && m_nextButton != null)
			{
				item = m_nextButton.gameObject;
			}
			else
			{
				item = Instantiate(m_itemFab) as GameObject;
				item.transform.parent = m_scrollViewRoot;
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;
			}
			RankListItemUI playerLvExpItemUI = item.GetComponent<RankListItemUI>();
			// For example, after pages 0 and 1 of 20 rows each, Count is 40 and the rows read
			// indices 20 to 39.
			RankMemberData memberData = m_listData[m_listData.Count - m_maxCount + i];
			playerLvExpItemUI.ShowData(memberData,m_type);
		}
		// A page shorter than 20 rows, such as 7, adds no next-page row, which ends the paging.
		if(m_maxCount == MAX_LIST_COUNT)
		{
			GameObject item = Instantiate(m_itemFab) as GameObject;
			item.transform.parent = m_scrollViewRoot;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			m_nextButton = item.GetComponent<RankListItemUI>();
			
			UIEventListener.Get(m_nextButton.m_button.gameObject).onClick = NextPage;
			m_nextButton.SetButton();
		}
		m_grid.Reposition();
	}

	public void ClearData()
	{
		m_maxCount = 0;
		Util.DestoryChilds(m_scrollViewRoot);
		m_grid.enabled = true;
	}

	//下一页
	public void NextPage(GameObject obj)
	{
		// m_page changes only when RankNet handles a successful response.
		m_net.StartGetRankData((int)m_type,m_page + 1,this);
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
