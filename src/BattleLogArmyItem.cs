/*
 * Shows one unit line of a battle report: the unit name looked up by tankId, its starting count,
 * its losses and what remains.
 */
using UnityEngine;


public class BattleLogArmyItem : MonoBehaviour {

    public UILabel m_ArmyName;
    public UILabel m_ArmyNum;
    public UILabel m_Loss;
    public UILabel m_Remain;


	// Use this for initialization
	void Start () {
	
	}

    private BattleTank _battleTank;

    public void InitData(BattleTank battleTank)
    {
        _battleTank = battleTank;
        Init();
    }

    void Init()
    {
        TankPropertyInfo tankInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_battleTank.tankId);

        m_ArmyName.text = tankInfo.TankName;
        m_ArmyNum.text = _battleTank.totalCount.ToString();
        // Losses are not stored but derived: totalCount 10 with remainCount 3 shows 7.
        m_Loss.text = (_battleTank.totalCount - _battleTank.remainCount) + string.Empty;
        m_Remain.text = _battleTank.remainCount.ToString();
    }


  
}
