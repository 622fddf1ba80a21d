/*
 * Routes a tapped building to the panel for its type, after dropping null buildings and disabled
 * ones whose unlock level is above the command center level. Awake publishes the component through
 * the static Instance and finds the City if none was assigned. On start it either waits a frame
 * or, in the guide, requests building and tank data. It then shows the city's army.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Building control.
/// 点击任何一个建筑都会进入该类
/// </summary>
public class BuildingUIControl : MonoBehaviour
{
    public static BuildingUIControl Instance;

    /// <summary>
    /// 资源界面 
    /// </summary>
    public ResoucesUI m_ResoucesUI;

    /// <summary>
    /// 训练校场 
    /// </summary>
    public TankFactoryUI m_TankFactoryUI;

    /// <summary>
    /// 指挥中心 
    /// </summary>
    public CommondCenterUI m_CommondCenterUI;

    /// <summary>
    /// 科技局 
    /// </summary>
    public TechnologyUI m_TechnologyUI;

    /// <summary>
    /// 资源产出 
    /// </summary>
    public ResCreateUI m_ResCreateUI;

    /// <summary>
    /// 仓库
    /// </summary>
    public WarhouseUI m_WarhouseUI;

    /// <summary>
    /// 兵工装置
    /// </summary>
    public WorkShopUI m_WorkShopUI;

    /// <summary>
    /// 军备工厂
    /// </summary>
    public RefitFactoryUI m_RefitFactoryUI;

    public City m_City;

    /// <summary>
    /// Records the type of the last building that passed the checks in InitData, including types
    /// that open no panel.
    /// </summary>
    private BUILDING_TYPE _CurrentBuildingType = BUILDING_TYPE.COMMAND_POST;


    void Awake()
    {
        Instance = this;
		if(m_City == null) {
			m_City = FindObjectOfType<City>();
		}
    }

    /// <summary>
    /// Outside the guide the coroutine waits one frame before showing the army. In the guide it
    /// sends both data requests and shows the army in the same frame, with no wait.
    /// </summary>
    IEnumerator Start()
    {
		if(!GuideDataUtil.m_IsGuide) {
			yield return null;
		}
		else {
			NetManager.Instance.TechnologyNet.RequestBuildingDataSyn();
            NetManager.Instance.TankFactoryNet.RequestGetUserTankData();
		}

		if(City.s_instance != null) {
			City.s_instance.m_army.ShowArmy();
		}
    }

    void Update()
    {
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Inits the data.
    /// 对该建筑类进行判断 
    /// </summary>
    public void InitData(Building building)
    {
        // Opens the building on its first tab.
        InitData(building, TabType.Tab1);
    }

    public void InitData(Building building, TabType tabType)
    {
        if (building == null)
        {
            return;
        }
        // A disabled building is ignored while the command center is below its unlock level; for
        // example, unlock level 5 with command center level 3 returns here. A disabled building
        // with no data skips this check and is routed normally.
        if (building.GetState() == Building.BUILDING_STATE.DISABLE && building.m_data != null)
        {
            if (City.s_instance.m_cmdCenterLevel < building.m_data.m_unlockLevel)
            {
                return;
            }
        }
        _CurrentBuildingType = building.m_type;
        switch (_CurrentBuildingType)
        {
            // Types with empty cases open no panel, and so does any type not listed in the switch.
            case BUILDING_TYPE.EMPTY:

                break;

            case BUILDING_TYPE.COMMAND_POST:
                m_CommondCenterUI.InitData(building, tabType);
                break;

            case BUILDING_TYPE.ARMY_GROUP:

                break;

            case BUILDING_TYPE.SCIENCE_SCHOOL:
                m_TechnologyUI.InitData(building, tabType);
                break;

            case BUILDING_TYPE.BATTLE_CENTER:

                break;

            case BUILDING_TYPE.STORE_HOUSE:
                m_WarhouseUI.InitData(building);
                break;

            case BUILDING_TYPE.DOWN_STORE:

                break;

            case BUILDING_TYPE.DEVICE_FACTORY:
                m_WorkShopUI.InitData(building, tabType);
                break;

            case BUILDING_TYPE.ARMY_SCHOOL:

                break;

            case BUILDING_TYPE.CRYSTAL_FACTORY:
                m_ResoucesUI.InitData(building);
                break;

            case BUILDING_TYPE.TANK_SCHOOL:
				m_TankFactoryUI.InitData(building, tabType);
                break;

            case BUILDING_TYPE.CHANGE_FACTORY:
                m_RefitFactoryUI.InitData(building, tabType);
                break;

            // These four factory types share the resources panel with CRYSTAL_FACTORY, and, like
            // the warehouse panel, it is opened without a tab.
            case BUILDING_TYPE.IRON_FATCORY:
            case BUILDING_TYPE.OIL_WELL:
            case BUILDING_TYPE.LEAD_FATCORY:
            case BUILDING_TYPE.TAI_FATCORY:
                m_ResoucesUI.InitData(building);
                break;

            case BUILDING_TYPE.NOMAO_RESOURCE:
                m_ResCreateUI.InitData(building);
                break;

            case BUILDING_TYPE.TAI_RESOURCE:
                m_ResCreateUI.InitData(building);
                break;

        }
    }
}
