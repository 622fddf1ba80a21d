/*
 * Static entry point for sending requests and handling their replies. The SendData and
 * SendHideData overloads build a NetworkRequestData. SendCmdData serialises it with the session
 * key, and SendDataUntiy shows the waiting tip when asked and passes it to the manager's SendHttp.
 * ResponseData parses a reply, closes the waiting tip and dispatches the body through
 * Net_Command_ResponseInfo_Map; on an error code it either resends, shows the error tip or returns
 * to login. Sending and registering call Init themselves when it has not run.
 */
using UnityEngine;
using LitJson;

public class NetworkUtil
{
	public static NetWorkManager m_net;
	
	public const string VERSION = "zi0001";
	
	/// <summary>
	/// Set by Init; RegisterResponseMethod and SendDataUntiy call Init while it is false.
	/// </summary>
	public static bool m_initOk = false;

	public static string m_serverUrl = string.Empty;
	
	public const int SEND_DATA_STATUS_SUCCESS = 0 ;
	public const int SEND_DATA_STATUS_FAILED = 1 ;
	
	private static string mLoginUrl ;
	/// <summary>
	/// Resolved on first read and cached: iPhone builds ask IOSUtil, other platforms use a fixed
	/// literal. A null or empty value counts as unset, so assigning either makes the next read
	/// resolve again.
	/// </summary>
	public static string m_loginUrl
	{
		get
		{
			if( string.IsNullOrEmpty(mLoginUrl) )
			{
				if( Application.platform == RuntimePlatform.IPhonePlayer )
				{
					mLoginUrl = IOSUtil.GetPassportURL();
				}
				else
				{
					mLoginUrl = "203.0.113.10:9770";
				}
			}
			
			return mLoginUrl ;
		}
		
		set
		{
			mLoginUrl = value ;
		}
	}
	
    /// <summary>
    /// session
    /// </summary>
	public static long m_sk = 0;
	
	/// <summary>
	/// Sets m_initOk even when m_net already exists; the frame-rate setup and manager creation
	/// happen only while m_net is null.
	/// </summary>
	public static void Init()
	{
		m_initOk = true;
		
		if(m_net == null)
		{
			CONFIG.ConFigFps();
			m_net = NetWorkManager.GetInstance();
		}
		
	}
	
	
	/// <summary>
	/// put cmd into send queue
	/// </summary>
	public static int SendData( int cmdId , object obj )
	{
		int ret = 0;

		// Defaults to the ROOM server; the next overload adds Waiting | ErrorTip, 3.
		ret = SendData(cmdId , SERVER_TYPE.ROOM , obj);
		
		return ret ;
	}
	
	public static int SendData( int cmdId , SERVER_TYPE type , object obj )
	{
		int ret = 0;

		ret = SendData( cmdId , type , obj , NetSendOption.Waiting | NetSendOption.ErrorTip);
		return ret ;
	}

	public static int SendData(NetworkRequestData requestData)
	{
		int ret = 0;
		
		ret = SendCmdData(requestData);

		return ret ;
	}
	
	public static int SendHideData( int cmdId , object obj )
	{
		int ret = 0;
		
		ret = SendHideData(cmdId , SERVER_TYPE.ROOM , obj);
		return ret ;
	}
	
	public static int SendHideData( int cmdId , SERVER_TYPE type , object obj )
	{
		int ret = 0;
		
		// Hide variants send with NetSendOption.None: no waiting text and no error tip on failure.
		ret = SendData( cmdId , type , obj , NetSendOption.None);
		return ret ;
	}

	public static int SendHideData( int cmdId , object obj , bool isAutoRetry )
	{
		int ret = 0;
		
		// Unlike the other overloads, cmdType keeps its default enum value instead of ROOM, and 0
		// is returned whatever happens.
		NetworkRequestData requestData = new NetworkRequestData();
		requestData.cmdID			= cmdId;
		requestData.requestBody		= obj;
		requestData.sendOption		 = NetSendOption.None;
		requestData.m_isAutoRetry	= isAutoRetry;

		SendCmdData(requestData);
		return ret ;
	}	

	/// <summary>
	/// 取消下次再发送
	/// </summary>
	/// <param name="cmdId">Cmd identifier.</param>
	public static void CancelAutoRetry(int cmdId)
	{
		CancelAutoRetry(cmdId , SERVER_TYPE.ROOM);
	}
	
	/// <summary>
	/// The lookup and the read both use the reply id of cmdId, the key ResponseData stores entries
	/// under.
	/// </summary>
	public static void CancelAutoRetry(int cmdId , SERVER_TYPE type)
	{
		int key = NET_COMMAND.GetRequestCmdId(cmdId);
		
		if(m_net.m_autoNetDatas.ContainsKey( key ))
		{
			NetworkRequestData removeRequestData = m_net.m_autoNetDatas[key];
			// Only the flag on the stored request is cleared; the entry itself stays in
			// m_autoNetDatas, and ResponseData's -1 handling checks this flag before resending.
			removeRequestData.m_isAutoRetry = false;
		}		

	}
	
