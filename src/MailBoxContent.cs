/*
 * Maintains the mail list panel: one MailBoxItem row per entry of the user's mail dictionary,
 * keyed by queue id and shown with the highest id first. Init creates rows for new keys and
 * refreshes existing ones; rows are removed only through delete replies handled in OnMailDelete.
 * Clicking a row sends a read request for unread mail and opens the mail, and the read reply
 * refreshes that row and the unread counts. The delete subscription lasts only while the panel is
 * enabled, and RefreshUI rebuilds only after InitData has run and while the panel is active.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 邮箱列表面板，以滚动视图（UIScrollView）的方式显示
/// </summary>
public class MailBoxContent : MonoBehaviour {

    public MailBoxItem m_MailItemPrefab;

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


	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        NetManager.Instance.MailSystemNet.onMailDelete += OnMailDelete;
    }

    void OnDisable()
    {
        if (NetManager.Instance != null)
        {
            NetManager.Instance.MailSystemNet.onMailDelete -= OnMailDelete;
        }
    }


    private Dictionary<int, MailBoxData> _mailBoxDic;
    /// <summary>
    /// Rows keyed by queue id. The dictionary outlives Init, so existing rows are refreshed rather
    /// than duplicated.
    /// </summary>
    private Dictionary<int, MailBoxItem> _mailItemDic;
    private MailSystemUI _mailUI;

    /// <summary>
    /// After Init this holds the smallest queue id listed, which is the starting point for loading
    /// more.
    /// </summary>
    private int _lastQueueId = -1;//最后一封的id
    /// <summary>
    /// Set at the end of InitData; RefreshUI does nothing until then.
    /// </summary>
    private bool _isStart = false;

    public void InitData(MailSystemUI mailUI)
    {
        _mailUI = mailUI;
        // Reset to -1, which the load request treats as having no id to continue from.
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
        if (_isStart && gameObject.activeSelf)
        {
            Init();
        }
    }
    void Init()
    {
        m_LabelDelete.text = "删除全部";
        m_LabelWrite.text = "写邮件";

        // The dictionary is read directly from the user's mail data, so each Init reflects
        // whatever that data holds at the time of the call.
        _mailBoxDic = User.m_userMailData.m_MailBoxDic;
        if (_mailItemDic == null)
        {
            _mailItemDic = new Dictionary<int, MailBoxItem>();
        }
        //创建邮件Item
        List<int> keys = new List<int>(_mailBoxDic.Keys);
        // Negating the comparison sorts in descending order: keys 3, 7, 5 become 7, 5, 3, so
        // _lastQueueId ends at 3.
        keys.Sort((int x, int y) =>
            {
                return -x.CompareTo(y);
            });
        foreach (int key in keys)
        {
            _lastQueueId = key;
            MailBoxData mailBoxData = _mailBoxDic[key];
            MailBoxItem mailBoxItem = null;
            if (_mailItemDic.ContainsKey(key))
            {
                mailBoxItem = _mailItemDic[key];
                mailBoxItem.RefreshUI();
            }
            else
            {
                GameObject mailItem = (GameObject)Instantiate(m_MailItemPrefab.gameObject);
                mailItem.transform.parent = m_Table.transform;
                mailItem.transform.localPosition = Vector3.zero;
                mailItem.transform.localScale = Vector3.one;
                mailBoxItem = mailItem.GetComponent<MailBoxItem>();
                mailBoxItem.InitData(mailBoxData);
                _mailItemDic.Add(key, mailBoxItem);
            }


            // The click handler is set with "=" on every pass, so refreshed rows keep a single
            // handler.
            UIEventListener listener = UIEventListener.Get(mailBoxItem.gameObject);
            listener.onClick = OnMailItemClick;
        }


        //控制显示是否立即刷新按钮
        if (m_ButtonLoad != null)
        {
            int count = keys.Count;
            // The load button shows only while m_MailBoxCount is non-zero and greater than the
            // number of rows shown. It moves to the end so it sits after the rows.
            if (User.m_userMailData.m_MailBoxCount > count && User.m_userMailData.m_MailBoxCount != 0)
            {
                // With m_MailBoxCount 25 and 10 rows the button shows; with 10 and 10 it stays
                // hidden.
                NGUITools.SetActive(m_ButtonLoad.gameObject, true);
                m_LabelLoad.text = "点击加载10个邮件";
                m_ButtonLoad.transform.SetAsLastSibling();
            }
            else
            {
                NGUITools.SetActive(m_ButtonLoad.gameObject, false);
            }
        }
        // The scroll view is reset only after the table finishes its next layout, so the reset
        // happens once the rows are in place.
        m_Table.onReposition = ReSetScrollView;
        m_Table.repositionNow = true;

        RefreshUnReadInfo();
    }

    /// <summary>
    /// Called by the table after it repositions.
    /// </summary>
    private void ReSetScrollView()
    {
        m_ScrollView.ResetPosition();
    }

    void RefreshUnReadInfo()
    {
        int unreadCount = User.m_userMailData.m_MailBoxUnReadCount;
        int totalCount = User.m_userMailData.m_MailBoxCount;

        m_UnReadItem.text = string.Format(ResStrData.GetString(objStr.MAIL_UNREAD), unreadCount);
        m_TotalItem.text = string.Format(ResStrData.GetString(objStr.MAIL_ALL),totalCount);
    }

    /// <summary>
    /// Destroys every row, then starts an empty dictionary. The keys are copied first because
    /// RemoveItemById changes the dictionary during the loop.
    /// </summary>
    void ClearItem()
    {
        if (_mailItemDic != null)
        {
            List<int> keys = new List<int>(_mailItemDic.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                RemoveItemById(keys[i]);
            }
        }
        _mailItemDic = new Dictionary<int, MailBoxItem>();
    }

    /// <summary>
    /// Ids with no row are ignored.
    /// </summary>
    void RemoveItemById(int queueId)
    {
        if (_mailItemDic.ContainsKey(queueId))
        {
            NGUITools.Destroy(_mailItemDic[queueId].gameObject);
            _mailItemDic.Remove(queueId);
        }
    }

    MailBoxItem GetMailItemFromDic(int queueId)
    {
        if (_mailItemDic.ContainsKey(queueId))
        {
            return _mailItemDic[queueId];
        }
        return null;
    }
    /// <summary>
    /// 点的是哪封邮件就给服务端发哪封邮件的已读标记，使用queueid
    /// </summary>
    /// <param name="gobj"></param>
    void OnMailItemClick(GameObject gobj)
    {
        MailBoxItem mailBoxItem = gobj.GetComponent<MailBoxItem>();
        // 发送已读邮件的包
        // 读取一封未读(isRead=0)的邮件时，向服务器发送已读标记。
        
        if (!mailBoxItem._mailData.m_isRead)
        {
            // Assigned with "=", so only the latest handler receives the read reply.
            NetManager.Instance.MailSystemNet.onMailRead = OnMailRead;//服务端返回已读操作成功
            NetManager.Instance.MailSystemNet.RequestMailRead(MailSystemNet.MAIL_SYS, mailBoxItem._mailData.m_queueId);         
        }

        // The mail opens whether or not a read request was sent.
        MessageControl.Instance.ShowMailInfoUI(mailBoxItem._mailData);
    }

    void OnMailLoadClick(GameObject gobj)
    {
        // -1 means no rows have been listed, so there is no id to continue from.
        if (_lastQueueId != -1)
        {
            NetManager.Instance.MailSystemNet.onMailSyn = OnMailSyn;
            // Requests the next range of ten mails after the last listed id. OnMailSyn, set as the
            // handler above, rebuilds the list.
            NetManager.Instance.MailSystemNet.RequestMailSyn(MailSystemNet.MAIL_SYS, MailSystemNet.METHOD_FLAG_NEXT_RANGE, _lastQueueId, 10);         
        }

    }

    void OnButtonDeleteClick(GameObject gobj)
    {
        //全部删除
        if (_mailBoxDic.Count > 0)
        {
            // Delete-all is sent only while mails are listed. The rows are removed later, when
            // OnMailDelete gets the reply.
            NetManager.Instance.MailSystemNet.RequestMailDelete(MailSystemNet.MAIL_SYS, MailSystemNet.METHOD_FLAG_DEL_ALL, 0);
        }
    }

    void OnButtonWriteClick(GameObject gobj)
    {
        MessageControl.Instance.ShowMailSendUI(0, string.Empty);
    }

    //标记为已读
    void OnMailRead(System.Object args)
    {
        // The row is refreshed only if it is listed; the unread counts and the mail UI's tag count
        // update in every case.
        NetData_MailRead mailRead = (NetData_MailRead)args;
        if (_mailItemDic.ContainsKey(mailRead.queueid))
        {
            _mailItemDic[mailRead.queueid].RefreshUI();
        }
        RefreshUnReadInfo();
        _mailUI.RefreshTagCount();
    }

    //删除系统邮件
    public void OnMailDelete(System.Object args)
    {
        NetData_MailDelete mailDelete = (NetData_MailDelete)args;
        // A bAll of 1 clears every row; any other value removes only the row with the reply's
        // queueid.
        if (mailDelete.bAll == 1)
        {
            ClearItem();
        }
        else
        {
            RemoveItemById(mailDelete.queueid);
        }
        // Repositions at once rather than setting a flag, so the gap left by removed rows closes
        // immediately.
        m_Table.Reposition();
        RefreshUnReadInfo();
        _mailUI.RefreshTagCount();
    }





    void OnMailSyn()
    {
        // Goes through RefreshUI, so a reply that arrives while the panel is hidden changes
        // nothing.
        RefreshUI();
    }
}
