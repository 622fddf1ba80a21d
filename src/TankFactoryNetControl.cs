/*
 * Applies the server's tank replies to local state. Each Request method stores its outgoing
 * payload in a private field and sends it through TankFactoryNet. The matching Response method,
 * registered in Awake, reads that stored payload to learn which factory, queue entry, tank and
 * count the reply concerns. It then updates User tank data, resources and the queue UI, and fires
 * the caller's delegate. Only one pending payload per kind is kept, so a second request before the
 * first reply replaces it.
 */
using UnityEngine;
using LitJson;

public class TankFactoryNetControl : MonoBehaviour 
{
	
	// 用户坦克数据回调
	public VoidDelegate onUserTankSync;
	
	// 造坦克回调
	public VoidDelegate OnTankCreate;
	/// <summary>
	/// Pending create request. The reply carries only queue id, status and times, so the factory
	/// id, tank id and count come from here.
	/// </summary>
	private NetData_TankCreate _netData_TankCreate;
	
	// 造坦克完成回调
	public VoidDelegate OnCreateFinish;
	private NetData_TankCreateFinish _netData_TankCreateFinish;
	//当秒完成时的金币
	private int _netData_SpeedUpGold;
	
	// 退订单回调
	public VoidDelegate onTankCreateCancel;
	private NetData_TankCreateFinish _netData_CreateCancel;

