/*
 * Sends the map-area and base-investigation requests to the room server. It turns the JSON replies
 * into MapObjInfo lists and battle logs and hands them to PVPMapControl. Response handlers are
 * registered in Start by their method names as strings, so those strings must match the methods.
 * Requests go out only when CONFIG.CLOSE_NET_WORK is false, and replies with a nonzero code are
 * ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PVPMapNetwork : MonoBehaviour
{
	private const int KOutSkirtsBaseRequest = 1062;

	private const int KOutSkirtsBaseResponse = 1063;

	private const int KOutSkirtsInvestigationRequest = 1064;

	private const int KOutSkirtsInvestigationResponse = 1065;

	private void Start ()
	{
		NetworkUtil.RegisterResponseMethod(KOutSkirtsBaseResponse, SERVER_TYPE.ROOM, this, "HandleOutSkirtsBaseResponse");

		NetworkUtil.RegisterResponseMethod(KOutSkirtsInvestigationResponse, SERVER_TYPE.ROOM, this, "HandleOutSkirtsInvestigationResponse");
	}

	public void RequestOutskirtsBase(int x, int y)
	{
		if (! CONFIG.CLOSE_NET_WORK)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("x", x);
			data.Add("y", y);
			// The index is row-major: x 3 and y 2 on a map 100 wide give 3 + 2*100 = 203.
			data.Add("index", CreateBaseIndex(x, y));

			NetworkUtil.SendData(new NetworkRequestData(KOutSkirtsBaseRequest, SERVER_TYPE.ROOM, data, 3, ResStrData.GetString(ResTextType.CONNECTING)));
		}
		else
		{
		}
	}

	private int CreateBaseIndex(int x, int y)
	{
		return x + y * User.m_map.sizeX;
	}

	private void HandleOutSkirtsBaseResponse(JsonData data)
	{
		int code = NetworkUtil.GetResCode (data);
		
		if (code == 0)
		{
			// A missing or empty objs entry still reaches RequestMapFinish as an empty list, so
			// the map rebuilds from its cache.
			JsonData objDatas = JsonUtil.GetKeyToJsondata(data, "objs");
			List<MapObjInfo> mapObjList = new List<MapObjInfo>();
			if (objDatas != null && objDatas.Count > 0)
			{
				for (int i = 0; i < objDatas.Count; i++)
				{
					MapObjInfo mapObjInfo = new MapObjInfo();
					
					mapObjInfo.baseID = JsonUtil.GetKeyToInt(objDatas[i], "baseid");
					mapObjInfo.x = JsonUtil.GetKeyToInt(objDatas[i], "x");
					mapObjInfo.y = JsonUtil.GetKeyToInt(objDatas[i], "y");
					// The numeric type is cast directly to MapObjType, so the server's values must
					// match the enum's values.
					mapObjInfo.type = (MapObjType)JsonUtil.GetKeyToInt(objDatas[i], "type");

					mapObjInfo.level = JsonUtil.GetKeyToInt (objDatas [i], "level");
					mapObjInfo.military = JsonUtil.GetKeyToInt (objDatas[i], "military");
					mapObjInfo.name = JsonUtil.GetKeyToString(objDatas[i], "name");
					mapObjInfo.status = JsonUtil.GetKeyToInt(objDatas[i], "status");
					mapObjInfo.consume = JsonUtil.GetKeyToInt(objDatas[i], "cost_crystal");
					
					mapObjList.Add(mapObjInfo);
				}
			}

			PVPMapControl.Instance.RequestMapFinish(mapObjList);
		}
		else
		{
		}
	}

	public void RequestOutSkirtsInvestigation(int baseId)
	{
		if (!CONFIG.CLOSE_NET_WORK)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("baseid", baseId);

			NetworkUtil.SendData(new NetworkRequestData(KOutSkirtsInvestigationRequest, SERVER_TYPE.ROOM, data, 3, ResStrData.GetString(ResTextType.CONNECTING)));
		}
		else
		{
		}
	}

	private void HandleOutSkirtsInvestigationResponse(JsonData data)
	{   
		int code = NetworkUtil.GetResCode (data);
		
		if (code == 0)
		{
			// Only the first report entry becomes the battle log. The mail sync request goes out
			// on every successful reply, even when no report came back.
			JsonData reportData = JsonUtil.GetKeyToJsondata(data, "report");
			
			if (reportData != null && reportData.Count > 0)
			{
				MailBattleLog mailBattleLog = UserMailData.AnylizeBattleLogJsonData(reportData[0]);

                PVPMapControl.Instance.InvestigateBaseFinish(mailBattleLog);
			}
            NetManager.Instance.MailSystemNet.RequestMailSyn(2, 0, 0, 0);
		}
		else
		{
		}
	}
}
