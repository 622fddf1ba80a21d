/*
 * Edits the attack formation for the attack, garrison, PVE and sweep modes of ArmyUI. InitData
 * clears the user's attack formation and adopts that array as the working list. It then wires the
 * buttons, and Init fills the troop limit, binds each slot item and shows the labels and buttons
 * the mode needs. The auto buttons replace the working list with a best formation, and slot edits
 * change its entries through the items. Before any request or battle, the attack and sweep buttons
 * write the list back to the user's tank data. Parent panel closing happens in the response
 * callbacks.
 */
using UnityEngine;

public class FormationAttackContent : MonoBehaviour
{
    public UILabel m_LabelArmyCount;
    public UILabel m_LabelArmyRes;
    public UILabel m_LabelArmyPower;
    public UILabel m_LabelArmyTime;

    public FormationTankItem[] FormationTankItemArray;

    public UIButton m_ButtonAutoPower;
    public UIButton m_ButtonAutoRes;
    public UIButton m_ButtonAttack;
    public UIButton m_ButtonFormation;
    public UIButton m_ButtonSaodang;

    public UILabel m_LabelAutoPower;
    public UILabel m_LabelAutoRes;
    public UILabel m_LabelAttack;
    public UILabel m_LabelFormation;
    public UILabel m_LabelSaodang;
    public UILabel m_LabelPosition;
    public UILabel m_LabelPosX;
    public UILabel m_LabelPosY;
    public GameObject m_TargetPos;
    public GameObject m_TimeSprite;

    /// <summary>
    /// At first this is the same array object as the user's AttackFormationDataList. Slot items
    /// keep references to its entries, so selecting or removing a tank changes these entries
    /// directly.
    /// </summary>
    private TankFormationData[] _attackFormationDataList;
    /// <summary>
    /// Lets RefreshUI do nothing until InitData has set _armyUI and the working list, which Init
    /// needs.
    /// </summary>
    private bool _isStart = false;
    private int _selectIndex = 0;
    private ArmyUI _armyUI;
    private FormationTankItem _selectTankItem;

    private void Start()
    {

    }

