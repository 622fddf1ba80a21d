/*
 * Loads the per-level stats of resource buildings. Each getter builds a path from the resource
 * folder and the level, loads that data prefab through ResManager and returns its ResDataMono.
 * GetResBuildDataByLevel picks the getter from a ResourceType.
 */
using UnityEngine;

public class ResBuildUtil
{
	public ResBuildUtil(){}
	
	public ResDataMono GetResBuildDataByLevel(ResourceType type,int level)
	{
		ResDataMono resData = null;
		
		// Resource types other than the five listed fall through and return null.
		switch(type)
		{
			case ResourceType.Iron:
				resData = GetIronBuildDataByLevel(level);
				break;
			case ResourceType.Oil:
				resData = GetOilBuildDataByLevel(level);
				break;
			case ResourceType.Lead:
				resData = GetLeadBuildDataByLevel(level);
				break;
			case ResourceType.Titanium:
				resData = GetTitaniumBuildDataByLevel(level);
				break;
			case ResourceType.Crystal:
				resData = GetCrystalBuildDataByLevel(level);
				break;
		}
		
		return resData;
	}
	
	
	public ResDataMono GetIronBuildDataByLevel(int level)
	{
		// Level 3 loads "iron/Iron_3"; the other four getters follow the same pattern with their
		// own folder and prefix.
		string path ="iron/Iron_"+level;
		
		// Every call goes through ResManager; this class keeps no cache of its own.
		GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE,RES_TYPE.DATA,path);
		
		ResDataMono data = prefab.GetComponent<ResDataMono>();
		
		return data;
	}
	
	public ResDataMono GetOilBuildDataByLevel(int level)
	{
		string path ="oil/Oil_"+level;
		
		GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE,RES_TYPE.DATA,path);
		
		ResDataMono data = prefab.GetComponent<ResDataMono>();
		
		return data;
	}
	
	public ResDataMono GetLeadBuildDataByLevel(int level)
	{
		string path ="lead/Lead_"+level;
		
		GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE,RES_TYPE.DATA,path);
		
		ResDataMono data = prefab.GetComponent<ResDataMono>();
		
		return data;
	}
	
	public ResDataMono GetTitaniumBuildDataByLevel(int level)
	{
		string path ="titanium/Titanium_"+level;
		
		GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE,RES_TYPE.DATA,path);
		
		ResDataMono data = prefab.GetComponent<ResDataMono>();
		
		return data;
	}
	
	public ResDataMono GetCrystalBuildDataByLevel(int level)
	{
		string path ="crystal/Crystal_"+level;
		
		GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE,RES_TYPE.DATA,path);
		
		ResDataMono data = prefab.GetComponent<ResDataMono>();
		
		return data;
	}
}
