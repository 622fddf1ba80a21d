using UnityEngine;
using LitJson;


/// <summary>
/// Request senders for mail; each request id is answered by the next id, which MailSystemNetControl
/// registers.
/// </summary>
public class MailSystemNet
{
	public static void NetMailDataSYN(NetData_MailSyn netData)
	{
		// Sync sends no wait or error strings, unlike the other mail requests.
		NetworkUtil.SendData(new NetworkRequestData(1070, SERVER_TYPE.ROOM, netData));
	}
	
	public static void NetMailRead(NetData_MailRead netData)
	{
		// The two resource strings go with the request; the same pair is used for read, delete,
		// send and reward.
		NetworkUtil.SendData(new NetworkRequestData(1072, SERVER_TYPE.ROOM, netData, ResStrData.GetString(21), ResStrData.GetString(73)));
	}
	
	public static void NetMailDelete(NetData_MailDelete netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(1074, SERVER_TYPE.ROOM, netData, ResStrData.GetString(21), ResStrData.GetString(73)));
	}
	
	public static void NetMailSend(NetData_SendMail netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(1130, SERVER_TYPE.ROOM, netData, ResStrData.GetString(21), ResStrData.GetString(73)));
	}
	
	public static void NetGetReward(NetData_MailRead netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(1132, SERVER_TYPE.ROOM, netData, ResStrData.GetString(21), ResStrData.GetString(73)));
	}
}
