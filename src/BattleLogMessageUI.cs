/*
 * Drives the battle report window: InitData activates it, fills its child sections and wires the
 * buttons. BattleLogType picks the layout. Map logs show resources, revenge, write and share,
 * while field logs hide them and cannot be deleted. Replay and revenge close this window and the
 * mail system UI before handing off to battle playback or the attack screen. Delete sends a server
 * request, and the window closes only when the delete reply arrives.
 */
using UnityEngine;

public class BattleLogMessageUI : MonoBehaviour
{
    public enum BattleLogType
    {
        PVPMapLog,
        PVPFieldLog
    }
    public UILabel m_Title;

    public UIButton m_ButtonClose;

    public BattleLogInfoItem m_BattleLogInfoItem;

    public BattleLogRewardInfoItem m_BattleLogRewardInfoItem;

    public BattleLogResourcesInfoItem m_BattleLogResourcesInfoItem;

    public BattleLogArmyInfoItem m_BattleLogArmyInfoItem;

    public UITable m_Table;
    public UIScrollView m_ScrollView;

    public UIButton m_ButtonReplay;
    public UIButton m_ButtonRevenge;

    public UIButton m_ButtonWrite;
    public UIButton m_ButtonDelete;
    public UIButton m_ButtonShare;

    public UILabel m_LabelReplay;
    public UILabel m_LabelRevenge;
    public UILabel m_LabelWrite;
    public UILabel m_LabelDelete;



    // Use this for initialization
    void Start()
    {

    }

    private MailBattleLog _mailBattleLog;
    private BattleLogType _blType;
    /// <summary>
    /// The type is stored first because Init reads it.
    /// </summary>
    public void InitData(MailBattleLog mailBattleLog, BattleLogType blType)
    {
        _blType = blType;
        // A hidden window is switched back on here, so the same call reopens a closed report.
        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }
        _mailBattleLog = mailBattleLog;
        Init();

        UIEventListener listener = UIEventListener.Get(m_ButtonClose.gameObject);
        // Handlers are assigned with "=" rather than added, so calling InitData again for another
        // report replaces them instead of stacking them.
        listener.onClick = OnButtonCloseClick;

        listener = UIEventListener.Get(m_ButtonReplay.gameObject);
        listener.onClick = OnButtonReplayClick;

        listener = UIEventListener.Get(m_ButtonRevenge.gameObject);
        listener.onClick = OnButtonRevengeClick;

        listener = UIEventListener.Get(m_ButtonWrite.gameObject);
        listener.onClick = OnButtonWriteClick;

        listener = UIEventListener.Get(m_ButtonDelete.gameObject);
        listener.onClick = OnButtonDeleteClick;

