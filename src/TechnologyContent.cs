/*
 * Builds and refreshes the scrollable technology list inside the research building UI, and sends
 * the upgrade, finish and cancel requests that its rows trigger. InitData must run first: it takes
 * the user's technology level list, creates one row per entry under the table, and sets the flag
 * that lets later refreshes run. Each request installs a callback on the shared network
 * controller, whose response handler updates user data and then calls RefreshUI here. RefreshUI
 * redraws every row and the technology info popup. The finish callback is also installed whenever
 * the component is enabled and removed when it is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 内科技Tank列表类
/// </summary>
public class TechnologyContent : MonoBehaviour
{
    public GameObject m_TechItemPrefab;

    public UIScrollView m_ScrollView;
    public UITable m_Table;

    [HideInInspector]
	public TechnologyUI _TechnologyUI;			//主界面类

    List<UserTechLevelData> _userTechLevelDataList;		
    private List<TechnologyItemContent> _TechItemList;	//列表item列表

    private bool _IsStart;
    void Start()
    {

    }

    void OnEnable()
    {
        // Installed on every enable because finish responses can come from requests not sent
        // through this list, such as the automatic finish requests from UpdateTechQueueTime, and
        // those should also redraw the rows.
        NetManager.Instance.TechnologyNet.OnTechnologyFinish = OnTechFinishCallBack;
        RefreshUI();
    }

    void OnDisable()
    {
        if (NetManager.Instance != null)
        {
            NetManager.Instance.TechnologyNet.OnTechnologyFinish = null;
        }
    }

    public void InitData(TechnologyUI technologyUI)
    {
        _TechnologyUI = technologyUI;

        _userTechLevelDataList = User.m_userTechnologyData.UserTechLevelDataList;

        _IsStart = true;
        Init();
    }

    public void RefreshUI()
    {
        // Does nothing until InitData has run, which also guarantees that _TechItemList exists
        // before the loop reads it.
        if (gameObject.activeSelf && _IsStart)
        {
            for (int i = 0; i < _TechItemList.Count; i++)
            {
                _TechItemList[i].RefreshUI();
            }
			MessageControl.Instance.m_TechnologyInfoMessageUI.RefreshUI();
        }
    }

    private void Init()
    {
        if (!_IsStart)
        {
            return;
        }

        // Rows are created only on the first Init, one per level entry present at that moment;
        // later calls only refresh the existing rows.
        if (_TechItemList == null)
        {
            _TechItemList = new List<TechnologyItemContent>();
            for (int i = 0; i < _userTechLevelDataList.Count; i++)
            {
                GameObject go = (GameObject)Instantiate(m_TechItemPrefab.gameObject);
                go.transform.parent = m_Table.transform;
                go.transform.localScale = Vector3.one;

                TechnologyItemContent techItemData = go.GetComponent<TechnologyItemContent>();
                techItemData.InitData(this, _userTechLevelDataList[i]);
                _TechItemList.Add(techItemData);
            }
        }
        else
        {
            for (int i = 0; i < _TechItemList.Count; i++)
            {
                _TechItemList[i].RefreshUI();
            }
        }

        // Asks the NGUI table to lay out its children again and scrolls the view back to its
        // start, so new or resized rows line up.
        m_Table.repositionNow = true;
        m_ScrollView.ResetPosition();
    }


    /// <summary>
    /// 发送连接研究中心请求升级
    /// </summary>
    /// <param name="type"></param>
    public void SendTechUpgrade(int type)
    {
        string instanceid = _TechnologyUI._building.m_data.m_instanceId;

        int produceCount = 0;
        int waitCount = 0;

        User.m_userTechnologyData.GetWaitingCount(out produceCount, out waitCount);

        int maxwait = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip).waitQueue;
        
        // Allowed when nothing is in progress or the waiting count is below the VIP queue limit;
        // for example, one running, two waiting and a limit of 2 shows the queue-full box instead
        // of sending.
        if ( 0 == produceCount || waitCount < maxwait )
        {
            NetData_Technology netdata = new NetData_Technology();
			netdata.instance_id = _TechnologyUI._building.m_data.m_instanceId;
            netdata.type = type;

            NetManager.Instance.TechnologyNet.OnTechnologyUpgrade = OnTechUpgradeCallBack;
            NetManager.Instance.TechnologyNet.RequestTechnologyUpgrade(netdata);
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowQueueOver(null); 
        }

    }

    private void OnTechUpgradeCallBack()
    {
        RefreshUI();
    }

    /// <summary>
    /// 发送加速完成请求
    /// </summary>
    /// <param name="type"></param>
    /// <param name="gold"></param>
    public void SendTechFinish(int type, int gold)
    {
        NetData_TechnologyFinish netdata = new NetData_TechnologyFinish();
		netdata.instance_id = _TechnologyUI._building.m_data.m_instanceId;
        netdata.type = type;
        // The finish flag is always 1 here, so the response handler subtracts the gold amount
        // passed with the request.
        netdata.gold = 1;

        NetManager.Instance.TechnologyNet.OnTechnologyFinish = OnTechFinishCallBack;

        NetManager.Instance.TechnologyNet.RequestTechnologyFinish(netdata, gold);
    }
    /// <summary>
    /// 发送加速完成回包
    /// </summary>
    private void OnTechFinishCallBack()
    {
        RefreshUI();
    }
    /// <summary>
    /// 发送取消或者更新队列请求
    /// </summary>
    /// <param name="type"></param>
    public void SendTechCancel(int type)
    {
        NetData_Technology netdata = new NetData_Technology();
		netdata.instance_id = _TechnologyUI._building.m_data.m_instanceId;
        netdata.type = type;

        NetManager.Instance.TechnologyNet.OnTechnologyCancel = OnTechCancelCallBack;
        NetManager.Instance.TechnologyNet.RequestTechnologyCancel(netdata);
    }
    /// <summary>
    /// 发送取消或者更新队列回包
    /// </summary>
    private void OnTechCancelCallBack()
    {
        RefreshUI();
    }

}
