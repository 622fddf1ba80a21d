/*
 * Holds the payloads that WorkShopNet sends for producing, finishing and cancelling workshop
 * props. It also holds WorkShopDataUtil, which reads prop production base data and prop templates
 * from loaded data objects. The base data list is loaded on first use and then reused, while
 * templates are loaded on every lookup.
 */
using System.Collections.Generic;
using UnityEngine;

#region 请求数据
//道具制造
public class NetData_WorkShopPropProduce
{
    public string instance_id;      //设施实例id
    public int type;                // 道具ID
    public int num;                 //道具数量
}
//道具生成完成
public class NetData_WorkShopPropFinish
{
    public string instance_id;      //设施实例id
    public int id;                  //队列id
    public int gold;                //完成队列，是否消耗金币，0代表不消耗，1代表消耗
}

//道具生产取消
public class NetData_WorkShopPropCancel
{
    public string instance_id;       //设施实例id
    public int id;                   //队列id
}
#endregion

#region 基础数据
public class WorkShopDataUtil
{
    private List<WorkShopPropBaseData> m_BaseData;
    public WorkShopDataUtil()
    {
    }
    public List<WorkShopPropBaseData> GetAllWorkShopPropData()
    {
        // Loaded once and cached; later calls return the same list.
        if (m_BaseData == null)
        {
            string pathName = "workshop/WorkShopPropBaseData";
            GameObject rs = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE, RES_TYPE.DATA, pathName);
            WorkShopPropBaseDataMono propBaseDataMono = rs.GetComponent<WorkShopPropBaseDataMono>();
            m_BaseData = propBaseDataMono.m_WorkShopPropDataList;
        }
        return m_BaseData;
    }

    public WorkShopPropBaseData GetWorkShopPropDataById(int id)
    {
        List<WorkShopPropBaseData> allTechData = GetAllWorkShopPropData();
        // List.Find returns null when no entry has the id.
        WorkShopPropBaseData techInfo = allTechData.Find(s =>
        {
            return s.m_Id == id;
        });
        return techInfo;
    }

        /// <summary>
        ///道具模版数据（通过静态加载资源实现）
        /// </summary>

    public PropsTemplate GetPropsInfoById(int propId)
    {
        PropsTemplate data = null;
        GameObject rootObj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.PROPS, RES_TYPE.DATA, RES_PATH.PROPS_DATA + propId.ToString());
        // Null when the template object for that id fails to load.
        if (rootObj != null)
        {
            data = rootObj.GetComponent<PropsTemplate>();
        }
        return data;
    }

   
}
#endregion