	/// <summary>
    /// 发送数据，一般情况这里不用做加密处理
	/// </summary>
	private static int SendData( int cmdId , SERVER_TYPE type , object obj , int sendOption)
	{
		int ret = 0;
		
		// Requests built here get the given server type and the standard waiting text.
		ret = SendCmdData(
		new NetworkRequestData
		{
		cmdID		= cmdId,
		cmdType		= type,
		requestBody	= obj,
		sendOption	= sendOption,
		waitingText = ResStrData.GetString(ResTextType.CONNECTING)
		}
		);

		return ret ;
	}
	
	/// <summary>
	/// send cmd into net queue,and handle the return by cmdid
	/// </summary>
	private static int SendCmdData(NetworkRequestData requestData)
	{
		int ret = 0;
		
		// With CLOSE_NET_WORK set nothing is sent and no waiting tip appears; 0 is returned either
		// way.
		if(!CONFIG.CLOSE_NET_WORK)
		{
			NetSendData sendData;
			sendData = new NetSendData();
			sendData.cmd = requestData.cmdID;
			sendData.cmd_type = (int) requestData.cmdType ;
			sendData.sk = NetworkUtil.m_sk;
		
			if(requestData.requestBody != null )
			{
				sendData.body = requestData.requestBody;
			}
			else
			{
				// A null body is sent as an empty object, so the body field is always present.
				sendData.body = new object();
			}
			
			string str = JsonMapper.ToJson(sendData);
			
			requestData.requestStr = str ;
			SendDataUntiy(requestData);
		}
		
		return ret ;
	}

	/// <summary>
	/// 注册命令回调方法，网络接受到命令向目标响应
	/// </summary>
	public static void RegisterResponseMethod( int cmdId , MonoBehaviour mono , string methodName)
	{
		RegisterResponseMethod(cmdId , SERVER_TYPE.ROOM , mono , methodName);
	}
	
	public static void RegisterResponseMethod( int cmdId , SERVER_TYPE type , MonoBehaviour mono , string methodName)
	{
		if(!CONFIG.CLOSE_NET_WORK)
		{
			if(!m_initOk)
			{
				Init();
			}
			int cmdHeader = (int)type ;
			// Builds the same (type << 16) | id key that DispatchCmdJsonData looks up, so a
			// handler registered here receives replies of that type and id.
			cmdId |= cmdHeader << 16 ;
			m_net.RegisterResponseMethod(cmdId , mono , methodName);
		}

	}
	
	public static void SetServerUrl(string url)
	{
		Debug.Log("url : " + url);
		m_serverUrl = "http://" + url ;
		Debug.Log("ip : " + m_serverUrl);
	}
	
	public static int GetResCode(JsonData data)
	{
		int res_code = JsonUtil.GetKeyToInt(data , "res_code");
		return res_code ;
	}
	
