/*
 * Shows one damaged tank entry with its count and its per-row gold and crystal repair costs, and
 * sends a repair request for that tank id. After the reply the row hides itself, has the owning
 * RepairTankContent refresh its totals and table, and destroys itself.
 */
using UnityEngine;

public class RepairTankItem : MonoBehaviour
{
	public UISprite m_TankIcon;
	public UILabel m_TankName;
	public UILabel m_TankCount;
	public UILabel m_LabelGold;
	public UILabel m_LabelGoldRepair;
	public UILabel m_LabelCrystal;
	public UILabel m_LabelCrystalRepair;


	public UIButton m_ButtonGold;
	public UIButton m_ButtonCrystal;


	TankFormationData _tankRepairData;
	bool _isStart;

	RepairTankContent _repairTank;

	void Start ()
	{

	}


	public void InitData (RepairTankContent repairTank, TankFormationData data)
	{
		_repairTank = repairTank;

		_tankRepairData = data;
		
		Init();
		
		_isStart = true;

		UIEventListener.Get(m_ButtonGold.gameObject).onClick = OnButtonGoldClick;
		UIEventListener.Get(m_ButtonCrystal.gameObject).onClick = OnButtonCrystalClick;
		
	}

	void Init ()
	{
		// A row built without data removes itself at once.
		if(_tankRepairData == null) {
			NGUITools.Destroy(gameObject);
			return;
		}

		TankPropertyInfo tankInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_tankRepairData.TankId);
		NGUIAltasManager.Instance.SetSprite(ref m_TankIcon, NGUIAltasManager.IconType.Tank, _tankRepairData.m_tankPropertyInfo.m_IconId);
		m_TankName.text = tankInfo.TankName;
		m_TankCount.text = _tankRepairData.Count.ToString();
		// The gold cost is Count × RepairGold × 0.0001, rounded up; for example, 3 tanks at 5000
		// give 1.5, which is shown as 2. The crystal cost is a plain product.
		m_LabelGold.text = Util.ConvertIntToKMGString(Mathf.CeilToInt(_tankRepairData.Count * tankInfo.RepairGold * 0.0001f));
		m_LabelCrystal.text = Util.ConvertIntToKMGString(_tankRepairData.Count * tankInfo.RepairCrystal);

		m_LabelGoldRepair.text = ResStrData.GetString(ResStr_Index.ST_ARMY_REPAIR);
		m_LabelCrystalRepair.text = ResStrData.GetString(ResStr_Index.ST_ARMY_REPAIR);
	}

	void OnButtonGoldClick (GameObject gobj) {
		int gold = Mathf.CeilToInt(_tankRepairData.Count * _tankRepairData.m_tankPropertyInfo.RepairGold * 0.0001f);
		// The cost is checked against the current gold before sending, and if it is short an error
		// message is shown instead.
		if(User.m_resource.gold.currentValue >= gold) {
			NetManager.Instance.TaskArmyNet.onRepairTank = OnCrystalCallBack;
			NetManager.Instance.TaskArmyNet.RequestRepairTank(0, 1, _tankRepairData.TankId, gold);
		}
		else {
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(SERVER_RESCODE.RE_GOLD_NO_ENOUTH);
		}
	}

	void OnButtonCrystalClick (GameObject gobj) {
		int crystal = _tankRepairData.Count * _tankRepairData.m_tankPropertyInfo.RepairCrystal;
		if(User.m_resource.crystal.currentValue >= crystal) {
			NetManager.Instance.TaskArmyNet.onRepairTank = OnCrystalCallBack;
			NetManager.Instance.TaskArmyNet.RequestRepairTank(0, 0, _tankRepairData.TankId, crystal);
		}
		else {
			MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(SERVER_RESCODE.RE_CRYSTAL_NO_ENOUTH);
		}

	}

	void OnGoldCallBack (int code) {
		// The row is hidden before RefreshTable, so the reposition that call requests can leave it
		// out, since the destroy takes effect later.
		NGUITools.SetActive(gameObject, false);
		_repairTank.RefreshTable();
		NGUITools.Destroy(gameObject);

	}

	/// <summary>
	/// The reply code is not read, so any reply removes the row.
	/// </summary>
	void OnCrystalCallBack (int code) {
	
		NGUITools.SetActive(gameObject, false);
		_repairTank.RefreshTable();
		NGUITools.Destroy(gameObject);

	}
}
