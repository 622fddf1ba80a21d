using UnityEngine;
using System.Collections.Generic;

public class TechnologyNet
{
    public TechnologyNet() { }
    /// <summary>
    /// 请求科技数据同步
    /// </summary>
    public static void NetBuildingDataSyn()
    {
        // The sync request goes out with an empty payload, through the send path named for hidden
        // sends.
        Dictionary<string, System.Object> data = new Dictionary<string, System.Object>();
        NetworkUtil.SendHideData(NCD_ROOM.BUILDINGDATASYN, SERVER_TYPE.ROOM, data);
    }

    /// <summary>
    /// 科技升级
    /// </summary>
    /// <param name="netdata"></param>
    public static void NetTechnologyUpgrade(NetData_Technology netdata)
    {
        // Upgrade, finish and cancel share the same two ResStrData strings and the
        // same ROOM server; only the request code and the payload differ.
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.TECHNOLOGY_UPGRADE, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
    }

    /// <summary>
    /// 科技升级马上完成
    /// </summary>
    /// <param name="netdata"></param>
    public static void NetTechnologyFinish(NetData_TechnologyFinish netdata)
    {
        // The finish payload is NetData_TechnologyFinish, not the NetData_Technology used for
        // upgrade and cancel.
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.TECHNOLOGY_FINISH, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
    }

    /// <summary>
    /// 取消科技升级
    /// </summary>
    /// <param name="netdata"></param>
    public static void NetTechnologyCancel(NetData_Technology netdata)
    {
        NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.TECHOLOGY_CANCEL, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
    }

    /// <summary>
    /// 科技升级加速(弃用)
    /// </summary>
    /// <param name="netdata"></param>
    static public void NetTechnologySpeedUp(NetData_Technology netdata)
    {

    }
}
