/*
 * Sends the notice sync request and handles its reply. On a res_code of 0, any "building" data is
 * handed to MessageUtil, which appends it as building notices.
 */
using UnityEngine;
using LitJson;

public class MessageNetControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void RequestNoticeSyn()
    {
        MessageNet.SendNoticeSyn();
    }

    private void ResponseNoticeSyn( JsonData data )
    {
        int ret = JsonUtil.GetKeyToInt( data, "res_code" );

        if( ret == 0 )
        {
            JsonData noticeBuilding = JsonUtil.GetKeyToJsondata( data, "building" );

            if( noticeBuilding != null )
            {
                MessageUtil.Instance.AnaylizeNoticeBuildingJsonData( noticeBuilding );  
            }
        }
    }
}
