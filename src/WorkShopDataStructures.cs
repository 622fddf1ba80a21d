/*
 * Inspector-editable list of workshop prop definitions: id, name, per-unit create time and the two
 * costs.
 */
using UnityEngine;
using System.Collections.Generic;



public class WorkShopPropBaseDataMono : MonoBehaviour
{
    public List<WorkShopPropBaseData> m_WorkShopPropDataList = new List<WorkShopPropBaseData>();
}

[System.Serializable]
public class WorkShopPropBaseData
{
    public int m_Id;

    public string m_PropName;

    /// <summary>
    /// Per-unit production time. Queue entries multiply it by the count to get m_TotalTime.
    /// </summary>
    public int m_CreateTime;

    public int m_Crystal;

    /// <summary>
    /// Read elsewhere as the per-unit cost in skill-book items, not as an honor resource.
    /// </summary>
    public int m_Honor;
}
