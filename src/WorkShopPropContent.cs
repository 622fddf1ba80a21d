/*
 * Shows every workshop prop definition as a selectable row, plus a detail panel for choosing a
 * quantity and starting production. InitData loads the definitions, resets the scroll and detail
 * views to their starting state, and builds the rows. Picking a row hides the scroll view and
 * opens the detail panel, and the panel's close goes the other way. NetPropProduce checks the
 * player's queue against the VIP wait limit before sending the produce request. On the reply it
 * switches to the in-progress page.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorkShopPropContent : MonoBehaviour
{
    public WorkShopPropItem m_PropItemPrefab;

    public UIScrollView m_ProductionScrollView;

    public UITable m_ProductionTable;

    public WorkShopPropInfo m_WorkShopInfo;

    public BoxCollider2D m_ScrollViewBoxCollider;

    public GameObject m_CloseScrollView;

    public GameObject m_CloseTankInfo;

    private List<WorkShopPropBaseData> _propInfoList;

    private List<WorkShopPropItem> _propItemList;

    [HideInInspector]
    public WorkShopUI _workShopUI;

    private bool isStart = false;

    void Start()
    {

    }

    /// <summary>
    /// Before InitData, RefreshUI returns at once, so the first enable does nothing.
    /// </summary>
    void OnEnable()
    {
        RefreshUI();
    }

    public void InitData(WorkShopUI workShopUI)
    {
        _workShopUI = workShopUI;
        // Each row is bound to the definition at the same index in this list.
        _propInfoList = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetAllWorkShopPropData();
        isStart = true;

        Reset();
        Init();
    }

    public void RefreshUI()
    {
        if (!isStart)
            return;

        if (!this.gameObject.activeSelf)
            return;

        if (_propItemList != null)
        {
            for (int i = 0; i < _propItemList.Count; i++)
            {
                _propItemList[i].RefreshUI();
            }
        }
        m_WorkShopInfo.RefreshUI();
    }

    private void Init()
    {
        // When no rows exist, one row is created per definition. When the row count matches, the
        // existing rows are rebound in place. Otherwise all rows are destroyed and Init runs
        // again; ClearTankItems sets the list to null, so the second pass takes the first branch.
        if (_propItemList == null || _propItemList.Count == 0)
        {
            _propItemList = new List<WorkShopPropItem>();

            for (int i = 0; i < _propInfoList.Count; i++)
            {
                GameObject shipItem = NGUITools.AddChild(m_ProductionTable.gameObject, m_PropItemPrefab.gameObject);

                WorkShopPropItem priceItem = shipItem.GetComponent<WorkShopPropItem>();

                priceItem.InitData(_propInfoList[i], this);

                priceItem.AddToggleClick();

                _propItemList.Add(priceItem);
            }
        }
        else if (_propItemList.Count == _propInfoList.Count)
        {
            for (int i = 0; i < _propItemList.Count; i++)
            {
                _propItemList[i].InitData(_propInfoList[i], this);

                _propItemList[i].AddToggleClick();
            }
        }
        else
        {
            ClearTankItems();
            Init();
        }


        m_ProductionTable.repositionNow = true;
        // After the table lays out, the scroll view is moved back to its start.
        m_ProductionTable.onReposition = m_ProductionScrollView.ResetPosition;
    }

    /// <summary>
    /// 清除道具列表项
    /// </summary>
    private void ClearTankItems()
    {
        // Destroys every child of the table from the last one down, including children this class
        // did not create.
        for (int i = m_ProductionTable.transform.childCount - 1; i >= 0; i--)
        {
            NGUITools.Destroy(m_ProductionTable.transform.GetChild(i).gameObject);
        }
        _propItemList = null;
    }

    /// <summary>
    /// 显示与隐藏滚动框的检测器
    /// </summary>
    /// <param name="active"></param>
    public void SetScrollColliderActive(bool active)
    {
        NGUITools.SetActive(m_ScrollViewBoxCollider.gameObject, active);
    }

    /// <summary>
    /// 关闭滚动页
    /// </summary>
    public void CloseScrollView()
    {
        SetScrollColliderActive(false);
        // Sends "OnClick" to the object set up to close the scroll view, with the collider turned
        // off first.
        m_CloseScrollView.SendMessage("OnClick", this);
    }

    /// <summary>
    /// 展示道具制作信息UI
    /// </summary>
    /// <param name="tankInfo"></param>
    public void ShowTankCreationInfoUI(WorkShopPropBaseData tankInfo)
    {
        m_WorkShopInfo.InitData(tankInfo, this);
    }

    /// <summary>
    /// 关闭道具信息页
    /// </summary>
    public void CloseTankInfo()
    {
        SetScrollColliderActive(true);
        // The scroll collider is turned back on before the close object is sent "OnClick", so the
        // list takes input again.
        m_CloseTankInfo.SendMessage("OnClick", this);
    }

    /// <summary>
    /// 重置
    /// </summary>
    private void Reset()
    {
        // Puts both panels at their start: list shown, detail hidden, tweens rewound and list
        // fully opaque.
        NGUITools.SetActive(m_ProductionScrollView.gameObject, true);
        NGUITools.SetActive(m_WorkShopInfo.gameObject, false);
        m_ProductionScrollView.GetComponent<UITweener>().ResetToBeginning();
        m_WorkShopInfo.GetComponent<UITweener>().ResetToBeginning();
        m_ProductionScrollView.GetComponent<UIPanel>().alpha = 1f;
        SetScrollColliderActive(true);
    }

    /// <summary>
    /// 发送道具制作请求
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void NetPropProduce(int type, int num)
    {
        string instanceid = _workShopUI._building.m_data.m_instanceId;
        int produceCount = 0;
        int waitCount = 0;
        User.m_userWorkShopData.GetWaitingCount(out produceCount, out waitCount);
        int maxWaitCount = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip).waitQueue;
        // A request goes through when nothing is producing, or when waiting entries are fewer than
        // the VIP limit. For example, with 1 producing, 2 waiting and a limit of 2, the queue-full
        // message is shown instead.
        if (produceCount == 0 || waitCount < maxWaitCount)
        {
            NetManager.Instance.WorkShopNet.onPropProduce = OnPropProduceCallBack;
            NetManager.Instance.WorkShopNet.RequestPropProduce(instanceid, type, num);
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowQueueOver(null);
        }
    }

    private void OnPropProduceCallBack()
    {
        _workShopUI.ShowPropingUI();
    }

    void Update()
    {

    }
}
