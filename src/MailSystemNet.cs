/*
 * Static senders for mail requests to the room server: sync, read, delete, send and claim reward.
 * Sync goes out as a bare send. The others are wrapped in NetworkRequestData together with
 * connecting and connection-failure texts from ResStrData.
 */
using UnityEngine;
using LitJson;


public class MailSystemNet
{
	/// <summary>
	/// Box types as read and delete send them: 1 battle reports, 2 mail, 3 sent mail.
	/// </summary>
	public const int MAIL_SYS = 2;

	public const int METHOD_FLAG_DEL = 0;
	public const int METHOD_FLAG_DEL_ALL = 1;
	public const int METHOD_FLAG_NEXT_RANGE = 2;

	public static void NetMailDataSYN(NetData_MailSyn netData)
	{
		NetworkUtil.SendData(NCD_ROOM.MAILDATA_SYN, SERVER_TYPE.ROOM, netData);
	}
	
	public static void NetMailRead(NetData_MailRead netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.MAILDATA_READ, SERVER_TYPE.ROOM, netData, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}
	
	public static void NetMailDelete(NetData_MailDelete netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.MAILDATA_DELETE, SERVER_TYPE.ROOM, netData, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}
	
	public static void NetMailSend(NetData_SendMail netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.MAILDATA_SEND, SERVER_TYPE.ROOM, netData, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}
	
	/// <summary>
	/// Reuses the read payload, because claiming a reward needs the same box type and queue id.
	/// </summary>
	public static void NetGetReward(NetData_MailRead netData)
	{
		NetworkUtil.SendData(new NetworkRequestData(NCD_ROOM.MAILDATA_GETREWARD, SERVER_TYPE.ROOM, netData, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}
}

public class MailType
{
	public const int MailType_BattleLog = 1;
}
