/*
 * Fills the summary block of a battle report, choosing between two layouts by BattleLogType. A map
 * battle builds its intro, location, time, result text and honor reward from localized strings
 * picked by the map's vict_type. A field battle hides the location and uses fixed text literals
 * for the intro and result. It also reuses the honor label to report the rank change. InitData
 * must set the type before Init runs, because Init reads the type to pick the layout.
 */
using UnityEngine;

public class BattleLogInfoItem : MonoBehaviour {

    public UILabel m_Title;
    public UILabel m_BaseAttack;
    public UILabel m_Locate;
    public UILabel m_DateTime;
    public UILabel m_BattleResult;
    public UILabel m_Honor;
    public UILabel m_Military;


	// Use this for initialization
	void Start () {
	
	}

    private MailBattleLog _mailBattleLog;
    /// <summary>
    /// Defaults to the field layout until InitData sets the type.
    /// </summary>
    private BattleLogMessageUI.BattleLogType _blType = BattleLogMessageUI.BattleLogType.PVPFieldLog;
    
    public void InitData(MailBattleLog mailBattleLog,BattleLogMessageUI.BattleLogType blType)
    {

        _blType = blType;
        _mailBattleLog = mailBattleLog;
        Init();
    }

    void Init()
    {
        MailMap mapInfo = _mailBattleLog.mailMap;
        MailTitle mailTitle = _mailBattleLog.mailTitle;

        // Both stay empty when vict_type matches no case. string.Format then yields empty intro
        // text and puts an empty slot into the result format.
        string intro = string.Empty;
        string result = string.Empty;
        switch (_blType)
        {
            case BattleLogMessageUI.BattleLogType.PVPMapLog:
                // The map layout shows both the location and the honor labels.
                SetActive(true, true);
                m_Title.text = ResStrData.GetString(objStr.MAIL_DETAIL_BATTLE);
                
                // Outpost wins and losses share one intro, and so do garrison wins and losses;
                // only the result text tells them apart.
                switch (_mailBattleLog.mailMap.vict_type)
                {
                    case MailMap.VIC_INFO_OUTPOST_WIN:
                    case MailMap.VIC_INFO_OUTPOST_LOSE:
                        intro = ResStrData.GetString(objStr.MAIL_DETAIL_OCCUPY_AFTER);
                        break;
                    case MailMap.VIC_INFO_GARRISON_WIN:
                    case MailMap.VIC_INFO_GARRISON_LOSE:
                        intro = ResStrData.GetString(objStr.MAIL_DETAIL_GARRISON);
                        break;
                    case MailMap.VIC_INFO_FIELD:
                        intro = ResStrData.GetString(objStr.MAIL_DETAIL_MAIL_TITLE_FIELD_UNIT_BATTLE);
                        break;
                    case MailMap.VIC_INFO_RANDOM:
                        intro = ResStrData.GetString(objStr.MAIL_DETAIL_MAIL_TITLE_ARSENAL_BATTLE);
                        break;
                }

                // The intro format gets the resource point's name and level. The location format
                // gets its name and coordinates.
                m_BaseAttack.text = string.Format(intro, mapInfo.resName, mapInfo.resLevel);
                m_Locate.text = string.Format(ResStrData.GetString(objStr.MAIL_DETAIL_MAP_LOC), mapInfo.resName, mapInfo.posX, mapInfo.posY);
                m_DateTime.text = string.Format(ResStrData.GetString(objStr.MAIL_DETAIL_DATETIME), Util.ConvertLongTimeToMailTime(mailTitle.dateTime));
                switch (_mailBattleLog.mailMap.vict_type)
                {
                    case MailMap.VIC_INFO_OUTPOST_WIN:
                        result = ResStrData.GetString(objStr.MAIL_DETAIL_CAPITURE);
                        break;
                    case MailMap.VIC_INFO_OUTPOST_LOSE:
                        result = ResStrData.GetString(ResStr_Index.ST_BL_BATTLEFAIL);
                        break;
                    case MailMap.VIC_INFO_GARRISON_WIN:
                        result = ResStrData.GetString(objStr.MAIL_DETAIL_GARRISON_BATTLE);
                        break;
                    case MailMap.VIC_INFO_GARRISON_LOSE:
                        result =  ResStrData.GetString(objStr.MAIL_DETAIL_GARRISON_RETREAT);
                        break;
                    case MailMap.VIC_INFO_FIELD:
                        result = ResStrData.GetString(objStr.MAIL_DETAIL_MAIL_TITLE_FIELD_UNIT_BATTLE_KILL);
                        break;
                    case MailMap.VIC_INFO_RANDOM:
                        result = ResStrData.GetString(objStr.MAIL_DETAIL_MAIL_TITLE_ARSENAL);
                        break;
                }
                m_BattleResult.text = string.Format(ResStrData.GetString(objStr.MAIL_DETAIL_RESULT), result);

                // Looks up a reward of type 8 in the map data. If the returned rewardType is -1,
                // honor stays 0; otherwise the reward's value is shown.
                RewardBaseData rewardBaseData = _mailBattleLog.mailMap.GetRewardByType(8);
                int honor = 0;
                if (rewardBaseData.rewardType != -1)
				{
					honor = rewardBaseData.value;
				}
				
				m_Honor.text = string.Format(ResStrData.GetString(objStr.MAIL_DETAIL_AWARDS), honor);

                break;
            case BattleLogMessageUI.BattleLogType.PVPFieldLog:
                // The field layout hides the location but keeps the honor label, which here shows
                // the rank change instead of a reward.
                SetActive(false, true);
                m_Title.text = ResStrData.GetString(objStr.MAIL_DETAIL_BATTLE);
                
                // Only the outpost and garrison cases set an intro here; any other vict_type
                // leaves it empty.
                switch (_mailBattleLog.mailMap.vict_type)
                {
                    case MailMap.VIC_INFO_OUTPOST_WIN:
                    case MailMap.VIC_INFO_OUTPOST_LOSE:
                        intro = "我们在军事演习中挑战了{0}";
                        break;
                    case MailMap.VIC_INFO_GARRISON_WIN:
                    case MailMap.VIC_INFO_GARRISON_LOSE:
                        intro = "我们在军事演习中被{0}挑战了";
                        break;
                }



                // Only the name is passed, because the field intros have a single slot.
                m_BaseAttack.text = string.Format(intro, mapInfo.resName);
                // Wins of either kind share one text, and losses of either kind share another.
                switch (_mailBattleLog.mailMap.vict_type)
                {
                    case MailMap.VIC_INFO_OUTPOST_WIN:
                    case MailMap.VIC_INFO_GARRISON_WIN:
                        result = "我们获得了胜利";
                        break;
                    case MailMap.VIC_INFO_OUTPOST_LOSE:
                    case MailMap.VIC_INFO_GARRISON_LOSE:
                        result = "我们获得了失败";
                        break;
                }
                // Unlike the map layout, the result text is set directly, without a wrapping
                // localized format.
                m_BattleResult.text = result;

                m_DateTime.text = string.Format(ResStrData.GetString(objStr.MAIL_DETAIL_DATETIME), Util.ConvertLongTimeToMailTime(mailTitle.dateTime));

                // The sign of m_changeRank picks the text: 3 selects the rising text, -2 the
                // falling one, and 0 the unchanged one.
                if (_mailBattleLog.m_changeRank > 0)    //  提升
                {
                    m_Honor.text = "我们的排名上升";
                }
                else if (_mailBattleLog.m_changeRank < 0)   //  下降
                {
                    m_Honor.text = "我们的排名下降";
                }
                else //  不变
                {
                    m_Honor.text = "我们的排名无变化";
                }

                break;


                
        }

    }

    /// <summary>
    /// Toggles only the location and honor labels; the other labels keep their state.
    /// </summary>
    void SetActive(bool locate ,bool honor)
    {
        NGUITools.SetActive(m_Locate.gameObject, locate);
        NGUITools.SetActive(m_Honor.gameObject, honor);
    }

}