    public void InitData(ArmyUI armyUI)
    {
        // Cleared before the array is read, so every opening starts from the cleared attack
        // formation rather than the last one.
        User.m_userTankData.ClearAttackFormationData();
        _attackFormationDataList = User.m_userTankData.AttackFormationDataList;

        _armyUI = armyUI;

        // The first Init runs before _isStart is set, and the button handlers are wired after it.
        Init();
        _isStart = true;

		UIEventListener listener = UIEventListener.Get(m_ButtonAutoPower.gameObject);
        listener.onClick = OnAutoPowerClick;

		listener = UIEventListener.Get(m_ButtonAutoRes.gameObject);
        listener.onClick = OnAutoResClick;

		listener = UIEventListener.Get(m_ButtonAttack.gameObject);
        listener.onClick = OnAttackClick;

		listener = UIEventListener.Get(m_ButtonFormation.gameObject);
        listener.onClick = OnFormationClick;

		listener = UIEventListener.Get(m_ButtonSaodang.gameObject);
        listener.onClick = OnButtonSaodangClick;

        // Only one auto button is visible at a time; the max-power one shows first and
        // SetActiveButtonAuto swaps them.
        NGUITools.SetActive(m_ButtonAutoPower.gameObject, true);
        NGUITools.SetActive(m_ButtonAutoRes.gameObject, false);

        // 引导用代码
        if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 10)
        {
            GuideCity.Instance.ShowStep10(m_ButtonAutoPower.gameObject);
        }
    }

    /// <summary>
    /// Besides redrawing this content, it refreshes the parent's repair content.
    /// </summary>
    public void RefreshUI()
    {
        if (_isStart)
        {
            Init();
            _armyUI.m_RepairTankContent.RefreshUI();
        }
    }

    private void Init()
    {
        RefreshPowerResUI();

        // The label receives the level-based troop number as its first argument and the sum of the
        // command and rank numbers as its second. For example, 5 from the level, 3 from the
        // command and 2 from the rank give 5 and 5.
        int userTroopsNum = UserLevelConfig.Instance.GetLevelTroopsNum(User.m_playerInfo.level);
        int commandTroopsNum = CommandUpgradeConfig.Instance.GetCommandTroopsNum(User.m_playerInfo.commandLevel);
        int rankTroopsNum = RankUpgradeConfig.Instance.GetRankUpgrade(User.m_resource.military).troopsNum;

        m_LabelArmyCount.text = string.Format(ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYCOUNT), userTroopsNum, commandTroopsNum + rankTroopsNum);
        // Each entry goes to the item at its Slot value, not at its array position. The remove
        // button carries that slot as its listener parameter for OnTankRemoveXClick.
        for (int i = 0; i < _attackFormationDataList.Length; i++)
        {
            TankFormationData data = _attackFormationDataList[i];
            FormationTankItemArray[data.Slot].InitData(data);

            // Assigning onClick replaces the earlier handler, so running Init again does not add
            // duplicates.
            UIEventListener listener = UIEventListener.Get(FormationTankItemArray[data.Slot].gameObject);
            listener.onClick = OnSelectClick;

			listener = UIEventListener.Get(FormationTankItemArray[i].m_TankRemoveX.gameObject);
            listener.parameter = data.Slot;
            listener.onClick = OnTankRemoveXClick;
        }

        m_LabelAutoPower.text = ResStrData.GetString(ResStr_Index.ST_ARMY_MAXPOWER);
        m_LabelAutoRes.text = ResStrData.GetString(ResStr_Index.ST_ARMY_MAXRES);
        m_LabelAttack.text = ResStrData.GetString(ResStr_Index.ST_TEXT_ATTACK);
        m_LabelFormation.text = ResStrData.GetString(ResStr_Index.ST_TEXT_FORMATION);
        m_LabelSaodang.text = "扫  荡";

        // AttackUI and Garrison show resources, march time and target position. AttackPVE hides
        // them, and AttackSaodang hides them and shows the sweep button in place of the attack
        // button. DefendUI and PVPField match no case.
        switch (_armyUI._currentUIType)
        {
            case ArmyUI.ArmyUIType.AttackUI:
            case ArmyUI.ArmyUIType.Garrison:
                SetButtonActive(true, false);

                NGUITools.SetActive(m_LabelAutoRes.gameObject, true);
                NGUITools.SetActive(m_LabelArmyTime.gameObject, true);
                NGUITools.SetActive(m_LabelArmyRes.gameObject, true);
                NGUITools.SetActive(m_TargetPos.gameObject, true);
                NGUITools.SetActive(m_TimeSprite, true);

                // The march time is computed from the target map object and shown as hours,
                // minutes and seconds.
                int armyAttackTime = TGConfig.GetArmyAttackTime(_armyUI._mapInfo);
                m_LabelArmyTime.text = string.Format(ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYTIME), Util.ConvertIntToHMSString(armyAttackTime));
                m_LabelPosition.text = ResStrData.GetString(ResStr_Index.ST_ARMY_TARGETPOS);
                m_LabelPosX.text = _armyUI._mapInfo.x.ToString();
                m_LabelPosY.text = _armyUI._mapInfo.y.ToString();

                // Garrison reuses the attack button and only changes its label.
                if (_armyUI._currentUIType == ArmyUI.ArmyUIType.Garrison)
                {
                    m_LabelAttack.text = "驻军";
                }
                break;
            case ArmyUI.ArmyUIType.AttackPVE:
                SetButtonActive(true, false);

                NGUITools.SetActive(m_LabelAutoRes.gameObject, false);
                NGUITools.SetActive(m_LabelArmyTime.gameObject, false);
                NGUITools.SetActive(m_LabelArmyRes.gameObject, false);
                NGUITools.SetActive(m_TargetPos.gameObject, false);
                NGUITools.SetActive(m_TimeSprite, false);
                break;
            case ArmyUI.ArmyUIType.AttackSaodang:
                NGUITools.SetActive(m_LabelAutoRes.gameObject, false);
                NGUITools.SetActive(m_LabelArmyTime.gameObject, false);
                NGUITools.SetActive(m_LabelArmyRes.gameObject, false);
                NGUITools.SetActive(m_TargetPos.gameObject, false);
                NGUITools.SetActive(m_TimeSprite, false);
                SetButtonActive(false, true);
                break;
        }
    }

    /// <summary>
    /// Recomputes the power and resource totals from the working list and formats them with K/M/G
    /// suffixes. The remove and select handlers call only this, without rerunning Init.
    /// </summary>
    private void RefreshPowerResUI()
    {
        int armyMaxPower = 0;
        int armyMaxRes = 0;
        Util.GetFormationMaxPowerAndRes(_attackFormationDataList, ref armyMaxPower, ref armyMaxRes);
        m_LabelArmyRes.text = string.Format(ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYRESVALUE), Util.ConvertIntToKMGString(armyMaxRes));
        m_LabelArmyPower.text = string.Format(ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYPOWERVALUE), Util.ConvertIntToKMGString(armyMaxPower));
    }

    private void SetButtonActive(bool attack, bool saodang)
    {
        NGUITools.SetActive(m_ButtonAttack.gameObject, attack);
        NGUITools.SetActive(m_ButtonSaodang.gameObject, saodang);
    }

    /// <summary>
    /// For DefendUI, or for AttackUI against a target that is not a player, the max-resource button
    /// replaces the max-power button. For other modes the buttons stay as they are.
    /// </summary>
    void OnAutoPowerClick(GameObject gobj)
    {
        if (User.m_userTankData.isHasTank())
        {
            if (_armyUI._currentUIType == ArmyUI.ArmyUIType.DefendUI
                || (_armyUI._currentUIType == ArmyUI.ArmyUIType.AttackUI && _armyUI._mapInfo.type != MapObjType.Player))
            {
                SetActiveButtonAuto(false);
            }

            // The working list is replaced, and RefreshUI reruns Init so the slot items bind to
            // the new entries.
            _attackFormationDataList = User.m_userTankData.GetMaxFormation(UserTankData.MaxTankType.FightPower);
            RefreshUI();

            // 引导用代码
            if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 11)
            {
                GuideCity.Instance.ShowStep11(m_ButtonAttack.gameObject);
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowNoneTankMessage();
        }
    }

    /// <summary>
    /// Switches back to the max-power button, then loads the max-resource formation the same way.
    /// </summary>
    void OnAutoResClick(GameObject gobj)
    {
        if (User.m_userTankData.isHasTank())
        {
            SetActiveButtonAuto(true);
            _attackFormationDataList = User.m_userTankData.GetMaxFormation(UserTankData.MaxTankType.Resouces);
            RefreshUI();
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowNoneTankMessage();
        }
    }

    /// <summary>
    /// While guide step 12 is active, the click only sets demo mode and returns. It skips the
    /// write-back and every check below.
    /// </summary>
    void OnAttackClick(GameObject gobj)
    {
        if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 12)
        {
            BattleData.GetInstance().SetDemoModeData(1);
            return;
        }
        else
        {
            // Writes the working list back so GetAttackFormationDataArr and the requests below see
            // the current choice.
            User.m_userTankData.AttackFormationDataList = _attackFormationDataList;
        }

        // At least one entry from GetAttackFormationDataArr and a physical value above zero are
        // required before any mode runs.
        if (User.m_userTankData.GetAttackFormationDataArr().Count > 0)
        {
            if (User.m_resource.physical > 0)
            {
                // AttackSaodang has no case here because its attack button is hidden; the sweep
                // button handles it.
                switch (_armyUI._currentUIType)
                {
                    case ArmyUI.ArmyUIType.AttackUI: //发动进攻
                        //检查出征个数
                        int executeCount = User.m_userTaskExecuteData.GetExecuteCount();

                        // Uses <, so a launch is refused once the running count reaches the
                        // VIP runQueue limit.
                        if (executeCount < VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip).runQueue)
                        {
                            // The callback is assigned before the request, so the response closes
                            // the panel. The assignment replaces any earlier handler.
                            NetManager.Instance.TaskArmyNet.onPVNBattle = OnBattleCallBack;
                            NetManager.Instance.TaskArmyNet.RequestPVMBattle(_armyUI._mapInfo.baseID, _attackFormationDataList);
                        }
                        else
                        {
                            MessageControl.Instance.m_MessageBoxContent.ShowQueueOver();
                        }
                        break;
                    case ArmyUI.ArmyUIType.Garrison: //驻军
                        //检查出征个数
                        int garrisonCount = User.m_userTaskExecuteData.GetExecuteCount();

                        // Garrison uses the same running-count limit as attack; at the limit the
                        // queue message is shown.
                        if (garrisonCount < VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip).runQueue)
                        {
                            NetManager.Instance.TaskArmyNet.onGarrison = OnBattleCallBack;
                            NetManager.Instance.TaskArmyNet.RequestGarrison(_armyUI._mapInfo.baseID, _attackFormationDataList);
                        }
                        else
                        {
                            MessageControl.Instance.m_MessageBoxContent.ShowQueueOver();
                        }
                        break;
                    // PVE is not limited by the queue count. Physical is reduced only when the
                    // battle callback reports code 0.
                    case ArmyUI.ArmyUIType.AttackPVE: //PVE关卡攻击
                        BattleData.GetInstance().SetPveLevelData(_armyUI._levelInfo);
                        BattleData.GetInstance().StartBattle(OnPveBattleCallBack);
                        break;
                }
            }
            else
            {
                MessageControl.Instance.m_MessageBoxContent.ShowEnegyEnoughMessage();
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowNoneTankInFormation();
        }
    }

    void OnFormationClick(GameObject gobj)
    {
        MessageControl.Instance.ShowSavedFormationMessageUI();
    }

    void OnPositionClick(GameObject gobj)
    {
        _armyUI.CloseUI();
        User.m_userTankData.SetAttackFormationMaxPower();
    }

    void OnSelectClick(GameObject gobj)
    {
        _selectTankItem = gobj.GetComponent<FormationTankItem>();
        MessageControl.Instance.ShowArmyTankSelectMessageUI(OnArmyTankSelectConfirm, _attackFormationDataList);
    }

    /// <summary>
    /// Reads the slot back from the listener parameter and clears that item's data, which is an
    /// entry of the working list. Only the totals are redrawn.
    /// </summary>
    void OnTankRemoveXClick(GameObject gobj)
    {
        UIEventListener listener = UIEventListener.Get(gobj);
        int slotIndex = (int)listener.parameter;
        FormationTankItemArray[slotIndex].RemoveData();

        RefreshPowerResUI();
    }

    /// <summary>
    /// Writes the working list back and requires a tank in it. It then closes the panel and fires
    /// the sweep callback at most once.
    /// </summary>
    void OnButtonSaodangClick(GameObject gobj)
    {
        User.m_userTankData.AttackFormationDataList = _attackFormationDataList;

        if (User.m_userTankData.GetAttackFormationDataArr().Count > 0)
        {
            _armyUI.CloseUI();

            if (_armyUI.onSaodangCallBack != null)
            {
                _armyUI.onSaodangCallBack();
                _armyUI.onSaodangCallBack = null;
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowNoneTankInFormation();
        }
    }

    /// <summary>
    /// Does nothing unless a slot was clicked first. Writes the chosen tank id and count into the
    /// selected item's entry, which is shared with the working list, then clears the selection.
    /// </summary>
    void OnArmyTankSelectConfirm(int tankId, int count)
    {
        if (_selectTankItem == null)
        {
            return;
        }
        _selectTankItem._tankFormationData.TankId = tankId;
        _selectTankItem._tankFormationData.Count = count;

        _selectTankItem.RefreshUI();
        _selectTankItem = null;

        RefreshPowerResUI();
    }

    /// <summary>
    /// true shows the max-power button and false shows the max-resource button; exactly one of the
    /// two is visible.
    /// </summary>
    private void SetActiveButtonAuto(bool isActive)
    {
        NGUITools.SetActive(m_ButtonAutoPower.gameObject, isActive);
        NGUITools.SetActive(m_ButtonAutoRes.gameObject, !isActive);
    }

    void OnBattleCallBack()
    {
        _armyUI.CloseUI();
    }

    /// <summary>
    /// The panel closes for any code. Only code 0 spends one physical point and switches the game
    /// state to PVE.
    /// </summary>
    void OnPveBattleCallBack(int code)
    {
        _armyUI.CloseUI();
        if (code==0)
        {
            User.m_resource.physical--;
            GameControl.GetInstance().SetState(GameState.PVE);
        }
    }
}
