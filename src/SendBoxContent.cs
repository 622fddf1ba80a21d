/*
 * Lists sent mail as one item per entry of User.m_userMailData.m_SendBoxDic, with the highest
 * queue id first. InitData stores the owning window and binds buttons, then Init builds or
 * refreshes the items. RefreshUI repeats Init only after InitData has run and while the object is
 * active. Items are cached by queue id so later passes refresh them rather than recreate them.
 * While enabled, the panel listens for delete and send events; its callbacks update the items, the
 * unread and total labels, and the window's tab badges.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendBoxContent : MonoBehaviour
{
    public SendBoxItem m_MailItemPrefab;
    public UIScrollView m_ScrollView;
    public UITable m_Table;
    public UIButton m_ButtonDelete;
    public UIButton m_ButtonWrite;

    public UILabel m_UnReadItem;
    public UILabel m_TotalItem;

    public UILabel m_LabelDelete;
    public UILabel m_LabelWrite;

	public UIButton	m_ButtonLoad;
	public UILabel m_LabelLoad;


    /// <summary>
    /// Holds a reference to the shared send-box dictionary on the user data, not a copy.
    /// </summary>
    Dictionary<int, SendBoxData> _mailBoxDic;
    /// <summary>
    /// Items created so far, keyed by queue id. An entry stays until a delete reply or ClearItem
    /// removes it, even if its data is gone.
    /// </summary>
    Dictionary<int, SendBoxItem> _mailItemDic;
    /// <summary>
    /// After Init, this holds the smallest listed queue id, because the loop runs in descending
    /// order and the last key visited wins. For keys 12, 9 and 7 it ends at 7. A value of -1 means
    /// no key has been seen.
    /// </summary>
    int _lastQueueId = -1;
    MailSystemUI _mailUI;
    /// <summary>
    /// Set at the end of InitData. Until then RefreshUI does nothing, so an OnEnable before the
    /// first InitData does not run Init.
    /// </summary>
    bool _isStart;
    void Start()
    {
        
    }
    void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so each enabled period holds one
        // subscription.
        NetManager.Instance.MailSystemNet.onMailDelete += OnMailDelete;
        NetManager.Instance.MailSystemNet.onMailSend += OnMailSyn;
        RefreshUI();
    }

    void OnDisable()
    {
        // The null check skips unsubscribing when no NetManager instance remains.
        if (NetManager.Instance != null)
        {
            NetManager.Instance.MailSystemNet.onMailDelete -= OnMailDelete;
            NetManager.Instance.MailSystemNet.onMailSend -= OnMailSyn;
        }
    }

    public void InitData(MailSystemUI mailUI)
    {
        _mailUI = mailUI;
        _lastQueueId = -1;

        Init();
        UIEventListener listener = UIEventListener.Get(m_ButtonDelete.gameObject);
        listener.onClick = OnButtonDeleteClick;
        UIEventListener listener1 = UIEventListener.Get(m_ButtonWrite.gameObject);
        listener1.onClick = OnButtonWriteClick;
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

        _mailBoxDic = User.m_userMailData.m_SendBoxDic;
        if (_mailItemDic == null)
        {
            _mailItemDic = new Dictionary<int, SendBoxItem>();
        }

        List<int> mailBoxKeyList = new List<int>(_mailBoxDic.Keys);
        // The comparer negates CompareTo to sort in descending order; for example, keys 3, 10 and
        // 7 become 10, 7 and 3.
        mailBoxKeyList.Sort(delegate(int x, int y)
        {
            return -x.CompareTo(y);
        }
        );
        foreach (var key in mailBoxKeyList)
        {
            _lastQueueId = key;
            SendBoxData boxdata = _mailBoxDic[key];
            SendBoxItem box;
            // An existing item only refreshes its read icons; its title, recipient and date stay
            // as first set.
            if (_mailItemDic.ContainsKey(key))
            {
                box = _mailItemDic[key];
                box.RefreshUI();
            }
            else
            {
                GameObject go = (GameObject)GameObject.Instantiate(m_MailItemPrefab.gameObject);
                // Parenting the item to the table and resetting its position and scale lets the
                // table lay it out.
                go.transform.parent = m_Table.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                box = go.GetComponent<SendBoxItem>();
                box.InitData(boxdata);
                _mailItemDic.Add(key,box);
            }
            // The click handler is assigned with = on every pass, so repeated Init calls replace
            // it rather than stack it.
            UIEventListener listener = UIEventListener.Get(box.gameObject);
            listener.onClick = OnMailItemClick;
        }
		if (m_ButtonLoad != null)
		{
			int curCount = mailBoxKeyList.Count;
			// The load button shows only while the total count exceeds the listed items. For
			// example, a total of 25 with 10 keys shows it. SetAsLastSibling keeps the button
			// after the items.
			if (User.m_userMailData.m_SendBoxCount > curCount &&( User.m_userMailData.m_SendBoxCount != 0))
			{			
				NGUITools.SetActive(m_ButtonLoad.gameObject,true);
				m_LabelLoad.text = "点击加载10个邮件";	
				m_ButtonLoad.transform.SetAsLastSibling();

			}
			else
			{
				NGUITools.SetActive(m_ButtonLoad.gameObject,false);
			}
		}
        // Once the table has repositioned, the scroll view is reset to its start.
        m_Table.onReposition = ReSetScrollView;
        m_Table.repositionNow = true;

        RefreshUnReadInfo();
    }
    void ReSetScrollView()
    {
        m_ScrollView.ResetPosition();
    }
    void RefreshUnReadInfo()
    {
        int unRead = User.m_userMailData.m_SendBoxUnReadCount;
        int total = User.m_userMailData.m_SendBoxCount;
        m_UnReadItem.text = string.Format(ResStrData.GetString(ResStr_Index.ST_BL_UNREADTITLE), unRead);
        m_TotalItem.text = string.Format(ResStrData.GetString(ResStr_Index.ST_BL_MESSAGECOUNTTITLE), total);
    }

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
        // The dictionary is replaced even when it was null, so lookups after ClearItem work on an
        // empty map.
        _mailItemDic = new Dictionary<int, SendBoxItem>();
    }
    void RemoveItemById(int queueId)
    {
        if (_mailItemDic.ContainsKey(queueId))
        {
            NGUITools.Destroy(_mailItemDic[queueId].gameObject);
            _mailItemDic.Remove(queueId);
           
        }
    }
    SendBoxItem GetMailItemFromDic(int queueId)
    {
        if (_mailItemDic.ContainsKey(queueId))
        {
            return _mailItemDic[queueId];
        }
        return null;
    }
    void OnMailItemClick(GameObject gobj)
    {
        
        SendBoxItem item = gobj.GetComponent<SendBoxItem>();
        // A read request goes out only for unread mail. The info panel opens either way, without
        // waiting for the reply.
        if (!item._mailData.m_isRead)
        {
            // Assigning with = replaces any read handler set earlier.
            NetManager.Instance.MailSystemNet.onMailRead = OnMailRead;
            NetManager.Instance.MailSystemNet.RequestMailRead(3, item._mailData.m_queueId);
        }
        MessageControl.Instance.ShowMailInfoUI(item._mailData);
    }

	void OnMailLoadClick(GameObject gobj)
	{
		// Sends the smallest listed queue id and a count of 10. Nothing happens before Init has
		// seen a key.
		if (_lastQueueId != -1)
		{
			NetManager.Instance.MailSystemNet.onMailSyn = OnMailSyn;
			NetManager.Instance.MailSystemNet.RequestMailSyn(2, 2, _lastQueueId,10);
		}
	}


    void OnButtonDeleteClick(GameObject gobj)
    {
        // Delete-all is requested only when the shared send-box data has entries. The items
        // themselves are removed later, in OnMailDelete.
        if (_mailBoxDic.Count > 0)
        {
            NetManager.Instance.MailSystemNet.RequestMailDelete(3, 1, 0);
        }
    }

    void OnButtonWriteClick(GameObject gobj)
    {
        MessageControl.Instance.ShowMailSendUI(0, string.Empty);
    }

    void OnMailRead(object args)
    {
        NetData_MailRead readArg = (NetData_MailRead)args;
        if (_mailItemDic.ContainsKey(readArg.queueid))
        {
            _mailItemDic[readArg.queueid].RefreshUI();
        }
        RefreshUnReadInfo();
        _mailUI.RefreshTagCount();
    }

    public void OnMailDelete(object args)
    {
        NetData_MailDelete delArg = (NetData_MailDelete)args;
        // A bAll value of 1 removes every item. Any other value removes only the given queue id,
        // and RemoveItemById ignores an unknown id.
        if (delArg.bAll == 1)
        {
            ClearItem();
        }
        else
        {
            RemoveItemById(delArg.queueid);
        }
        // Repositioning closes the gaps left by destroyed items before the labels and badges are
        // refreshed.
        m_Table.Reposition();
        RefreshUnReadInfo();
        _mailUI.RefreshTagCount();   
    }

    void OnMailSyn()
    {
        // Send and sync replies both rebuild through RefreshUI, so they take effect only while the
        // panel is active and initialised.
        RefreshUI();
    }
}
