/*
 * Detail panel for one tank in the production page: shows its stats, works out how many the player
 * can afford, lets them pick a count with the ProgressUI and sends the order. InitData binds the
 * tank and owning ProductionContent, makes the four resource rows on first use and wires the
 * buttons; Init then fills everything. Each count change runs UpdateTimeValue, which rewrites the
 * total build time and the cost of every resource row for the new count. The create button hands
 * tank id and count to ProductionContent.NetTankProduce, and the toggle button sends the page back
 * to the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TankCreationInfoContent : MonoBehaviour
{
	public TankItemContent m_TrankItemContent;

	public UISprite m_TankIcon;

	public UILabel m_Hp;

	public UILabel m_Attack;

	public UISprite m_AttackTypeSprite;

	public UILabel m_AttackType;

	public UILabel m_TypeLabel;

	public UILabel m_NeedLabel;

	public UILabel m_OwnLabel;

	/// <summary>
	/// Four rows in fixed order: iron, oil, lead, titanium, which RefreshNeedItemUI fills by index.
	/// </summary>
	public NeedItem[] m_NeedItemArray;

	public UITable m_NeedItemTable;

	public ProgressUI m_ProgressUI;

	public UILabel m_CreateTotalTime;

	public UIButton m_CreateButton;

	public UIButton m_ShowInfoButton;

	private TankPropertyInfo _tankInfo;

	private ProductionContent _productionContent;

	/// <summary>
	/// Count the slider starts at and may not pass, set by CanCreateCount.
	/// </summary>
	private int _currentCreateCount;

	private bool _isCanCreate;

	/// <summary>
	/// Upper cap on the slider however many the player could afford.
	/// </summary>
	private int _maxCreateCount = 100;

	public void InitData(TankPropertyInfo tankInfo, ProductionContent productionContent)
	{
		_tankInfo = tankInfo;
		_productionContent = productionContent;
		// Rows are made only the first time, so reopening the panel for another tank reuses them.
		if (m_NeedItemArray == null || m_NeedItemArray.Length == 0)
		{
			m_NeedItemArray = UITools.InstantiateNeedItem(m_NeedItemTable, null, 4, showBuy: false);
		}
		Init();
		UIEventListener uIEventListener = UIEventListener.Get(m_TrankItemContent.m_ToggleButton);
		uIEventListener.onClick = OnToggleClick;
		uIEventListener = UIEventListener.Get(m_CreateButton.gameObject);
		uIEventListener.onClick = OnCreateButtonClick;
		uIEventListener = UIEventListener.Get(m_ShowInfoButton.gameObject);
		uIEventListener.onClick = OnShowInfoButtonClick;
	}

	public void RefreshUI()
	{
		Init();
	}

	/// <summary>
	/// Does nothing until a tank is bound, so a RefreshUI before InitData has no effect.
	/// </summary>
	private void Init()
	{
		if (_tankInfo != null)
		{
			m_TrankItemContent.InitData(_tankInfo, _productionContent.m_TankFactoryUI._building.m_data);
			m_Hp.text = _tankInfo.Hp.ToString();
			m_Attack.text = _tankInfo.Attack.ToString();
			m_AttackType.text = UIStrConfig.GetAttackTypeByType(_tankInfo.Attack_type);
			m_TypeLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_TYPE);
			m_NeedLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_NEED);
			m_OwnLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_OWN);
			CanCreateCount();
			// Set before InitData so the initial value change already runs UpdateTimeValue and
			// fills the time and costs.
			m_ProgressUI.onValueChange = UpdateTimeValue;
			m_ProgressUI.InitData(_currentCreateCount);
			RefreshNeedItemUI();
			m_CreateButton.isEnabled = _isCanCreate;
		}
	}

	private void RefreshNeedItemUI()
	{
		// Each row shows per-tank need times the chosen count against what the player owns.
		m_NeedItemArray[0].Init(NeedItemType.Resouce, UITools.GetNguiAtlasResourecsSpriteName(2), ResStrData.GetString(ResStr_Index.ST_RES_IRON), _tankInfo.Need_iron * m_ProgressUI.m_CurrentValue, User.m_resource.iron.currentValue);
		m_NeedItemArray[1].Init(NeedItemType.Resouce, UITools.GetNguiAtlasResourecsSpriteName(3), ResStrData.GetString(ResStr_Index.ST_RES_OIL), _tankInfo.Need_oil * m_ProgressUI.m_CurrentValue, User.m_resource.oil.currentValue);
		m_NeedItemArray[2].Init(NeedItemType.Resouce, UITools.GetNguiAtlasResourecsSpriteName(4), ResStrData.GetString(ResStr_Index.ST_RES_LEAD), _tankInfo.Need_lead * m_ProgressUI.m_CurrentValue, User.m_resource.lead.currentValue);
		m_NeedItemArray[3].Init(NeedItemType.Resouce, UITools.GetNguiAtlasResourecsSpriteName(5), ResStrData.GetString(ResStr_Index.ST_RES_TITANIUM), _tankInfo.Need_titanium * m_ProgressUI.m_CurrentValue, User.m_resource.titanium.currentValue);
		m_NeedItemTable.repositionNow = true;
	}

	private void OnToggleClick(GameObject gobj)
	{
		if (_productionContent != null)
		{
			_productionContent.CloseTankInfo();
		}
	}

	private void UpdateTimeValue()
	{
		// Per-tank build time is rounded up and then multiplied by the count.
		int num = Mathf.CeilToInt(_tankInfo.Time_create / UITools.NORMALIZE_TANKSPEED);
		m_CreateTotalTime.text = Util.ConvertIntToHMSString(num * m_ProgressUI.m_CurrentValue);
		RefreshNeedItemUI();
	}

	private void OnShowInfoButtonClick(GameObject gobj)
	{
		MessageControl.Instance.ShowTankInfoMessageUI(_tankInfo);
	}

	private void OnCreateButtonClick(GameObject gobj)
	{
		int id = _tankInfo.Id;
		int currentValue = m_ProgressUI.m_CurrentValue;
		_productionContent.NetTankProduce(id, currentValue);
	}

	/// <summary>
	/// Affordable count is the smallest of the four resource quotients; a need of 0 is divided as
	/// 1. E.g. iron 1000/200 = 5, oil 900/100 = 9, lead 400/50 = 8, titanium 700/100 = 7 sort to
	/// [5, 7, 8, 9], so 5 is used.
	/// </summary>
	private void CanCreateCount()
	{
		List<int> list = new List<int>();
		long ironNeed = (_tankInfo.Need_iron != 0) ? _tankInfo.Need_iron : 1;
		long oilNeed = (_tankInfo.Need_oil != 0) ? _tankInfo.Need_oil : 1;
		long leadNeed = (_tankInfo.Need_lead != 0) ? _tankInfo.Need_lead : 1;
		long titaniumNeed = (_tankInfo.Need_titanium != 0) ? _tankInfo.Need_titanium : 1;
		list.Add((int)(User.m_resource.iron.currentValue / ironNeed));
		list.Add((int)(User.m_resource.oil.currentValue / oilNeed));
		list.Add((int)(User.m_resource.lead.currentValue / leadNeed));
		list.Add((int)(User.m_resource.titanium.currentValue / titaniumNeed));
		// Comparer returns -1, 0 or 1 for less, equal or greater, so the sort is ascending and
		// list[0] is the minimum.
		list.Sort((int left, int right) => (left <= right) ? ((left == right) ? 0 : (-1)) : 1);
		long affordable = list[0];
		_isCanCreate = true;
		// Above the cap it is clamped to 100; at 0 the slider still starts at 1 but creation is
		// disabled.
		if (affordable > _maxCreateCount)
		{
			_currentCreateCount = _maxCreateCount;
		}
		else if (affordable == 0L)
		{
			_currentCreateCount = 1;
			_isCanCreate = false;
		}
		else
		{
			_currentCreateCount = (int)affordable;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
