/*
 * InitData stores the mail data and fills every label. RefreshUI later reapplies only the read
 * marker from _mailData, so a read-state change made to that data shows after a refresh while the
 * title, sender and time labels stay unchanged.
 */
using UnityEngine;

/// <summary>
/// Row for one received mail. After InitData only the read marker changes; title, sender and time
/// are set once.
/// </summary>
public class MailBoxItem : MonoBehaviour
{
    public UISprite m_IconUnRead;
    public UISprite m_IconRead;

    public UILabel m_MailTitle;
    public UILabel m_MailFrom;
    public UILabel m_MailDateTime;

    public MailBoxData _mailData;
    void Start()
    {

    }

    public void InitData(MailBoxData mailData)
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
        m_MailFrom.text = string.Format("发件人：{0}", _mailData.m_senderName);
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
    /// Exactly one icon ends up active: the unread icon when isread is false, the read icon when it
    /// is true.
    /// </summary>
    void SetUIActive(bool isread)
    {
        NGUITools.SetActive(m_IconUnRead.gameObject, !isread);
        NGUITools.SetActive(m_IconRead.gameObject, isread);
    }
}
