/*
 * Lists the player's garrison queues. Init rebuilds one JuntuanDefendItem for each entry of
 * User.m_userTaskExecuteData.m_MyGarrisonQueueDataList and updates the count label. InitData also
 * lays out the table and resets the scroll view. While the object is enabled, the network's
 * garrison status event triggers RefreshUI.
 */
using UnityEngine;
using System.Collections.Generic;
public class JuntuanArmyContent : MonoBehaviour {

	public JuntuanDefendItem m_JuntuanDefendPrefab;
	public UIScrollView m_ScrollView;
	public UITable m_Table;
	public UILabel m_ArmyInfo;
	private List<ArmyQueueData> _myGarrisonQueueDataList;
	private List<JuntuanDefendItem> _myGarrisonDenfedList = new List<JuntuanDefendItem>();
	/// <summary>
	/// Set only at the end of InitData, so status events that arrive before then cause no refresh.
	/// </summary>
	private bool _isStart;
	public void InitData()
	{
		Init ();

		RepositionTable ();
		_isStart = true;
	}
	
	public void RefreshUI()
	{
		// Also skipped while the object is inactive. Reposition runs immediately here rather than
		// through the deferred repositionNow flag.
		if (_isStart && gameObject.activeSelf) {

			Init();
			m_Table.Reposition();
		}
	}
	
	void OnEnable()
	{
		NetManager.Instance.TaskArmyNet.onGarrisonStatus += OnStatusCallBack;
	}
	
	void OnDisable()
	{
		if(NetManager.Instance!=null)
		{
			NetManager.Instance.TaskArmyNet.onGarrisonStatus -=OnStatusCallBack;
		}
	}
	
	void OnStatusCallBack(int opt)
	{
		RefreshUI ();
	}
	void Init()
	{
		_myGarrisonQueueDataList = User.m_userTaskExecuteData.m_MyGarrisonQueueDataList;
		// Old rows are destroyed before new ones are added, so repeated refreshes do not duplicate
		// entries.
		ClearDefendList ();
		for (int i = 0; i < _myGarrisonQueueDataList.Count; i++) {
			
			
			ArmyQueueData armyQueueData = _myGarrisonQueueDataList[i];
			
			GameObject obj = NGUITools.AddChild (m_Table.gameObject, m_JuntuanDefendPrefab.gameObject);
			
			JuntuanDefendItem armyContentItem = obj.GetComponent<JuntuanDefendItem>();
			armyContentItem.InitData (armyQueueData, i);
			
			_myGarrisonDenfedList.Add(armyContentItem);
		}
		// The count is shown against a fixed maximum of 5.
		m_ArmyInfo.text = string.Format ("驻防部队：{0}/{1}", _myGarrisonQueueDataList.Count, 5);
	}
	
	void RepositionTable ()
	{
		// The scroll view is reset only after the table has laid out its new children.
		m_Table.onReposition = RepositionScrollView;
		m_Table.repositionNow = true;
	}
	
	void RepositionScrollView ()
	{
		m_ScrollView.ResetPosition ();
	}
	
	/// <summary>
	/// Linear search by queue id; returns the first match, or null if none matches.
	/// </summary>
	JuntuanDefendItem GetDefendInList(int queueId)
	{
		for(int i=0;i<_myGarrisonDenfedList.Count;i++)
		{
			if(_myGarrisonDenfedList[i].m_QueueId == queueId)
			{
				return _myGarrisonDenfedList[i];
			}
		}
		
		return null;
	}
	
	void ClearDefendList()
	{
		for(int i=0;i<_myGarrisonDenfedList.Count;i++)
		{
			if(_myGarrisonDenfedList[i].gameObject !=null)
				NGUITools.Destroy(_myGarrisonDenfedList[i].gameObject);
		}
		
		_myGarrisonDenfedList.Clear ();
	}
}
