//个人建筑资源转换工厂
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists the tanks the refit factory can produce as items in an NGUI table, and switches between
/// that scroll list and a detail panel for one tank. RefitFactoryUI calls InitData, and after that
/// OnEnable and RefreshUI keep the items current.
/// </summary>
public class RefitContent : MonoBehaviour
{
    public TankItemContent m_TankItemPrefab = null;

    public UIScrollView m_ProductionScrollView = null;
    public UITable m_ProductionTable = null;
    public RefitTankInfo m_TankCreationInfoContent = null;
    public BoxCollider2D m_ScrollViewBoxCollider = null;
    public GameObject m_CloseScrollView = null;
    public GameObject m_CloseTankInfo = null;

    /// <summary>
    /// Rows taken from the refit factory base data in InitData; Init builds one item per row,
    /// matched by index.
    /// </summary>
    List<TankFactoryLimit> _TankInfoList = null;

    /// <summary>
    /// Items created under m_ProductionTable, kept in the same order as _TankInfoList so Init can
    /// reuse them.
    /// </summary>
    List<TankItemContent> _TankItemList = null;

    [HideInInspector]
    public RefitFactoryUI m_TankFactoryUI = null;

    /// <summary>
    /// Set at the end of InitData; until then RefreshUI does nothing, because the lists and
    /// m_TankFactoryUI are not yet set.
    /// </summary>
    bool isStart = false;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Runs each time the panel is shown; before the first InitData, the isStart check makes it a
    /// no-op.
    /// </summary>
    void OnEnable()
    {
        RefreshUI();
    }
    
    /// <summary>
    /// 初始化，外部传参
    /// </summary>
    /// <param name="tankFactoryUI"></param>
    public void InitData(RefitFactoryUI tankFactoryUI)
    {
        m_TankFactoryUI = tankFactoryUI;

        RefitFactoryBaseData refitFactoryBaseData = BuildBaseDataUtil.Inst.m_TankDataUtil.GetRefitFactoryBaseData();
        _TankInfoList = refitFactoryBaseData.m_RefitLimitList;

        // Reset runs before Init so the scroll list is shown and the detail panel is hidden while
        // the items are built.
        Reset();

        Init();

        isStart = true;
    }

    public void RefreshUI()
    {
        if (isStart && gameObject.activeSelf)
        {
            if (_TankItemList != null)
            {
                for (int i = 0; i < _TankItemList.Count; i++)
                {
                    _TankItemList[i].RefreshUI();
                }
            }

            m_TankCreationInfoContent.RefreshUI();
        }
    }

    /// <summary>
    ///  初始化
    /// </summary>
    void Init()
    {
        // Init takes one of three paths. With no items yet, it creates one item per info row. When
        // the counts match, it reloads the existing items in place. With any other count, it
        // destroys all children and rebuilds. For example, with 4 items and 6 rows, ClearTankItems
        // sets the list to null and the recursive call takes the first path.
        if (_TankItemList == null || _TankItemList.Count == 0)
        {
            _TankItemList = new List<TankItemContent>();

            for (int i = 0; i < _TankInfoList.Count; i++)
            {
                GameObject prefab = NGUITools.AddChild(m_ProductionTable.gameObject, m_TankItemPrefab.gameObject);
                TankItemContent itemContent = prefab.GetComponent<TankItemContent>();
                itemContent.InitData(_TankInfoList[i], m_TankFactoryUI._building.m_data);
                UIEventListener listener = UIEventListener.Get(itemContent.m_ToggleButton);
                // Assigning onClick replaces any earlier handler, so repeated Init calls leave
                // exactly one handler per toggle.
                listener.onClick = OnToggleClick;
                _TankItemList.Add(itemContent);
            }
        }
        else if (_TankItemList.Count == _TankInfoList.Count)
        {
            for (int i = 0; i < _TankItemList.Count; i++)
            {
                _TankItemList[i].InitData(_TankInfoList[i], m_TankFactoryUI._building.m_data);
                UIEventListener listener = UIEventListener.Get(_TankItemList[i].m_ToggleButton);
                listener.onClick = OnToggleClick;
            }
        }
        else
        {
            ClearTankItems();
            Init();
        }

        // After the table repositions, the scroll view position is reset so the rebuilt list
        // starts in view.
        m_ProductionTable.repositionNow = true;
        m_ProductionTable.onReposition = m_ProductionScrollView.ResetPosition;
    }

