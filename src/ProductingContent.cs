/*
 * Lists a building's tank production queue as one row per queued entry, or an empty-state panel
 * with a jump button when the queue has none. InitData stores the factory UI, builds the rows,
 * wires the jump button and arms _isStart, so enable-time refreshes do nothing before it. Each
 * rebuild destroys the old rows before making new ones from the user's queue data, and disabling
 * the object also destroys them. Rows report cancel and speed-up choices back here, and those are
 * turned into network requests to the tank factory service.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductingContent : MonoBehaviour
{
	/// <summary>
	/// Row template, cloned once per queue entry by Init.
	/// </summary>
	public TankCreatingItemContent m_TankCreatingItemPrefab;

	public UIScrollView m_ScrollView;

	public UITable m_Table;

	public ProductingNoneUI m_NoneUI;

	[HideInInspector]
	public TankFactoryUI m_TankFactoryUI;

	/// <summary>
	/// Set by InitData; until then RefreshUI skips, because m_TankFactoryUI would still be unset.
	/// </summary>
	private bool _isStart;

	/// <summary>
	/// Rows made by the last Init, tracked so the next rebuild or a disable can destroy them.
	/// </summary>
	private List<TankCreatingItemContent> _creatingItemList = new List<TankCreatingItemContent>();

	private void OnDisable()
	{
		ClearItemData();
	}

	private void OnEnable()
	{
		RefreshUI();
	}

	/// <summary>
	/// Must run before RefreshUI can do anything, since it supplies the factory UI that Init reads
	/// the building id from.
	/// </summary>
	public void InitData(TankFactoryUI tankFactoryUI)
	{
		m_TankFactoryUI = tankFactoryUI;
		Init();
		UIEventListener.Get(m_NoneUI.m_DirectButton.gameObject).onClick = OnDirectClick;
		_isStart = true;
	}

	public void RefreshUI()
	{
		if (_isStart && base.gameObject.activeSelf)
		{
			Init();
			// During guide step 6 the factory's close button is highlighted, so the guide moves on
			// from this tab.
			if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 6)
			{
				RectInt rectIntFromGobj = GuideControl.GetRectIntFromGobj(m_TankFactoryUI.m_BgUI.m_CloseObj, GuideCity.Instance.m_CityUICamera);
				GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, rectIntFromGobj, m_TankFactoryUI.m_BgUI.m_CloseObj);
			}
		}
	}

	/// <summary>
	/// Queue entries are looked up by the building instance id as a string; a null or empty list
	/// falls through to the empty-state panel.
	/// </summary>
	private void Init()
	{
		// Clears first so repeated refreshes don't stack duplicate rows under the table.
		ClearItemData();
		List<TankCreatingQueueData> queueDataList = m_TankFactoryUI._userTankData.GetQueueDataList(m_TankFactoryUI._building.m_data.m_instanceId.ToString());
		if (queueDataList != null && queueDataList.Count > 0)
		{
			NGUITools.SetActive(m_NoneUI.gameObject, false);
			for (int i = 0; i < queueDataList.Count; i++)
			{
				TankCreatingQueueData creatingQueueData = queueDataList[i];
				// Parent is set by hand, so position and scale are reset to keep the clone from
				// inheriting stray transform values.
				GameObject gameObject = (GameObject)Object.Instantiate(m_TankCreatingItemPrefab.gameObject);
				gameObject.transform.parent = m_Table.transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				TankCreatingItemContent component = gameObject.GetComponent<TankCreatingItemContent>();
				component.InitData(creatingQueueData);
				component.onCancelClick = OnCancelConfirm;
				component.onSpeedUpClick = OnSpeedUpComfirm;
				_creatingItemList.Add(component);
			}
			// Asks the UITable to lay out the new children again.
			m_Table.repositionNow = true;
		}
		else
		{
			NGUITools.SetActive(m_NoneUI.gameObject, true);
			// Fixed texts for the empty panel's message and its jump button.
			m_NoneUI.m_LabelText.text = "没有正在生产的坦克";
			m_NoneUI.m_DirectLabel.text = "立即前往";
		}
	}

	private void ClearItemData()
	{
		for (int i = 0; i < _creatingItemList.Count; i++)
		{
			// A row destroys its own GameObject when its countdown reaches zero, and Unity's
			// overloaded null check is true for destroyed objects, so those entries are skipped.
			if (_creatingItemList[i] != null)
			{
				NGUITools.Destroy(_creatingItemList[i].gameObject);
			}
		}
		// Emptied even when every entry was already destroyed, so the list holds only rows from
		// the next Init.
		_creatingItemList.Clear();
	}

	private void OnDirectClick(GameObject gobj)
	{
		// The jump button switches the factory UI to the production page.
		m_TankFactoryUI.ShowProductUI();
	}

	private void OnCancelConfirm(string instnId, string queueId)
	{
		SendProduceCancel(instnId, queueId);
	}

	/// <summary>
	/// Called by a row after the player confirmed and could afford the gold cost; builds a finish
	/// request for that building and queue entry.
	/// </summary>
	private void OnSpeedUpComfirm(string instnId, string queueId, int gold)
	{
		NetData_TankCreateFinish netData_TankCreateFinish = new NetData_TankCreateFinish();
		netData_TankCreateFinish.instance_id = instnId;
		netData_TankCreateFinish.instid = queueId;
		netData_TankCreateFinish.gold = 1;
		NetManager.Instance.TankFactoryNet.RequestTankCreateFinish(netData_TankCreateFinish, gold);
	}

	public void SendProduceCancel(string buildingid, string queueid)
	{
		NetData_TankCreateFinish netData_TankCreateFinish = new NetData_TankCreateFinish();
		netData_TankCreateFinish.instance_id = buildingid;
		netData_TankCreateFinish.instid = queueid;
		// The callback is set before the request so the factory UI handles the cancel reply.
		NetManager.Instance.TankFactoryNet.onTankCreateCancel = m_TankFactoryUI.OnCancelQueueTank;
		NetManager.Instance.TankFactoryNet.RequestTankCreateCancel(netData_TankCreateFinish);
	}
}
