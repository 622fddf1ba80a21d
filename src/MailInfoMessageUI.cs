/*
 * Shows one mail in a detail popup, filled from either a received MailBoxData or a sent
 * SendBoxData through the matching InitData overload. Each overload activates the panel, copies
 * the record's fields into the labels and rebinds the close and delete buttons. Only the
 * received-mail path shows and wires the second button, which closes the panel and opens the
 * compose panel addressed to the sender. Deleting hides the panel first and then sends a delete
 * request for the stored record's queue id.
 */
using UnityEngine;

public class MailInfoMessageUI : MonoBehaviour
{
	public CommonBgUI m_CommonBgUI;

	public UILabel m_LabelSender;
	public UILabel m_LabelSenderTitle;
	public UILabel m_LabelTitle;
	public UILabel m_LabelTitleName;
	public UILabel m_LabelDateTime;
	public UILabel m_LabelContent;

	public UIButton m_ButtonDelete;
	public UIButton m_ButtonReturn;

	public UILabel m_LabelDelte;
	public UILabel m_LabelReturn;

	/// <summary>
	/// Only the field for the last InitData overload used is set. The other keeps whatever an
	/// earlier call left, so each delete handler reads the record bound by its own overload.
	/// </summary>
	private MailBoxData _mailBoxData;
	private SendBoxData _sendBoxData;

	public void InitData(MailBoxData maildata)
	{
		_mailBoxData = maildata;
		NGUITools.SetActive(gameObject, true);
		InitMail();

		// The second button is shown again here because the sent-mail overload hides it. Without
		// this, a panel reused after viewing sent mail would keep the reply action hidden.
		NGUITools.SetActive(m_ButtonReturn.gameObject, true);

		UIEventListener listener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
		// Assigning onClick with = rather than += replaces the handler from any earlier InitData,
		// so reopening the panel does not stack handlers.
		listener.onClick = OnClose;

		UIEventListener listener1 = UIEventListener.Get(m_ButtonDelete.gameObject);
		listener1.onClick = OnMailDeleteClick;
		UIEventListener listener2 = UIEventListener.Get(m_ButtonReturn.gameObject);
		listener2.onClick = OnReturnClick;
	}

	private void InitMail()
	{
		m_CommonBgUI.m_MainTitle.text = "查看邮件";

		m_LabelSender.text = "收件人";
		m_LabelTitle.text = "主题";
		m_LabelSenderTitle.text = _mailBoxData.m_senderName;
		m_LabelTitleName.text = _mailBoxData.m_title;
		m_LabelDateTime.text = Util.ConvertLongTimeToMailTime(_mailBoxData.m_createTime);
		m_LabelContent.text = _mailBoxData.m_mainBody;
		m_LabelDelte.text = "删除邮件";
		m_LabelReturn.text = "写邮件";
	}

	public void InitData(SendBoxData sendData)
	{
		_sendBoxData = sendData;
		NGUITools.SetActive(gameObject, true);
		InitBox();

		NGUITools.SetActive(m_ButtonReturn.gameObject, false);

		UIEventListener listener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
		listener.onClick = OnClose;

		UIEventListener listener1 = UIEventListener.Get(m_ButtonDelete.gameObject);
		listener1.onClick = OnBoxDeleteClick;
	}

	private void InitBox()
	{
		m_CommonBgUI.m_MainTitle.text = "查看邮件";

		m_LabelSender.text = "收件人";
		m_LabelTitle.text = "主题";
		m_LabelSenderTitle.text = _sendBoxData.m_senderName;
		m_LabelTitleName.text = _sendBoxData.m_title;
		m_LabelDateTime.text = Util.ConvertLongTimeToMailTime(_sendBoxData.m_createTime);
		m_LabelContent.text = _sendBoxData.m_mainBody;
		m_LabelDelte.text = "删除邮件";
	}

	public void CloseUI()
	{
		OnClose(null);
	}

	void OnClose(GameObject gobj)
	{
		NGUITools.SetActive(gameObject, false);
	}

	void OnMailDeleteClick(GameObject gobj)
	{
		CloseUI();
		// The second argument is 0 with a real queue id, whereas the send-box list's delete-all
		// passes 1 with id 0.
		NetManager.Instance.MailSystemNet.RequestMailDelete(2, 0, _mailBoxData.m_queueId);
	}

	void OnBoxDeleteClick(GameObject gobj)
	{
		CloseUI();
		// This is the same request as the received-mail delete, but with 3 as the first argument
		// and the sent record's queue id.
		NetManager.Instance.MailSystemNet.RequestMailDelete(3, 0, _sendBoxData.m_queueId);
	}

	void OnReturnClick(GameObject gobj)
	{
		CloseUI();
		// Only types 0 and 1 open the compose panel, passing the type through. For any other type
		// the click just closes this panel.
		if (_mailBoxData.m_type == 0 || _mailBoxData.m_type == 1)
		{
			MessageControl.Instance.ShowMailSendUI(_mailBoxData.m_type, _mailBoxData.m_senderName);
		}
	}
}
