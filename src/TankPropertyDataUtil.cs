/*
 * Loads tank property data objects on demand and caches them in a list keyed by Id. Other code
 * calls GetPropertyInfoById for per-tank costs and stats. The factory and refit base data are
 * loaded fresh on every call without caching.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankPropertyDataUtil  {
	
	List<TankPropertyInfo> _tankPropertyList = new List<TankPropertyInfo>();
	public List<TankPropertyInfo> TankPropertyList{get{return _tankPropertyList;}}
	
	private TankPropertyInfo GetPropertyInfoFromList(int id)
	{
		// Linear search; returns null when no cached entry has this id.
		return _tankPropertyList.Find(s=>s.Id==id);
	}

	//获取坦克详细资料
	public TankPropertyInfo GetPropertyInfoById(int id)
	{
		TankPropertyInfo tankPropertyInfo = GetPropertyInfoFromList(id);
		if(tankPropertyInfo == null)
		{
			// The resource path is built from the id, so id 101 loads "tankpropertydata/Tank_101".
			// A failed load returns null, and nothing is cached.
			GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.TANKPROPERTY, RES_TYPE.DATA, "tankpropertydata/Tank_"+id);
			if(obj == null)
			{
				return null;
			}

			tankPropertyInfo = obj.GetComponent<TankPropertyInfo>();
			
			// A prefab without TankPropertyInfo is not added to the list, since Find reads Id on
			// each entry.
			if(tankPropertyInfo != null)
				_tankPropertyList.Add(tankPropertyInfo);
		}
		return tankPropertyInfo;
	}

	//获取坦克工厂基础数据
	public TankFactoryBaseData GetTankFactoryBaseData()
	{
		// No cache: every call goes through ResManager again.
		GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE, RES_TYPE.DATA, "tankfactory/tankFactoryData");
		TankFactoryBaseData tankFactoryData = obj.GetComponent<TankFactoryBaseData>();
		return tankFactoryData;
	}
	
	// 获取改装厂的基础数据
	public RefitFactoryBaseData GetRefitFactoryBaseData()
	{
		GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE, RES_TYPE.DATA, "refit/refitFactoryData");
		RefitFactoryBaseData tankFactoryData = obj.GetComponent<RefitFactoryBaseData>();
		return tankFactoryData;
	}
}
