/*
 * Holds tank factory configuration on a loaded data object. Each TankFactoryLimit pairs a tank id
 * with an open level and fetches that tank's properties when they are first needed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankFactoryBaseData : MonoBehaviour {

	public List<int> tankIdArray = new List<int>();
	public List<int> tankLevelArray = new List<int>();

	public List<TankFactoryLimit> m_TankLimitList = new List<TankFactoryLimit>();
}

[System.Serializable]
public class TankFactoryLimit
{
	public int m_TankId;
	public int m_OpenLevel;
	
	private TankPropertyInfo _tankInfo;
	public TankPropertyInfo m_TankInfo
	{
		get
		{
			// The properties are fetched again whenever m_TankId no longer matches the cached Id.
			// A zero id never triggers a lookup.
			if(m_TankId != 0
			&& (_tankInfo == null
			|| (m_TankId != _tankInfo.Id)))
			{
				_tankInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(m_TankId);
			}
			return _tankInfo;
		}
	}
}
