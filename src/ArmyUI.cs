/*
 * Runs a troop-management panel with four tabs: formation setup, attack, task queue and repair.
 * Which formation content is shown depends on the ArmyUIType passed to InitData. InitData records
 * the type and stores the map object or level number. It then picks the starting tab and lets Init
 * set titles and initialise one formation content plus the task and repair contents. While the
 * panel is enabled, troop and garrison updates from TaskArmyNet reach RefreshUI, which recounts
 * the tab badges. Touch input is paused by InitData and resumed by CloseUI, so every opening needs
 * a matching CloseUI.
 */
using UnityEngine;

public class ArmyUI : MonoBehaviour
{
    /// <summary>
    /// DefendUI and PVPField show the defend content and ignore the info argument. AttackUI and
    /// Garrison expect a MapObjInfo, and AttackPVE and AttackSaodang expect a boxed int.
    /// </summary>
    public enum ArmyUIType
    {
        DefendUI,
        AttackUI,
        AttackPVE,
        AttackSaodang,
        Garrison,
        PVPField,
    }

    public CommonBgUI m_CommonBgUI;
    public CommonToggleUI m_ArmySetToggle;
    public CommonToggleUI m_ArmyAttackToggle;
    public CommonToggleUI m_TaskExecuteToggle;
    public CommonToggleUI m_RepairToggle;
    public FormationDefendContent m_FormationDefendContent;
    public FormationAttackContent m_FormationAttackContent;
    public TaskArmyContent m_TaskArmyContent;
    public RepairTankContent m_RepairTankContent;

    /// <summary>
    /// Set only for AttackUI and Garrison; the attack content reads it for the march time, the
    /// target coordinates and the base id it sends with the request.
    /// </summary>
    public MapObjInfo _mapInfo;
    /// <summary>
    /// Set only for AttackPVE and AttackSaodang; the attack content passes it to BattleData as the
    /// PVE level.
    /// </summary>
    public int _levelInfo;

    [HideInInspector]
    public ArmyUIType _currentUIType;

    /// <summary>
    /// The sweep button in FormationAttackContent invokes this at most once and then sets it to
    /// null, so a caller must assign it again before each sweep.
    /// </summary>
    public VoidDelegate onSaodangCallBack;

    void Start ()
    {
	
	}

    /// <summary>
    /// Subscribed here and removed in OnDisable, so hiding and reopening the panel does not stack
    /// handlers. Both events lead to the same refresh.
    /// </summary>
    void OnEnable()
    {
        NetManager.Instance.TaskArmyNet.onTroopsUpdate += OnTroopsUpdate;
        NetManager.Instance.TaskArmyNet.onUpdateGarrison += OnTroopsUpdate;
    }

    void OnDisable()
    {
        // Skips unsubscribing when no NetManager instance exists at the time the panel is
        // disabled.
        if (NetManager.Instance != null)
        {
            NetManager.Instance.TaskArmyNet.onTroopsUpdate -= OnTroopsUpdate;
            NetManager.Instance.TaskArmyNet.onUpdateGarrison -= OnTroopsUpdate;
        }
    }

    void OnTroopsUpdate()
    {
        RefreshUI();
    }

    /// <summary>
    /// Opens on Tab1, which selects the formation tab that matches the type.
    /// </summary>
    public void InitData(ArmyUIType type, object info)
    {
        InitData(type, info, TabType.Tab1);
    }

    /// <summary>
    /// A wrong info type for the chosen ArmyUIType makes the cast throw; for example, AttackPVE
    /// with a MapObjInfo fails on the int unboxing.
    /// </summary>
    public void InitData(ArmyUIType type, object info, TabType tabType)
    {
        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }
        _currentUIType = type;
        switch (_currentUIType)
        {
            case ArmyUIType.DefendUI:
            case ArmyUIType.PVPField:
                SetUIActive(true, false);
                break;
            case ArmyUIType.AttackUI:
            case ArmyUIType.Garrison:
                SetUIActive(false, true);
                _mapInfo = (MapObjInfo)info;
                break;
            case ArmyUIType.AttackPVE:
            case ArmyUIType.AttackSaodang:
                SetUIActive(false, true);
                _levelInfo = (int)info;
                break;
        }

        // Tab1 and Tab4 select whichever formation toggle the type uses and switch off the task
        // and repair toggles. Tab2 and Tab3 turn on only their own toggle. For example, Garrison
        // with Tab4 turns on the attack toggle.
        switch (tabType)
        {
            case TabType.Tab1:
            case TabType.Tab4:
                switch (_currentUIType)
                {
                    case ArmyUIType.DefendUI:
                    case ArmyUIType.PVPField:
                        m_ArmySetToggle.m_ToggleObj.Set(true);
                        break;
                    case ArmyUIType.AttackUI:
                    case ArmyUIType.AttackPVE:
                    case ArmyUIType.AttackSaodang:
                    case ArmyUIType.Garrison:
                        m_ArmyAttackToggle.m_ToggleObj.Set(true);
                        break;
                }
                m_TaskExecuteToggle.m_ToggleObj.Set(false);
                m_RepairToggle.m_ToggleObj.Set(false);
                break;
            case TabType.Tab2:
                m_TaskExecuteToggle.m_ToggleObj.Set(true);
                break;
            case TabType.Tab3:
                m_RepairToggle.m_ToggleObj.Set(true);
                break;
        }
        // Must run after _currentUIType is set, because Init and both formation contents branch on
        // it.
        Init();

