/*
 * Sends requests to the game server and hands every reply to NetworkUtil.ResponseData. GetInstance
 * creates one persistent host parented under DonotDesotyObjs. SendHttp posts the request string,
 * in a form field with an empty name, to NetworkUtil.m_serverUrl from a coroutine. With
 * DEBUG_TRACE.DEBUG_NET_COMMAND set, canned JSON from NetworkDebugCmd replaces the server.
 * Transport errors are also turned into JSON, so callers handle one reply format.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetWorkManager : MonoBehaviour
{
    public static NetWorkManager s_net;

    public IDictionary<int, NetworkRequestData> m_autoNetDatas = new Dictionary<int, NetworkRequestData>();

    public void RegisterResponseMethod (int cmdId, MonoBehaviour mono, string methodName)
    {
        // For a component, name returns its GameObject's name, so both name arguments passed here
        // are the same string.
        Net_Command_ResponseInfo_Map.AddNetCommandResponseInfo(cmdId, mono.gameObject.name, mono.name, methodName);
    }

    public void ReMoveResponseMethod (int cmdId)
    {
        Net_Command_ResponseInfo_Map.RemoveNetCommandResponseInfo(cmdId);
    }

    public void SendHttp (NetworkRequestData requestData)
    {
        WWWForm form = new WWWForm();
        form.AddField(string.Empty, requestData.requestStr);
        StartCoroutine(SendHttp(form, requestData));
    }

    public static NetWorkManager GetInstance ()
    {
        if (s_net == null)
        {
            GameObject net = new GameObject();
            net.name = "NetworkManager";
            s_net = net.AddComponent<NetWorkManager>();
            DonotDesotyObjs.GetInstance().AddObj(net);
        }
        return s_net;
    }

    IEnumerator SendHttp (WWWForm form, NetworkRequestData requestData)
    {
        if (DEBUG_TRACE.DEBUG_NET_COMMAND)
        {
            Debug.Log("DEBUG SEND SERVER");
            string jsonStr = NetworkDebugCmd.GetDebugCmdStr(requestData.cmdID);
            // This command is answered before the first yield, so its reply arrives while SendHttp
            // is still inside StartCoroutine; other commands wait DEBUG_NET_REPOSE_TIME seconds.
            if (requestData.cmdID == NET_COMMAND.BATTLE_EXIST)
            {
                Debug.Log("Response debug Data:" + jsonStr);
                ResponseData(jsonStr, requestData);
            }
            else
            {
                yield return new WaitForSeconds(DEBUG_TRACE.DEBUG_NET_REPOSE_TIME);
                Debug.Log("Response debug Data:" + jsonStr);
                ResponseData(jsonStr, requestData);
            }

        }
        else
        {
            WWW www = new WWW(NetworkUtil.m_serverUrl, form);
            Debug.Log("SEND SERVER = " + NetworkUtil.m_serverUrl);
            yield return www;

            if (www.error != null)
            {

                Debug.Log("Response Data");
                NetResponseData netResData = new NetResponseData();
                netResData.cmd = NET_COMMAND.GetRequestCmdId(requestData.cmdID);
                // A failed request comes back as a reply with error_code -1 and the transport
                // message in msg.
                netResData.error_code = -1;
                netResData.msg = www.error;
                string jsonStr = LitJson.JsonMapper.ToJson(netResData);
                ResponseData(jsonStr, requestData);
            }
            else
            {
                Debug.Log("Response Data:" + www.text);
                ResponseData(www.text, requestData);
            }

        }

    }

    void ResponseData (string str, NetworkRequestData requestData)
    {
        NetworkUtil.ResponseData(str, requestData);
    }
}
