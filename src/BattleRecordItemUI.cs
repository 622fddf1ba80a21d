/*
 * One row in the arena battle-record list. InitData stores the log and fills in the title, rank
 * change and time, while RefreshUI later updates only the read/unread icon.
 */
using UnityEngine;

public class BattleRecordItemUI : MonoBehaviour {

    public UISprite m_IconUnRead;
    public UISprite m_IconRead;
    public UILabel m_MailTitle;
    public UILabel m_MailFrom;
    public UILabel m_MailDateTime;

    public MailBattleLog m_mailBattleLog;

    // Use this for initialization
    void Start()
    {
    }

    public void InitData(MailBattleLog mailBattleLog)
    {
        m_mailBattleLog = mailBattleLog;
        Init();
    }

    public void RefreshUI()
    {
        RefreshReadStatus();
    }

    private void Init()
    {
        RefreshReadStatus();

        // Attack results show the defender's name and defend results show the attacker's; any
        // other vict_type leaves the title text unchanged.
        switch (m_mailBattleLog.mailMap.vict_type)
        {
            case EnumMailBattleResult.AttackSuccess:
            case EnumMailBattleResult.AttackFailture:
                {
                    m_MailTitle.text = string.Format("你挑战了{0}",m_mailBattleLog.defendName);
                    break;
                }
            case EnumMailBattleResult.DefendSuccess:
            case EnumMailBattleResult.DefendFailture:
                {
                    m_MailTitle.text = string.Format("{0}挑战了你",m_mailBattleLog.attackName);
                    break;
                }
        }

        // The sign of m_changeRank picks the text. The bracketed hex prefix is NGUI colour markup:
        // cyan for a rise, red for a drop.
        if (m_mailBattleLog.m_changeRank == 0)
        {
			m_MailFrom.text = "无变化";
        }
        else if (m_mailBattleLog.m_changeRank > 0)
        {
			m_MailFrom.text = "[00ffff]上升" + m_mailBattleLog.m_changeRank;
        }
        else
        {
			m_MailFrom.text = "[ff0000]下降" + m_mailBattleLog.m_changeRank;
        }

        m_MailDateTime.text = Util.ConvertLongTimeToMailTime(m_mailBattleLog.mailTitle.dateTime);
    }

    private void RefreshReadStatus()
    {
        // An unread log passes false, which shows the unread icon and hides the read one.
        if (m_mailBattleLog.mailTitle.isRead == false)
        {
            SetUIActive(false);
        }
        else
        {
            SetUIActive(true);
        }
    }

    private void SetUIActive(bool isread)
    {
        // Exactly one of the two icons is visible at a time.
        NGUITools.SetActive(m_IconUnRead.gameObject, !isread);
        NGUITools.SetActive(m_IconRead.gameObject, isread);
    }
	
}
