/*
 * Displays one sent mail as a list row. InitData stores the SendBoxData and fills the title,
 * recipient and date once. RefreshUI only re-reads m_isRead to switch between the unread and read
 * icons.
 */
using UnityEngine;

public class SendBoxItem : MonoBehaviour
{
    public UISprite m_IconUnRead;
    public UISprite m_IconRead;

    public UILabel m_MailTitle;
    public UILabel m_MailFrom;
    public UILabel m_MailDateTime;

    public SendBoxData _mailData;
    void Start()
    {
        
    }

    public void InitData(SendBoxData mailData)
    {
        _mailData = mailData;
        Init();
    }

    public void RefreshUI()
    {
        RefreshReadStatus();
    }

    void Init()
    {
        RefreshReadStatus();
        m_MailTitle.text = _mailData.m_title;
        m_MailFrom.text = string.Format("收件人：{0}", _mailData.m_senderName) ;
        m_MailDateTime.text = Util.ConvertLongTimeToMailTime(_mailData.m_createTime);
    }

    void RefreshReadStatus()
    {
        if (!_mailData.m_isRead)
        {
            SetUIActive(false);
        }
        else
        {
            SetUIActive(true);
        }
    }

    /// <summary>
    /// When isread is true, the read icon shows and the unread one hides; false does the reverse,
    /// so exactly one icon is active.
    /// </summary>
    void SetUIActive(bool isread)
    {
        NGUITools.SetActive(m_IconUnRead.gameObject, !isread);
        NGUITools.SetActive(m_IconRead.gameObject, isread);
    }
}