        listener = UIEventListener.Get(m_ButtonShare.gameObject);
        listener.onClick = OnButtonShareClick;
    }


    void Init()
    {
        switch (_blType)
        {
            case BattleLogType.PVPMapLog:
                // SetItemActive shows the revenge button first, and the check below then overrides
                // it, so these two steps must stay in this order.
                SetItemActive(true, true, true, true);
                m_Title.text = ResStrData.GetString(objStr.MAIL_DETAIL_BATTLE_REPORT);
                m_BattleLogResourcesInfoItem.InitData(_mailBattleLog.mailMap.vict_type, _mailBattleLog.mailRes);
                // Revenge is offered only when the point is a base and the garrison lost.
                if (_mailBattleLog.mailMap.resType == (int)MapPointBase.TYPE_BASE && _mailBattleLog.mailMap.vict_type == MailMap.VIC_INFO_GARRISON_LOSE)
                {
                    NGUITools.SetActive(m_ButtonRevenge.gameObject, true);
                }else{
                    NGUITools.SetActive(m_ButtonRevenge.gameObject, false);
                }
                break;
            case BattleLogType.PVPFieldLog:
                SetItemActive(false, false, false, false);
                m_Title.text = "战斗记录";
                break;
        }

        m_LabelReplay.text = "战斗回放";
        m_LabelRevenge.text = "攻击";
        m_LabelWrite.text = "写邮件";
        m_LabelDelete.text = "删除邮件";

        // The info, reward and army sections are filled for both log types; the resources section
        // is filled only for map logs, above.
        m_BattleLogInfoItem.InitData(_mailBattleLog, _blType);
        m_BattleLogRewardInfoItem.InitData(_mailBattleLog.mailReward);
        m_BattleLogArmyInfoItem.InitData(_mailBattleLog);
        // The table is flagged to lay out again and the scroll view is reset, so each report opens
        // from the scroll view's starting position.
        m_Table.repositionNow = true;
        m_ScrollView.ResetPosition();

        // Replay appears only when the mail title marks a replay as available.
        if (_mailBattleLog.mailTitle.isReplay)
        {
            NGUITools.SetActive(m_ButtonReplay.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_ButtonReplay.gameObject, false);
        }

    }

    void SetItemActive(bool res, bool revenge,bool write, bool share)
    {
        NGUITools.SetActive(m_BattleLogResourcesInfoItem.gameObject, res);
        NGUITools.SetActive(m_ButtonRevenge.gameObject, revenge);
        NGUITools.SetActive(m_ButtonWrite.gameObject, write);
        NGUITools.SetActive(m_ButtonShare.gameObject, share);
    }

    void OnButtonReplayClick(GameObject gobj)
    {
        OnClose();
        if (MenuUIControl.Instance.m_MailSystemUI != null)
        {
            MenuUIControl.Instance.m_MailSystemUI.CloseUI();
        }
        //回放
        BattleData.GetInstance().SetEmailBattle(_mailBattleLog.battleInfo);
        // The battle data receives the report's battleInfo before the state switch, so playback
        // starts from this battle.
        GameControl.GetInstance().SetState((int)GameControl.STATE.BATTLE);


    }

    void OnButtonRevengeClick(GameObject gobj)
    {
        OnClose();
        if (MenuUIControl.Instance.m_MailSystemUI != null)
        {
            MenuUIControl.Instance.m_MailSystemUI.CloseUI();
        }
        // The attack screen gets the target's base id and map coordinates from the report.
        MapObjInfo mapObjInfo = new MapObjInfo();
        mapObjInfo.baseID = _mailBattleLog.mailMap.baseId;
        mapObjInfo.x = _mailBattleLog.mailMap.posX;
        mapObjInfo.y = _mailBattleLog.mailMap.posY;

        MenuUIControl.Instance.ShowArmyAttackPVPUI(mapObjInfo);
    }

    void OnButtonWriteClick(GameObject gobj)
    {

    }

    void OnButtonDeleteClick(GameObject gobj)
    {
        switch (_blType)
        {
            case BattleLogType.PVPMapLog:
                // The handler is added just before the request and removes itself in OnMailDelete,
                // so it runs once per delete.
                NetManager.Instance.MailSystemNet.onMailDelete += OnMailDelete;
                // Deletes by mail id with the plain delete flag. Field logs take no branch, so
                // nothing is sent for them.
                NetManager.Instance.MailSystemNet.RequestMailDelete(1, MailSystemNet.METHOD_FLAG_DEL, _mailBattleLog.mailId);
                break;
            case BattleLogType.PVPFieldLog:
                //不用删除
                break;
        }

    }

    void OnButtonShareClick(GameObject gobj)
    {

    }

    void OnMailDelete(object obj)
    {
        // Unsubscribing first stops later delete replies, such as those for the mail list, from
        // closing this window.
        NetManager.Instance.MailSystemNet.onMailDelete -= OnMailDelete;
        NetData_MailDelete mailDelete = (NetData_MailDelete)obj;
        OnClose();
    }

    void OnButtonCloseClick(GameObject gobj)
    {
        OnClose();
    }

    void OnClose()
    {
        // Closing only hides the window; the stored report stays until the next InitData.
        NGUITools.SetActive(gameObject, false);
    }


}
