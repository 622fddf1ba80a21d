/*
 * Loads the data object at ware/Ware_ plus the level (for example ware/Ware_3) on every call and
 * returns its WareHouseBaseData component.
 */
using UnityEngine;
public class WareHouseDataUtil
{
    public WareHouseDataUtil()
    {
    }

    public WareHouseBaseData GetWareHouseDataByLevel(int level)
    {
        string configPath = "ware/Ware_" + level;
        GameObject rsg = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE, RES_TYPE.DATA, configPath);
        WareHouseBaseData m_WareData = rsg.GetComponent<WareHouseBaseData>();
        return m_WareData;
    }
}
