/*
 * Keeps one player's tank state: how many of each tank type they own, with computed fight power;
 * the production queues of tank and refit factories; three six-slot formations (defend, attack,
 * PvP defend); and the list of tanks waiting for repair. The Anylize* methods load server JSON,
 * and most of them then recompute derived values. Owned counts feed GetMaxFormation, which splits
 * each type into stacks no larger than the player's troop capacity, sorts them and keeps the best
 * six; RefreshMaxTankPower turns that into the summary power fields. Queue timers are ticked by
 * UpdateTankCreateQueue, and RefreshTankQueueUIData caches the values that GetCanProduceCount
 * returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;

public class UserTankData
{
	/// <summary>
	/// Selects the sort key in GetMaxFormation: FightPower orders stacks by m_FightPower and
	/// Resouces by m_MaxRes, both from highest to lowest.
	/// </summary>
	public enum MaxTankType
	{
		FightPower,  
		Resouces,
	}
	/// <summary>
	/// Only the count and queue lists are created here. The formation arrays stay null until a
	/// Clear*, Anylize*, SetAttackFormationData or SetAttackFormationMaxPower call fills them, so
	/// any method that indexes a formation needs one of those calls first.
	/// </summary>
	public  UserTankData()
	{
		ClearData();
	}
	/// <summary>
	/// Ceiling of the summed m_FightPower of the filled slots in the current best formation, as set
	/// by RefreshMaxTankPower.
	/// </summary>
	public int m_TankMaxPower;//军队拥有最大战斗力
	/// <summary>
	/// Smallest per-unit fight power among the tank types in the best formation, or 0 when that
	/// formation is empty.
	/// </summary>
	public float m_TankFormationMinPower;//军队最低兵不出战
	/// <summary>
	/// Highest per-unit fight power among the types the highest-level tank school has unlocked. It
	/// is 0 when no tank school exists.
	/// </summary>
	public float m_TankFactoryCanMaxPower;//工厂当前能生产的最大兵战斗力
	public int m_TankFactoryCanMaxPowerTankId;//工厂当前能生产的最大战斗力兵种Id
	/// <summary>
	/// Total number of units across the filled slots of the best formation.
	/// </summary>
	public int m_TankMaxPowerArmyCount;//最大战斗力的兵数量
	/// <summary>
	/// Swaps in new empty count and queue lists. Formations, the repair list and the cached queue
	/// values are left as they are.
	/// </summary>
	public void ClearData()
	{
		_tankCountDataList = new List<TankCountData>();
		_tankCreatingQueueData = new List<TankCreatingQueueData>();
	}
	private List<TankCountData> _tankCountDataList;
	public List<TankCountData> TankCountDataList
	{
		get{return _tankCountDataList;}
	}

	/// <summary>
	/// Entries that GetTankCountData creates with a count of zero do not count here. Only an entry
	/// with Count above zero makes this true.
	/// </summary>
	public bool isHasTank()
	{
		TankCountData findData = _tankCountDataList.Find(delegate (TankCountData s){return s.Count > 0;});
		if(findData != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each element is a fresh TankCountData built by NewClone. Because of that, changing a clone's
	/// Count leaves the stored list alone, but the Addition_* values are not carried over.
	/// </summary>
	public List<TankCountData> GetTankCountDataClone()
	{
		List<TankCountData> retData = new List<TankCountData>();
		for (int i=0; i<_tankCountDataList.Count; i++)
		{
			retData.Add(_tankCountDataList[i].NewClone());
		}
		return retData;
	}
	//获取坦克信息
	public TankCountData GetTankCountData(int tankId)
	{
		// Id 0 marks an empty slot and gives null. Any other id that is not yet listed gets a
		// zero-count entry, with its power computed, which is appended to the list. Lookups can
		// therefore grow the list, and callers never get null for a nonzero id.
		if (tankId == 0)
			return null;
		if (_tankCountDataList == null)
			return null;
		TankCountData findData = _tankCountDataList.Find(delegate (TankCountData s){return s.TankId == tankId;});
		if (findData == null)
		{
			findData = new TankCountData();
			findData.TankId = tankId;
			findData.Count = 0;
			findData.RefreshTankPower();
			_tankCountDataList.Add(findData);
		}
		return findData;
	}
	//增加车辆数量
	public void ChangeTankCount(int tankId,int count)
	{
		// The Count setter clamps at zero: owning 3 and changing by -5 leaves 0. The whole best
		// formation and summary power are then recomputed, even when the id was 0 and nothing
		// changed.
		TankCountData findData = GetTankCountData(tankId);
		if (findData != null)
		{
			findData.Count += count;
		}
		RefreshMaxTankPower();
	}
	/// <summary>
	/// 解析用户数据，获得坦克数量数据
	/// </summary>
	public void AnylizeTankCountJsonData(JsonData tankGroup)
	{
		// The list is replaced, not merged, so types missing from the JSON are dropped.
		// RefreshAllTankFightPower then recomputes every entry's properties and power plus the
		// summary fields.
		_tankCountDataList = new List<TankCountData>();
		if(tankGroup!=null)
		{
			for (int i=0; i<tankGroup.Count; i++)
			{
				JsonData jd = tankGroup[i];

				int tankid = JsonUtil.GetKeyToInt(jd,"tempid");
				int cnt =JsonUtil.GetKeyToInt(jd,"cnt");
				int attack = JsonUtil.GetKeyToInt(jd,"attack");
				int blood = JsonUtil.GetKeyToInt(jd,"blood");
				int precision = JsonUtil.GetKeyToInt(jd,"precision");
				int crit = JsonUtil.GetKeyToInt(jd,"crit");
				int crush_armor = JsonUtil.GetKeyToInt(jd,"crush_armor");
				int dodge = JsonUtil.GetKeyToInt(jd,"dodge");
				int armor = JsonUtil.GetKeyToInt(jd,"armor");
				int protect = JsonUtil.GetKeyToInt(jd,"protect");
				int blast_injury_rate = JsonUtil.GetKeyToInt(jd,"blast_injury_rate");
				int toughness_rate = JsonUtil.GetKeyToInt(jd,"toughness_rate");
				int combos_rate = JsonUtil.GetKeyToInt(jd,"combos_rate");
				TankCountData countData = new TankCountData();
				countData.TankId = tankid;
				countData.Count = cnt;

				countData.Addition_BreakOut = crush_armor;
				countData.Addition_protect = protect;

				countData.Addition_CriticalAttack = blast_injury_rate;
				countData.Addition_Ted  = toughness_rate;

				_tankCountDataList.Add(countData);
			}
		}
		RefreshAllTankFightPower();
	}

	/// <summary>
	/// 获得最强编队数据
	/// </summary>
	/// <returns></returns>
	public TankFormationData[] GetMaxFormation(MaxTankType type)
	{
		// All six slots start as new empty entries, so the result always has six slots even when
		// the player owns fewer stacks.
		TankFormationData[] retArr = new TankFormationData[6];
		for (int i=0; i<retArr.Length; i++)
		{
			retArr[i] = new TankFormationData();
			retArr[i].Slot = i;
		}
		int levelNum = UserLevelConfig.Instance.GetLevelTroopsNum(User.m_playerInfo.level);
		int commandNum = CommandUpgradeConfig.Instance.GetCommandTroopsNum(User.m_playerInfo.commandLevel);
		int rankNum = RankUpgradeConfig.Instance.GetRankUpgrade(User.m_resource.military).troopsNum;
		// Troop capacity per slot is the sum of the level, command and rank allowances. A result
		// of zero would make the division and modulo below throw.
		int queueCount = levelNum + commandNum + rankNum;

		List<TankFormationData> _formationData = new List<TankFormationData>();
		for (int i=0; i<_tankCountDataList.Count; i++)
		{
			if (_tankCountDataList[i].Count != 0)
			{
				// Each owned type is cut into full stacks of queueCount plus one remainder stack.
				// With Count 250 and queueCount 100, indexes 0 and 1 get 100 each and index 2 gets
				// 50. With Count 200 the remainder is 0, so index 2 is skipped.
				int dummyCount = _tankCountDataList[i].Count/queueCount;
				int remainCount = _tankCountDataList[i].Count%queueCount;
				for(int index = 0; index<=dummyCount; index++)
				{
					int find = 0;
					if (index < dummyCount)
					{
						find = queueCount;
					}
					else if (index == dummyCount)
					{
						find = remainCount;
					}
					if (find != 0)
					{
						TankFormationData ad = new TankFormationData();
						ad.TankId = _tankCountDataList[i].TankId;
						ad.m_tankPropertyInfo = _tankCountDataList[i].TankPropInfo;
						ad.Count = find;
						_formationData.Add(ad);
					}
				}
			}
		}

		// Both sorts are descending because the comparison is negated. List.Sort is not stable, so
		// the order of stacks with equal keys is not fixed.
		if(type == MaxTankType.FightPower)
		 _formationData.Sort((x,y)=>{return -x.m_FightPower.CompareTo(y.m_FightPower);});
		else if(type == MaxTankType.Resouces)  //战斗力相同的情况下掉落的金属多
			_formationData.Sort((x,y)=>{return -x.m_MaxRes.CompareTo(y.m_MaxRes);});
		
		// Only the first six sorted stacks are copied in. Their Slot values are renumbered 0 to 5
		// in that sorted order.
		for (int i=0; i< _formationData.Count; i++)
		{
			if (i< 6)
			{
				retArr[i] = _formationData[i].NewClone();
				retArr[i].Slot = i;
			}
		}
		return retArr;
	}
	/// <summary>
	/// 刷新总坦克战斗力
	/// </summary>
	public void RefreshMaxTankPower()
	{
		// minPower uses 0 to mean "not set yet". A type whose per-unit power is 0 would therefore
		// let the next type's value replace it.
		float  max = 0;
		float  minPower = 0;
		float  maxPower = 0;
		m_TankMaxPowerArmyCount = 0;
		TankFormationData[] retArr = GetMaxFormation(MaxTankType.FightPower);
		for (int i = 0; i < retArr.Length; i++) {
			if(retArr[i].TankId != 0)
			{
				max +=retArr[i].m_FightPower;
				m_TankMaxPowerArmyCount += retArr[i].Count;
				if (minPower == 0)
				{
					if (retArr[i].m_tankPropertyInfo != null)
						minPower = retArr[i].m_tankPropertyInfo.m_fightPower;
				}
				else
				{
					if (retArr[i].m_tankPropertyInfo != null)
					{
						if (minPower > retArr[i].m_tankPropertyInfo.m_fightPower)
							minPower = retArr[i].m_tankPropertyInfo.m_fightPower;
					}
				}
			}
		}
		// CeilToInt rounds up, so a summed power of 1234.2 is stored as 1235.
		m_TankMaxPower = Mathf.CeilToInt(max);//得到军队最大战斗力
		int buildLevel = 0;
		// Finds the highest tank school level. If there are no schools, buildLevel stays 0 and the
		// factory block below is skipped. maxPower then stays 0, and
		// m_TankFactoryCanMaxPowerTankId keeps its earlier value.
		Building[] buildlist = UITools.GetBuildingArray(BUILDING_TYPE.TANK_SCHOOL);
		if (buildlist != null) {
			for (int i=0; i<buildlist.Length; i++) {
				if (i == 0)
				{
					buildLevel = buildlist[i].m_data.m_level;
				}
				else
				{
					if (buildLevel < buildlist[i].m_data.m_level)
						buildLevel = buildlist[i].m_data.m_level;
				}
			}
		}
		if (buildLevel > 0)
		{
			TankFactoryBaseData factoryBase = BuildBaseDataUtil.Inst.m_TankDataUtil.GetTankFactoryBaseData();
			for (int i=0; i<factoryBase.m_TankLimitList.Count; i++)
			{
				// Only limit entries whose m_OpenLevel is at or below the school level are
				// considered. Lookups go through the global User.m_userTankData, which adds a
				// zero-count entry there for each unlocked type that is not yet listed.
				if (factoryBase.m_TankLimitList[i].m_OpenLevel <= buildLevel)
				{
					TankCountData tankCount = User.m_userTankData.GetTankCountData(factoryBase.m_TankLimitList[i].m_TankId);
					if (i == 0)
					{
						maxPower = tankCount.TankPropInfo.m_fightPower;
						m_TankFactoryCanMaxPowerTankId = tankCount.TankPropInfo.Id;
					}
					else
					{
						if (maxPower < tankCount.TankPropInfo.m_fightPower)
						{
							maxPower = tankCount.TankPropInfo.m_fightPower;
							m_TankFactoryCanMaxPowerTankId = tankCount.TankPropInfo.Id;
						}
					}
				}
			}
		}
		m_TankFormationMinPower = minPower;
		m_TankFactoryCanMaxPower = maxPower;
	}

	/// <summary>
	/// 刷新车辆战斗力
	/// </summary>
	public void RefreshAllTankFightPower()
	{
		// Each entry's power depends on the current tech and skill levels, so this needs to run
		// after those change. Otherwise the summary fields reflect stale per-type values.
		for (int i = 0; i < _tankCountDataList.Count; i++) {
			_tankCountDataList[i].RefreshTankPower();
		}
		RefreshMaxTankPower();
	}

	//===========================从这里开始代码是和制造坦克队列相关的================================
	//——队列池
	private List<TankCreatingQueueData>  _tankCreatingQueueData;//队列数据
	/// <summary>
	/// Instance ids of the tank factories, set by RefreshTankFactoryInstId. Only queue items
	/// belonging to these buildings are counted in RefreshTankQueueUIData.
	/// </summary>
	private string[] _tankFacktoryInstIdArr;
	/// <summary>
	/// Producing item with the least remaining time among the listed factories, or null if there is
	/// none.
	/// </summary>
	private TankCreatingQueueData _minQueueData;
	/// <summary>
	/// Number of items with Status 0 in the listed factories, cached for GetCanProduceCount.
	/// </summary>
	private int _queueNum;//生产队列数
	/// <summary>
	/// Length of the factory id array, which is 0 when the array is null.
	/// </summary>
	private int _tankFactoryNum;//工厂个数

	public void RefreshTankFactoryInstId(string[] dataArr)
	{
		_tankFactoryNum = 0;
		_tankFacktoryInstIdArr = dataArr;
		if (_tankFacktoryInstIdArr != null)
			_tankFactoryNum = _tankFacktoryInstIdArr.Length;
	}

	/// <summary>
	/// Status 0 is the producing state, matching GetWaitingCount. minTime 0 means "not set": with
	/// remaining times 30, 10 and 20, the chosen item is the one at 10. A factory id that appears
	/// twice in the array counts its items twice.
	/// </summary>
	public void RefreshTankQueueUIData()
	{
		lock(_tankCreatingQueueData)
		{
			_queueNum = 0;
			int minTime = 0;
			_minQueueData = null;
			if (_tankFacktoryInstIdArr != null)
			{
				for (int i=0; i<_tankFacktoryInstIdArr.Length; i++)
				{
					for (int j = 0; j < _tankCreatingQueueData.Count; j++) {
						if (_tankFacktoryInstIdArr[i] == _tankCreatingQueueData[j].BuildingInstId &&
						    _tankCreatingQueueData[j].Status == 0)
						{
							_queueNum ++;
							if (minTime == 0)
							{
								minTime = _tankCreatingQueueData[j].RemainingTime;
								_minQueueData = _tankCreatingQueueData[j];
							}
							else
							{
								if (minTime > _tankCreatingQueueData[j].RemainingTime)
								{
									minTime = _tankCreatingQueueData[j].RemainingTime;
									_minQueueData = _tankCreatingQueueData[j];
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns values cached by the last RefreshTankQueueUIData call without recomputing them.
	/// maxNum is the factory count and num is the number of producing items.
	/// </summary>
	public TankCreatingQueueData GetCanProduceCount(out int num,out int maxNum)
	{
		maxNum = _tankFactoryNum;
		num = _queueNum;
		return _minQueueData;
	}

	public List<TankCreatingQueueData> TankCreatingQueueData
	{
		get{return _tankCreatingQueueData;}
	}

	//获得队列数据列表
	public List<TankCreatingQueueData> GetQueueDataList(string buildinstId)
	{
		// Returns a new list holding every queue item whose BuildingInstId matches, in list order,
		// or an empty list if there is no match.
		if (_tankCreatingQueueData == null)
			return null;
		return _tankCreatingQueueData.FindAll(delegate (TankCreatingQueueData s){return s.BuildingInstId == buildinstId;});
	}
	//获取单独队列数据
	public TankCreatingQueueData GetQueueData(string buildinstId,string queueId)
	{
		if (_tankCreatingQueueData == null)
			return null;
		return _tankCreatingQueueData.Find(delegate (TankCreatingQueueData s){return s.BuildingInstId == buildinstId && s.QueueInstId == queueId;});
	}
	//移除在生产队列数据
	public void RemoveCreateingQueueData(string buildistId,string queueId)
	{
		// Removes only the first item that matches both ids. Nothing happens when there is no
		// match.
		if (_tankCreatingQueueData == null)
			return;
		int findIndex = _tankCreatingQueueData.FindIndex(delegate (TankCreatingQueueData s){return s.BuildingInstId == buildistId && s.QueueInstId == queueId;});
		if (findIndex >= 0 && findIndex < _tankCreatingQueueData.Count)
		{
			_tankCreatingQueueData[findIndex] = null;
			_tankCreatingQueueData.RemoveAt(findIndex);
		}
	}
	//得到正在生产和等待队列的数
	public void GetWaitingCount(string buildId,out int produceCount,out int waitingCount)
	{
		// Items with Status 1 count as waiting and items with Status 0 as producing, and any other
		// status is ignored. The queue list must exist, because the null returned by
		// GetQueueDataList would be dereferenced.
		List<TankCreatingQueueData> queueData = GetQueueDataList(buildId);
		produceCount = 0;
		waitingCount = 0;
		for (int i=0; i<queueData.Count; i++)
		{
			if (queueData[i].Status == 1)
				waitingCount++;
			if (queueData[i].Status == 0)
				produceCount++;
		}
	}
	//更新队列时间每帧需要调用
	public void UpdateTankCreateQueue()
	{
		// Only items with Status 0 are ticked. When UpdateTime returns false, a finish request
		// goes to the network handler for that building type. Items from other building types get
		// no request.
		if (_tankCreatingQueueData == null)
			return;
		for (int i = 0; i < _tankCreatingQueueData.Count; i++) {
			if (_tankCreatingQueueData[i].Status == 0)
			{
				bool result = _tankCreatingQueueData[i].UpdateTime();
				if (!result)
				{
					//给服务器发消息
					NetData_TankCreateFinish data = new NetData_TankCreateFinish();
					data.instance_id = _tankCreatingQueueData[i].BuildingInstId;
					data.instid = _tankCreatingQueueData[i].QueueInstId;
					switch(_tankCreatingQueueData[i].m_BuildingType)
					{
					case BUILDING_TYPE.TANK_SCHOOL:
						// In guide mode the finished tanks are added locally and the item is
						// removed at once. The item that shifts into index i is not visited until
						// the next call.
						if (GuideDataUtil.m_IsGuide)//新手指引特殊处理
						{
							ChangeTankCount(_tankCreatingQueueData[i].TankId,_tankCreatingQueueData[i].Count);
							_tankCreatingQueueData.RemoveAt(i);
						}
						else 
							NetManager.Instance.TankFactoryNet.RequestTankCreateFinish(data);
						break;
					case BUILDING_TYPE.CHANGE_FACTORY:
						NetManager.Instance.RefitFactoryNet.RequestTankCreateFinish(data);
						break;
					}
				}
			}
		}
	}

	//解析用户数据，获得生产队列数据
	public void AnylizeTankQueueJsonData(JsonData tankFactory)
	{
		// Replaces the whole queue list with tank school items and refreshes the cached UI values.
		// This must run before AnylizeRefitQueueJsonData, because it would discard refit items
		// appended earlier.
		_tankCreatingQueueData = new List<TankCreatingQueueData>();
		if(tankFactory!=null)
		{
			for (int i=0; i<tankFactory.Count; i++)
			{
				JsonData jd = tankFactory[i];
				TankCreatingQueueData tempData = AnylizeTankQueueData(jd);
				tempData.m_BuildingType = BUILDING_TYPE.TANK_SCHOOL;
				_tankCreatingQueueData.Add(tempData);
			}
		}
		RefreshTankQueueUIData();
	}
	//解析改造工厂队列数据
	public void AnylizeRefitQueueJsonData(JsonData tankFactory)
	{
		// Appends refit factory items to the existing list without clearing it or refreshing the
		// cached UI values.
		if(tankFactory!=null)
		{
			for (int i=0; i<tankFactory.Count; i++)
			{
				JsonData jd = tankFactory[i];
				TankCreatingQueueData tempData = AnylizeTankQueueData(jd);
				tempData.m_BuildingType = BUILDING_TYPE.CHANGE_FACTORY;
				_tankCreatingQueueData.Add(tempData);
			}
		}
	}
	
	/// <summary>
	/// Builds one queue item from a JSON object. The caller sets m_BuildingType afterwards, because
	/// the JSON does not carry it.
	/// </summary>
	private TankCreatingQueueData AnylizeTankQueueData(JsonData factorydata)
	{
		string instance_id = JsonUtil.GetKeyToString(factorydata,"instance_id");
		string instid = JsonUtil.GetKeyToString(factorydata,"instid");
		int tempid = JsonUtil.GetKeyToInt(factorydata,"tempid");
		int cnt = JsonUtil.GetKeyToInt(factorydata,"cnt");
		int status = JsonUtil.GetKeyToInt(factorydata,"status");
		long endtime = JsonUtil.GetKeyToLong(factorydata,"endtime");

		TankCreatingQueueData creatingData = new TankCreatingQueueData();
		creatingData.BuildingInstId = instance_id;
		creatingData.QueueInstId = instid;
		creatingData.TankId = tempid;
		creatingData.Count = cnt;
		creatingData.Status = status;
		creatingData.EndTime = endtime;
		return creatingData;
	}

	//================驻防编队相关逻辑=============
	TankFormationData[] _defendFormationDataList;//驻防编队数组
	public TankFormationData[] DefendFormationDataList
	{
		get
		{return _defendFormationDataList;}
		set
		{_defendFormationDataList = value;}
	}

	/// <summary>
	/// Returns a new six-slot array of copies, with each slot's count capped at the number the
	/// player owns. Empty slots (TankId 0) get a null count entry and so a count of 0. An unknown
	/// nonzero id gets a fresh zero entry and is capped to 0.
	/// </summary>
	public TankFormationData[] GetDefendFormationDataListClone()
	{
		TankFormationData[] defendList = new TankFormationData[6];
		for (int i=0; i<_defendFormationDataList.Length; i++)
		{
			TankCountData tankCount = GetTankCountData(_defendFormationDataList[i].TankId);
			defendList[i] = _defendFormationDataList[i].NewClone();
			if (tankCount != null)
			{
				if (defendList[i].Count > tankCount.Count)
				{
					defendList[i].Count = tankCount.Count;
				}
			}
			else
			{
				defendList[i].Count = 0;
			}
		}
		return defendList;
	}

	/// <summary>
	/// index must be 0 to 5 on an array that already exists. The count is not checked against owned
	/// tanks here; the Clone methods cap it later.
	/// </summary>
	public void SetDefendFormationData(int index,int tankId,int count)
	{
		_defendFormationDataList[index].TankId = tankId;
		_defendFormationDataList[index].Count = count;
		_defendFormationDataList[index].Slot = index;
	}

	//==================进攻编队相关逻辑===========================
	TankFormationData[] _attackTankFormationDataList;
	public TankFormationData[] AttackFormationDataList
	{
		get
		{return _attackTankFormationDataList;}
		set
		{_attackTankFormationDataList = value;}
	}

	//检查是否除出征容器
	public List<TankFormationData>  GetAttackFormationDataArr()
	{
		// Keeps only slots that hold a tank type with a positive count, in slot order, so the
		// length is the number of filled slots.
		List<TankFormationData> retList = new List<TankFormationData>();

		foreach (TankFormationData formationData in _attackTankFormationDataList) {
			if(formationData.TankId != 0 && formationData.Count > 0){
				retList.Add(formationData);
			}
		}
		return retList;
}
	/// <summary>
	/// Replaces the attack formation with the highest fight power formation and returns how many of
	/// its six slots are filled.
	/// </summary>
	public int  SetAttackFormationMaxPower()
	{
		_attackTankFormationDataList = GetMaxFormation(MaxTankType.FightPower);
		return GetAttackFormationDataArr().Count;
	}

	public void SetAttackFormationData(int index,int tankId,int count)
	{
		// If the array is missing or too short, all six slots are reset to empty before the write,
		// which discards any earlier attack setup. An index of 6 or more still throws afterwards.
		if (_attackTankFormationDataList == null || _attackTankFormationDataList.Length <= index)
		{
			InitFormationData(ref _attackTankFormationDataList);
		}
		_attackTankFormationDataList[index].TankId = tankId;
		_attackTankFormationDataList[index].Count = count;
		_attackTankFormationDataList[index].Slot = index;
	}

	/// <summary>
	/// Lowers each filled slot's count to the number of that type now owned. For example, a slot
	/// holding 80 when only 50 remain becomes 50, while counts are never raised.
	/// </summary>
	public void RefreshAttackFormationData()
	{
		if (_attackTankFormationDataList != null && _attackTankFormationDataList.Length > 0)
		{
			for (int i = 0; i < _attackTankFormationDataList.Length; i++) {
				TankFormationData result = _attackTankFormationDataList[i];
				if (result.TankId != 0 && result.Count > 0)
				{
					TankCountData tankCount = GetTankCountData(result.TankId);
					if (tankCount.Count < result.Count)
						result.Count = tankCount.Count;
				}
			}
		}

	}

	/// <summary>
	/// Passed by ref so that the caller's field is replaced with six new empty slots numbered 0 to
	/// 5.
	/// </summary>
	private void InitFormationData(ref TankFormationData[] listData)
	{
		listData = new TankFormationData[6];
		for (int i = 0; i < 6; i++) {
			TankFormationData data = new TankFormationData();
			data.Slot = i;
			listData[i] = data;
		}
	}
	//清理掉防御编队中的坦克
	public void ClearDefendFormationData()
	{
		InitFormationData(ref _defendFormationDataList);
	}
	//清理掉攻击编队中的坦克
	public void ClearAttackFormationData()
	{
		InitFormationData(ref _attackTankFormationDataList);
	}
	/// <summary>
	/// 解析防御编队数据
	/// </summary>
	/// <param name="defensiveGroup">Defensive group.</param>
	public void AnylizeDefendFormationJsonData(JsonData defensiveGroup)
	{
		//要把编队全设置为空
		ClearDefendFormationData();
		// The JSON slot value is used directly as the array index. If two entries name the same
		// slot, the later one wins.
		if(defensiveGroup!=null)
		{
			for (int i=0; i<defensiveGroup.Count; i++)
			{
				int tankid = JsonUtil.GetKeyToInt(defensiveGroup[i],"tempid");
				int cnt =JsonUtil.GetKeyToInt(defensiveGroup[i],"cnt");
				int tempSlot = JsonUtil.GetKeyToInt(defensiveGroup[i],"slot");
				SetDefendFormationData(tempSlot,tankid,cnt);
			}
		}
	}
	/// <summary>
	/// 初始化测试数据，
	/// </summary>
	public void InitTestData()
	{
		ClearDefendFormationData();
	}

	//==================pvp编队相关逻辑===========================
	TankFormationData[] _defendPVPDataList;
	public TankFormationData[] DefendPVPDataList
	{
		get
		{
			// The lazy reset means reading this property never returns null unless null was
			// assigned through the setter.
			if(_defendPVPDataList == null)
			{
				ResetDefendPvpData();
			}
			return _defendPVPDataList;}
		set
		{_defendPVPDataList = value;}
	}

	//获得备份数据
	public TankFormationData[] GetDefendPvpDataListClone()
	{
		// Reading DefendPVPDataList first creates the array if needed, so the copy loop always
		// runs. Counts are capped at owned numbers in the same way as the defend clone.
		TankFormationData[] defendList = new TankFormationData[6];
		if (DefendPVPDataList != null)
		{
			for (int i=0; i<_defendPVPDataList.Length; i++)
			{
				TankCountData tankCount = GetTankCountData(_defendPVPDataList[i].TankId);
				defendList[i] = _defendPVPDataList[i].NewClone();
				if (tankCount != null)
				{
					if (defendList[i].Count > tankCount.Count)
					{
						defendList[i].Count = tankCount.Count;
					}
				}
				else
				{
					defendList[i].Count = 0;
				}
			}
		}
		return defendList;
	}

	void ResetDefendPvpData()
	{
		_defendPVPDataList = new TankFormationData[6];
		for (int i = 0; i < _defendPVPDataList.Length; i++) {
			TankFormationData data = new TankFormationData();
			data.TankId = 0;
			data.Slot = i;
			_defendPVPDataList[i] = data;
		}
	}

	/// <summary>
	/// Writes to the field directly, so the PvP array must already exist. Reading DefendPVPDataList
	/// or calling AnylizeDefendPvpJsonData creates it.
	/// </summary>
	public void SetDefendPvpData(int slot, int tankid, int count)
	{
		_defendPVPDataList[slot].Slot = slot;
		_defendPVPDataList[slot].TankId = tankid;
		_defendPVPDataList[slot].Count = count;
	}
	//解析pvp防守数据
	public void AnylizeDefendPvpJsonData(JsonData defensiveGroup)
	{
		// Starts from six empty slots, so slots missing from the JSON end up empty.
		ResetDefendPvpData();
		if(defensiveGroup!=null)
		{
			for (int i=0; i<defensiveGroup.Count; i++)
			{
				int tankid = JsonUtil.GetKeyToInt(defensiveGroup[i],"tempid");
				int cnt =JsonUtil.GetKeyToInt(defensiveGroup[i],"cnt");
				
				int tempSlot = JsonUtil.GetKeyToInt(defensiveGroup[i],"slot");
				SetDefendPvpData(tempSlot,tankid,cnt);
			}
		}
	}

	/// <summary>
	/// 修理数据---------------------------------------------------------
	/// </summary>
	private List<TankFormationData> _repairTankDataList = new List<TankFormationData>();
	/// <summary>
	/// Number of distinct tank types waiting for repair, since entries are merged by TankId.
	/// </summary>
	public int m_RepairTankListCount
	{
		get{return _repairTankDataList.Count;}
	}
	public List<TankFormationData> RepairTankDataList
	{
		get{	if (_repairTankDataList == null)
				_repairTankDataList = new List<TankFormationData>();
			return _repairTankDataList;
		}
	}
	public TankFormationData GetRepairTankDataById(int tankId)
	{
		if (_repairTankDataList == null)
			return null;
		TankFormationData findTank = _repairTankDataList.Find(delegate (TankFormationData s){return s.TankId == tankId;});
		return findTank;
	}

	//移除修理列表的坦克
	public void RemoveRepairTankDataById(int tankId)
	{
		// Removes the first entry with that TankId, if there is one.
		TankFormationData findData = GetRepairTankDataById(tankId);
		if (_repairTankDataList.Contains(findData))
			_repairTankDataList.Remove(findData);
	}
	//清空修理数据
	public void ClearRepairTankData()
	{
		_repairTankDataList.Clear();
	}

	/// <summary>
	/// RepairGold is scaled by 0.0001 per unit and each type is rounded up separately. RepairGold
	/// 2500 with Count 3 gives 0.75, which rounds up to 1.
	/// </summary>
	public int GetRepairTotalGold()
	{
		int retCost = 0;
		if (_repairTankDataList != null)
		{
			for(int i=0; i<_repairTankDataList.Count; i++)
			{
				TankPropertyInfo result = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_repairTankDataList[i].TankId);
				retCost += Mathf.CeilToInt(result.RepairGold* 0.0001f * _repairTankDataList[i].Count);
			}
		}
		return retCost;
	}

	/// <summary>
	/// Unlike gold, the crystal cost is the plain product of RepairCrystal and Count, with no
	/// scaling or rounding.
	/// </summary>
	public int GetRepairTotalCrystal()
	{
		int retCost = 0;
		if (_repairTankDataList != null)
		{
			for(int i=0; i<_repairTankDataList.Count; i++)
			{
				TankPropertyInfo result = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_repairTankDataList[i].TankId);
				retCost += result.RepairCrystal * _repairTankDataList[i].Count;
			}
		}
		return retCost;
	}

	/// <summary>
	/// Repair entries add to existing ones and are never reset here, so replacing the list needs
	/// ClearRepairTankData first. Entries with a slot value other than 0 or 1 are ignored.
	/// </summary>
	public void AnylizeRepairTankJsonData(JsonData data,bool useDie)
	{
		if (data != null)
		{
			for (int i=0; i<data.Count; i++)
			{
				JsonData jd = data[i];
				int tankid = JsonUtil.GetKeyToInt(jd,"tempid");
				int cnt =JsonUtil.GetKeyToInt(jd,"cnt");
				int slot = JsonUtil.GetKeyToInt(jd,"slot");
				if (slot == 0)//slot == 0 修好坦克  slot == 1 负0的坦克
				{
					TankFormationData tankRepair = GetRepairTankDataById(tankid);
					if (tankRepair == null)
					{
						tankRepair = new TankFormationData();
						tankRepair.TankId = tankid;
						_repairTankDataList.Add(tankRepair);
					}
					tankRepair.Count += cnt;
				}
				else if (slot == 1 && useDie)
				{
					// Lost tanks are subtracted from the global User.m_userTankData, clamped at
					// zero. Each subtraction also recomputes the best formation and summary power.
					User.m_userTankData.ChangeTankCount(tankid,cnt * -1);
				}
			}

			// Runs after all entries so the attack formation never asks for more tanks than remain
			// after the losses.
			RefreshAttackFormationData();
		}
	}
	/// <summary>
	/// Uses useDie true, so slot 1 entries do reduce owned counts.
	/// </summary>
	public void AnylizeRepairTankJsonData(JsonData data)
	{
		AnylizeRepairTankJsonData(data,true);
	}
}
/// <summary>
/// 坦克数量---单个坦克信息--
/// </summary>
[Serializable]
public class TankCountData
{
		/// <summary>
		/// Tank type id. Setting it also reloads tankProInfo.
		/// </summary>
		private int tank_id;
		private TankPropertyInfo tankProInfo;
		/// <summary>
		/// Each assignment fetches the matching property info, so tankProInfo always follows the
		/// current id.
		/// </summary>
		public int TankId
		{
			get
			{
				return tank_id;
			}
			set
			{
				tank_id = value;
				tankProInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(tank_id);
			}
		}

		public TankPropertyInfo TankPropInfo
		{
			get{return tankProInfo;}
		}
	
		private int count;
		/// <summary>
		/// Negative values are stored as 0. This is what keeps ChangeTankCount and the repair loss
		/// handling from going below zero.
		/// </summary>
		public int Count
		{
			get
			{
				return count;
			}
			set
			{
				count = value;
				if (count < 0)
					count = 0;
			}
		}
		//新增属性
		private float addition_Attack;
		public float Addition_Attack
		{
			get
			{ return addition_Attack;}
			set
			{addition_Attack = value; }
		}
		private float addition_Hp;
		public float Addition_Hp
		{
			get
			{ return addition_Hp;}
			set
			{addition_Hp = value; }
		}
		private float addition_Precise;
		public float Addition_Precise
		{
			get
			{ return addition_Precise;}
			set
			{addition_Precise = value; }
		}

		private float addition_Dodge;
		public float Addition_Dodge
		{
			get
			{ return addition_Dodge;}
			set
			{addition_Dodge = value; }
		}

		private float addition_Critical;
		public float Addition_Critical
		{
			get
			{ return addition_Critical;}
			set
			{addition_Critical = value; }
		}
		private float addition_Armor;
		public float Addition_Armor
		{
			get
			{ return addition_Armor;}
			set
			{addition_Armor = value; }
		}

		private float addition_BreakOut;
		public float Addition_BreakOut
		{
			get
			{ return addition_BreakOut;}
			set
			{addition_BreakOut = value; }
		}

		private float addition_Protect;
		public float Addition_protect
		{
			get
			{ return addition_Protect;}
			set
			{addition_Protect = value; }
		}

		private float addition_CriticalAttack;
		public float Addition_CriticalAttack
		{
			get
			{ return addition_CriticalAttack;}
			set
			{addition_CriticalAttack = value; }
		}

		private float addition_Ted;
		public float Addition_Ted
		{
			get
			{ return addition_Ted;}
			set
			{addition_Ted = value; }
		}

	/// <summary>
	/// 刷新坦克战斗力
	/// </summary>
	public void RefreshTankPower()
	{
		// Dereferences tankProInfo, so TankId must first be set to an id that GetPropertyInfoById
		// resolves. The computed power is stored on the property info object, not on this entry.
		RefreshTankPropertyData();
		tankProInfo.m_fightPower = TGConfig.GetTankPower(tankProInfo, this);
	}

	/// <summary>
	/// 获得坦克副本
	/// </summary>
	/// <returns></returns>
	public TankCountData NewClone()
	{
		// In the initializer, TankId is set first and triggers its own lookup, and tankProInfo is
		// then overwritten with this instance's value. The Addition_* fields stay at their
		// defaults.
		return new TankCountData(){TankId = this.tank_id,Count = this.count, tankProInfo = this.tankProInfo};
	}

	/// <summary>
	/// 刷新坦克属性
	/// </summary>
	public void RefreshTankPropertyData()
	{
		//-------新修改的buffer-------------
		float teamLeftValue = 0f;//前面部分的加成
		// Both multipliers are fractions with 1 added, built from tech buff and skill effect
		// values given in ten-thousandths. For any Type other than 1 to 4 they stay 0, which makes
		// Addition_Hp and Addition_Attack 0.
		float teamRightValue = 0f;//后面部分加成
		int buffLeft = 0;//前面百分比
		int buffRight = 0;

		switch (TankPropInfo.Type)
		{
		case 1:
			UserTechLevelData techTankdata = User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.tank);
			int skillTank = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.tankMTLevel, SkillType.Tank_MT);
			if (techTankdata.CurrentBaseData != null)
				buffLeft = techTankdata.CurrentBaseData.m_BuffValue;
			// A buff of 1500 with a skill effect of 500 gives 1 + 0.15 + 0.05 = 1.2.
			teamLeftValue = 1+ buffLeft * 0.0001f +skillTank*0.0001f;

			UserTechLevelData techGundata = User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.gun);
			int skillGun = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.artilleryLevel, SkillType.Artillery);
			if (techGundata.CurrentBaseData != null)
				buffRight = techGundata.CurrentBaseData.m_BuffValue;
			teamRightValue = 1+ buffRight * 0.0001f + skillGun*0.0001f;
			break;
		case 2:
			UserTechLevelData techDestroydata = User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.destroy);
			int skillDestroyer_MT = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.destroyerMTLevel, SkillType.Destroyer_MT);
			if (techDestroydata.CurrentBaseData != null)
				buffLeft = techDestroydata.CurrentBaseData.m_BuffValue;
			teamLeftValue = 1+ buffLeft * 0.0001f +skillDestroyer_MT*0.0001f;
			
			UserTechLevelData techBreakOutdata = User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.breakout);
			int skillPiercing = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.piercingLevel, SkillType.Piercing);
			if (techBreakOutdata.CurrentBaseData != null)
				buffRight = techBreakOutdata.CurrentBaseData.m_BuffValue;
			teamRightValue = 1+ buffRight * 0.0001f + skillPiercing*0.0001f;
			break;
		case 3:
			UserTechLevelData techSelfGundata = User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.selfgun);
			int skillArtillery_MT = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.artilleryMTLevel, SkillType.Artillery_MT);
			if (techSelfGundata.CurrentBaseData != null)
				buffLeft = techSelfGundata.CurrentBaseData.m_BuffValue;
			teamLeftValue = 1+ buffLeft * 0.0001f +skillArtillery_MT*0.0001f;
			
			UserTechLevelData techBombdata = User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.bomb);
			int skillBurst = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.burstLevel, SkillType.Burst);
			if (techBombdata.CurrentBaseData != null)
				buffRight = techBombdata.CurrentBaseData.m_BuffValue;
			teamRightValue = 1+ buffRight * 0.0001f + skillBurst*0.0001f;
			break;
		case 4:
			UserTechLevelData techRockCardata = User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.rockcar);
			int skillRocketcar_MT = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.rocketcarMTLevel, SkillType.Rocketcar_MT);
			if (techRockCardata.CurrentBaseData != null)
				buffLeft = techRockCardata.CurrentBaseData.m_BuffValue;
			teamLeftValue = 1+ buffLeft * 0.0001f +skillRocketcar_MT*0.0001f;
			
			UserTechLevelData techAutoRockdata = User.m_userTechnologyData.GetTechLevelData(UserTechnologyData.TechType.autorock);
			int skillRocket = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.rocketLevel, SkillType.Rocket);
			if (techAutoRockdata.CurrentBaseData != null)
				buffRight = techAutoRockdata.CurrentBaseData.m_BuffValue;
			teamRightValue = 1+ buffRight * 0.0001f + skillRocket*0.0001f;
			break;
		}
		// These four skill effects apply to every tank type, not only those selected by the
		// switch.
		int skillPrecision = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.precisionLevel, SkillType.Precision);
		int skillDodge = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.dodgeLevel, SkillType.Dodge);
		int skillCrit = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.critLevel, SkillType.Crit);
		int skillArmor = SkillUpgradeConfig.Instance.GetSkillEffect(User.m_skill.armorLevel, SkillType.Armor);

		// The left multiplier scales Hp and the right scales Attack: with Hp 1000 and a left
		// multiplier of 1.2, Addition_Hp is 1200.
		Addition_Hp = tankProInfo.Hp * teamLeftValue;//生命
		Addition_Attack = tankProInfo.Attack * teamRightValue;//攻击力
		// Rates are base plus skill, both in ten-thousandths: Precise 800 with skill 200 gives
		// 0.1.
		Addition_Precise = tankProInfo.Precise * 0.0001f + skillPrecision*0.0001f;
		Addition_Dodge = tankProInfo.Dodge * 0.0001f + skillDodge*0.0001f;
		Addition_Critical = tankProInfo.Critical * 0.0001f + skillCrit*0.0001f;
		Addition_Armor = tankProInfo.Armor * 0.0001f + skillArmor*0.0001f;
		// Breakout and protection come from the base values alone. Addition_CriticalAttack and
		// Addition_Ted are not touched, so they keep whatever was assigned elsewhere.
		Addition_BreakOut = tankProInfo.Breakout * 0.0001f;
		Addition_protect = tankProInfo.Protection * 0.0001f;
	}
}
