/*
 * Describes one outgoing request and routes incoming replies to handlers. NetSendOption values are
 * bit flags. A NetworkRequestData carries the command id, server type, body, texts, option bits,
 * retry state, error action and completion callback through a send and its reply.
 * Net_Command_ResponseInfo_Map is a static table of reply handlers named by scene object and
 * method; DispatchCmdJsonData looks a reply up there by server type and command id and sends the
 * body to that object, or falls back to the request's own callback. RequestHeader, ResponseBody
 * and ResponseDataStruct are plain field holders for header and body data.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Each value is a separate bit, so options combine with |: Waiting | ErrorTip is 3 and adding
/// Retry gives 7; callers test a flag with (option &amp; flag) == flag.
/// </summary>
public class NetSendOption
{
	//无等待
	public const int None = 0;
	
	//提示等待
	public const int Waiting = 1 ;
	
	//提示错误
	public const int ErrorTip = 2 ;

	//是否无限期重试一个请求
	public const int Retry = 4 ;
}

/// <summary>
/// Other names callers use for the send option that shows the waiting text and the error tip.
/// </summary>
public class NetworkRequestLevel
{
	public const int LEVEL_LOADING = NetSendOption.Waiting | NetSendOption.ErrorTip;
}

/// <summary>
/// Another name for 3, Waiting | ErrorTip; RES_LOCK_TYPE.MASK_PENETRATE below holds the same value
/// as an enum member.
/// </summary>
public class SHOW_WAITING_SCREEN
{
	public const int ALPHA = NetSendOption.Waiting | NetSendOption.ErrorTip;
}

public enum RES_LOCK_TYPE
{
	MASK_PENETRATE = NetSendOption.Waiting | NetSendOption.ErrorTip,
}

public class NetworkRequestData
{
	public int cmdID;

	public SERVER_TYPE cmdType ;
	
	public  string waitingText;
	
	public  string errorTitle;
	
	public  string errorMsg;
	
	public  int sendOption;

	public  object requestBody;
	
	/// <summary>
	/// Set by NetworkUtil.SendCmdData to the request serialised as JSON, together with the session
	/// key.
	/// </summary>
	public  string requestStr;

	//监听返回数据的委托
	private JsonDelegate mOnRequestFinished ;
	
	/// <summary>
	/// The error tip calls this as its cancel action when Retry is set and as its confirm action
	/// otherwise; Init picks it from m_errorAction.
	/// </summary>
	public VoidDelegate m_requestMessageCall;

	/// <summary>
	/// 自动重连
	/// </summary>
	public bool m_isAutoRetry ;
	
	/// <summary>
	/// 网络错误时的处理行为
	/// </summary>
	public NET_ACTION_STATE m_errorAction;
	
	//===========================================
	
	#region 默认构造函数
	public NetworkRequestData()
	{
		
	}
	#endregion
	
	//===========================================
	#region 统一命令构造函数
	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj , int sendoption )
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		sendOption = sendoption;
		
	}
	
	/// <summary>
	/// Leaves sendOption at 0, None, so sending this shows neither the waiting text nor the error
	/// tip.
	/// </summary>
	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj , JsonDelegate requestFinished )
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		// Assigned through the property so the target and method name are recorded as well.
		onRequestFinished = requestFinished;
	}
	
	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj  ,int sendoption, JsonDelegate requestFinished )
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		onRequestFinished = requestFinished;
		sendOption = sendoption;
	}

	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj ,int sendoption , string waitingMsg)
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		sendOption = sendoption;
		waitingText = waitingMsg;
	}

	/// <summary>
	/// Fixes the option to Waiting | ErrorTip, 3, with no Retry.
	/// </summary>
	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj ,string waitingMsg , string errorMessage)
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		sendOption = NetSendOption.Waiting | NetSendOption.ErrorTip;
		waitingText = waitingMsg;
		errorMsg = errorMessage;
	}

	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj , int sendoption , string waitingMsg , string errorMessage)
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		sendOption = sendoption;
		waitingText = waitingMsg;
		errorMsg = errorMessage;
	}

	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj , int sendoption , string waitingMsg , string errorMessage , VoidDelegate messageCall)
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		sendOption = sendoption;
		waitingText = waitingMsg;
		errorMsg = errorMessage;
        m_requestMessageCall = messageCall;  
	}



	/// <summary>
	/// Leaves out Waiting: the option is ErrorTip | Retry = 6 with isRetry, otherwise 2, and
	/// waitingText stays null.
	/// </summary>
	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj , bool isRetry , string errorMessage , NET_ACTION_STATE errorMessageAction)
	{
		int retry = 0 ;
		if(isRetry)
		{
			retry = NetSendOption.Retry;
		}
		Init(cmdId , type ,sendObj ,NetSendOption.ErrorTip | retry ,null , errorMessage , errorMessageAction);
	}
	
	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj , bool isRetry , string waitingMsg , string errorMessage , NET_ACTION_STATE errorMessageAction)
	{
		int retry = 0 ;
		if(isRetry)
		{
			retry = NetSendOption.Retry;
		}
		// Same as the overload above plus Waiting: 7 with isRetry, otherwise 3.
		Init(cmdId , type ,sendObj , NetSendOption.Waiting | NetSendOption.ErrorTip | retry ,waitingMsg , errorMessage , errorMessageAction);
	}
	
	public NetworkRequestData(int cmdId , SERVER_TYPE type , object sendObj , int sendoption , string waitingMsg , JsonDelegate requestFinished)
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		sendOption = sendoption;
		waitingText = waitingMsg;
		onRequestFinished = requestFinished;
	}
	
	#endregion
	
	/// <summary>
	/// Overwrites each field it takes and clears m_requestMessageCall first, so a reused object
	/// keeps no earlier callback; any error action other than EXITGAME and RETURN_LOGIN leaves it
	/// null. For those two, GameControl.m_self must exist here, since the delegate binds to that
	/// instance now.
	/// </summary>
	public void Init(int cmdId , SERVER_TYPE type , object sendObj , int sendoption , string waitingMsg , string errorMessage , NET_ACTION_STATE errorMessageAction)
	{
		cmdID = cmdId;
		cmdType = type ;
		requestBody = sendObj;
		sendOption = sendoption;
		waitingText = waitingMsg;
		errorMsg = errorMessage;
		m_errorAction = errorMessageAction;
		m_requestMessageCall = null ;

		switch(m_errorAction)
		{
			case NET_ACTION_STATE.EXITGAME:
			m_requestMessageCall = GameControl.m_self.ExitGame;
			break;
			case NET_ACTION_STATE.RETURN_LOGIN:
			m_requestMessageCall = GameControl.m_self.ResetLogin;
			break;
		}
	}

	/// <summary>
	/// Besides storing the delegate, records its Target and method name; a delegate to a static
	/// method has a null Target, so isDelegateValid is false for it and ExecuteFinishDelegate
	/// returns false.
	/// </summary>
	public JsonDelegate onRequestFinished
	{
		get
		{
			return mOnRequestFinished ;
		}
		set
		{
			mOnRequestFinished = value ;
			if( mOnRequestFinished != null )
			{
				mTarget = mOnRequestFinished.Target ;
				mMethodName = mOnRequestFinished.Method.Name ;
			}
			else
			{
				mTarget = null ;
				mMethodName = null ;
			}
		}
	}
	
	private object mTarget;
	private string mMethodName ;
	public bool isDelegateValid
	{
		get
		{
			return mTarget != null && !String.IsNullOrEmpty(mMethodName);
		}
	}
	
	// return true 网络回调被实际执行过了
	public bool ExecuteFinishDelegate( JsonData jsonData )
	{
		bool ret = false ;
		
		// Returns false without calling anything when no instance target was recorded;
		// DispatchCmdJsonData returns this result as its own when no handler is registered.
		if( isDelegateValid )
		{
			if( mOnRequestFinished == null )
			{
				mOnRequestFinished = (JsonDelegate)System.Delegate.CreateDelegate(typeof(JsonDelegate),mTarget,mMethodName);
			}
			else
			{
				mOnRequestFinished(jsonData);
			}
			
			ret = true ;
		}
		
		return ret ;
	}

}

public class Net_Response_Status_Info
{
	public int status;
	public string msg;

}

public class Net_Command_Response_Info
{
	public string responseObjectName;
	public string responseMethodName;
	public string responseComponentName;
}


public static class Net_Command_ResponseInfo_Map
{

	/// <summary>
	/// DispatchCmdJsonData looks entries up by (type &lt;&lt; 16) | id, so an entry is only found
	/// if it was added under that combined key.
	/// </summary>
	private static IDictionary<int , Net_Command_Response_Info> inst_object = new Dictionary<int, Net_Command_Response_Info>();
	
	public static  void AddNetCommandResponseInfo(int cmdID , string responseObject , string responseComponent, string responseMethod)
	{
		Net_Command_Response_Info temp = new Net_Command_Response_Info();
		temp.responseObjectName = responseObject;
		temp.responseMethodName = responseMethod;
		temp.responseComponentName = responseComponent;
		
		// A second registration for the same id replaces the first, so each id keeps one handler.
		if(inst_object.ContainsKey(cmdID))
		{
			inst_object[cmdID] = temp;
		}
		else
		{
			inst_object.Add(cmdID , temp);
		}
	}
	
	public static void RemoveNetCommandResponseInfo(int cmdID)
	{
		if(inst_object.ContainsKey(cmdID))
		{
			inst_object.Remove(cmdID);
		}
		
	}

	public static Net_Command_Response_Info GetNetCommandResponseInfo(int cmdID)
	{
		// Uses the indexer, so an id with no entry throws KeyNotFoundException rather than
		// returning null.
		Net_Command_Response_Info responseInfo = inst_object[cmdID];
		return responseInfo;
	}
	
	public static bool DispatchCmdJsonData(int cmdID , int cmdType ,JsonData jsonData , NetworkRequestData requestData)
	{

		// Puts the server type in the high 16 bits: type 1 with command 1007 gives 65536 + 1007 =
		// 66543.
		cmdID = cmdType << 16 | cmdID;
		
		if(false == inst_object.ContainsKey(cmdID))
		{
			DEBUG_TRACE.Log("DispatchCmdJsonData not contains key " + cmdID);
			return requestData.ExecuteFinishDelegate(jsonData);
		}

		Net_Command_Response_Info responseData = inst_object[cmdID];
		{
			Debug.Log(responseData.responseObjectName + "  " + responseData.responseMethodName );
		}
		
		if(responseData == null)
		{
			return false;
		}
		
		if(responseData.responseObjectName == null || responseData.responseMethodName == null)
		{
			return false;
		}
		
		// The handler object is looked up by name on each dispatch; GameObject.Find sees only
		// active objects, so an inactive or absent one makes this return false.
		GameObject target = GameObject.Find(responseData.responseObjectName);
		
		if(null == target)
		{
			return false;
		}
		
		// A null body is replaced by an object with status -1 and an empty msg, so the handler
		// still receives a JsonData with a status field.
		if(null == jsonData)
		{
			Net_Response_Status_Info statusInfo = new Net_Response_Status_Info();
			statusInfo.status = -1;
			statusInfo.msg = System.String.Empty;
			string str = JsonMapper.ToJson(statusInfo);
			
			jsonData = JsonMapper.ToObject(str);
		}
		
		DEBUG_TRACE.Log(responseData.responseObjectName + "  " + responseData.responseMethodName );
		
		if(null == responseData.responseComponentName)
		{
			// SendMessage calls the named method on every component of the object that defines it,
			// passing the body.
			target.SendMessage(responseData.responseMethodName ,jsonData);
		}
		else
		{
			target.SendMessage(responseData.responseMethodName ,jsonData);
		}

		DEBUG_TRACE.Log(responseData.responseObjectName + "  " + responseData.responseMethodName +" END" );
		
		return true;
	}
	
}


public class RequestHeader
{
	public int cmdid;
	public string versionid;
	public int connectid;
	public string tokenid;
	public int compid;
	public long uid;
	
	public RequestHeader()
	{
		// Holds the same text as NetworkUtil.VERSION, as a separate literal.
		versionid = "zi0001";
		connectid = 0;
		tokenid = System.String.Empty;
		uid = 0;
		compid = 0;
	}
	
	public RequestHeader(RequestHeader requestHeader)
	{
		versionid	= requestHeader.versionid;
		connectid	= requestHeader.connectid;
		tokenid		= requestHeader.tokenid;
		uid			= requestHeader.uid;
		compid		= requestHeader.compid;
	}
}

public class ResponseBody
{
	public int status;
	public string msg;
}

/// <summary>
/// 接收响应里面的数据 
/// </summary>
public class ResponseDataStruct
{
	public RequestHeader header;
	public ResponseBody body;	
}

public class ResponseAction
{
	private int cmdid;
	
	public ResponseAction()
	{

	}
	
}
