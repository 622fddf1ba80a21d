/*
 * Sends mail requests through MailSystemNet and handles their replies. Each Request method builds
 * a payload, keeps it in a field and sends it. The matching Response method, registered in Start,
 * checks res_code. On 0 it applies the change to User.m_userMailData, then calls the caller's
 * delegate; any other code goes to the error message box. Read and delete replies are applied
 * using only the kept payload, so those handlers act on the latest request of their kind.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class MailSystemNetControl : MonoBehaviour
{
	#region MailSyn

	public VoidDelegate onMailSyn;
	private NetData_MailSyn _netData_MailSyn;

	#endregion
	
	#region MailRead

	public ObjectDelegate onMailRead;
	private NetData_MailRead _netData_MailRead;

	#endregion
	
	#region MailDelete

	public ObjectDelegate onMailDelete;
	private NetData_MailDelete _netData_MailDelete;

	#endregion
	
	#region MailSend

	public VoidDelegate onMailSend;
	private NetData_SendMail _netData_SendMail;

	#endregion
	
	#region GetReward
	
	public VoidDelegate onGetRewadCallBack;
	NetData_MailRead _netData_GetReward;
	#endregion

	void Start ()
	{
		// Handlers are bound by their method name as a string, so renaming a Response method
		// breaks its binding.
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.MAILDATA_SYN_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseMailSyn");
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.MAILDATA_READ_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseMailRead");
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.MAILDATA_DELETE_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseMailDelete");
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.MAILDATA_SEND_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseSendMail");
		NetworkUtil.RegisterResponseMethod(NCD_ROOM.MAILDATA_GETREWARD_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseGetReward");
	}
	
	#region MailSyn
	
	public void RequestMailSyn(int type, int newtype, int begin, int size)
	{
		NetData_MailSyn netData = new NetData_MailSyn();
		netData.type = type;
		netData.newtype = newtype;
		netData.dtbegin = begin;
		netData.dtsize = size;
		// Kept so the reply handler knows which box type and range the returned list belongs to.
		_netData_MailSyn = netData;
		MailSystemNet.NetMailDataSYN(netData);
	}
	
	
	private void ResponseMailSyn(JsonData data)
	{
		int errorCode= JsonUtil.GetKeyToInt(data, "res_code");
		
		if(errorCode == 0)
		{
			User.m_userMailData.AnyLizeAllMailJsonData(data, _netData_MailSyn);
			
			//刷新界面
			if(onMailSyn != null)
			{
				onMailSyn();
				// One-shot: the callback is cleared after firing, so each caller must set it again
				// before its next request.
				onMailSyn = null;
			}
		}
		else
		{
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(errorCode);
		}
	}
	
	#endregion
	
	#region MailRead
	public void RequestMailRead(int type, int queueId)
	{
		NetData_MailRead netData = new NetData_MailRead();
		netData.type = type;
		netData.queueid = queueId;
		_netData_MailRead = netData;
		MailSystemNet.NetMailRead(netData);
	}
	
	
	private void ResponseMailRead(JsonData data)
	{
		int errorCode = JsonUtil.GetKeyToInt(data, "res_code");
		if(errorCode == 0)
		{
			// The reply's content is not read here. The mail is marked read using the stored type
			// and queue id.
			User.m_userMailData.ReadMail(_netData_MailRead.type, _netData_MailRead.queueid);
			
			if(onMailRead != null)
			{
				onMailRead(_netData_MailRead);
				onMailRead = null;
			}
			
		}
		else
		{
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(errorCode);
		}
	}
	
	#endregion
	
	#region MailDelete

	public void RequestMailDelete(int type, int ball, int queueId)
	{
		NetData_MailDelete netData = new NetData_MailDelete();
		netData.type = type;
		netData.bAll = ball;
		netData.queueid = queueId;
		_netData_MailDelete = netData;
		MailSystemNet.NetMailDelete(netData);
	}
	
	
	private void ResponseMailDelete(JsonData data)
	{
		int errorCode = JsonUtil.GetKeyToInt(data, "res_code");
		if(errorCode == 0)
		{
			User.m_userMailData.DeleleMail(_netData_MailDelete.type, _netData_MailDelete.bAll, _netData_MailDelete.queueid);
			if(onMailDelete != null)
			{
				// Unlike the sync, read and reward callbacks, this one is not cleared, so it fires
				// for every later successful delete.
				onMailDelete(_netData_MailDelete);
			}
		}
		else
		{
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(errorCode);
		}
	}
	#endregion
	
	#region MailSend

	public void RequestSendMail(int targetType, string targetName, string title, string mainBody)
	{
		NetData_SendMail netData = new NetData_SendMail();
		netData.bLg = targetType;
		// Uri.EscapeUriString percent-encodes spaces and non-ASCII text, so a title "a b" is sent
		// as "a%20b". Reserved characters such as & or ? are left as they are.
		netData.sendToName = Uri.EscapeUriString(targetName);
		netData.title = Uri.EscapeUriString(title);
		netData.mainbody = Uri.EscapeUriString(mainBody);
		_netData_SendMail = netData;
		MailSystemNet.NetMailSend(netData);
	}
	
	
	private void ResponseSendMail(JsonData data)
	{
		int errorCode = JsonUtil.GetKeyToInt(data, "res_code");
		if(errorCode == 0)
		{
			// Only the outbox entry of the reply is handed to the mail data, to add the sent mail
			// to the sent box.
			JsonData outBoxdata = JsonUtil.GetKeyToJsondata(data, "outbox");
			User.m_userMailData.AnylizeNewSendBoxData(outBoxdata);
			
			if(onMailSend != null)
			{
				// Like the delete callback, this one stays set after firing.
				onMailSend();
			}
		}
		else
		{
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(errorCode);
		}
	}
	#endregion
	
	#region GetReward
	public void RequestGetReward(int mailType, int queueid)
	{
		NetData_MailRead netData = new NetData_MailRead();
		netData.type = mailType;
		netData.queueid = queueid;
		_netData_GetReward = netData;
		MailSystemNet.NetGetReward(netData);
	}
	
	private void ResponseGetReward(JsonData data)
	{
		int errorCode = JsonUtil.GetKeyToInt(data, "res_code");
		if(errorCode == 0)
		{
			// A successful reply without item still fires the callback below; it just shows no
			// reward tip.
			if(data.Contains("item"))
			{
				List<RewardBaseData> rewardDataList = new List<RewardBaseData>();
				JsonData jdItem = JsonUtil.GetKeyToJsondata(data,"item");
				for(int i =0;i<jdItem.Count;i++)
				{
					int type = JsonUtil.GetKeyToInt(jdItem[i],"type");
					int value = JsonUtil.GetKeyToInt(jdItem[i],"value");
					string instanceId = JsonUtil.GetKeyToString(jdItem[i],"inst");
					RewardBaseData rewardData = new RewardBaseData();
					rewardData.rewardType = type;
					rewardData.value = value;
					rewardData.m_instanceId = instanceId;
					
					rewardDataList.Add(rewardData);
					
					// Each reward is credited to the user as it is parsed, and the tip lists them
					// all once after the loop. For example, two entries credit the user twice and
					// show one tip with two rewards.
					UITools.AddRewardToUser(rewardData);
				}
				
				MessageControl.Instance.ShowRewardTipUI(rewardDataList, "领取奖励");
			}
			
			if(onGetRewadCallBack != null)
			{
				onGetRewadCallBack();
				// Cleared after firing, like the sync and read callbacks.
				onGetRewadCallBack = null;
			}
		}
		else
		{
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(errorCode);
		}
	}
	#endregion
}
