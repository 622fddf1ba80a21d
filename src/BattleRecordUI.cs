/*
 * Arena battle-record list built from User.m_userMailData.JjcBatlleRecordDic, keyed by queue id.
 * Each OpenUI call runs Init, which refreshes the read state of rows already in m_itemDic and
 * creates rows for ids not seen before. Rows are removed only through DeleteItem. Clicking a row
 * opens its log in the PvP battle-log message window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleRecordUI : MonoBehaviour {

    public IList<MailBattleLog> m_listData;
    public GameObject m_itemFab;
    public UIGrid m_grid;

    Dictionary<int, MailBattleLog> m_jjcBatlleRecord;
    /// <summary>
    /// Maps queue id to the row created for it, so reopening the list reuses rows instead of
    /// duplicating them.
    /// </summary>
    Dictionary<int, BattleRecordItemUI> m_itemDic = new Dictionary<int, BattleRecordItemUI>();

    /// <summary>
    /// After Init this holds the last id visited, which is the smallest queue id because of the
    /// descending sort.
    /// </summary>
    private int m_lastQueueId;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OpenUI()
    {
        this.gameObject.SetActive(true);
        Init();
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }

    public void ReturnLastUI()
    {
        CloseUI();
        // Returning goes back to the arena battle list through the ArnaMenu static instance.
        ArnaMenu.s_instace.ShowBattleList();
    }

    public void OnItemClick(GameObject obj)
    {
        BattleRecordItemUI item = obj.GetComponent<BattleRecordItemUI>();
        MessageControl.Instance.ShowBattleLogMessageUI(item.m_mailBattleLog, BattleLogMessageUI.BattleLogType.PVPFieldLog);
    }

    public void DeleteItem(int queueid)
    {
        if (m_itemDic.ContainsKey(queueid))
        {
            NGUITools.Destroy(m_itemDic[queueid].gameObject);
            m_itemDic.Remove(queueid);
        }
        // The grid is repositioned even when the id was not found.
        m_grid.Reposition();
    }

    void Init()
    {
        m_jjcBatlleRecord = User.m_userMailData.JjcBatlleRecordDic;
        if (m_jjcBatlleRecord.Count > 0)
        {
            List<int> queueidkeys = new List<int>(m_jjcBatlleRecord.Keys);
            // Sorts queue ids newest first by negating the comparison; for example, keys 3, 7, 5
            // become 7, 5, 3.
            queueidkeys.Sort((int x, int y) =>
            {
                return -x.CompareTo(y);
            });
            foreach (int keyqueueid in queueidkeys)
            {
                m_lastQueueId = keyqueueid;
                MailBattleLog logData = m_jjcBatlleRecord[keyqueueid];

                BattleRecordItemUI item = null;
                if (m_itemDic.ContainsKey(keyqueueid))
                {
                    item = m_itemDic[keyqueueid];
                    item.RefreshUI();
                }
                else
                {
                    GameObject obj = (GameObject)Object.Instantiate(m_itemFab.gameObject);
                    // The new row is parented under the grid and its local position and scale are
                    // reset, so the grid controls its layout.
                    obj.transform.parent = m_grid.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    item = obj.GetComponent<BattleRecordItemUI>();
                    item.InitData(logData);
                    m_itemDic.Add(keyqueueid, item);
                }

                UIEventListener listener = UIEventListener.Get(item.gameObject);
                // Assigning onClick replaces any earlier handler, so repeated Init calls do not
                // stack clicks.
                listener.onClick = OnItemClick;
            }
        }
    }
}
