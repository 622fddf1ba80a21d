/*
 * Each army operation is one static call that builds a NetworkRequestData for the room server,
 * with its command id, the given payload and the connecting and connection-failed texts, and then
 * passes it to NetworkUtil.SendData. None of these methods returns anything. Several commands
 * share payload types: NetGarrison takes the marching payload, and the last four methods all take
 * NetData_TroopsUpdate. So the command id alone tells the server which operation is meant.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Request senders for marching, formations, repair and garrison; each request id is answered by
/// the next id, which TaskArmyNetControl registers.
/// </summary>
public class TaskArmyNet
{
    /// <summary>
    /// 军队行军
    /// </summary>
    public static void NetBattlePVM(NetData_BattlePVM netdata)
    {
        // The connecting and connection-failed texts are looked up at the moment the request is
        // built and go into the request with the payload.
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.PVM_BATTLE, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }

    /// <summary>
    /// 行军队列操作（加速、召回）
    /// </summary>
    public static void NetTroopsUpdate(NetData_TroopsUpdate netdata)
    {
        // Speed-up and recall both use TROOPS_UPDATE, so the payload must carry which one is
        // meant.
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.TROOPS_UPDATE, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }

    /// <summary>
    /// 保存阵型
    /// </summary>
    public static void NetSaveFormation(NetData_SaveFormation netdata)
    {
        // Only the command id and the payload type differ from the other senders; the request is
        // built the same way.
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.ARMY_SAVEFORMATION, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }

    /// <summary>
    /// 修理坦克
    /// </summary>
    public static void NetRepairTank(NetData_RepairTank netdata)
    {
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.ARMY_REPAIRTANK, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }

    /// <summary>
    /// 布防：和行军用同一种阵型数据
    /// </summary>
    public static void NetGarrison(NetData_BattlePVM netdata)
    {
        // The payload type is the same as for marching; only ARMY_GARRISON marks the request as a
        // garrison.
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.ARMY_GARRISON, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }

    /// <summary>
    /// 布防队列操作
    /// </summary>
    public static void NetUpdateGarrion(NetData_TroopsUpdate netdata)
    {
        // This, the option call and the status call share NetData_TroopsUpdate; only the command
        // id tells them apart.
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.ARMY_GARRISONQUEUE, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }

    /// <summary>
    /// 布防选项
    /// </summary>
    public static void NetGarrionOption(NetData_TroopsUpdate netdata)
    {
        // Differs from the garrison queue call only by ARMY_GARRISONSOPTION.
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.ARMY_GARRISONSOPTION, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }

    /// <summary>
    /// 布防状态设置
    /// </summary>
    public static void NetGarrionStatusSet(NetData_TroopsUpdate netdata)
    {
        // Differs from the two calls above only by ARMY_GARRISONUPDATE.
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.ARMY_GARRISONUPDATE, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }
}
