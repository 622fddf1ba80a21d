/*
 * Holds the VIP tier table as a serialized list on a component and hands it out through a lazily
 * created singleton. The first Instance read loads the VipConfig resource, instantiates it,
 * registers it with DonotDesotyObjs and caches its component. Awake and OnDestroy keep the static
 * reference matched to the live object, so after Destroy the next read loads a fresh copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipConfig : MonoBehaviour {

	public List<VipInfo> m_vipList;

	private static VipConfig  s_instance;

	void Awake()
	{
		s_instance = this;
	}
	
	void OnDestroy()
	{
		s_instance = null;
	}
	
	public static VipConfig Instance
	{
		get
		{
			if (s_instance == null)
			{
				// If loading fails the getter returns null and tries again on the next read.
				GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CONFIG, RES_TYPE.DATA, "VipConfig");
				if (obj != null)
				{
					GameObject deviceconfig = (Instantiate(obj)) as GameObject;
					s_instance = deviceconfig.GetComponent<VipConfig>();
					deviceconfig.name  = "VipConfig";
					DonotDesotyObjs.GetInstance().AddObj(deviceconfig);
				}
			
			}
			return s_instance;
		}
	}
	
	public VipInfo GetVipInfoByIndex(int index)
	{
		// index is a list position, so tier N must sit at position N; a missing list or an
		// out-of-range index gives null.
		if(m_vipList != null && index >= 0 && index < m_vipList.Count)
		{
			return m_vipList[index];
		}
		return null;
	}

	public VipInfo GetVipInfoByGold(int gold)
	{
		if(m_vipList != null)
		{
			// This returns the last tier whose needGold is strictly below gold and assumes
			// needGold rises along the list. With needGold 0, 100, 500 and gold 100 it returns the
			// first entry, since 100 is not below 100. An empty list throws here.
			VipInfo vipInfo = m_vipList[0];
			for(int i=0;i<m_vipList.Count;i++)
			{
				if(m_vipList[i].needGold < gold)
				{
					vipInfo = m_vipList[i];
				}
				else
				{
					return vipInfo;
				}
			}
			return vipInfo;
		}
		return null;
	}

	public static void Destroy() 
	{
		if (s_instance != null)
		{
			// OnDestroy clears s_instance once Unity destroys the object, so the next Instance
			// read reloads the resource.
			Destroy(s_instance.gameObject);
		}
	}
}
