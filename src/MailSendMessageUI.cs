/*
 * Runs the compose-mail popup. InitData stores a mail type and an optional recipient, clears and
 * refills the form, and binds the close, send and recipient buttons. The send handler checks the
 * recipient, title and body in that order; it shows a message box and stops at the first one that
 * is empty. For types 0 and 1 it subscribes to the network send event before issuing the request,
 * and that callback closes the panel and removes itself.
 */
using UnityEngine;
using System;

public class MailSendMessageUI : MonoBehaviour
{
	public CommonBgUI m_CommonBgUI;

	public UIButton m_ButtonSender;

	public UIInput m_InputSender;
	public UIInput m_InputTitle;
	public UIInput m_InputContent;

	public UILabel m_LabelSender;
	public UILabel m_LabelSenderTitle;
	public UILabel m_LabelTitle;
	public UILabel m_LabelTitleName;
	public UILabel m_LabelDateTime;
	public UILabel m_LabelContent;

	public UIButton m_ButtonReturn;

	public UILabel m_LabelReturn;

	int _type;
	string _targetName;

	public void InitData(int type, string targetname)
	{
		_type = type;
		_targetName = targetname;
		NGUITools.SetActive(gameObject, true);
		Init();

		UIEventListener listener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
		listener.onClick = OnClose;
		UIEventListener listener1 = UIEventListener.Get(m_ButtonReturn.gameObject);
		listener1.onClick = OnReturnClick;
		UIEventListener listener2 = UIEventListener.Get(m_ButtonSender.gameObject);
		listener2.onClick = OnSenderClick;
		// The recipient button is enabled only for type 0 with no preset name. A preset name or
		// type 1 disables it, and any other type leaves its previous state.
		if (_type == 0)
		{
			if (string.IsNullOrEmpty(_targetName))
			{
				m_ButtonSender.enabled = true;
			}
			else
			{
				m_ButtonSender.enabled = false;
			}
		}
		else if (_type == 1)
		{
			m_ButtonSender.enabled = false;
		}
		
	}

	private void Init()
	{
		m_CommonBgUI.m_MainTitle.text = "写邮件";

		m_LabelSender.text = "收件人";
		m_LabelTitle.text = "主题";
		m_LabelSenderTitle.text = string.Empty;
		m_LabelTitleName.text = string.Empty;

		m_InputSender.value = string.Empty;
		m_InputTitle.value = string.Empty;
		m_InputContent.value = string.Empty;

		DateTime dt = DateTime.Now;
		// The date label shows the local month/day and 24-hour time at which the form was opened.
		m_LabelDateTime.text = dt.ToString("MM/dd HH:mm");
		m_LabelContent.text = string.Empty;
		// The recipient input is cleared above and then set to the preset name, so an empty or
		// null target leaves it blank.
		m_InputSender.value = _targetName;
		m_LabelReturn.text = "发邮件";
	}

	public void CloseUI()
	{
		OnClose(null);
	}

	void OnClose(GameObject gobj)
	{
		NGUITools.SetActive(gameObject, false);
	}

	void OnReturnClick(GameObject gobj)
	{
		// The three values come from the label texts, and each must be non-empty to pass the
		// checks below.
		string senderName = m_LabelSenderTitle.text;
		string titleName = m_LabelTitleName.text;
		string mainBody = m_LabelContent.text;
		if (string.IsNullOrEmpty(senderName))
		{
			MessageControl.Instance.m_MessageBoxContent.ShowNotEnoughMessage("收件人不能为空！", null);
			return;
		}

		if (string.IsNullOrEmpty(titleName))
		{
			MessageControl.Instance.m_MessageBoxContent.ShowNotEnoughMessage("标题不能为空！", null);
			return;
		}

		if (string.IsNullOrEmpty(mainBody))
		{
			MessageControl.Instance.m_MessageBoxContent.ShowNotEnoughMessage("内容不能为空！", null);
			return;
		}
		// Any other type passes validation but sends nothing and leaves the panel open.
		if (_type == 0 || _type == 1)
		{
			NetManager.Instance.MailSystemNet.onMailSend += OnSendMessageCallBack;
			NetManager.Instance.MailSystemNet.RequestSendMail(_type, senderName, titleName, mainBody);
		}
	}

	void OnSenderClick(GameObject gobj)
	{

	}

	void OnSendMessageCallBack()
	{
		CloseUI();
		// Unsubscribing stops later send events from running this callback again.
		NetManager.Instance.MailSystemNet.onMailSend -= OnSendMessageCallBack;
	}
}
