/*
 * Static senders for the room server's tank factory requests: tank data sync, produce, finish,
 * cancel and speed-up. Each one wraps its payload with a request code and passes it to
 * NetworkUtil. Replies arrive separately through handlers registered in TankFactoryNetControl.
 */
using System.Collections.Generic;

public class TankFactoryNet  {
	
	
	//user_tank_data
	public static void NetGetUserTankData(){
		Dictionary<string, object> jd = new Dictionary<string, object>();
		// The sync request goes out through SendHideData with an empty payload and no connecting
		// or failure texts, unlike the produce requests below.
		NetworkUtil.SendHideData (NCD_ROOM.TANK_DATAS, SERVER_TYPE.ROOM, jd);
	}
	
	
	//造坦克
	public static void NetTankCreate(NetData_TankCreate netdata)
	{
		NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.TANKFACTORY_PRODUCE, SERVER_TYPE.ROOM, netdata,
			ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}
	//造坦克完成
	public static void NetTankCreateFinish(NetData_TankCreateFinish netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.TANKFACTORY_PRODUCE_FINISH, SERVER_TYPE.ROOM, netData,
			ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}
	//退订单
	public static void NetTankCreateCancel(NetData_TankCreateFinish netData)
	{
		// Cancelling reuses the finish payload, which gives the factory id and the queue entry id.
		NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.TANKFACTORY_PRODUCE_CANEL, SERVER_TYPE.ROOM, netData,
			ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}
	//加速
	public static void NetTankCreateSpeedUp(NetData_TankCreateFinish netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.TANKFACTORY_PRODUCE_SPEEDUP, SERVER_TYPE.ROOM, netData,
			ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}
}