	/// <summary>
	/// Does nothing unless ErrorTip or Retry is set. Option 2 with no message call takes the last
	/// branch. Option 6 stores the request on the tip so confirming resends it through
	/// OnNetworkErrorConfirm, and the message call, if any, becomes cancel.
	/// </summary>
	public static  void OpenRequestWindow(NetworkRequestData requestData)
	{
		if( (requestData.sendOption & NetSendOption.ErrorTip) == NetSendOption.ErrorTip
			||(requestData.sendOption & NetSendOption.Retry) == NetSendOption.Retry)
		{
			// Null or empty request texts fall back to the shared network-error strings.
			string titleErrorMessage         = string.IsNullOrEmpty(requestData.errorTitle)?ResStrData.GetString(ResStr_Index.ST_MESSAGE_NETERROR_TITLE):requestData.errorTitle;
			string contentErrorMessage       = string.IsNullOrEmpty(requestData.errorMsg)?ResStrData.GetString(ResStr_Index.ST_MESSAGE_NETERROR_MSG):requestData.errorMsg;
			
			if((requestData.sendOption & NetSendOption.Retry) == NetSendOption.Retry)
			{
				CommonUIManager.Instance.m_networkTip.data = requestData;
				CommonUIManager.Instance.m_networkTip.onConfirm = OnNetworkErrorConfirm;
				if(requestData.m_requestMessageCall != null)
				{
					CommonUIManager.Instance.m_networkTip.onCancel = requestData.m_requestMessageCall;
				}
				CommonUIManager.Instance.m_networkTip.Show(titleErrorMessage , contentErrorMessage,ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM),false);

			}

			else if(requestData.m_requestMessageCall != null)
			{
				CommonUIManager.Instance.m_networkTip.onConfirm = requestData.m_requestMessageCall;
				CommonUIManager.Instance.m_networkTip.Show(titleErrorMessage , contentErrorMessage , false);
			}
			else
			{
				CommonUIManager.Instance.m_networkTip.Show(titleErrorMessage , contentErrorMessage , true);
			}

		}
	}

	static void OnNetworkErrorConfirm()
	{
		CommonUIManager.Instance.m_networkTip.Close();

		NetworkRequestData temp = (NetworkRequestData)CommonUIManager.Instance.m_networkTip.data;

		if((temp.sendOption & NetSendOption.Retry) == NetSendOption.Retry)
		{
			// Resends straight through SendHttp, skipping SendCmdData and SendDataUntiy, so the
			// request is not serialised again and no waiting tip is shown.
			m_net.SendHttp((NetworkRequestData)CommonUIManager.Instance.m_networkTip.data);
		}
		
	}

	public static void ResponseData(string str , NetworkRequestData requestData)
	{
		JsonData recData = JsonMapper.ToObject(str);
		// cmd must be present; cmd_type may be missing and then falls back to ROOM with a warning.
		int cmdId =(int) recData["cmd"];

		int cmdType = (int)SERVER_TYPE.ROOM ;

		if(recData.Contains("cmd_type"))
		{
			cmdType = (int)recData["cmd_type"];
		}
		else
		{
			Debug.LogWarning("cmd type not exist!");
		}
		


		if((requestData.sendOption & NetSendOption.Waiting) == NetSendOption.Waiting)
		{
			CommonUIManager.Instance.m_waitingTip.Close();
		}
		
		if(!recData.Contains("error_code"))
		{
			Debug.Log(cmdId);
			JsonData body  = recData["body"];
			Net_Command_ResponseInfo_Map.DispatchCmdJsonData(cmdId , cmdType , body , requestData);
			// m_autoNetDatas is keyed by the reply's cmd here, as CancelAutoRetry looks it up.
			if(requestData.m_isAutoRetry && m_net.m_autoNetDatas.ContainsKey(cmdId))
			{
				m_net.m_autoNetDatas.Remove(cmdId);
			}
		}
		else
		{
			int error_code = (int)recData["error_code"];
			string error_msg = (string)recData["msg"];
			Debug.Log("Response Error cmdId :" + cmdId + " code : " + error_code + " msg : "+ error_msg);
			
			// With m_isAutoRetry the request is stored under the reply's cmd and resent at once
			// through SendCmdData, which serialises it again; otherwise the error tip opens.
			if(error_code == -1)
			{
				if(requestData.m_isAutoRetry)
				{
					if(m_net.m_autoNetDatas.ContainsKey(cmdId))
					{
						m_net.m_autoNetDatas[cmdId] = requestData;
					}
					else
					{
						m_net.m_autoNetDatas.Add(cmdId ,requestData );
					}
					
					SendCmdData(requestData);
				}
				else
				{
					OpenRequestWindow(requestData);
				}

  
			}
			else if(error_code == 3)
			{
				GameControl.m_self.ResetLogin();
			}
			else
			{
				Debug.LogError("Net response error code not pro!!!");
			}
		}
	}
	
	public static void ProDataOutSync(int cmdId)
	{
		Debug.Log("Error This cmd id : " + cmdId + " data out-sync!");
		string str1 = ResStrData.GetString(ResStr_Index.ST_MESSAGE_DATA_OUT_SYNC_TILE);
		string str2 = ResStrData.GetString(ResStr_Index.ST_MESSAGE_DATA_OUT_SYNC_TEXT);
		// Confirming the out-of-sync message starts the automatic login.
		CommonUIManager.Instance.m_networkTip.onConfirm = AutoLoginAction;
		CommonUIManager.Instance.m_networkTip.Show(str1, str2);
	}
	
	public static void AutoLoginAction()
	{
		GameControl.m_self.StartAutoLogin();
	}

	/// <summary>
	/// Initialises on demand, so the first send works even before Init has been called, and after
	/// GameControl.ResetLogin has destroyed the manager.
	/// </summary>
	private static void SendDataUntiy(NetworkRequestData requestData)
	{
		if(!m_initOk || m_net == null)
		{
			Init();
		}
		
		Debug.Log("send data: " + requestData.cmdID);

		if((requestData.sendOption & NetSendOption.Waiting) == NetSendOption.Waiting)
		{
			CommonUIManager.Instance.m_waitingTip.Show(requestData.waitingText);
		}

		m_net.SendHttp(
			requestData
		);
		
	}
	
	//IOS发送消息接口
	private static void SendDataIos(int cmdId , string str)
	{
	}
	
}
