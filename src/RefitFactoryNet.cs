/*
 * Static senders for the refit factory. Each wraps its payload in a NetworkRequestData for the
 * room server, together with localized connecting and failure texts, and passes it to
 * NetworkUtil.SendData. The replies arrive in RefitFactoryNetControl through the response methods
 * it registers.
 */
using UnityEngine;
using LitJson;

public class RefitFactoryNet  {
    public static void NetTankCreate(NetData_TankCreate netdata)
    {
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.REFIT_PRODUCE, SERVER_TYPE.ROOM, netdata, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));

        NetworkUtil.SendData(requestData);
    }

    public static void NetTankCreateFinish(NetData_TankCreateFinish netData)
    {
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.REFIT_FINISH, SERVER_TYPE.ROOM, netData, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));

        NetworkUtil.SendData(requestData);
    }
    //取消每造坦克
    public static void NetTankCreateCancel(NetData_TankCreateFinish netData)
    {
        // Cancel sends the same payload type as finish, but with its own request code.
        NetworkRequestData requestData = new NetworkRequestData(NCD_ROOM.REFIT_CANCEL, SERVER_TYPE.ROOM, netData, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL));
        NetworkUtil.SendData(requestData);
    }
	public static void NetTankCreateSpeedUp(NetData_TankCreateFinish netData)
	{
		
	}
}
