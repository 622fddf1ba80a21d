/*
 * Lazily creates one shared popup panel and forwards display requests to the popup components
 * wired on it. Most Show methods pass data to a component's InitData. ScoutUI is activated before
 * Show, and PurchaseUI is only activated. Reward tips work differently: each call clones a new
 * RewardTipMessageUI, tracks it, and stacks it above earlier ones by UIPanel depth.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageControl : MonoBehaviour {

    private static MessageControl instance;

    public TankInfoMessageUI m_TankInfoMessageUI;
    public TechnologyInfoMessageUI m_TechnologyInfoMessageUI;
    public ArmyTankSelectMessageUI m_ArmyTankSelectMessageUI;
    public TaskArmyInfoMessageUI m_TaskArmyInfoMessageUI;
    public SavedFormationMessageUI m_SavedFormationMessageUI;
    public BattleLogMessageUI m_BattleLogMessageUI;
    public TaskRewardMessageUI m_TaskRewardMessageUI;
    public ScoutUI m_ScoutUI;
    public RewardTipMessageUI m_RewardMessageUI;
    public MailInfoMessageUI m_MailInfoMessageUI;
    public MailSendMessageUI m_MailSendMessgeUI;
    public ResoucesAddUI m_ResourcesAddUI;
    public JuntuanArmyInfoUI m_JuntuanArmyInfoUI;
    public JuntuanGarrisonOptionUI m_JuntuanGarrisonOptionUI;
    public PurchaseUI m_PurchaseUI;
    public MessageBoxContent m_MessageBoxContent;

    /// <summary>
    /// Reward tips created by ShowRewardTipUI. Tips destroy themselves, and entries that compare
    /// null are pruned on the next call.
    /// </summary>
    private List<RewardTipMessageUI> _rewardItemList = new List<RewardTipMessageUI>();
    /// <summary>
    /// Depth counter for stacked reward tips; starts at 10, so the first tip gets 11.
    /// </summary>
    private int _rewardMessageDepth = 10;

    /// <summary>
    /// On first access, loads the MessageBox-Panel prefab from Resources, adds it under the
    /// UICamera found in CommonUIManager's children, and caches its MessageControl. Unity's
    /// overloaded == treats a destroyed panel as null, so the next access rebuilds it.
    /// </summary>
    public static MessageControl Instance {
        get {
            if (instance == null) {
                GameObject go = CommonUIManager.Instance.gameObject;
                UICamera cam = go.GetComponentInChildren<UICamera>();
                GameObject goPrefab = (GameObject)Resources.Load("UI/Common/MessageBox-Panel");
                GameObject bb = NGUITools.AddChild(cam.gameObject, goPrefab);
                instance = bb.GetComponent<MessageControl>();
            }
            return instance;
        }
    }

    public void ShowTankInfoMessageUI(TankPropertyInfo tankinfo) {
        m_TankInfoMessageUI.InitData(tankinfo);
    }

    public void ShowTechInfoMessageUI(TechnologyBaseData techData, Building building) {
        m_TechnologyInfoMessageUI.InitData(techData, building);
    }

    public void ShowArmyTankSelectMessageUI(IntArgsDelegate onDelegate, TankFormationData[] listFormationData) {
        m_ArmyTankSelectMessageUI.InitData(onDelegate, listFormationData);
    }

    public void ShowTaskArmyInfoMessageUI(ArmyQueueData data) {
        m_TaskArmyInfoMessageUI.InitData(data);
    }

    public void ShowSavedFormationMessageUI() {
        m_SavedFormationMessageUI.InitData();
    }

    public void ShowBattleLogMessageUI(MailBattleLog mailBattleLog, BattleLogMessageUI.BattleLogType type) {
        m_BattleLogMessageUI.InitData(mailBattleLog, type);
    }

    public void ShowTaskRewardMessageUI(TaskStatusData data) {
        m_TaskRewardMessageUI.InitData(data);
    }

    public void ShowScoutUI(MailBattleLog log, MapObjInfo info) {
        // The scout panel is activated here before Show rather than by its own init.
        NGUITools.SetActive(m_ScoutUI.gameObject, true);
        m_ScoutUI.Show(log, info);
    }

    public void ShowMailInfoUI(MailBoxData maildata) {
        m_MailInfoMessageUI.InitData(maildata);
    }

    public void ShowMailInfoUI(SendBoxData senddata) {
        m_MailInfoMessageUI.InitData(senddata);
    }

    public void ShowMailSendUI(int type, string targetName) {
        m_MailSendMessgeUI.InitData(type, targetName);
    }

    /// <summary>
    /// 奖励提示信息框
    /// </summary>
    public void ShowRewardTipUI(List<RewardBaseData> rewardList, string rewardTitle) {
        // Removes tips that have already destroyed themselves. The i-- keeps the loop on the
        // element that shifted into the freed slot.
        for (int i = 0; i < _rewardItemList.Count; i++) {
            if (_rewardItemList[i] == null) {
                _rewardItemList.RemoveAt(i);
                i--;
            }
        }

        // With no tips alive the counter resets, so depth does not climb over a session. While
        // tips overlap, each new one is one higher: three quick calls give 11, 12 and 13.
        if (_rewardItemList.Count == 0) {
            _rewardMessageDepth = 10;
        }

        // The assigned m_RewardMessageUI is a template; a clone is added under this panel for each
        // call.
        GameObject go = NGUITools.AddChild(gameObject, m_RewardMessageUI.gameObject);
        RewardTipMessageUI rewardMessage = go.GetComponent<RewardTipMessageUI>();
        rewardMessage.InitData(rewardList, rewardTitle);

        _rewardItemList.Add(rewardMessage);

        UIPanel up = go.GetComponent<UIPanel>();

        _rewardMessageDepth++;
        up.depth = _rewardMessageDepth;
    }

    public void ShowResourcesAddUI(string iconId, VoidDelegate dele) {
        m_ResourcesAddUI.InitData(iconId, dele);
    }

    public void ShowJuntuanArmyInfoUI(ArmyQueueData queueData) {
        m_JuntuanArmyInfoUI.InitData(queueData);
    }

    public void ShowJuntuanGarrisonOptionUI() {
        m_JuntuanGarrisonOptionUI.InitData();
    }

    public void ShowPurchaseUI() {
        // Only activates the purchase panel; no data is passed.
        m_PurchaseUI.gameObject.SetActive(true);
    }
}
