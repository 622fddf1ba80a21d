/*
 * Holds one shared instance of each building data helper behind a lazily created singleton. The
 * first read of Inst constructs the object and runs Init, which creates every helper field that is
 * still null. Later reads return the same object.
 */
using UnityEngine;

/// <summary>
/// 建筑基础数据工具的统一入口
/// </summary>
public class BuildBaseDataUtil
{
	public TankPropertyDataUtil m_TankDataUtil;
	public TechnologyDataUtil m_TechnologyDataUtil;
	public CommondCenterUtil m_CommondCenterUtil;
	public WorkShopDataUtil m_WorkShopDataUtil;
	public ResBuildUtil m_ResBuildUtil;
	public WareHouseDataUtil m_WareHouseDataUtil;
	public TaskBaseDataUtil m_TaskBaseDataUtil;

	public BuildBaseDataUtil ()
	{
	}

	/// <summary>
	/// Stays null until the first read of Inst, and only that getter assigns it.
	/// </summary>
	private static BuildBaseDataUtil inst = null;

	public static BuildBaseDataUtil Inst
	{
		get {
			if(inst == null) {
				inst = new BuildBaseDataUtil();
				inst.Init();
			}
			return inst;
		}
	}

	void Init ()
	{
		// Each helper is created only when its field is unset, so a field that already holds an
		// object is kept.
		if(m_TankDataUtil == null) {
			m_TankDataUtil = new TankPropertyDataUtil();
		}
		if(m_TechnologyDataUtil == null) {
			m_TechnologyDataUtil = new TechnologyDataUtil();
		}
		if(m_CommondCenterUtil == null) {
			m_CommondCenterUtil = new CommondCenterUtil();
		}
		if(m_WorkShopDataUtil == null) {
			m_WorkShopDataUtil = new WorkShopDataUtil();
		}
		if(m_ResBuildUtil == null) {
			m_ResBuildUtil = new ResBuildUtil();
		}
		if(m_WareHouseDataUtil == null) {
			m_WareHouseDataUtil = new WareHouseDataUtil();
		}
		if(m_TaskBaseDataUtil == null) {
			m_TaskBaseDataUtil = new TaskBaseDataUtil();
		}
	}
}