    /// <summary>
    /// 删除之前产生的物体
    /// </summary>
    void ClearTankItems()
    {
        for (int i = m_ProductionTable.transform.childCount - 1; i >= 0; i--)
        {
            // Destroy detaches the child at once, so the loop walks from the last index down.
            NGUITools.Destroy(m_ProductionTable.transform.GetChild(i).gameObject);
        }
        // Set to null so the next Init treats the table as empty and creates fresh items.
        _TankItemList = null;
    }

    void OnToggleClick(GameObject gobj)
    {
        // The listener sits on the item's toggle button, so the TankItemContent is found on that
        // button's parent.
        TankItemContent itemContent = gobj.transform.parent.GetComponent<TankItemContent>();

        CloseScrollView();

        ShowTankCreationInfoUI(itemContent._tankInfo);
    }

    public void SetScrollColliderActive(bool active)
    {
        NGUITools.SetActive(m_ScrollViewBoxCollider.gameObject, active);
    }

    public void CloseScrollView()
    {
        SetScrollColliderActive(false);

        // The close objects are driven by sending them OnClick, as if they had been pressed.
        m_CloseScrollView.SendMessage("OnClick", this);
    }

    public void CloseTankInfo()
    {
        SetScrollColliderActive(true);

        m_CloseTankInfo.SendMessage("OnClick", this);
    }

    /// <summary>
    /// 显示坦克详细
    /// </summary>
    /// <param name="tankInfo"></param>
    public void ShowTankCreationInfoUI(TankPropertyInfo tankInfo)
    {
        m_TankCreationInfoContent.InitData(tankInfo, this);
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    void Reset()
    {
        NGUITools.SetActive(m_ProductionScrollView.gameObject, true);
        NGUITools.SetActive(m_TankCreationInfoContent.gameObject, false);

        // Both tweens are rewound so the next show or hide animation starts from its beginning.
        m_ProductionScrollView.GetComponent<UITweener>().ResetToBeginning();
        m_TankCreationInfoContent.GetComponent<UITweener>().ResetToBeginning();

        m_ProductionScrollView.GetComponent<UIPanel>().alpha = 1;

        SetScrollColliderActive(true);

    }


    /// <summary>
    /// 提交服务器 造坦克，创建队列
    /// </summary>
    /// <param name="tankid"></param>
    /// <param name="count"></param>
    public void NetTankProduce(int tankid, int count)
    {
        //判断是否超过最大等待队列数
        string _buildingId = m_TankFactoryUI._building.m_data.m_instanceId;
        int factoryWaitCount = 0;
        int createWatingCount = 0;
        User.m_userTankData.GetWaitingCount(_buildingId, out createWatingCount, out factoryWaitCount);

        // The queue cap is read from the VIP config row for the player's vip level.
        int waitMaxCount = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip).waitQueue;
        //正在造的队列数为0
        if(createWatingCount == 0 || factoryWaitCount < waitMaxCount)
        {
            // A request is sent when createWatingCount is 0 or factoryWaitCount is below the cap.
            // For example, with a cap of 2 and factoryWaitCount at 2, the queue-over message shows
            // unless createWatingCount is 0.
            NetData_TankCreate netdata = new NetData_TankCreate();
            netdata.instance_id = m_TankFactoryUI._building.m_data.m_instanceId;
            netdata.tempid = tankid;
            netdata.cnt = count;
            // The callback is set before every request, because the control clears it after it
            // runs once.
            NetManager.Instance.RefitFactoryNet.OnTankCreate = m_TankFactoryUI.OnStartProduceTank;
            NetManager.Instance.RefitFactoryNet.RequestTankCreate(netdata); 
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowQueueOver();
        }
    }

    void Update()
    {

    }
}
