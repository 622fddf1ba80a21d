/*
 * Runs the startup data sync as a chain of network callbacks once the game control reports state
 * SYNC_DATA. SetState records the stage, shows its loading text and, for some stages, starts a
 * delayed step. The sync stage requests resource data, whose callback loads the bag, then mail,
 * building technology, tasks and user tanks, with each request's handler triggering the next. The
 * last step sets m_LOADOVER and moves to MAIN_MENU, which hands control back to GameControl, while
 * a separate path through ConnectServerResult moves to BATTLE or to CONNET_FAILD.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 启动游戏场景时,对用户数据进行初始化的功能类
/// </summary>
public class SyncData : MonoBehaviour 
{
	private BattleData m_battleData;
    private SyncData.STATE m_state;

    private string m_progressText;
    private float m_progress;


    /// <summary>
    /// 每个阶段的等待时间
    /// 解决部分设备上出现的跳过中间场景的问题
    /// </summary>
    public float m_waitTime = 1.0f;

    /// <summary>
    /// 连接服务器返回的结果 这里与服务器无关联
    /// </summary>
    public void ConnectServerResult(int result)
    {
        if (result == 0)
        {
            SetState(SyncData.STATE.BATTLE);
        }
        else
        {
            SetState(SyncData.STATE.CONNET_FAILD);
        }
    }

    private void ConnectServerFiald()
    {
        GameControl.m_self.ResetLogin();
    }

    private void Start()
    {
        // GameObject.Find matches by object name, so an object named after TAG.BATTLE_DATA and
        // carrying a BattleData component must exist when Start runs. Otherwise the chained
        // GetComponent call throws.
        m_battleData = GameObject.Find(TAG.BATTLE_DATA).GetComponent<BattleData>();
        // Only game state SYNC_DATA starts the data sync; in any other state this component stays idle.
        int state = GameControl.m_self.GetState();
        if (state == (int)GameControl.STATE.SYNC_DATA)
        {
            SetState(SyncData.STATE.SYNC_DATA);
        }
    }
    /// <summary>
    /// Being static, this flag can be read without a reference to this component. It is false while
    /// a sync is running and true once LoadFinish has run.
    /// </summary>
    public static bool m_LOADOVER = false;

    private void SetState(SyncData.STATE state)
    {
        m_progressText = string.Empty;
        m_progress = -1.0f;
        m_state = state;

        switch (m_state)
        {
            case SyncData.STATE.MAIN_MENU:
                // Clears any stored auto-login name and password once the sync completes, before
                // switching to the main menu.
                if (User.IsAutoLogin)
                {
                    User.IsAutoLogin = false;
                    User.AutoLoginUserName = string.Empty;
                    User.AutoLoginPassword = string.Empty;
                }
                GameControl.m_self.SetState((int)GameControl.STATE.MAIN_MENU);
                break;

            case SyncData.STATE.SYNC_DATA:
                m_progressText = "正在同步数据...";
                m_LOADOVER = false;
                

                // SyncDataFinish starts the rest of the chain. The WaitTime coroutine started next
                // has no case for SYNC_DATA, so for this stage it only waits.
                CommonNetwork.GetInstance().SyncResourceData(SyncDataFinish); //玩家资源信息starRes
                StartCoroutine(WaitTime(m_waitTime));
                break;

            case SyncData.STATE.BATTLE:
                m_progressText = "正在进入战斗...";
                StartCoroutine(WaitTime(m_waitTime));
                break;

            case SyncData.STATE.CONNET_FAILD:
                ConnectServerFiald();
                break;

        }
        // The text is sent only for stages that set one, and only when a LoadController exists.
        if (string.IsNullOrEmpty(m_progressText) == false && LoadController.s_instance != null)
        {
            LoadController.s_instance.UpdateLoadingText(m_progressText, m_progress);
        }
    }

    private IEnumerator WaitTime(float time)
    {
        yield return new WaitForSeconds(time);
        // Acts on m_state as it stands after the wait, so a state change during the delay decides
        // which step runs.
        switch (m_state)
        {
            case SyncData.STATE.MAIN_MENU:
                break;

            // ConnectServerResult receives the outcome: 0 moves to BATTLE, and any other value
            // moves to CONNET_FAILD.
            case SyncData.STATE.CONNET_SERVSER:
                // 连接服务器
                m_battleData.StartBattle(ConnectServerResult);
                break;
            case SyncData.STATE.BATTLE:
                // 跳转到战斗准备场景
                GameControl.m_self.SetState((int)GameControl.STATE.BATTLE);
                break;
        }
    }

    public void StartAutoSyncData()
    {
        
    }

    private void SyncDataFinish(int res_code)
    {
        LoadBag();
    }

    private void LoadBag()
    {
        ShopPropsNetwork network = gameObject.GetComponent<ShopPropsNetwork>();
        if (network == null)
        {
            network = gameObject.AddComponent<ShopPropsNetwork>();
        }
        network.LoadBag(LoadBagFinish);
    }

    private void LoadBagFinish(int res_code)
    {
        LoadMailData();
    }

    private void LoadMailData()
    {
        // In guide mode, the mail, building, task and tank requests are skipped and the sync ends
        // here.
        if (GuideDataUtil.m_IsGuide)
        {
            LoadFinish();
        }
        else
        {
            // Each handler is assigned before its request is sent, so the reply's callback starts
            // the next step.
            NetManager.Instance.MailSystemNet.onMailSyn = LoadBuildingTechData;
            NetManager.Instance.MailSystemNet.RequestMailSyn(0, 1, 0, 0);
        }
    }

    private void LoadBuildingTechData()
    {
        NetManager.Instance.TechnologyNet.onBuildingSyn = LoadTaskData;
        NetManager.Instance.TechnologyNet.RequestBuildingDataSyn();
    }


    private void LoadTaskData()
    {
        NetManager.Instance.TaskNet.onTaskData = LoadTankData;
        NetManager.Instance.TaskNet.RequestTaskData();
    }

    private void LoadTankData()
    {
        NetManager.Instance.TankFactoryNet.onUserTankSync = LoadFinish;
        NetManager.Instance.TankFactoryNet.RequestGetUserTankData();

        // 发送心跳包 让服务器开始自动延迟玩家掉线时间
        if (!CommonNetwork.GetInstance()._isStartHeart)
        {
            // The check keeps a heartbeat that is already running from being started a second
            // time.
            CommonNetwork.GetInstance().StartSendHeart();
        }
    }

    private void LoadFinish()
    {
        m_LOADOVER = true;
        SetState(SyncData.STATE.MAIN_MENU);
    }

    public enum STATE
    {
        /// <summary>
        /// 启动资源中加载的阶段
        /// </summary>
        MAIN_MENU = 0,
        /// <summary>
        /// 连接服务器
        /// </summary>
        CONNET_SERVSER,
        /// <summary>
        /// 正在初始化进入战斗
        /// </summary>
        BATTLE,
        /// <summary>
        /// 连接服务器失败
        /// </summary>
        CONNET_FAILD,

        /// <summary>
        /// 同步服务器数据
        /// </summary>
        SYNC_DATA,

        /// <summary>
        /// 各阶段数据加载
        /// </summary>
        GET_FORMATIONDATA,
        GET_PROPSDATA,
        GET_TASKDATA,
        GET_CAMPAIGNDATA,
        GET_MAILBATTLELOGDATA,
    }

}
