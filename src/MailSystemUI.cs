/*
 * Hosts the mailbox window with three tabs (mail, battle log and sent) and their content panels.
 * InitData activates the window, switches on one tab's toggle, sets the captions, hands itself to
 * each content panel and pauses touch input. CloseUI hides the window and resumes touch.
 * RefreshTagCount reads the unread counts kept on User.m_userMailData and shows a tab's badge with
 * its count only when that count is above zero.
 */
using UnityEngine;
using System.Text;

public class MailSystemUI : MonoBehaviour
{
    public CommonBgUI m_CommonBgUI;

    public CommonToggleUI m_MailToggle;
    public CommonToggleUI m_BattleToggle;
    public CommonToggleUI m_SendToggle;

    public BattleLogContent m_BattleLogContent;
    public MailBoxContent m_MailBoxContent;
    public SendBoxContent m_SendBoxContent;

    void Start()
    {
        
    }

    public void InitData()
    {
        // With no tab given, the battle-log tab (Tab2) opens. This is the same tab the switch
        // falls back to.
        InitData(TabType.Tab2);
    }

    public void InitData(TabType tabType)
    {
        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }
        
        // Only the chosen toggle is set here; any value outside Tab1 to Tab3 selects the
        // battle-log toggle.
        switch (tabType)
        {
            case TabType.Tab1:
                m_MailToggle.m_ToggleObj.Set(true);
                break;
            case TabType.Tab2:
                m_BattleToggle.m_ToggleObj.Set(true);
                break;
            case TabType.Tab3:
                m_SendToggle.m_ToggleObj.Set(true);
                break;
            default:
                m_BattleToggle.m_ToggleObj.Set(true);
                break;
        }

        Init();

        UIEventListener listener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
        listener.onClick = OnButtonCloseClick;
		//触摸暂停
		if(TouchManager.s_instance != null)
		{
			// Touch is paused only when the manager exists. CloseUI resumes it under the same
			// check.
			TouchManager.s_instance.PauseTouch();
		}
    }
    void SetToggleActive(TabType tabType)
    {
        // Passes each toggle a comparison result, so exactly the toggle matching tabType is set
        // true and the other two false.
        m_MailToggle.m_ToggleObj.Set(tabType == TabType.Tab1);
        m_BattleToggle.m_ToggleObj.Set(tabType == TabType.Tab2);
        m_SendToggle.m_ToggleObj.Set(tabType == TabType.Tab3);
    }

    void Init()
    {
        m_CommonBgUI.m_MainTitle.text = ResStrData.GetString(ResStr_Index.ST_TEXT_MAILBOX);
         m_MailToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_MAIL);
         m_BattleToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_BATTLELOG);
         m_SendToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_SENDBOX);
        // Each content panel receives this window. SendBoxContent, for one, keeps it and calls
        // RefreshTagCount after read and delete replies.
        m_BattleLogContent.InitData(this);
        m_MailBoxContent.InitData(this);
        m_SendBoxContent.InitData(this);
        RefreshTagCount();        
    }

    /// <summary>
    /// Example: a battleLogUnReadCount of 3 shows the battle badge with "3", while 0 or a negative
    /// count hides it. The same rule applies to the mail and sent tabs.
    /// </summary>
    public void RefreshTagCount()
    {          
        if (User.m_userMailData.battleLogUnReadCount > 0)
        {
            NGUITools.SetActive(m_BattleToggle.m_TipObj, true);
            m_BattleToggle.m_TipLabel.text = User.m_userMailData.battleLogUnReadCount.ToString();           
        }
        else
        {
            NGUITools.SetActive(m_BattleToggle.m_TipObj, false);
        }
        if (User.m_userMailData.m_MailBoxUnReadCount > 0)
        {
            NGUITools.SetActive(m_MailToggle.m_TipObj, true);
            m_MailToggle.m_TipLabel.text = User.m_userMailData.m_MailBoxUnReadCount.ToString();           
        }
        else
        {
            NGUITools.SetActive(m_MailToggle.m_TipObj, false);
        }
        if (User.m_userMailData.m_SendBoxUnReadCount > 0)
        {
            NGUITools.SetActive(m_SendToggle.m_TipObj, true);
            m_SendToggle.m_TipLabel.text = User.m_userMailData.m_SendBoxUnReadCount.ToString();           
        }
        else
        {
            NGUITools.SetActive(m_SendToggle.m_TipObj, false);
        }
    }

	void OnButtonCloseClick(GameObject gobj)
	{
		CloseUI();
	}

	public void CloseUI()
    {
        NGUITools.SetActive(gameObject, false);

		//触摸恢复
		if(TouchManager.s_instance != null)
		{
			TouchManager.s_instance.ResumeTouch();
		}
    }
}
