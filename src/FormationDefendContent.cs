/*
 * Edits the defensive formation for the base or the PVP arena. InitData takes a clone of the saved
 * defend or PVP formation as the working list, so slot edits and auto picks do not change the
 * stored formation. The set button sends the working list to the server. Init draws the troop
 * limit and binds each slot item, and the remove and select handlers edit the shared entries and
 * redraw only the totals. ArmyUI calls Clear on close, so the next opening reloads a fresh clone.
 */
using UnityEngine;

public class FormationDefendContent : MonoBehaviour
{
    public UILabel m_LabelArmyCount;
    public UILabel m_LabelArmyRes;
    public UILabel m_LabelArmyPower;

    public FormationTankItem[] FormationTankItemArray;

    public UIButton m_ButtonAutoPower;
    public UIButton m_ButtonAutoRes;
    public UIButton m_ButtonDefendSet;
    public UIButton m_ButtonFormation;

    public UILabel m_LabelAutoPower;
    public UILabel m_LabelAutoRes;
    public UILabel m_LabelDefendSet;
    public UILabel m_LabelFormation;
    public UILabel m_LabelButtomInfo;

    /// <summary>
    /// Working copy of the saved formation; the slot items hold references to its entries.
    /// </summary>
    private TankFormationData[] _defendFormationDataList;
    private bool _isStart = false;
    private int _selectIndex = 0;
    private ArmyUI _armyUI;
    private FormationTankItem _selectTankItem;

    private void Start()
    {

    }

    /// <summary>
    /// Only DefendUI and PVPField assign a list; ArmyUI calls this only for those two types.
    /// </summary>
    public void InitData(ArmyUI armyUI)
    {
        _armyUI = armyUI;
        switch (_armyUI._currentUIType)
        {
            case ArmyUI.ArmyUIType.DefendUI:
                _defendFormationDataList = User.m_userTankData.GetDefendFormationDataListClone();
                break;
            case ArmyUI.ArmyUIType.PVPField:
                _defendFormationDataList = User.m_userTankData.GetDefendPvpDataListClone();
                break;
        }

        Init();
        _isStart = true;

		UIEventListener listener = UIEventListener.Get(m_ButtonAutoPower.gameObject);
        listener.onClick = OnAutoPowerClick;

        listener = UIEventListener.Get(m_ButtonAutoRes.gameObject);
        listener.onClick = OnAutoResClick;

        listener = UIEventListener.Get(m_ButtonDefendSet.gameObject);
        listener.onClick = OnDefendSetClick;

        listener = UIEventListener.Get(m_ButtonFormation.gameObject);
        listener.onClick = OnFormationClick;

        NGUITools.SetActive(m_ButtonAutoPower.gameObject, true);
        NGUITools.SetActive(m_ButtonAutoRes.gameObject, false);
    }

    /// <summary>
    /// Has no effect before InitData, and also refreshes the parent's repair content.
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

        int userTroopsNum = UserLevelConfig.Instance.GetLevelTroopsNum(User.m_playerInfo.level);
        int commandTroopsNum = CommandUpgradeConfig.Instance.GetCommandTroopsNum(User.m_playerInfo.commandLevel);
        int rankTroopsNum = RankUpgradeConfig.Instance.GetRankUpgrade(User.m_resource.military).troopsNum;

