/*
 * Lists the refit queue of one factory building. Init destroys old rows and reads the queue for
 * the building's instance id. It then spawns one TankCreatingItemContent per entry, or shows an
 * empty-state panel with a shortcut to the production tab. Rows raise cancel and speed-up
 * callbacks, which become network requests. OnEnable and RefreshUI rebuild only after InitData has
 * run once, and disabling the object destroys the rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefitingContent : MonoBehaviour
{
	
	public TankCreatingItemContent m_TankCreatingItemPrefab;
	public UIScrollView m_ScrollView;
	public UITable m_Table;
	public ProductingNoneUI m_NoneUI;
	
	private List<TankCreatingItemContent> _creatingItemList = new List<TankCreatingItemContent>();
	
	[HideInInspector]
	public RefitFactoryUI m_TankFactoryUI;
	
	/// <summary>
	/// InitData sets this flag; until then RefreshUI and OnEnable do nothing, because
	/// m_TankFactoryUI is not yet known.
	/// </summary>
	private bool _isStart;
	
	#region Unity Life

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDisable()
	{
		ClearItemData();
	}
	
	void OnEnable()
	{
		RefreshUI();
	}
	
	#endregion
	
	
	#region Init Logic

	public void InitData(RefitFactoryUI tankFactoryUI)
	{
		m_TankFactoryUI = tankFactoryUI;
		
		Init();

		UIEventListener.Get(m_NoneUI.m_DirectButton.gameObject).onClick = OnDirectClick;
		
		_isStart = true;
	}

	public void RefreshUI()
	{
		if(_isStart && this.gameObject.activeSelf)
		{
			Init();
		}
	}
	
	private void Init()
	{
		ClearItemData();
		
		// Queues are looked up by the building's instance id converted to a string.
		List<TankCreatingQueueData> list = m_TankFactoryUI._userTankData.GetQueueDataList(m_TankFactoryUI._building.m_data.m_instanceId.ToString());
		
		if(list != null && list.Count > 0)
		{
			NGUITools.SetActive(m_NoneUI.gameObject,false);
			
			for(int i = 0;i < list.Count;i++)
			{
				TankCreatingQueueData data = list[i];
				
				GameObject obj = (GameObject)GameObject.Instantiate(m_TankCreatingItemPrefab.gameObject);
				obj.transform.parent = m_Table.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				
				TankCreatingItemContent item = obj.GetComponent<TankCreatingItemContent>();
				
				item.InitData(data);

				item.onCancelClick  = OnCancelConfirm;
				item.onSpeedUpClick = OnSpeedUpComfirm;
						
				_creatingItemList.Add(item);
			}
			
		}
		else
		{
			NGUITools.SetActive(m_NoneUI.gameObject,true);
			
			// Empty-state texts read "no tanks in production" and "go now"; the button leads to
			// the production tab.
			m_NoneUI.m_LabelText.text = "没有正在生产的坦克";
			m_NoneUI.m_DirectLabel.text = "立即前往";
			
		}
		
		
		m_Table.repositionNow = true;
	}
	
	//清楚数据
	void ClearItemData()
	{
		// Entries may already be destroyed, hence the null check. The list is emptied afterwards
		// so a later call does not touch the same rows again.
		for(int i = 0;i < _creatingItemList.Count;i++)
		{
			if(_creatingItemList[i] != null)
			{
				NGUITools.Destroy(_creatingItemList[i].gameObject);
			}
		}
		_creatingItemList.Clear();
	}
	#endregion
	
	#region OnClickLogic
	
	private void OnDirectClick(GameObject gobj)
	{
		m_TankFactoryUI.ShowProductUI();
	}
	
	private void OnCancelConfirm(string instnId,string queueId)
	{
		SendProduceCancel(instnId,queueId);
	}
	
	private void OnSpeedUpComfirm(string instnId,string queueId,int gold)
	{
		SendProduceFinish(instnId,queueId,gold);
	}
	
	#endregion
	
	#region NetWork Logic
	
	/// <summary>
	/// 发送生产取消请求
	/// </summary>
	/// <param name="buildingid"></param>
	/// <param name="queueid"></param>
	public void SendProduceCancel(string buildingid, string queueid)
	{

		NetData_TankCreateFinish sendData = new NetData_TankCreateFinish();
		sendData.instance_id = buildingid;
		sendData.instid = queueid;
		// The cancel callback is set before the request so the reply is handled by the factory UI.
		NetManager.Instance.RefitFactoryNet.onTankCreateCancel = m_TankFactoryUI.OnCancelQueueTank;
		NetManager.Instance.RefitFactoryNet.RequestTankCreateCancel(sendData);	
		
	}
	
	/// <summary>
	/// 发送使用晶石请求
	/// </summary>
	/// <param name="buildingId"></param>
	/// <param name="queueId"></param>
	/// <param name="gold"></param>
	public void SendProduceFinish(string buildingId,string queueId,int gold)
	{	
		NetData_TankCreateFinish sendData = new NetData_TankCreateFinish();
		sendData.instance_id=buildingId;
		sendData.instid = queueId;
		sendData.gold = 1;		
		
		NetManager.Instance.RefitFactoryNet.RequestTankCreateFinish(sendData, gold);
	}
	
	#endregion
}
