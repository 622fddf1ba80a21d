/*
 * Three static senders. Each wraps its payload in a NetworkRequestData with a workshop protocol
 * id, the room server and the connecting and failure texts, then hands it to NetworkUtil. Replies
 * arrive on the response handlers that WorkShopNetControl registers. Those handlers match each
 * reply to the payload kept when sending.
 */
using UnityEngine;
using LitJson;

public class WorkShopNet
{
    /// <summary>
    /// 道具生产请求
    /// </summary>
    public static void NetPropProduce(NetData_WorkShopPropProduce netdata)
    {
        NetworkRequestData request = new NetworkRequestData((int)NetworkProtocol.PROTOCOL_WORKSHOP_CREATE_PROP, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
            NetworkUtil.SendData(request);
    }

    /// <summary>
    /// 道具生产完成
    /// </summary>
    public static void NetPropProduceFinish(NetData_WorkShopPropFinish netdata)
    {
        NetworkRequestData request = new NetworkRequestData((int)NetworkProtocol.PROTOCOL_WORKSHOP_FINISH_PROP, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
            NetworkUtil.SendData(request);
    }

    /// <summary>
    /// 道具生产取消
    /// </summary>
    public static void NetPropProduceCancel(NetData_WorkShopPropCancel netdata)
    {
        NetworkRequestData request = new NetworkRequestData((int)NetworkProtocol.PROTOCOL_WORKSHOP_CANCEL_PROP, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
            NetworkUtil.SendData(request);
    }
}
