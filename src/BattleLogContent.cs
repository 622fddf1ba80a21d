/*
 * Shows the user's battle-log mails as a scrolling NGUI table of BattleLogItem rows, one per queue
 * id in the shared mail data. InitData must run first: it stores the parent MailSystemUI, builds
 * the rows and wires the buttons, and only then does RefreshUI rebuild anything. Rows are created
 * once and kept in _battleLogItemDic, so later refreshes only update them. Server replies for read
 * and delete come back through MailSystemNet callbacks, which update the rows and the unread and
 * total labels and ask the parent to refresh its tab counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleLogContent : MonoBehaviour
{
    //===============================
    public BattleLogItem m_BattleLogItemPrefab;

    public UIScrollView m_ScrollView;
    public UITable m_Table;

    public UIButton m_ButtonDelete;
    public UIButton m_ButtonWrite;

    public UILabel m_UnReadItem;
    public UILabel m_TotalItem;

    public UILabel m_LabelDelete;
    public UILabel m_LabelWrite;

    public UIButton m_ButtonLoad;
    public UILabel m_LabelLoad;

    //===============================
    private Dictionary<int, MailBattleLog> _battleLogDic;
    /// <summary>
    /// Row components keyed by the same queue ids as _battleLogDic.
    /// </summary>
    private Dictionary<int, BattleLogItem> _battleLogItemDic;
    private MailSystemUI _mailUI;

    private bool _isStart;
    /// <summary>
    /// Stays -1 until a row is listed. It is used as the starting id when asking for more mails.
    /// </summary>
    private int _lastQueueId = -1;

    void Start()
    {

    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable ties delete notifications to the panel
        // being active.
        NetManager.Instance.MailSystemNet.onMailDelete += new ObjectDelegate(OnMailDelete);
    }


    void OnDisable()
    {
        if (NetManager.Instance != null)
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // one added in OnEnable.
            NetManager.Instance.MailSystemNet.onMailDelete -= new ObjectDelegate(OnMailDelete);
        }
    }

    public void InitData(MailSystemUI mailUI)
    {
        _mailUI = mailUI;
        _lastQueueId = -1;
        Init();
        UIEventListener listener = UIEventListener.Get(m_ButtonDelete.gameObject);
        listener.onClick = OnButtonDeleteClick;
        listener = UIEventListener.Get(m_ButtonWrite.gameObject);
        listener.onClick = OnButtonWriteClick;

        _isStart = true;
    }

    public void RefreshUI()
    {
        // Skipped before InitData has run or while the panel is hidden.
        if (_isStart && this.gameObject.activeSelf)
        {
            Init();
        }
    }

    private void Init()
    {
        m_LabelDelete.text = "删除全部";
        m_LabelWrite.text = "写邮件";
        _battleLogDic = User.m_userMailData.MailBattleLogDic;

        if (_battleLogItemDic == null)
        {
            _battleLogItemDic = new Dictionary<int, BattleLogItem>();
        }
        List<int> queueIdList = new List<int>(_battleLogDic.Keys);
        //降序排序
        queueIdList.Sort(delegate(int x, int y)
        {
            // Negating the comparison sorts newest first. For ids 5, 9 and 7 the order is 9, 7, 5.
            return -x.CompareTo(y);
        });

        foreach (var queueId in queueIdList)
        {
            // After the loop this holds the last id in the sorted order, the smallest one: 5 in
            // the example above. An empty dictionary leaves the value unchanged.
            _lastQueueId = queueId;
            MailBattleLog mailBattleLog = _battleLogDic[queueId];
            BattleLogItem battleLogItem = null;
            // Existing rows are only refreshed. Rows are removed only by the delete handlers, not
            // here.
            if (_battleLogItemDic.ContainsKey(queueId))
            {
                battleLogItem = _battleLogItemDic[queueId];
                battleLogItem.RefreshUI();

            }
            else
            {
                GameObject gobj = (GameObject)Instantiate(m_BattleLogItemPrefab.gameObject);
                gobj.transform.parent = m_Table.transform;
                gobj.transform.localPosition = Vector3.zero;
                gobj.transform.localScale = Vector3.one;
                battleLogItem = gobj.GetComponent<BattleLogItem>();
                battleLogItem.InitData(mailBattleLog);
                _battleLogItemDic.Add(queueId, battleLogItem);
            }
            UIEventListener listener = UIEventListener.Get(battleLogItem.gameObject);
            // Set on every pass, so both reused and new rows open their mail on click.
            listener.onClick = OnBattleLogItemClick;
        }

        if(m_ButtonLoad != null)
        {
            int itemCount = queueIdList.Count;
            // Shown only when the server total is larger than the number of rows listed. For
            // example, 25 total and 10 listed shows it.
            if(User.m_userMailData.battleLogDicCount > itemCount && User.m_userMailData.battleLogDicCount != 0)
            {
                NGUITools.SetActive(m_ButtonLoad.gameObject, true);
                m_LabelLoad.text = "点击加载10个邮件";
                // Moves the button to the end of the sibling order so it sits after the rows.
                m_ButtonLoad.transform.SetAsLastSibling();
            }
            else
            {
                NGUITools.SetActive(m_ButtonLoad.gameObject, false);
            }
        }
        

        // The callback is set before the layout is requested, so the scroll view resets once the
        // table has placed the rows.
        m_Table.onReposition = ReSetScrollView;
        m_Table.repositionNow = true;
        RefreshUnReadInfo();
    }

    private void ReSetScrollView()
    {
        m_ScrollView.ResetPosition();
    }

    private void RefreshUnReadInfo()
    {
        int unReadItem = User.m_userMailData.battleLogUnReadCount;
        int totalItem = User.m_userMailData.battleLogDicCount;

        m_UnReadItem.text = string.Format(ResStrData.GetString(ResStr_Index.ST_BL_UNREADTITLE), unReadItem);
        m_TotalItem.text = string.Format(ResStrData.GetString(ResStr_Index.ST_BL_MESSAGECOUNTTITLE), totalItem);
    }

    private void ClearItem()
    {
        if (_battleLogItemDic != null)
        {
            // Keys are copied first because removing from a dictionary while enumerating it
            // throws.
            List<int> queueIdList = new List<int>(_battleLogItemDic.Keys);
            for (int i = 0; i < queueIdList.Count; i++)
            {
                RemoveItemById(queueIdList[i]);
            }
        }
        _battleLogItemDic = new Dictionary<int, BattleLogItem>();
    }

    private void RemoveItemById(int queueId)
    {
        if(_battleLogItemDic.ContainsKey(queueId))
        {
            NGUITools.Destroy(_battleLogItemDic[queueId].gameObject);
            _battleLogItemDic.Remove(queueId);
        }
    }

    private BattleLogItem GetBattleLogItemFromDic(int queueId)
    {
        if(_battleLogItemDic.ContainsKey(queueId))
        {
            return _battleLogItemDic[queueId];
        }
        return null;
    }
    //=================================
    private void OnBattleLogItemClick(GameObject gobj)
    {
        BattleLogItem item = gobj.GetComponent<BattleLogItem>();
        // An unread mail also sends a read request. Assigning onMailRead replaces any handler set
        // before.
        if(item._mailBattleLog.mailTitle.isRead == false)
        {
            //读取邮件
            NetManager.Instance.MailSystemNet.onMailRead = OnMailRead;
            NetManager.Instance.MailSystemNet.RequestMailRead(1, item._mailBattleLog.mailId);
        }

        switch(item._mailBattleLog.mailTitle.mailType)
        {
            // Types 0 and 1 open the battle log view. Type 2 opens the scout view with the mail's
            // map base id. Any other type opens nothing.
            case 0:
            case 1:
                MessageControl.Instance.ShowBattleLogMessageUI(item._mailBattleLog, BattleLogMessageUI.BattleLogType.PVPMapLog);
                break;
            case 2:
                MapObjInfo mapInfo = new MapObjInfo();
                mapInfo.baseID = item._mailBattleLog.mailMap.baseId;
                MessageControl.Instance.ShowScoutUI(item._mailBattleLog, mapInfo);
                break;
        }
    }

    private void OnBattleLogLoadClick(GameObject gobj)
    {
        if(_lastQueueId != -1)
        {
            NetManager.Instance.MailSystemNet.onMailSyn = OnMailSyn;
            NetManager.Instance.MailSystemNet.RequestMailSyn(2, 2, _lastQueueId, 10);
        }
    }
    
    private void OnButtonDeleteClick(GameObject gobj)
    {
        // The request is sent only when there are logs. The rows are removed later, when the
        // delete notification arrives.
        if(_battleLogDic.Count > 0)
        {
            NetManager.Instance.MailSystemNet.RequestMailDelete(1, 1, 0);
        }
    }

    private void OnButtonWriteClick(GameObject gobj)
    {
        MessageControl.Instance.ShowMailSendUI(0, string.Empty);
    }

    //==============================
    private void OnMailRead(object args)
    {
        NetData_MailRead netData = (NetData_MailRead)args;
        // The read reply may name a row that is no longer listed, so the row is refreshed only if
        // it exists. The counts are updated either way.
        if(_battleLogItemDic.ContainsKey(netData.queueid))
        {
            _battleLogItemDic[netData.queueid].RefreshUI();
        }
        RefreshUnReadInfo();
        _mailUI.RefreshTagCount();
    }

    public void OnMailDelete(object args)
    {
        NetData_MailDelete mData = (NetData_MailDelete)args;
        // A value of 1 means every mail was deleted. Otherwise only the row with the given queue
        // id is removed.
        if(mData.bAll == 1)
        {
            ClearItem();
        }
        else
        {
            RemoveItemById(mData.queueid);
        }
        // The table is repositioned after removal so the remaining rows close the gap.
        m_Table.Reposition();
        RefreshUnReadInfo();
        _mailUI.RefreshTagCount();
    }

    private void OnMailSyn()
    {
        RefreshUI();
    }
}