	void Awake()
	{
		// Handlers are registered by these name strings, so renaming a Response method means
		// changing its string here as well.
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.TANK_DATAS_RESPONSE, SERVER_TYPE.ROOM,
			this, "ResponseGetUserTankData");
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.TANKFACTORY_PRODUCE_RESPONSE, SERVER_TYPE.ROOM,
			this, "ResponseTankCreate");
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.TANKFACTORY_PRODUCE_FINISH_RESPONSE, SERVER_TYPE.ROOM,
			this, "ResponseTankCreateFinish");
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.TANKFACTORY_PRODUCE_CANEL_RESPONSE, SERVER_TYPE.ROOM,
			this, "ResponseTankCreateCancel");
	}


	/// <summary>
	/// Drops all pending payloads. A create, finish or cancel reply arriving after this takes its
	/// lost-data branch instead of updating queues or resources.
	/// </summary>
	private void Clear()
	{
		_netData_TankCreate = null;
		_netData_CreateCancel = null;
		_netData_TankCreateFinish = null;
	}
	
	
	//user_tank_data
	public void RequestGetUserTankData()
	{
		TankFactoryNet.NetGetUserTankData();
	}
	public void ResponseGetUserTankData(JsonData data)
	{
		// A full sync rebuilds local tank state from the server, so pending payloads are discarded
		// first.
		Clear();
		int resCode = JsonUtil.GetKeyToInt(data, "res_code");
		if(resCode == 0)
		{
			UserTankData userTankData = User.m_userTankData;
			
			//坦克组数据
			JsonData tankJd = JsonUtil.GetKeyToJsondata(data, "tankgroup");
			// Each group is read from its key and handed to its parser on User.m_userTankData or
			// User.m_userTaskExecuteData.
			userTankData.AnylizeTankCountJsonData(tankJd);
			
			//防守阵型数据
			JsonData tankDefendJd = JsonUtil.GetKeyToJsondata(data, "defensiveGroup");
			userTankData.AnylizeDefendFormationJsonData(tankDefendJd);
			
			//坦克维修组数据
			JsonData tankRepairJd = JsonUtil.GetKeyToJsondata(data, "repairGroup");
			// Repair data is cleared before parsing. The other groups here go straight to their
			// parsers.
			userTankData.ClearRepairTankData();
			userTankData.AnylizeRepairTankJsonData(tankRepairJd);
			
			//坦克正在造的队列数据
			JsonData tankQueueJd = JsonUtil.GetKeyToJsondata(data, "tankFactory");
			userTankData.AnylizeTankQueueJsonData(tankQueueJd);
			
			//坦克改装的队列数据
			JsonData refitQueueJd = JsonUtil.GetKeyToJsondata(data, "modShop");
			userTankData.AnylizeRefitQueueJsonData(refitQueueJd);

			//坦克行军组
			JsonData armyGroupData = JsonUtil.GetKeyToJsondata(data, "troopgroup");
			User.m_userTaskExecuteData.AnylizeArmyQueueGroupJsonData(armyGroupData);
			
			//整个派兵
			JsonData armyData = JsonUtil.GetKeyToJsondata(data, "troopSending");
			User.m_userTaskExecuteData.AnylizeAllGarrisonJsonData(armyData);

            //整个驻防
            JsonData searchData = JsonUtil.GetKeyToJsondata(data, "troopDefend");
            User.m_userTaskExecuteData.AnylizeAllMyGarrisonJsonData(searchData);
			
			//累积集结
			int accuitionSetting = JsonUtil.GetKeyToInt(data,"lg_tp_seting");
			User.m_userTaskExecuteData.m_GarrisonSetting = accuitionSetting;
			
			// The army display is refreshed only when a City instance exists. Without one, the
			// data is still updated.
			if(City.s_instance != null)
			{
				//坦克组在建筑群中的显示
				City.s_instance.m_army.ShowArmy();
			}

			// One-shot: the callback is cleared after firing, so a caller must set it again before
			// each sync request.
			if(onUserTankSync != null)
			{
				onUserTankSync();
				onUserTankSync = null;
			}
		}
		else
		{
			// A nonzero res_code goes to the message box's error handler, and no tank data is
			// changed.
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resCode, null);
		}
	}
	
	
	//坦克组 造坦克
	public void RequestTankCreate(NetData_TankCreate netData)
	{
		_netData_TankCreate = netData;
		TankFactoryNet.NetTankCreate(_netData_TankCreate);
	}

	public void ResponseTankCreate(JsonData data)
	{
		int resCode = JsonUtil.GetKeyToInt(data, "res_code");
		if(resCode == 0)
		{
			UserTankData userTankData = User.m_userTankData;
			
			string queueId = JsonUtil.GetKeyToString(data, "instid");
			int bhave = JsonUtil.GetKeyToInt(data, "status");
			long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
			long remaining = JsonUtil.GetKeyToLong(data, "endtime");
			
			if (_netData_TankCreate != null)
			{
				// Server time is synced from nowtime before the new queue entry is built and
				// UpdateTime is called on it.
				ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
				
				TankCreatingQueueData queueData = new TankCreatingQueueData();
				queueData.BuildingInstId = _netData_TankCreate.instance_id;
				queueData.QueueInstId = queueId;
				queueData.TankId = _netData_TankCreate.tempid;
				queueData.Count = _netData_TankCreate.cnt;
				queueData.Status = bhave;
				queueData.EndTime = remaining;
				queueData.UpdateTime();
				queueData.m_BuildingType = BUILDING_TYPE.TANK_SCHOOL;
				
				userTankData.TankCreatingQueueData.Add(queueData);

				userTankData.RefreshTankQueueUIData();
				
				TankPropertyInfo tankInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_netData_TankCreate.tempid);
				// Cost is the per-tank value times the ordered count. For example, Need_iron 100
				// with cnt 5 deducts 500 iron. Each total is cast to int before subtracting.
				long iron = tankInfo.Need_iron*_netData_TankCreate.cnt;
				long oil = tankInfo.Need_oil*_netData_TankCreate.cnt;
				long lead = tankInfo.Need_lead*_netData_TankCreate.cnt;
				long titanium = tankInfo.Need_titanium*_netData_TankCreate.cnt;
				
				// 扣除相应的资源
				User.m_resource.iron.currentValue -= (int)iron;
				User.m_resource.oil.currentValue -= (int)oil;
				User.m_resource.lead.currentValue -= (int)lead;
				User.m_resource.titanium.currentValue -= (int)titanium;
				
				// Fired only on success with a pending payload, then cleared like onUserTankSync.
				if (OnTankCreate != null)
				{
					OnTankCreate();
					OnTankCreate = null;
				}
			}
			else
			{
				Debug.LogError(name + "-ResponseTankCreate:数据错误，本地数据丢失，无法处理网络回应！");
			}
		}
		else
		{
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resCode, null);
		}
		
		// The pending payload is dropped whatever the result, so a second reply for the same
		// request hits the lost-data branch.
		_netData_TankCreate = null;
	}
	
	
	//坦克组 造坦克完成
	public void RequestTankCreateFinish(NetData_TankCreateFinish netData)
	{
		_netData_TankCreateFinish = netData;
		TankFactoryNet.NetTankCreateFinish(_netData_TankCreateFinish);
	}
	
	/// <summary>
	/// Stores the diamond price first. The reply deducts gold only when the payload's gold field is
	/// 1, and it takes the amount from _netData_SpeedUpGold.
	/// </summary>
	public void RequestTankCreateFinish(NetData_TankCreateFinish netData, int gold)
	{
		_netData_SpeedUpGold = gold;
		
		RequestTankCreateFinish(netData);
	}

	public void ResponseTankCreateFinish(JsonData data)
	{
		int resCode = JsonUtil.GetKeyToInt(data, "res_code");
		if(resCode == 0)
		{
			UserTankData userTankData = User.m_userTankData;
			
			//类型(0:正常完成，1:转下一个订单乙去造，  2：继续造)
			int bhave = JsonUtil.GetKeyToInt(data, "bhave");
			
			if (_netData_TankCreateFinish != null)
			{
				// 减钻石
				if(_netData_TankCreateFinish.gold == 1)
				{
					User.m_resource.gold.currentValue -= _netData_SpeedUpGold;
				}
				// The finished entry is looked up before it is removed, so its tank id and count
				// can be credited to the tank totals.
				TankCreatingQueueData queueData = userTankData.GetQueueData(_netData_TankCreateFinish.instance_id, _netData_TankCreateFinish.instid);
				// 坦克数增加
				userTankData.ChangeTankCount(queueData.TankId, queueData.Count);
				
				if(City.s_instance != null)
				{
					//坦克组在建筑群中的显示
					City.s_instance.m_army.ShowArmy();
				}
				
				userTankData.RemoveCreateingQueueData(_netData_TankCreateFinish.instance_id, _netData_TankCreateFinish.instid);
				
				//造坦克优化  
				if(bhave == 1)
				{
					// With bhave 1, the server has started another order in this factory. Here
					// instid, nowtime and endtime describe that order, whose local entry is set to
					// status 0 with the new end time.
					string queueId = JsonUtil.GetKeyToString(data, "instid");
					long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
					long remaining = JsonUtil.GetKeyToLong(data, "endtime");
					if (_netData_TankCreateFinish != null)
					{
						ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
						
						TankCreatingQueueData newQueueData = userTankData.GetQueueData(_netData_TankCreateFinish.instance_id, queueId);
						if(newQueueData != null)
						{
							newQueueData.Status = 0;
							newQueueData.EndTime = remaining;
							newQueueData.UpdateTime();
						}
						else
						{
							Debug.LogError(name + "-ResponseTankCreateFinish:数据错误，没有这个队列！");
						}
					}
					else
					{
						Debug.LogError(name + "-ResponseTankCreateFinish:数据错误，本地数据丢失，无法处理网络回应！");
					}
				}
				
				userTankData.RefreshTankQueueUIData();
			}
			else
			{
				Debug.LogError(name + "-ResponseTankCreateFinish:数据错误，本地数据丢失，无法处理网络回应！");
			}
			
			// OnCreateFinish is not cleared after firing. It also runs when the pending payload
			// was missing, as long as res_code is 0.
			if(OnCreateFinish != null)
			{
				OnCreateFinish();
			}
		}
		else
		{
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resCode, null);
		}
		
		// Cleared after both success and error replies.
		_netData_TankCreateFinish = null;
	}

	
	//退订单
	public void RequestTankCreateCancel(NetData_TankCreateFinish netData)
	{
		_netData_CreateCancel = netData;
		TankFactoryNet.NetTankCreateCancel(_netData_CreateCancel);
	}
	
	public void ResponseTankCreateCancel(JsonData data)
	{
		int resCode = JsonUtil.GetKeyToInt(data, "res_code");
		if(resCode == 0)
		{
			UserTankData userTankData = User.m_userTankData;
			
			//类型(0:正常完成，1:转下一个订单乙去造，  2：继续造)
			int bhave = JsonUtil.GetKeyToInt(data, "bhave");
			
			if (_netData_CreateCancel != null)
			{
				// 退资源
				TankCreatingQueueData queueData = userTankData.GetQueueData(_netData_CreateCancel.instance_id, _netData_CreateCancel.instid);
				// The refund share is remaining time over total time. For example, 30 of 120
				// seconds left gives 0.25.
				float resPer = (float)queueData.RemainingTime/queueData.TotalTime;
				TankPropertyInfo tankInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(queueData.TankId);
				long iron = tankInfo.Need_iron*queueData.Count;
				long oil = tankInfo.Need_oil*queueData.Count;
				long lead = tankInfo.Need_lead*queueData.Count;
				long titanium = tankInfo.Need_titanium*queueData.Count;
				
				// Each refund is rounded up. For example, 5 tanks at Need_iron 100 is 500 iron,
				// which times 0.25 gives 125. With 37 of 120 seconds left it is 154.17, credited
				// as 155.
				User.m_resource.iron.currentValue += Mathf.CeilToInt(iron*resPer);
				User.m_resource.oil.currentValue += Mathf.CeilToInt(oil*resPer);
				User.m_resource.lead.currentValue += Mathf.CeilToInt(lead*resPer);
				User.m_resource.titanium.currentValue += Mathf.CeilToInt(titanium*resPer);
				
				// Removal comes after the refund, because the refund reads this entry's times,
				// tank id and count.
				userTankData.RemoveCreateingQueueData(_netData_CreateCancel.instance_id, _netData_CreateCancel.instid);
				
				//造坦克优化  
				if(bhave == 1)
				{
					string queueId = JsonUtil.GetKeyToString(data, "instid");
					long nowTime = JsonUtil.GetKeyToLong(data, "nowtime");
					long remaining = JsonUtil.GetKeyToLong(data, "endtime");
					
					if (_netData_CreateCancel != null)
					{
						ServerTimeUtil.GetInstance().SetServerLongTime(nowTime);
						
						TankCreatingQueueData newQueueData = userTankData.GetQueueData(_netData_CreateCancel.instance_id, queueId);
						if(newQueueData != null)
						{
							newQueueData.Status = 0;
							newQueueData.EndTime = remaining;
						}
						else
						{
							Debug.LogError(name + "-ResponseTankCreateFinish:数据错误，没有这个队列！");
						}
					}
					else
					{
						Debug.LogError(name + "-ResponseTankCreateFinish:数据错误，本地数据丢失，无法处理网络回应！");
					}
				}
				
				userTankData.RefreshTankQueueUIData();
				
				// One-shot, and fired only when the pending cancel payload was found.
				if(onTankCreateCancel != null)
				{
					onTankCreateCancel();
					onTankCreateCancel = null;
				}
			}
			else
			{
				Debug.LogError(name + "-ResponseTankCreateCancel:数据错误，本地数据丢失，无法处理网络回应！");
			}
		}
		else
		{
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resCode, null);
		}
	}

}
