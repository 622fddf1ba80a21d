/*
 * Lists the user's damaged tanks as rows, shows the total gold and crystal repair costs, and sends
 * repair-all requests. InitData must run once first, because until it sets _isStart both OnEnable
 * and RefreshUI do nothing. Each rebuild destroys the old rows and creates one RepairTankItem for
 * each entry in the user's repair list. Rows call back into RefreshTable after their own repair.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepairTankContent : MonoBehaviour {
	public RepairTankItem m_RepairTankItemPrefab;

	public UILabel m_LabelAllRepair;
	public UILabel m_LabelTotalGold;
	public UILabel m_LabelTotalCrystal;
	public UILabel m_LabelRepairGold;
	public UILabel m_LabelRepairCrystal;

	public UIButton m_ButtonGold;
	public UIButton m_ButtonCrystal;

	public UITable m_RepairTable;
	public UIScrollView m_RepairScrollView;

	List<RepairTankItem> _repairTankItemList;
	bool _isStart;

	List<TankFormationData> _repairtTankDataList;
	ArmyUI _armyUI;

	void Start () {

	}

	private void OnEnable() {
		RefreshUI();
	}

	public void InitData(ArmyUI armyUI) {
		_armyUI = armyUI;
		// Init runs before _isStart is set, so the first build's RefreshTable does not call
		// RepairTitleCount.
		Init();
		_isStart = true;
		UIEventListener.Get(m_ButtonGold.gameObject).onClick = OnButtonTotalGoldClick;
		UIEventListener.Get(m_ButtonCrystal.gameObject).onClick = OnButtonTotalCrystalClick;

	}

	public void RefreshUI() {
		if(gameObject.activeSelf && _isStart) {
			Init();
		}
	}

	void Init() {
		ClearTankItem();

		// The list is read again from User on every rebuild; when it is empty, only the totals and
		// labels are filled.
		_repairtTankDataList = User.m_userTankData.RepairTankDataList;
		_repairTankItemList = new List<RepairTankItem>();
		for(int i=0; i<_repairtTankDataList.Count; i++) {
			GameObject tempGameObj = (GameObject)Instantiate(m_RepairTankItemPrefab.gameObject);
			tempGameObj.transform.parent = m_RepairTable.transform;
			tempGameObj.transform.localScale = Vector3.one;
			tempGameObj.transform.localPosition = Vector3.zero;
			RepairTankItem tempTankItem = tempGameObj.GetComponent<RepairTankItem>();
			tempTankItem.InitData(this, _repairtTankDataList[i]);
			_repairTankItemList.Add(tempTankItem);
		}
		RefreshTable();

		m_LabelAllRepair.text = ResStrData.GetString(ResStr_Index.ST_ARMY_REPAIRALL);
		m_LabelRepairGold.text = ResStrData.GetString(ResStr_Index.ST_ARMY_REPAIR);
		m_LabelRepairCrystal.text = ResStrData.GetString(ResStr_Index.ST_ARMY_REPAIR);
	}

	public void RefreshTable() {
		// Once the table has laid out the rows, OnTableRePosition resets the scroll view to its
		// start.
		m_RepairTable.onReposition = OnTableRePosition;
		m_RepairTable.repositionNow = true;

		int totalGold = User.m_userTankData.GetRepairTotalGold();
		int totalCrystal = User.m_userTankData.GetRepairTotalCrystal();
		m_LabelTotalGold.text = Util.ConvertIntToKMGString(totalGold);
		m_LabelTotalCrystal.text = Util.ConvertIntToKMGString(totalCrystal);

		if(_isStart) {
			_armyUI.RepairTitleCount();
		}
	}

	void OnTableRePosition() {
		m_RepairScrollView.ResetPosition();
	}

	void OnButtonTotalGoldClick (GameObject gobj) {
		int totalGold = User.m_userTankData.GetRepairTotalGold();
		if(totalGold > 0) {
			if(User.m_resource.gold.currentValue >= totalGold) {
				// The handler is assigned just before the request and replaces any handler a row
				// set earlier. Its reply rebuilds the whole list.
				NetManager.Instance.TaskArmyNet.onRepairTank = OnGoldCallBack;
				NetManager.Instance.TaskArmyNet.RequestRepairTank(1, 1, 0, totalGold);
			}
			else {
				// Without enough gold an error message is shown and no request is sent, and a zero
				// total does nothing at all.
				MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(SERVER_RESCODE.RE_GOLD_NO_ENOUTH);
			}
		}

	}

	void OnButtonTotalCrystalClick (GameObject gobj) {
		int totalCrystal = User.m_userTankData.GetRepairTotalCrystal();
		if(totalCrystal > 0) {
			if(User.m_resource.crystal.currentValue >= totalCrystal) {
				NetManager.Instance.TaskArmyNet.onRepairTank = OnCrystalCallBack;
				NetManager.Instance.TaskArmyNet.RequestRepairTank(1, 0, 0, totalCrystal);
			}
			else {
				MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(SERVER_RESCODE.RE_CRYSTAL_NO_ENOUTH);
			}
		}
	}

	void ClearTankItem() {
		if(_repairTankItemList != null) {
			for(int i=0; i<_repairTankItemList.Count; i++) {
				// Rows destroy themselves after their own repair, so some entries may already be
				// destroyed, and the null check skips them.
				if(_repairTankItemList[i] != null) {
					NGUITools.Destroy(_repairTankItemList[i].gameObject);
				}
			}
			_repairTankItemList.Clear();
		}
	}

	void OnGoldCallBack (int code) {
		RefreshUI();

	}

	void OnCrystalCallBack (int code) {
		RefreshUI();
	}

}
