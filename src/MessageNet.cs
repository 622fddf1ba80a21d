/*
 * Sends an empty tank-data request to the room server.
 */
using System.Collections.Generic;

using LitJson;

public class MessageNet
{
    public static void SendNoticeSyn()
    {
        Dictionary<string, object> pair = new Dictionary<string, object>();
        NetworkUtil.SendHideData( NCD_ROOM.TANK_DATAS, SERVER_TYPE.ROOM, pair );
    }
}
