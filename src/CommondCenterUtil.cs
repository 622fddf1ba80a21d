/*
 * Looks up command center data for a level by loading a level-numbered prefab through ResManager
 * and reading its CommondCenterBaseData component.
 */
using UnityEngine;

/// <summary>
/// 指挥中心的一些辅助类工具方法.
/// </summary>
public class CommondCenterUtil
{

	public CommondCenterUtil ()
	{
	}

	/// <summary>
	/// 通过该堡垒等级获得该堡垒该属性
	/// </summary>
	public CommondCenterBaseData GetCommondCenterBaseData(int level)
	{
		// Level 3 loads the path center/Center_3, and a missing prefab returns null.
		string path = string.Format("center/Center_{0}", level);
		GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE,RES_TYPE.DATA,path);
		if (prefab == null)
		{
			return null;
		}

		CommondCenterBaseData commondCenterData = prefab.GetComponent<CommondCenterBaseData>();

		return commondCenterData;
	}
}
