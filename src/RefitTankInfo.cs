/*
 * Detail panel for refitting one tank type into another. It shows the target's stats, a count
 * picker, the total time and a five-row requirement table (source tanks, iron, oil, lead,
 * titanium). Init works out how many units the stock and the owned source tanks allow, seeds the
 * ProgressUI with that count, and enables the create button only if at least one fits. Moving the
 * picker calls UpdateTimeValue, which refreshes the time and the rows for the new count. The
 * create button hands the tank id and the count to RefitContent.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefitTankInfo : MonoBehaviour {
	
	public TankItemContent m_TrankItemContent;
	public UILabel m_Hp;
	public UILabel m_Attack;
	public UISprite m_AttackTypeSprite;
	public UILabel m_AttackType;
	
	public UILabel m_TypeLabel;// 类型
	public UILabel m_NeedLabel;// 需求
	public UILabel m_OwnLabel;// 拥有
	public NeedItem[] m_NeedItemArray;
	public UITable m_NeedItemTable;
	
	public ProgressUI m_ProgressUI;
	public UILabel m_CreateTotalTime;
	public UIButton m_CreateButton;
	public UIButton m_ShowInfoButton;
	
	//最大生产数量
	private int _maxCreateCount = 100;
	
	//当前最大生产数量
	private int _currentCreateCount;
	
	//是否可以创建
	private bool _isCanCreate;
	
	private TankPropertyInfo _tankInfo;
	private RefitContent _productionContent;
		
	#region Init Logic
		
	public void InitData(TankPropertyInfo tankInfo, RefitContent productionContent)
	{
		_tankInfo = tankInfo;
		_productionContent = productionContent;
		
		// Five rows are created only on the first call and reused afterwards.
		if(m_NeedItemArray == null || m_NeedItemArray.Length == 0)
		{
			m_NeedItemArray = UITools.InstantiateNeedItem(m_NeedItemTable,null,5,false);
		}
		
		Init ();
		
		// Listeners are assigned, not added, so repeated InitData calls keep one handler per
		// button.
		UIEventListener tListener = UIEventListener.Get(m_TrankItemContent.m_ToggleButton);
		tListener.onClick = OnToggleClick;
		
		tListener = UIEventListener.Get(m_CreateButton.gameObject);
		tListener.onClick = OnCreateButtonClick;
		
		tListener = UIEventListener.Get(m_ShowInfoButton.gameObject);
		tListener.onClick = OnShowInfoButtonClick;
	}
	
	public void RefreshUI()
	{
		Init();
	}
	

	private void Init()
	{
		if(_tankInfo != null)
		{
			m_TrankItemContent.InitData(_tankInfo,_productionContent.m_TankFactoryUI._building.m_data);
			m_Hp.text = _tankInfo.Hp.ToString();
			m_Attack.text = _tankInfo.Attack.ToString();
			NGUIAltasManager.Instance.SetSprite(ref m_AttackTypeSprite,NGUIAltasManager.IconType.Skill,"attack_"+_tankInfo.Attack_type);
			m_AttackType.text = UIStrConfig.GetAttackTypeByType(_tankInfo.Attack_type);
			
			m_TypeLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_TYPE);
			m_NeedLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_NEED);
			m_OwnLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_OWN);

			// This must run before the picker is initialised, since it sets both the starting
			// count and _isCanCreate.
			CanCreateCount();
			
			// The handler is set before InitData so that any value change raised during it already
			// reaches UpdateTimeValue.
			m_ProgressUI.onValueChange = UpdateTimeValue;
			m_ProgressUI.InitData(_currentCreateCount);
			
			RefreshNeedItemUI();
			
			m_CreateButton.isEnabled = _isCanCreate;

		}
		
	}
	
	#endregion
	
	#region OnClick Logic
	
	private void RefreshNeedItemUI()
	{
		TankCountData userTankData = User.m_userTankData.GetTankCountData(_tankInfo.Upgrade_id);

		// Per-unit cost is the target's price minus the source tank's price. For example, 500 iron
		// against a source of 200 gives 300, so a picked count of 3 shows 900 needed.
		int needIron = _tankInfo.Need_iron - userTankData.TankPropInfo.Need_iron;
		int needOil = _tankInfo.Need_oil - userTankData.TankPropInfo.Need_oil;
		int needLead = _tankInfo.Need_lead - userTankData.TankPropInfo.Need_lead;
		int needTitanium = _tankInfo.Need_titanium - userTankData.TankPropInfo.Need_titanium;

		// Row 0 needs one source tank per unit refitted and compares that with how many the player
		// owns.
		m_NeedItemArray[0].Init(NeedItemType.Tank,userTankData.TankPropInfo.m_IconId,userTankData.TankPropInfo.TankName,m_ProgressUI.m_CurrentValue,userTankData.Count);
		m_NeedItemArray[1].Init(NeedItemType.Resouce,UITools.GetSpriteNameFromRescourceType(ResourceType.Iron),ResStrData.GetString(ResStr_Index.ST_RES_IRON),needIron*m_ProgressUI.m_CurrentValue,User.m_resource.iron.currentValue);
		m_NeedItemArray[2].Init(NeedItemType.Resouce,UITools.GetSpriteNameFromRescourceType(ResourceType.Oil),ResStrData.GetString(ResStr_Index.ST_RES_OIL),needOil*m_ProgressUI.m_CurrentValue,User.m_resource.oil.currentValue);
		m_NeedItemArray[3].Init(NeedItemType.Resouce,UITools.GetSpriteNameFromRescourceType(ResourceType.Lead),ResStrData.GetString(ResStr_Index.ST_RES_LEAD),needLead*m_ProgressUI.m_CurrentValue,User.m_resource.lead.currentValue);
		m_NeedItemArray[4].Init(NeedItemType.Resouce,UITools.GetSpriteNameFromRescourceType(ResourceType.Titanium),ResStrData.GetString(ResStr_Index.ST_RES_TITANIUM),needTitanium*m_ProgressUI.m_CurrentValue,User.m_resource.titanium.currentValue);
		
		m_NeedItemTable.repositionNow = true;	
	}
	
	//点击按钮,关闭当前界面
	private void OnToggleClick(GameObject gobj)
	{
		if(_productionContent != null)
		{
			_productionContent.CloseTankInfo();
		}
	}
	
	private void UpdateTimeValue()
	{
		//科研影响创建时间
		int timeInt = Mathf.CeilToInt(_tankInfo.Time_create/UITools.NORMALIZE_REFITSPEED);
		// The per-unit time is rounded up by CeilToInt before being multiplied by the picked
		// count, so a fractional result never shortens the total.
		m_CreateTotalTime.text = Util.ConvertIntToHMSString(timeInt*m_ProgressUI.m_CurrentValue);
		RefreshNeedItemUI();
		
	}
	
	//查看按钮点击事件
	private void OnShowInfoButtonClick(GameObject gobj)
	{
		MessageControl.Instance.ShowTankInfoMessageUI(_tankInfo);
	}
	
	//生成按钮点击
	private void OnCreateButtonClick(GameObject gobj)
	{
		int id = _tankInfo.Id;
		int num = m_ProgressUI.m_CurrentValue;
	
		_productionContent.NetTankProduce(id,num);
	}
	
	#endregion
	
	#region PrivateMethod
	
	//计算当前最多生产数量
	private void CanCreateCount()
	{
		TankCountData userTankData = User.m_userTankData.GetTankCountData(_tankInfo.Upgrade_id);
		
		List<int> list = new List<int>();
		
		// A zero cost is treated as 1 so the divisions below cannot divide by zero; that resource
		// then allows as many units as its stock.
		long iron = _tankInfo.Need_iron == 0 ? 1 : _tankInfo.Need_iron;
		long oil = _tankInfo.Need_oil == 0 ? 1 : _tankInfo.Need_oil;
		long lead = _tankInfo.Need_lead == 0 ? 1 : _tankInfo.Need_lead;
		long titanium = _tankInfo.Need_titanium == 0 ? 1 : _tankInfo.Need_titanium;
		
		// Each entry is how many units one resource affords: 1000 iron at 300 each gives 3.
		list.Add((int)(User.m_resource.iron.currentValue/iron));
		list.Add((int)(User.m_resource.oil.currentValue/oil));
		list.Add((int)(User.m_resource.lead.currentValue/lead));
		list.Add((int)(User.m_resource.titanium.currentValue / titanium));
		list.Add(userTankData.Count);

		
		// The ascending sort puts the smallest limit first, so list[0] is the binding constraint
		// among the four resources and the owned source tanks.
		list.Sort(delegate(int left,int right){

			if(left > right)
			{
				return 1;
			}
			else if(left == right)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		
		});
		
		long count = list[0];
		
		_isCanCreate = true;
		
		// The count is clamped to the range 1..100. A limit of 0 still seeds the picker with 1 but
		// leaves the create button disabled.
		if(count > _maxCreateCount)
		{
			_currentCreateCount = _maxCreateCount;
		}
		else if(count == 0)
		{
			_currentCreateCount = 1;
			_isCanCreate = false;
		}
		else
		{
			_currentCreateCount = (int)count;
		}
	}
	
	#endregion
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
