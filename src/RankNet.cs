/*
 * Sends leaderboard page requests and turns the reply into RankMemberData rows for the requesting
 * RankListUI. Awake registers ResponsetRankData as the handler for the rank list response.
 * StartGetRankData records the target list and the requested page, and the reply fills whichever
 * list asked last.
 */
using UnityEngine;
using LitJson;

public class RankNet : MonoBehaviour {

	private RankListUI m_ui;
	private int m_sendNextPage;

	void Awake()
	{
		NetworkUtil.RegisterResponseMethod((int)NETWORK_COMMAND.RES_RANK_LIST, this, "ResponsetRankData");
	}

	public void StartGetRankData(int type,int page,RankListUI ui)
	{
		m_ui = ui;
		NetCmd_rankList data = new NetCmd_rankList();
		data.type = type;
		data.page = page;

		// Stored so that the list's m_page advances only after a successful reply.
		m_sendNextPage = page;

		NetworkUtil.SendData(new NetworkRequestData((int)NETWORK_COMMAND.REQ_RANK_LIST,SERVER_TYPE.ROOM,data,
		                                            (int)RES_LOCK_TYPE.MASK_PENETRATE,ResStrData.GetString(ResTextType.CONNECTING),ResStrData.GetString(ResTextType.CONNECT_FAIL)));
	}

	public void ResponsetRankData(JsonData data)
	{
		// A non-success code, or a data field that is missing or not an array, leaves the list
		// unchanged.
		int code = NetworkUtil.GetResCode(data);
		if(code == (int)SERVICE_CODE.SUCCESS)
		{
			JsonData memberData = JsonUtil.GetKeyToJsondata(data,"data");
			if(memberData != null && memberData.IsArray)
			{
				if(m_ui.m_listData == null)
				{
					m_ui.m_listData = new System.Collections.Generic.List<RankMemberData>();
				}
				
				// The page size drives ShowList, which draws the last m_maxCount entries of the
				// growing list.
				m_ui.m_maxCount = memberData.Count;
				m_ui.m_page = m_sendNextPage;
				for (int i = 0;i < memberData.Count; i ++)
				{
					JsonData member = memberData[i];
					RankMemberData rankMemberData = new RankMemberData();
					rankMemberData.m_uid = JsonUtil.GetKeyToString(member,"uid");
					rankMemberData.m_name = JsonUtil.GetKeyToString(member,"name");
					rankMemberData.m_level = JsonUtil.GetKeyToInt(member,"level");
					rankMemberData.m_number = JsonUtil.GetKeyToLong(member,"number");
					rankMemberData.m_rank = JsonUtil.GetKeyToInt(member,"rank");
					m_ui.m_listData.Add(rankMemberData);
				}
				m_ui.ShowList();
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
