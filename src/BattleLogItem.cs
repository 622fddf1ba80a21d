/*
 * Shows one battle report row in the mail list: a read or unread icon, the title, the sender and
 * the time. The title is a fixed literal for mailType 2; otherwise it comes from a localized
 * format chosen by vict_type. RefreshUI updates only the read icons, so a changed isRead appears
 * without rebuilding the text.
 */
using UnityEngine;

public class BattleLogItem : MonoBehaviour {

    public UISprite m_IconUnRead;
    public UISprite m_IconRead;

    public UILabel m_MailTitle;
    public UILabel m_MailFrom;
    public UILabel m_MailDateTime;

	// Use this for initialization
	void Start () {
	
	}

    public MailBattleLog _mailBattleLog;
    public void InitData( MailBattleLog mailBattleLog )
    {
        _mailBattleLog = mailBattleLog;
        Init();
    }

    public void RefreshUI()
    {
        RefreshReadStatus();
    }

    void Init()
    {
        RefreshReadStatus();
        // mailType 2 uses a fixed title and skips the vict_type lookup entirely.
        if (_mailBattleLog.mailTitle.mailType == 2)
        {
            m_MailTitle.text = "侦查报告";
        }
        else
        {

            // A vict_type with no case here sets no title. The label then keeps the text it had
            // before.
            switch (_mailBattleLog.mailMap.vict_type)
            {
                case MailMap.VIC_INFO_OUTPOST_WIN:
                case MailMap.VIC_INFO_OUTPOST_LOSE:
                    m_MailTitle.text = string.Format(ResStrData.GetString(objStr.MAIL_TITLE_OCCUPY_AFTER), _mailBattleLog.mailMap.resName);
                    break;
                case MailMap.VIC_INFO_GARRISON_WIN:
                case MailMap.VIC_INFO_GARRISON_LOSE:
                    m_MailTitle.text = string.Format(ResStrData.GetString(objStr.MAIL_TITLE_GARRISON), _mailBattleLog.mailMap.resName);
                    break;
                case MailMap.VIC_INFO_FIELD:
                case MailMap.VIC_INFO_RANDOM:
                    // Field and random battles share one title, which takes no format arguments.
                    m_MailTitle.text = string.Format(ResStrData.GetString(ResStr_Index.ST_BL_BATTLELOGTITLE));
                    break;
            }
        }
        m_MailFrom.text = string.Format(ResStrData.GetString(objStr.MAIL_SENDER), _mailBattleLog.mailTitle.senderName);
        m_MailDateTime.text = Util.ConvertLongTimeToMailTime(_mailBattleLog.mailTitle.dateTime);
    }



    void RefreshReadStatus()
    {
        // An unread mail shows the unread icon, and a read mail shows the read icon.
        if (!_mailBattleLog.mailTitle.isRead)
        {
            SetUIActive(false);
        }
        else
        {
            SetUIActive(true);
        }
    }

    /// <summary>
    /// The two icons are always set to opposite states, so exactly one is visible after each call.
    /// </summary>
    void SetUIActive(bool isread)
    {
        NGUITools.SetActive(m_IconUnRead.gameObject, !isread);
        NGUITools.SetActive(m_IconRead.gameObject, isread);
    }

}
