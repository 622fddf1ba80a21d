/*
 * Shows one garrison queue's army details in a panel and sends the accept, cancel and return
 * choices to the server. InitData stores the queue, activates the panel, builds the labels and one
 * item row per army entry, then wires the buttons. RefreshUI later re-reads the queue from
 * User.m_userTaskExecuteData by its id and rebuilds the panel. The onGarrisonStatus subscription
 * follows the panel's enabled state, so status replies close or refresh it only while it is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class JuntuanArmyInfoUI : MonoBehaviour 
{	
	public TaskArmyInfoItem m_TaskArmyItemPrefab;
	public CommonBgUI m_CommonBgUI;
	public UILabel m_LabelArmyStatus;
	public UILabel m_LabelArmyTime;
	public UILabel m_LabelArmyRes;
	public UIButton m_ButtonAccept;
	public UIButton m_ButtonCancel;
	public UIButton m_ButtonBack;
	public UILabel m_LabelAccept;
	public UILabel m_LabelCancel;
	public UILabel m_LabelBack;
	public UILabel m_LabelTitle;
	public UITable m_Table;
	
	private ArmyQueueData _queueData;
	private List<TaskArmyInfoItem> _taskArmyItemList;
	
	/// <summary>
	/// Set once InitData has run. Until then RefreshUI does nothing, so a status reply cannot
	/// rebuild the panel before a queue has been stored.
	/// </summary>
	private bool _isStart;
	
	public void InitData(ArmyQueueData data)
	{
		_queueData = data;
		ShowUI();
		Init();
		_isStart = true;
		UIEventListener.Get(this.m_CommonBgUI.m_CloseObj).onClick = OnCloseButtonClick;
		UIEventListener.Get(m_ButtonAccept.gameObject).onClick = OnAcceptClick;
		UIEventListener.Get(m_ButtonCancel.gameObject).onClick = OnCancelClick;
		UIEventListener.Get(m_ButtonBack.gameObject).onClick = OnBackClick;
	}
	
	public void RefreshUI()
	{
		if(_isStart && this.gameObject.activeSelf)
		{
			// Replaces the cached queue with the current copy, looked up by the same queue id.
			_queueData = User.m_userTaskExecuteData.GetMyGarrisonQueueData(_queueData.ququeId);
			Init();
		}
	}

	private void Init()
	{
		m_CommonBgUI.m_MainTitle.text = "部队详情";
		
		string stage = string.Empty;
		// Stages outside 1 to 4 leave the status text empty and keep whatever button state was set
		// before.
		switch(_queueData.Stage)
		{
		case 1:
			stage = "驻军";
			SetButtonActive(false,true);
			break;
		case 2:
			stage = "驻军";
			SetButtonActive(true,true);
			break;
		case 3:
			stage = "驻军";
			SetButtonActive(true,false);
			break;
		case 4:
			stage = "返回";
			SetButtonActive(false,true);
			break;
		
		}
		m_LabelArmyStatus.text = string.Format("驻军状态：{0}",stage);
		
		string time = Util.ConvertIntToHMSString(_queueData.RemainingTime);
		m_LabelArmyTime.text = string.Format("剩余时间：{0}",time);
		
		m_LabelArmyRes.text = string.Format("载重：{0}",Util.ConvertIntToKMGString(_queueData.load));
		
		m_LabelTitle.text = "部队";
		
		// Old rows are destroyed before new ones are made, so a refresh never stacks duplicate
		// rows.
		ClearArmyItem();
		_taskArmyItemList = new List<TaskArmyInfoItem>();
		
		for(int i=0;i<_queueData.armyDataList.Count;i++)
		{
			GameObject gobj = (GameObject)Instantiate(m_TaskArmyItemPrefab.gameObject);
			// Setting the parent this way keeps the world transform. The local position and scale
			// are reset so UITable lays the row out from a clean origin.
			gobj.transform.parent = m_Table.transform;
			gobj.transform.localPosition = Vector3.zero;
			gobj.transform.localScale = Vector3.one;
			TaskArmyInfoItem item = gobj.GetComponent<TaskArmyInfoItem>();
			item.InitData(_queueData.armyDataList[i]);
			_taskArmyItemList.Add(item);
		}
		// Asks UITable to reposition its children on its next update, after all rows have been
		// added.
		m_Table.repositionNow = true;
	}
	
	private void ClearArmyItem()
	{
		if(_taskArmyItemList != null)
		{
			for(int i=0;i<_taskArmyItemList.Count;i++)
			{
				if(_taskArmyItemList[i] != null)
				{
					NGUITools.Destroy(_taskArmyItemList[i].gameObject);
				}
			}
			_taskArmyItemList.Clear();
		}
	}
	
	/// <summary>
	/// enable sets whether accept and back can be clicked. isActive shows accept and hides cancel,
	/// or the reverse, so exactly one of the two is visible, and back is always visible. For
	/// example, stage 3 passes (true,false): cancel is shown, and back is clickable. Cancel's
	/// clickability is never changed here.
	/// </summary>
	private void SetButtonActive(bool enable,bool isActive)
	{
		m_ButtonAccept.isEnabled = enable;
		m_ButtonBack.isEnabled = enable;
		NGUITools.SetActive(m_ButtonAccept.gameObject,isActive);
		NGUITools.SetActive(m_ButtonCancel.gameObject,!isActive);
		NGUITools.SetActive(m_ButtonBack.gameObject,true);
	}
	
	private void OnAcceptClick(GameObject gobj)
	{
		// The third argument is the chosen action: 1 here for accept, 2 for cancel, 0 for return.
		NetManager.Instance.TaskArmyNet.RequestGarrionStatusSet(_queueData.ququeId,1,1);
	}
	private void OnCancelClick(GameObject gobj)
	{
		NetManager.Instance.TaskArmyNet.RequestGarrionStatusSet(_queueData.ququeId,1,2);
	}
	private void OnBackClick(GameObject gobj)
	{
		NetManager.Instance.TaskArmyNet.RequestGarrionStatusSet(_queueData.ququeId,1,0);
	}
	
	private void OnEnable()
	{
		// Subscribing on enable and unsubscribing on disable keeps a hidden panel from reacting.
		// The null check in OnDisable covers NetManager.Instance already being null.
		NetManager.Instance.TaskArmyNet.onGarrisonStatus += OnStatusCallBack;
	}
	
	private void OnDisable()
	{
		if(NetManager.Instance!=null)
		{
			NetManager.Instance.TaskArmyNet.onGarrisonStatus -= OnStatusCallBack;
		}
	}
	
	private void OnStatusCallBack(int opt)
	{
		// A reply of 0 closes the panel, and 1 or 2 rebuilds it from fresh data. Any other value
		// is ignored.
		if(opt == 0)
		{
			CloseUI();
		}
		else if(opt == 1
			||opt == 2)
		{
			RefreshUI();
		}
	}
	
	
	
	private void OnCloseButtonClick(GameObject gobj)
	{
		CloseUI();
	}
	
	public void ShowUI()
	{
		if(!NGUITools.GetActive(gameObject))
		{
			NGUITools.SetActive(gameObject,true);
		}
	}
	
	public void CloseUI()
	{	
		NGUITools.SetActive(gameObject,false);		
	}
	
}
