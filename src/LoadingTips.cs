/*
 * Keeps a lazily created singleton that returns a random tip from a serialized list.
 */
using UnityEngine;
using System;

public class LoadingTips : MonoBehaviour
{
	public string[] m_loadingTips;
	
	private static LoadingTips s_instance;
	
	void Awake ()
	{
		s_instance = this;
	}
	void Start ()
	{
		DonotDesotyObjs.GetInstance().AddObj(gameObject);
	}
	
	public static LoadingTips Instance
	{
		get
		{
			// Instantiating the prefab runs its Awake, which sets s_instance. If the prefab fails
			// to load, null is returned.
			if (s_instance == null)
			{
				GameObject loadingTipsPrefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.LOAD, RES_TYPE.DATA, "tip/LoadingTips");
				if(loadingTipsPrefab != null)
				{
					GameObject tempOfj = Instantiate(loadingTipsPrefab) as GameObject;
					tempOfj.name = "LoadingTips";
				}
			}
			return s_instance;
		}
	}
	
	void OnDestroy ()
	{
		s_instance = null;
	}
	
	public string GetLoadingTips()
	{
		if(m_loadingTips != null && m_loadingTips.Length > 0)
		{
			// The upper bound is exclusive, so the index always falls within the array.
			int index = UnityEngine.Random.Range(0, m_loadingTips.Length);
			return m_loadingTips[index];	
		}
		
		return string.Empty;
	}
}
