/*
 * Loads the technology definition for a type and level as a component on a GameObject obtained
 * through ResManager.
 */
using UnityEngine;

/// <summary>
/// 类的说明:
/// 科技数据管理器
/// </summary>
public class TechnologyDataUtil
{
    public TechnologyDataUtil() { }

    /// <summary>
    /// 获取科技数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public TechnologyBaseData GetTechnologyData(int type, int level)
    {
        // For example, type 3 and level 2 give technology/Technology_3_2.
        string path = string.Format("technology/Technology_{0}_{1}", type, level);
        GameObject data = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE, RES_TYPE.DATA, path);

        // Returns null when no resource loads; callers must check the result.
        if (data == null) { return null; }
        TechnologyBaseData commonDef = data.GetComponent<TechnologyBaseData>();
        return commonDef;
    }
}
