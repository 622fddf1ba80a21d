/*
 * Runs the production page of the tank factory: a scrollable list with one item per tank from the
 * factory's limit table, and a detail panel for picking a count and starting production. InitData
 * loads the tank list, resets both panels to their list-showing state and builds the items; later
 * enables only refresh the existing items in place. Tapping an item hides the list and opens the
 * detail panel, whose own toggle button calls CloseTankInfo to come back. NetTankProduce is the
 * single exit to the server, with a local shortcut for guide step 5 and a queue-limit check from
 * the player's VIP level.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductionContent : MonoBehaviour
{
	public TankItemContent m_TankItemPrefab;

	public UIScrollView m_ProductionScrollView;

	public UITable m_ProductionTable;

	public TankCreationInfoContent m_TankCreationInfoContent;

	public BoxCollider2D m_ScrollViewBoxCollider;

	public GameObject m_CloseScrollView;

	public GameObject m_CloseTankInfo;

	/// <summary>
	/// Tank entries from the factory base data; item i in _TankItemList always shows entry i.
	/// </summary>
	private List<TankFactoryLimit> _TankInfoList;

	private List<TankItemContent> _TankItemList;

	[HideInInspector]
	public TankFactoryUI m_TankFactoryUI;

	/// <summary>
	/// Guards RefreshUI until InitData has loaded _TankInfoList and the factory UI.
	/// </summary>
	private bool isStart;

	private void Start()
	{
	}

	private void OnEnable()
	{
		RefreshUI();
	}

	/// <summary>
	/// Order matters: the tank list must be loaded before Reset and Init, and Init reads
	/// m_TankFactoryUI for the building data.
	/// </summary>
	public void InitData(TankFactoryUI tankFactoryUI)
	{
		m_TankFactoryUI = tankFactoryUI;
		TankFactoryBaseData tankFactoryBaseData = BuildBaseDataUtil.Inst.m_TankDataUtil.GetTankFactoryBaseData();
		_TankInfoList = tankFactoryBaseData.m_TankLimitList;
		Reset();
		Init();
		isStart = true;
	}

	public void RefreshUI()
	{
		if (isStart && base.gameObject.activeSelf)
		{
			// Indexes _TankInfoList by item index, relying on Init keeping both lists the same
			// length.
			if (_TankItemList != null)
			{
				for (int i = 0; i < _TankItemList.Count; i++)
				{
					_TankItemList[i].InitData(_TankInfoList[i], m_TankFactoryUI._building.m_data);
				}
			}
			m_TankCreationInfoContent.RefreshUI();
		}
	}

	/// <summary>
	/// Three cases: no items yet, so build one per tank; the same count as the tank list, so
	/// re-bind the existing items; a mismatch, so destroy all and rebuild through the first case.
	/// </summary>
	private void Init()
	{
		if (_TankItemList == null || _TankItemList.Count == 0)
		{
			_TankItemList = new List<TankItemContent>();
			for (int i = 0; i < _TankInfoList.Count; i++)
			{
				GameObject gameObject = NGUITools.AddChild(m_ProductionTable.gameObject, m_TankItemPrefab.gameObject);
				TankItemContent component = gameObject.GetComponent<TankItemContent>();
				component.InitData(_TankInfoList[i], m_TankFactoryUI._building.m_data);
				// The click handler sits on each item's toggle button, not on the item root, which
				// is why OnToggleClick climbs to the parent.
				UIEventListener listener = UIEventListener.Get(component.m_ToggleButton);
				listener.onClick = OnToggleClick;
				_TankItemList.Add(component);
			}
		}
		else if (_TankItemList.Count == _TankInfoList.Count)
		{
			for (int j = 0; j < _TankItemList.Count; j++)
			{
				_TankItemList[j].InitData(_TankInfoList[j], m_TankFactoryUI._building.m_data);
				UIEventListener listener = UIEventListener.Get(_TankItemList[j].m_ToggleButton);
				listener.onClick = OnToggleClick;
			}
		}
		else
		{
			ClearTankItems();
			// ClearTankItems sets _TankItemList to null, so this recursive call always takes the
			// build branch and can't loop.
			Init();
		}
		m_ProductionTable.repositionNow = true;
		// Once the table has laid out the items, the scroll view resets to the top.
		m_ProductionTable.onReposition = m_ProductionScrollView.ResetPosition;
	}

	private void ClearTankItems()
	{
		// Walks children backwards and destroys every child of the table, not only the tracked
		// items.
		for (int i = m_ProductionTable.transform.childCount - 1; i >= 0; i--)
		{
			NGUITools.Destroy(m_ProductionTable.transform.GetChild(i).gameObject);
		}
		_TankItemList = null;
	}

	private void OnToggleClick(GameObject gobj)
	{
		// Expects the toggle button to be a direct child of the TankItemContent object.
		TankItemContent component = gobj.transform.parent.gameObject.GetComponent<TankItemContent>();
		CloseScrollView();
		ShowTankCreationInfoUI(component._tankInfo);
	}

	public void SetScrollColliderActive(bool active)
	{
		NGUITools.SetActive(m_ScrollViewBoxCollider.gameObject, active);
	}

	public void CloseScrollView()
	{
		SetScrollColliderActive(false);
		// Sends an OnClick message to the close object so its own click handler runs, as if it had
		// been tapped.
		m_CloseScrollView.SendMessage("OnClick", this);
	}

	public void CloseTankInfo()
	{
		// Re-enables the scroll collider so the list takes drags again after the detail panel
		// closes.
		SetScrollColliderActive(true);
		m_CloseTankInfo.SendMessage("OnClick", this);
	}

	public void ShowTankCreationInfoUI(TankPropertyInfo tankInfo)
	{
		m_TankCreationInfoContent.InitData(tankInfo, this);
	}

	/// <summary>
	/// Puts the page into its list-showing state: list visible and opaque, detail panel hidden,
	/// both tweens rewound to their start.
	/// </summary>
	private void Reset()
	{
		NGUITools.SetActive(m_ProductionScrollView.gameObject, true);
		NGUITools.SetActive(m_TankCreationInfoContent.gameObject, false);
		m_ProductionScrollView.GetComponent<UITweener>().ResetToBeginning();
		m_TankCreationInfoContent.GetComponent<UITweener>().ResetToBeginning();
		m_ProductionScrollView.GetComponent<UIPanel>().alpha = 1f;
		SetScrollColliderActive(true);
	}

	public void NetTankProduce(int tankid, int count)
	{
		string instanceId = m_TankFactoryUI._building.m_data.m_instanceId;
		// During guide step 5 no request is sent: a local queue entry is made with an end time six
		// seconds after server time and status 0, its remaining time is computed, and the guide
		// step is closed.
		if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 5)
		{
			TankCreatingQueueData tankCreatingQueueData = new TankCreatingQueueData();
			tankCreatingQueueData.BuildingInstId = instanceId;
			tankCreatingQueueData.TankId = tankid;
			tankCreatingQueueData.Count = count;
			tankCreatingQueueData.EndTime = ServerTimeUtil.GetInstance().GetServerTime() + 6;
			tankCreatingQueueData.Status = 0;
			tankCreatingQueueData.UpdateTime();
			tankCreatingQueueData.m_BuildingType = BUILDING_TYPE.TANK_SCHOOL;
			// The entry is added straight to the user's queue data and the queue UI is refreshed,
			// so the producing tab shows it like a server-made entry.
			User.m_userTankData.TankCreatingQueueData.Add(tankCreatingQueueData);
			User.m_userTankData.RefreshTankQueueUIData();
			GuideDataUtil.Instance.StepOver();
			m_TankFactoryUI.OnStartProduceTank();
		}
		else
		{
			int itemCount = 0;
			int maxCount = 0;
			// Fills maxCount and itemCount for this building's waiting queue.
			User.m_userTankData.GetWaitingCount(instanceId, out maxCount, out itemCount);
			int waitCount = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip).waitQueue;
			// Allowed when maxCount is 0 or the waiting count is below the VIP level's waitQueue;
			// e.g. waitQueue 2 with 2 already waiting shows the queue-full message.
			if (maxCount == 0 || itemCount < waitCount)
			{
				NetData_TankCreate netData_TankCreate = new NetData_TankCreate();
				netData_TankCreate.instance_id = m_TankFactoryUI._building.m_data.m_instanceId;
				netData_TankCreate.tempid = tankid;
				netData_TankCreate.cnt = count;
				// Reply callback is set before the request is sent.
				NetManager.Instance.TankFactoryNet.OnTankCreate = m_TankFactoryUI.OnStartProduceTank;
				NetManager.Instance.TankFactoryNet.RequestTankCreate(netData_TankCreate);
			}
			else
			{
				MessageControl.Instance.m_MessageBoxContent.ShowQueueOver(null);
			}
		}
	}

	/// <summary>
	/// Guide entry point that jumps straight to the first tank's detail panel without animation;
	/// needs at least one built item.
	/// </summary>
	public void ShowFirstTankInfo()
	{
		NGUITools.SetActive(m_ProductionScrollView.gameObject, false);
		NGUITools.SetActive(m_TankCreationInfoContent.gameObject, true);
		// Tweens are disabled and their end state set by hand, so the panel shows at once and the
		// guide can measure the create button in its final place.
		m_TankCreationInfoContent.GetComponent<TweenScale>().enabled = false;
		m_TankCreationInfoContent.GetComponent<TweenAlpha>().enabled = false;
		m_TankCreationInfoContent.transform.localScale = Vector3.one;
		m_TankCreationInfoContent.GetComponent<UIWidget>().alpha = 1f;
		m_ProductionScrollView.GetComponent<UIPanel>().alpha = 0f;
		SetScrollColliderActive(false);
		ShowTankCreationInfoUI(_TankItemList[0]._tankInfo);
		RectInt rectIntFromGobj = GuideControl.GetRectIntFromGobj(m_TankCreationInfoContent.m_CreateButton.gameObject, GuideCity.Instance.m_CityUICamera);
		GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, rectIntFromGobj, m_TankCreationInfoContent.m_CreateButton.gameObject);
	}

	private void Update()
	{
	}
}
