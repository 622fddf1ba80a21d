/*
 * Shows the members of the group held by m_armyGroupUI as one item per member under
 * m_scrollViewRoot, laid out by m_grid. OpenUI builds the items before showing the panel, and
 * CloseUI destroys them. m_list is the same list object as the data's member list, so sorting it
 * reorders the shared data too.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 由于增加了一个成员列表的滑动条，其余UI基本重新设计。
/// </summary>
public class ArmyGroupMemberListUI : MonoBehaviour {
	//军团UI加载入口的公共类，主要处理的机制，不适合过多修改
	public ArmyGroupUI m_armyGroupUI;
	//成员数据对象
	public GameObject m_itemFab;
	//当前显示个数
	private int m_curShowCount;
	//最大显示数
	public int m_maxCount;
	//列表容器
	public Transform m_scrollViewRoot;
	//UIGrid
	public UIGrid m_grid;
	//军团人数，在军团列表中去掉，从滑动条里增加。
	public UILabel m_numberLabel;
	
	public float m_tishiWaitTime = 3f;
	//是否满员
	private bool m_isFull;
	//军团当前人数列表
	private List<ArmyGroupMemberData> m_list;
	//职位设置UI
	public AGMemberSetUI m_setUI;
	//打开UI
	public void OpenUI()
	{
		ShowList();
		gameObject.SetActive(true);
	}
	//关闭UI
	public void CloseUI()
	{
		ClearData();
		gameObject.SetActive(false);
	}
	//清理数据
	public void ClearData()
	{
		m_maxCount = 0;
		// Destroying the children removes every item, so the next ShowList does not add a second
		// copy of each member.
		Util.DestoryChilds(m_scrollViewRoot);
		m_grid.enabled = true;
	}
	//显示列表
	public void ShowList()
	{
		m_list = m_armyGroupUI.m_data.m_merberDatas;
		//排序
		m_list.Sort(ArmyGroupMemberData.SortByJob);
		//刷新显示数量
		m_maxCount = m_armyGroupUI.m_data.m_merberDatas.Count;
		
		//创建显示个数
		for(int i = m_curShowCount; i <m_maxCount; i ++)
		{
			var obj = Instantiate(m_itemFab) as GameObject;
			//显示容器，容器里需添加grid
			obj.transform.parent = m_scrollViewRoot;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			//赋值
			AGMemberItemUI tData = obj.GetComponent<AGMemberItemUI>();
			ArmyGroupMemberData mm = m_list[i];
			tData.ShowData(mm, this);
		}
		m_numberLabel.text = "" + m_maxCount;
        // Reposition lays out the new children in the grid, which follows the job order set by the
        // sort.
        m_grid.Reposition();
	}
	//更新成员列表的UI（当成员有变化时更新）
	public void UpdataListUI()
	{
	}
	//一键发送军团全体
	public void SendAllEmail()
	{
		MessageControl.Instance.ShowMailSendUI(1, m_armyGroupUI.m_data.m_name);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//切频道处理
	public void OnReturnUI()
	{
		CloseUI();
		// Closing clears the items before the info view of m_haveUI is shown.
		m_armyGroupUI.m_haveUI.ShowInforUI();
	}
}
