/*
 * Lists every queue entry as a progress row and shows an empty-state panel with a button to the
 * production page when the queue is empty. InitData must run once before RefreshUI does anything.
 * After that, enabling the object, a cancel reply or a finish reply each destroys the old rows and
 * builds one row per entry of the shared queue list. Cancel and speed-up requests come in from the
 * rows and are sent with the building's instance id taken from the owning WorkShopUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorkShopProduingContent : MonoBehaviour
{
    public WorkShopPropPropduingItem m_WorkShopPropItemPrefab;

    public UIScrollView m_ScrollView;

    public UITable m_Table;

    /// <summary>
    /// Rows made by Init. They are destroyed and rebuilt on every refresh rather than updated in
    /// place.
    /// </summary>
    private List<WorkShopPropPropduingItem> _creatingItemList = new List<WorkShopPropPropduingItem>();

    private bool _isStart = false;

    public WorkShopUI _workShopUI;

    public ProductingNoneUI m_NoneUI;

    // Use this for initialization
    void Start()
    {
    }

    //刷新UI
    void OnEnable()
    {
        // Registers the finish callback while visible, so a finish reply triggered by a timer
        // rebuilds the rows. OnDisable clears it again.
        NetManager.Instance.WorkShopNet.onPropFinish = OnProduceFinishCallBack;
        RefreshUI();
    }

    void OnDisable()
    {
        // The null check covers the case where NetManager is gone by the time this object is
        // disabled.
        if (NetManager.Instance != null)
        {
            NetManager.Instance.WorkShopNet.onPropFinish = null;
        }
    }

    public void InitData(WorkShopUI workShopUI)
    {
        _workShopUI = workShopUI;
        Init();
        // The empty-state button opens the production page through the owning WorkShopUI.
        UIEventListener.Get(m_NoneUI.m_DirectButton.gameObject).onClick = OnDirectClick;
        _isStart = true;
    }

    public void RefreshUI()
    {
        // Does nothing before InitData or while inactive, so OnEnable's call before initialization
        // is harmless.
        if (_isStart && this.gameObject.activeSelf)
        {
            Init();
        }
    }

    private void Init()
    {
        ClearItemData();

        // The list is read live, so the rows match the queue as last parsed or appended.
        List<WorkShopPropQueueData> dataList = User.m_userWorkShopData.WorkShopPropQueueDataList;

        if (dataList != null && dataList.Count > 0)
        {
            NGUITools.SetActive(m_NoneUI.gameObject, false);
            for (int i = 0; i < dataList.Count; i++)
            {
                WorkShopPropQueueData data = dataList[i];
                GameObject obj = (GameObject)GameObject.Instantiate(m_WorkShopPropItemPrefab.gameObject);
                obj.transform.parent = m_Table.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                WorkShopPropPropduingItem item = obj.GetComponent<WorkShopPropPropduingItem>();
                item.InitData(this, data);
                _creatingItemList.Add(item);
            }
        }
        else
        {
            NGUITools.SetActive(m_NoneUI.gameObject, true);
            m_NoneUI.m_LabelText.text = "没有正在生产的道具";
            m_NoneUI.m_DirectLabel.text = "立即前往";
        }

        // Asks the table to lay out the new rows on its next update.
        m_Table.repositionNow = true;
    }

    private void ClearItemData()
    {
        for (int i = 0; i < _creatingItemList.Count; i++)
        {
            // Entries already destroyed elsewhere are skipped.
            if (_creatingItemList[i] != null)
            {
                NGUITools.Destroy(_creatingItemList[i].gameObject);
            }
        }
        _creatingItemList.Clear();
    }

    /// <summary>
    /// 道具制作取消
    /// </summary>
    public void NetProduceCancel(string instanceid, int id)
    {
        NetManager.Instance.WorkShopNet.onPropCancel = OnProduceCancelCallBack;
        // Sends the building's instance id from the owning UI together with the queue id, and
        // registers the cancel callback just before the request.
        NetManager.Instance.WorkShopNet.RequestPropProduceCancel(_workShopUI._building.m_data.m_instanceId, id);
    }

    private void OnDirectClick(GameObject gobj)
    {
        _workShopUI.ShowProductUI();
    }

    private void OnProduceCancelCallBack()
    {
        RefreshUI();
    }

    /// <summary>
    /// 道具加速完成
    /// </summary>
    public void NetProduceFinish(string instanceid, int id, int gold)
    {
        NetManager.Instance.WorkShopNet.onPropFinish = OnProduceFinishCallBack;
        // Flag 1 with a gold amount makes this a paid speed-up. UpdateTechQueueTime sends flag 0
        // with no gold when a timer expires.
        NetManager.Instance.WorkShopNet.RequestPropProduceFinish(_workShopUI._building.m_data.m_instanceId, id, 1, gold);
    }

    private void OnProduceFinishCallBack()
    {
        RefreshUI();
    }
}