        // Assigning onClick replaces any earlier handler, so repeated InitData calls leave a
        // single close handler.
        UIEventListener listener = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
        listener.onClick = OnCloseClick;

        // Paired with ResumeTouch in CloseUI; a path that hides the panel without CloseUI leaves
        // touch paused.
        if (TouchManager.s_instance != null)
        {
            TouchManager.s_instance.PauseTouch();
        }
    }

    /// <summary>
    /// Initialises only the formation content that matches the type, so the other one keeps
    /// whatever state it had from an earlier opening.
    /// </summary>
    private void Init()
    {
        m_ArmySetToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYSET);
        m_ArmyAttackToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYGO);
        m_TaskExecuteToggle.m_TitleLabel.text = "任务";
        m_RepairToggle.m_TitleLabel.text = ResStrData.GetString(ResStr_Index.ST_ARMY_REPAIR);

        switch (_currentUIType)
        {
            case ArmyUIType.DefendUI:
            case ArmyUIType.PVPField:
                m_CommonBgUI.m_MainTitle.text = ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYSET);
                m_FormationDefendContent.InitData(this);
                break;
            case ArmyUIType.AttackUI:
            case ArmyUIType.AttackPVE:
            case ArmyUIType.AttackSaodang:
            case ArmyUIType.Garrison:
                m_CommonBgUI.m_MainTitle.text = ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYGO);
                m_FormationAttackContent.InitData(this);
                break;
        }
        TaskTitleCount();
        RepairTitleCount();
        m_TaskArmyContent.InitData(this);
        m_RepairTankContent.InitData(this);
    }

    /// <summary>
    /// Does not touch the formation contents; it only updates the badge counts and the task and
    /// repair lists.
    /// </summary>
    public void RefreshUI()
    {
        TaskTitleCount();
        RepairTitleCount();
        m_TaskArmyContent.RefreshUI();
        m_RepairTankContent.RefreshUI();
    }

    /// <summary>
    /// The badge shows the number of queued army entries and is hidden at zero; three entries show
    /// "3".
    /// </summary>
    public void TaskTitleCount()
    {
        //任务tab统计数量显示
        int count = User.m_userTaskExecuteData.ArmyQueueDataList.Count;
        if (count > 0)
        {
            NGUITools.SetActive(m_TaskExecuteToggle.m_TipObj, true);
            m_TaskExecuteToggle.m_TipLabel.text = count.ToString();
        }
        else
        {
            NGUITools.SetActive(m_TaskExecuteToggle.m_TipObj, false);
        }
    }

    /// <summary>
    /// Same badge rule as the task tab, counted from the repair list.
    /// </summary>
    public void RepairTitleCount()
    {
        //维修tab统计数量显示
        int count = User.m_userTankData.RepairTankDataList.Count;
        if (count > 0)
        {
            NGUITools.SetActive(m_RepairToggle.m_TipObj.gameObject, true);
            m_RepairToggle.m_TipLabel.text = count.ToString();
        }
        else
        {
            NGUITools.SetActive(m_RepairToggle.m_TipObj.gameObject, false);
        }
    }

    /// <summary>
    /// The task and repair contents start hidden for every type; only the first two flags vary.
    /// </summary>
    private void SetUIActive(bool defend, bool attack)
    {
        NGUITools.SetActive(m_ArmySetToggle.gameObject, defend);
        NGUITools.SetActive(m_FormationDefendContent.gameObject, defend);
        NGUITools.SetActive(m_ArmyAttackToggle.gameObject, attack);
        NGUITools.SetActive(m_FormationAttackContent.gameObject, attack);
        NGUITools.SetActive(m_TaskArmyContent.gameObject, false);
        NGUITools.SetActive(m_RepairTankContent.gameObject, false);
    }

    /// <summary>
    /// Selects the attack-formation toggle.
    /// </summary>
    public void ShowTaskArmyUI()
    {
        m_ArmyAttackToggle.m_ToggleObj.Set(true);
    }

    void OnCloseClick(GameObject gobj)
    {
        CloseUI();
    }

    /// <summary>
    /// Called by the close button and by the attack content after a battle, garrison or sweep
    /// response. Clearing the defend content drops its working copy, so the next opening reloads
    /// it.
    /// </summary>
    public void CloseUI()
    {
        NGUITools.SetActive(gameObject, false);
        m_FormationDefendContent.Clear();

        if (TouchManager.s_instance != null)
        {
            TouchManager.s_instance.ResumeTouch();
        }
    }
}