        m_LabelArmyCount.text = string.Format(ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYCOUNT), userTroopsNum, commandTroopsNum + rankTroopsNum);
        // Items are chosen by each entry's Slot value. The remove button carries that slot as its
        // listener parameter.
        for (int i = 0; i < _defendFormationDataList.Length; i++)
        {
            TankFormationData data = _defendFormationDataList[i];
            FormationTankItemArray[data.Slot].InitData(data);

			UIEventListener listener = UIEventListener.Get(FormationTankItemArray[data.Slot].gameObject);
            listener.onClick = OnSelectClick;

			listener = UIEventListener.Get(FormationTankItemArray[i].m_TankRemoveX.gameObject);
            listener.parameter = data.Slot;
            listener.onClick =OnTankRemoveXClick;
        }

        // Unlike the attack content, this has no mode branch, so the same labels and buttons show
        // for both defend types.
        m_LabelAutoPower.text = ResStrData.GetString(ResStr_Index.ST_ARMY_MAXPOWER);
        m_LabelAutoRes.text = ResStrData.GetString(ResStr_Index.ST_ARMY_MAXRES);
        m_LabelDefendSet.text = ResStrData.GetString(ResStr_Index.ST_ARMY_SETFORMATION);
        m_LabelFormation.text = ResStrData.GetString(ResStr_Index.ST_TEXT_FORMATION);
        m_LabelButtomInfo.text = ResStrData.GetString(ResStr_Index.ST_ARMY_FORAMTIONINFO);
    }

    private void RefreshPowerResUI()
    {
        int armyMaxPower = 0;
        int armyMaxRes = 0;
        Util.GetFormationMaxPowerAndRes(_defendFormationDataList, ref armyMaxPower, ref armyMaxRes);
        m_LabelArmyRes.text = string.Format(ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYRESVALUE), Util.ConvertIntToKMGString(armyMaxRes));
        m_LabelArmyPower.text = string.Format(ResStrData.GetString(ResStr_Index.ST_ARMY_ARMYPOWERVALUE), Util.ConvertIntToKMGString(armyMaxPower));
    }

    /// <summary>
    /// Unlike the attack content, the auto buttons are not swapped here. The clone is replaced by
    /// the max-power formation, and the slots are rebound.
    /// </summary>
    void OnAutoPowerClick(GameObject gobj)
    {
        if (User.m_userTankData.isHasTank())
        {
            _defendFormationDataList = User.m_userTankData.GetMaxFormation(UserTankData.MaxTankType.FightPower);
            RefreshUI();
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowNoneTankMessage();
        }
    }

    void OnAutoResClick(GameObject gobj)
    {
        if (User.m_userTankData.isHasTank())
        {
            _defendFormationDataList = User.m_userTankData.GetMaxFormation(UserTankData.MaxTankType.Resouces);
            RefreshUI();
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.ShowNoneTankMessage();
        }
    }

    /// <summary>
    /// DefendUI saves through TaskArmyNet and PVPField through the arena menu's network object.
    /// Both report back to OnSaveFormation and send the working list as it stands.
    /// </summary>
    void OnDefendSetClick(GameObject gobj)
    {
        switch (_armyUI._currentUIType)
        {
            case ArmyUI.ArmyUIType.DefendUI:
                NetManager.Instance.TaskArmyNet.onSaveFormation = OnSaveFormation;
                NetManager.Instance.TaskArmyNet.RequestSaveFormation(_defendFormationDataList);
                break;

            case ArmyUI.ArmyUIType.PVPField:
                ArnaMenu.s_instace.m_net.StartSetDefance(_defendFormationDataList, OnSaveFormation);
                break;
        }
    }

    void OnFormationClick(GameObject gobj)
    {
        MessageControl.Instance.ShowSavedFormationMessageUI();
    }

    void OnSelectClick(GameObject gobj)
    {
        _selectTankItem = gobj.GetComponent<FormationTankItem>();
        MessageControl.Instance.ShowArmyTankSelectMessageUI(OnArmyTankSelectConfirm, _defendFormationDataList);
    }

    /// <summary>
    /// Clears the entry for the slot stored in the listener parameter and redraws only the totals.
    /// </summary>
    void OnTankRemoveXClick(GameObject gobj)
    {
        UIEventListener listener = UIEventListener.Get(gobj);
        int slotIndex = (int)listener.parameter;
        FormationTankItemArray[slotIndex].RemoveData();

        RefreshPowerResUI();
    }

    /// <summary>
    /// Ignores a confirm when no slot was clicked first. Otherwise it writes the tank id and count
    /// into the shared entry and clears the selection.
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
    /// Runs only after a save response, for either defend type.
    /// </summary>
    void OnSaveFormation()
    {
        CommonUIManager.Instance.m_messageTip.Show("提示", "防守阵型设置成功");
    }

    /// <summary>
    /// Drops the working copy so a later InitData starts from a new clone.
    /// </summary>
    public void Clear()
    {
        _defendFormationDataList = null;
    }
}
