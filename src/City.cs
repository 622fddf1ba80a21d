/*
 * Keeps the scene's buildings in an array of lists indexed by building type minus one, plus two
 * extra lists for the two kinds of ground plots, and maps server building records onto those
 * objects. Start builds the lists from scene children and map data. The first Update asks the
 * network manager for city data, and that response calls ClearData, then InitData for each record,
 * then ProBuildingData. ProBuildingData pushes the command-center level into the buildings of
 * types 1 to 15, rebuilds the list of unlocked buildings and shows only the plots that level has
 * unlocked. Camera moves switch between a city camera root and a land camera root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//对应Building_dic.xml中的站号.
public class City : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it refers to the most recently awakened City.
	/// </summary>
	public static City s_instance = null;

	/// <summary>
	/// Number of per-type lists; types 1 to 15 live at index type minus one.
	/// </summary>
	public const int RESOURCE_BUILDING_MAX = 15;
	/// <summary>
	/// Two more lists follow the per-type ones: index 15 holds the normal resource plots and index
	/// 16 holds the TAI_RESOURCE plots.
	/// </summary>
	public const int BUILDING_COUNT = RESOURCE_BUILDING_MAX + 2;

    /// <summary>
    /// Indexed directly by building type value, so entry 0 is a placeholder; entries 16 and 17 are
    /// the name prefixes of the two plot kinds, to which InitObj appends a 1-based number.
    /// </summary>
    public static string[] m_buildObjNameStr = new string[]
    {
        string.Empty,
        "zhihuizhongxin",
        "juntuan",
        "keyanzhongxin",
        "zuozhanzhongxin",
        "cangku",
        "diku",
        "zhuangzhichejian",
        "junshixueyuan",
        "shuijinggongchang",
        "tankegongchang",
        "tankegaizao",
        "tiekuangchang",
		"youjing",
		"qiankuangchang",
		"taikuangchang",
		"ground",
		"groundt",		
    };

    /// <summary>
    /// Each list is created in InitObj; lists 15 and 16 exist only when their map data lists at
    /// least one unlock level.
    /// </summary>
    public IList<Building>[] m_buildings;
    public Transform m_buildObjRoot;
    public Building2dUIs m_buildUIs;
    /// <summary>
    /// Plots whose unlock level is at or below this value are shown by ProLeadBuildingData.
    /// </summary>
    public int m_cmdCenterLevel;
	public CityNetworkManager m_net;
    public Transform m_gourndTr;
    public GameObject m_cityCameraRoot;
    public GameObject m_landCameraRoot;
    public GameObject m_uiPositionFab;
	public CityArmy m_army;
	public MainBottomUI m_mainBottomUI;

    /// <summary>
    /// False until the first Update, which then sends the data request and initialises the building
    /// UIs once.
    /// </summary>
    private bool m_isShowUI = false;

    public enum MODE
    {
        CITY,
        LAND
    }
    
    private MODE m_mode;

    public Building GetBuilding( BUILDING_TYPE type )
    {
        return GetBuilding( type, 0 );
    }

    //获得建筑物.
    public Building GetBuilding( BUILDING_TYPE type, int index )
    {
        // Resource buildings arrive with indices numbered across all plots, so the branches below
        // turn them into positions within the plot lists.
        int typeInt = (int)type - 1;//idx start 0

        bool isOil = false;

        switch ( type )
        {
		case BUILDING_TYPE.IRON_FATCORY:
            case BUILDING_TYPE.OIL_WELL:
                case BUILDING_TYPE.LEAD_FATCORY:
                isOil = true;
                break;
        }

        // Normal resource plots carry 1-based indices from InitObj, so index 3 maps to list
        // position 2, while index 0 stays 0.
        if ( isOil )
        {
			typeInt = RESOURCE_BUILDING_MAX;
			//index==1 is home team,not list in buildings
			if (index > 0) {
				index --;
			}
        }
		// TAI plots are numbered after the normal ones: with 5 normal plots, index 7 becomes 7 - 5
		// - 1 = 1, the second TAI plot.
		if ( type == BUILDING_TYPE.TAI_FATCORY )
		{
			typeInt = RESOURCE_BUILDING_MAX+1;
			if (index>0) {
				index -= m_maxNomalResourceNumber;
				index --;
			}
		}

        // Null only when the list is empty; any other index goes straight to the list indexer.
        if ( 0 == m_buildings[typeInt].Count )
        {
            return null;
        }

        return m_buildings [ typeInt ][ index ];
    }

    /// <summary>
    /// Uses the type value itself, not type minus one, as the index into the name table.
    /// </summary>
    public static string GetBuildResNameStr(BUILDING_TYPE type)
    {
        int typeInt = (int)type;
        return m_buildObjNameStr [ typeInt ];
    }

	//初始化数据.
    public void InitData( BuildingData data )
    {
		BUILDING_TYPE type = data.m_type;

        int index = data.m_index;
        // The target object must already exist from InitObj; resource types resolve to a ground
        // plot through GetBuilding's index mapping.
        Building build = GetBuilding ( type, index );
        build.SetData ( data, this );

		if ( data.m_type == BUILDING_TYPE.COMMAND_POST )
		{
			m_cmdCenterLevel = data.m_level; //不包含坐标,没有building模型，指挥所位于城外.
		}
        
		switch ( type )
		{
		case BUILDING_TYPE.IRON_FATCORY:
			case BUILDING_TYPE.OIL_WELL:
			case BUILDING_TYPE.LEAD_FATCORY:
			case BUILDING_TYPE.TAI_FATCORY:
			// Resource buildings are also kept in the list of their own type, and the Contains
			// check keeps a repeated city refresh from adding the same plot twice.
			if (!m_buildings[(int)type -1].Contains(build)) {
				m_buildings[(int)type -1].Add(build);
			}
			break;
		}

        build.ShowUI();
    }

    public void ClearData()
    {
        // Only empties the unlocked-building list; the per-type lists and the buildings in them
        // are left as they are.
        m_existBuildings.Clear ();
    }
	
	//数据凑完了, 开始处理 ...
	public void ProBuildingData()
	{
		// Rebuilt from scratch on each call, so calling it again after a level change adds no
		// duplicates.
		m_existBuildings.Clear();

        //城内建筑,都有坐标.
		for (int i =1;i<=RESOURCE_BUILDING_MAX;++i)
		{
			foreach(Building b in m_buildings[i -1])
			{
				b.SetCmdCenterLevel(m_cmdCenterLevel);

                // Locked buildings still receive the level but stay out of the list returned by
                // GetAllExistBuilding.
                if ( false == b.m_data.m_isLock )
				{
					m_existBuildings.Add(b);
				}
			}
		}

        //OIL 建筑单独处理, 数量是根据指挥所等级来显示.
		ProLeadBuildingData ();
	}

    /// <summary>
    /// Exactly one of the two camera roots is active after each call.
    /// </summary>
    public void SetCityMode( MODE mode )
    {
        m_mode = mode;
        switch ( mode )
        {
		case MODE.CITY:
            m_landCameraRoot.SetActive( false );
            m_cityCameraRoot.SetActive( true );
            break;
            case MODE.LAND:
                m_landCameraRoot.SetActive( true );
                m_cityCameraRoot.SetActive( false );
                break;
        }
    }

	//请求移动建筑的坐标到 2d摄像机前方.
    public void MoveCameraBuildType(BUILDING_TYPE type)
    {
		// Chooses which building of the type to aim at, then hands off to the private overload.
		int typeInt = (int)type - 1;
		int index =0 ;

        switch ( type )
        {
		case BUILDING_TYPE.IRON_FATCORY:
            case BUILDING_TYPE.OIL_WELL:
                case BUILDING_TYPE.LEAD_FATCORY:
                    typeInt = RESOURCE_BUILDING_MAX;

                    // Takes the first plot whose type already matches, falling back to index 0
                    // when none does.
                    for ( int i = 0; i < m_buildings[ typeInt ].Count; i++ )
                    {
                        if ( type == m_buildings[ typeInt ][ i ].m_type )
                        {
                            index = i;
						break;
                        }
                    }

                break;
			case BUILDING_TYPE.TAI_FATCORY:
			typeInt = RESOURCE_BUILDING_MAX+1;
			
					for ( int i = 0; i < m_buildings[ typeInt ].Count; i++ )
					{
						if ( type == m_buildings[ typeInt ][ i ].m_type )
						{
							index = i;
							break;
						}
					}
			
				break;
		// For plot types, searches the list at type minus one for the first active plot that has
		// no data yet; if there is none, index 0 is used.
		case BUILDING_TYPE.NOMAO_RESOURCE:
		case BUILDING_TYPE.TAI_RESOURCE:
			for (int j=0;j<m_buildings[typeInt].Count;++j)
			{
				//找到未建造的地皮.
				if (m_buildings[typeInt][j].gameObject.activeSelf && m_buildings[typeInt][j].m_data == null)
				{
					index = j;
					break;
				}
			}
			break;
        }

        MoveCameraBuildType (type, index);
    }

	//第一个摄像机视角为 最初始的摄像机方向 如下, 
	//                                       小地图就是这个效果.
    //                                        |    第二个摄像机视角
    //                                        |          |
    //                                        |          |
    //                                        |          |
    //                                       /           |
    //                                     /             |
    //                            __________          ___|_____ 
    //                            |        |          |       |
    //                            |        |          |       |
    //                            |        |          |       |
     //                           |        |          |       |
    //                            |   1    |--------->|  2    |
    //                            |        |          |       |
    //                            |        |          |       |
    //                            |        |          |       |
    //                            |        |          |       |
    //                            |        |          |       |
    //                            |        |          |       |
    //                            |        |          |       |
    //                            |        |          |       |
    //                            ----------          ---------

    private void MoveCameraBuildType( BUILDING_TYPE type, int index )
    {
        // The default branch only switches the bottom bar and picks the city camera; it leaves
        // m_mode and the active camera roots unchanged.
        GameObject go;
        Camera nextCamera;
		int typeInt = (int)type - 1; //除去itype = 0 的value.
		switch ( type )
		{
		case BUILDING_TYPE.IRON_FATCORY:
			case BUILDING_TYPE.OIL_WELL:
			case BUILDING_TYPE.LEAD_FATCORY:
				// This branch and the TAI branch below both switch to LAND mode.
				typeInt = RESOURCE_BUILDING_MAX;
			
				SetCityMode(MODE.LAND);
				m_mainBottomUI.ChangeModeLand();
				// The camera is the first child of the chosen root, and it must carry a DragPlane
				// component.
				nextCamera = m_landCameraRoot.transform.GetChild(0).camera;
				go = m_buildings[typeInt][index].gameObject;
				break;
			case BUILDING_TYPE.TAI_FATCORY:
			case BUILDING_TYPE.NOMAO_RESOURCE:
			case BUILDING_TYPE.TAI_RESOURCE:
				// NOMAO_RESOURCE and TAI_RESOURCE keep type minus one as their list index; only
				// TAI_FATCORY is redirected to the TAI plot list.
				if (type == BUILDING_TYPE.TAI_FATCORY) {
					typeInt = RESOURCE_BUILDING_MAX+1;
				}
				SetCityMode(MODE.LAND);
				m_mainBottomUI.ChangeModeLand();
				nextCamera = m_landCameraRoot.transform.GetChild(0).camera;
				go = m_buildings[typeInt][index].gameObject;
				break;
			default:
				m_mainBottomUI.ChangeModeMainMenu();
				nextCamera = m_cityCameraRoot.transform.GetChild(0).camera;
				go = m_buildings[typeInt][index].gameObject;
				break;
		}

        // Only the horizontal position is used; the height is forced to 0 before the camera is
        // told to move there.
        float toX = go.transform.localPosition.x;
        float toZ = go.transform.localPosition.z;
        float toY = 0;

        Vector3 nextPosition = new Vector3( toX, toY, toZ );

        nextCamera.GetComponent<DragPlane>().MoveTag( nextPosition );
    }

    public MODE GetCityMode()
    {
        return m_mode;
    }

    /// <summary>
    /// Count of normal resource plots, set in InitObj; TAI plot indices start after it.
    /// </summary>
    private int m_maxNomalResourceNumber = 0;

    public IList<Building> GetAllExistBuilding()
    {
        return m_existBuildings;
    }

    /// <summary>
    /// Resource types also join their own type list; every building joins the unlocked list
    /// directly, without the lock check that ProBuildingData applies.
    /// </summary>
    public void AddBuilding( Building build)
    {
        BUILDING_TYPE type = build.m_data.m_type;
		switch ( type )
		{
		case BUILDING_TYPE.IRON_FATCORY:
			case BUILDING_TYPE.OIL_WELL:
			case BUILDING_TYPE.LEAD_FATCORY:
			case BUILDING_TYPE.TAI_FATCORY:
			m_buildings[(int)type -1].Add(build);
			break;
		}
        m_existBuildings.Add ( build );
    }

	/// <summary>
	/// Changing the level reruns ProBuildingData, so plot visibility and the unlocked list follow
	/// the new level.
	/// </summary>
	public void SetCmdCenterLevel( int level )
	{
		m_cmdCenterLevel = level;

		ProBuildingData ();
	}

    /// <summary>
    /// Created at the end of InitObj, filled by ProBuildingData and AddBuilding, and emptied by
    /// ClearData.
    /// </summary>
    IList<Building> m_existBuildings;

    /// <summary>
    /// Map data of the two plot kinds; their unlock-level arrays give both the plot counts and the
    /// levels that ProLeadBuildingData checks.
    /// </summary>
    private BuildingMapData m_nomalResData;
    private BuildingMapData m_taiResData;

	
	#region Debug Button Menu.

    private bool m_isShowDebugMenu = false;

	#endregion
	
	#region Monobehaviour

    void Awake()
    {
		// Awake runs before any Start, so other objects can read s_instance from their own Start.
		s_instance = this;
    }

	// Use this for initialization
	void Start () 
	{
		InitObj();

        if (GuideDataUtil.m_IsGuide)
        {
           m_isShowUI = false;
        }
	}

    void OnDestroy()
    {
        s_instance = null;
    }

    void OnGUI()
    {
        if (m_isShowDebugMenu)
        {
            int width = 120;
            int height = 30;
            int x = 10;
            int y = 10;
            int space = 80;

            if (MODE.CITY == m_mode)
            {
                if (GUI.Button(new Rect(x, y, width, space), "郊外"))
                {
					MoveCameraBuildType(BUILDING_TYPE.COMMAND_POST);
                }
            }
            else if (MODE.LAND == m_mode)
            {
                // In land mode the button moves down one slot below the first position.
                y += space;
                if (GUI.Button(new Rect(x, y, width, space), "主城"))
                {
					MoveCameraBuildType(BUILDING_TYPE.CRYSTAL_FACTORY);
                }
            }

            y += space;
            if (GUI.Button(new Rect(x, y, width, space), "战斗"))
            {
				// Starts a fixed PVE level, and GoToBattle receives the result code.
				int levelIndex = 14;
				BattleData.GetInstance().SetPveLevelData(levelIndex);
				BattleData.GetInstance().StartBattle(new IntDelegate( GoToBattle ) );
            }
        }
    }

    /// <summary>
    /// Only result 0 enters the battle state; any other code is logged as an error.
    /// </summary>
    private void GoToBattle(int result)
    {
		if(0 == result)
        {
            GameControl.m_self.SetState(GameStateType.BATTLE);
        }
        else
        {
            Debug.LogError("battle result : " + result);
        }
	}
	

    void Update()
    {
        if ( false == m_isShowUI )
        {
            // Runs once: the data request is sent and the flag set before the UIs of types 1 to 11
            // are initialised.
            StartGetCityData();

			m_isShowUI = true;
            
            // Only types 1 to 11, the ones InitObj fills from scene children, get InitUI here.
            for ( int i = 1; i <= 11; i++ )
            {
                foreach ( Building build in m_buildings[ i - 1 ] )
                {
                    build.InitUI();
                }
            }
        }
    }

    #endregion
	
    #region City Method

	//做一些和城市相关的初始化.
    private void InitObj()
    {
        // Lists for types 1 to 15 start empty; types 1 to 11 are then refilled from scene
        // children, while the other types fill through InitData and AddBuilding.
        m_buildings = new IList<Building>[ BUILDING_COUNT ];

        for ( int i = 1; i <= RESOURCE_BUILDING_MAX; i++ )
        {
            m_buildings[ i - 1 ] = new List<Building>();
        }

        for ( int i = 1; i <= 11; i++ )
        {
            BUILDING_TYPE typeId = ( BUILDING_TYPE )i;
            BuildingMapData tmpData = BuildingMapDatas.GetInstance().GetData(typeId);
            string buildGoName = m_buildObjNameStr[ i ];

            // There is one scene object per unlock-level entry; when there are several, their
            // names get a suffix of 1, 2 and so on, and a single one uses the bare name.
            int type_max = tmpData.m_buildingCmdLevelList.Length;
            int data_id = tmpData.m_dataId;
			int max_level = tmpData.m_maxLevel;

            if ( type_max > 0 )
            {
                m_buildings[ i - 1 ] = new List<Building>();
                for ( int j = 0; j < type_max; j++ )
                {
                    string goName = buildGoName;
                    if ( type_max > 1 )
                    {
                        goName += ( j + 1 );
                    }
                    Transform tr = m_buildObjRoot.Find( goName );//Resource/ObjectRoot/Buildings

                    // Each child found must carry a Building component; its data starts at level 1
                    // from the type's data id.
                    Building build = tr.GetComponent<Building>();
                    build.InitUIData( m_uiPositionFab );
                    m_buildings[i - 1].Add( build );

                    build.m_index = j;
                    BuildingData data = Building.MakeBuildingDataFormId( data_id, 1 );

                    // Only the three types in IsNotLock3dMode start unlocked; the rest are
                    // unlocked when server records pass through ProBuildData.
                    if ( IsNotLock3dMode( data.m_type ) )
                    {
                        data.m_isLock = false;
                    }
                    else
                    {
                        data.m_isLock = true;
                        
                    }
					build.m_maxLevel = max_level;
					data.m_maxLevel = max_level;
                    // The j-th unlock level from the map data becomes the unlock level of the j-th
                    // copy.
                    data.m_unlockLevel = tmpData.m_buildingCmdLevelList[j];
                    data.m_maxBuildNumber = type_max;
                    build.SetData( data , this );

                    if(data.m_type == BUILDING_TYPE.COMMAND_POST)
                    {
                        m_cmdCenterLevel = data.m_level; //不包含坐标,没有building模型，指挥所位于城外.
                    }
                }
            }
        }

		// Normal resource plots are found under the ground transform and get a Building component
		// added at runtime, numbered 1 to n in both index and position.
		m_nomalResData = BuildingMapDatas.GetInstance().GetData(BUILDING_TYPE.NOMAO_RESOURCE);
		int data_1_Max = m_nomalResData.m_buildingCmdLevelList.Length;
		int data1_count = RESOURCE_BUILDING_MAX;
		if (data_1_Max > 0) {
			m_buildings[data1_count] = new List<Building> ();
			string ob_Name_1 = m_buildObjNameStr[data1_count+1];
			for (int j=1;j<=data_1_Max;++j)
			{
				Transform tr = m_gourndTr.FindChild(ob_Name_1+j);
				Building build = tr.gameObject.AddComponent<Building>();
				m_buildings[data1_count].Add ( build );
				build.m_type = BUILDING_TYPE.NOMAO_RESOURCE;
				build.m_index = j;
				build.m_position = j;
				build.m_city = this;
				build.InitUIData( m_uiPositionFab );
			}
		}
		m_maxNomalResourceNumber = data_1_Max;

		m_taiResData = BuildingMapDatas.GetInstance().GetData(BUILDING_TYPE.TAI_RESOURCE);
		data_1_Max = m_taiResData.m_buildingCmdLevelList.Length;
		// TAI plots go in the next list, with positions continuing after the normal plots: with 5
		// normal plots, the first TAI plot has position and index 6.
		data1_count++;
		if (data_1_Max > 0) {
			m_buildings[data1_count] = new List<Building> ();
			string ob_Name_1 = m_buildObjNameStr[data1_count+1];
			for (int j=1;j<=data_1_Max;++j)
			{
				Transform tr = m_gourndTr.FindChild(ob_Name_1+j);
				Building build = tr.gameObject.AddComponent<Building>();
				m_buildings[data1_count].Add ( build );
				build.m_type = BUILDING_TYPE.TAI_RESOURCE;
				build.m_position = j+m_maxNomalResourceNumber;
				build.m_index = build.m_position;
				build.m_city = this;
				build.InitUIData( m_uiPositionFab );
			}
		}

        m_existBuildings = new List<Building>();
    }

	#endregion
	
	#region network

	//Send msg to server request data.
	public void StartGetCityData()
	{
		m_net.StartGetCityDatas ();
	}

	public void PlayEndterSound()
	{
		audio.Play ();
	}

	#endregion

    /// <summary>
    /// These three types start unlocked in InitObj.
    /// </summary>
    private bool IsNotLock3dMode( BUILDING_TYPE type )
    {
        switch ( type )
        {
            case BUILDING_TYPE.COMMAND_POST:
            case BUILDING_TYPE.ARMY_GROUP:
            case BUILDING_TYPE.BATTLE_CENTER:
                return true;

            default: return false;
        }
    }

    private void ProLeadBuildingData()
    {
		// InitObj builds one plot per unlock-level entry, so position i in each plot list matches
		// entry i of its data array.
		IList<Building> buildingList = m_buildings [ RESOURCE_BUILDING_MAX ];
		//显示OIL gameObject.
		for (int i = m_nomalResData.m_buildingCmdLevelList.Length - 1; i >=0;--i)
		{
			// Plot i is visible exactly when its unlock level is at or below the command level:
			// with levels 1, 3, 5 and command level 3, the first two plots show and the third is
			// hidden.
			int buildLevel = m_nomalResData.m_buildingCmdLevelList[ i ];
			if (buildLevel <= m_cmdCenterLevel) 
			{
				Building build = buildingList[i];
				build.gameObject.SetActive(true);
			}
			else
			{
				Building build = buildingList[i];
				build.gameObject.SetActive(false);
			}
		}

		for (int i = m_taiResData.m_buildingCmdLevelList.Length - 1; i >=0;--i)
		{
			int buildLevel = m_taiResData.m_buildingCmdLevelList[ i ];
			if (buildLevel <= m_cmdCenterLevel) 
			{
				m_buildings[RESOURCE_BUILDING_MAX+1][i].gameObject.SetActive(true);
			}
			else
			{
				m_buildings[RESOURCE_BUILDING_MAX+1][i].gameObject.SetActive(false);
			}
		}

		//显示多边地皮UI..
		for ( int i = 1; i <= 11; i++ )
		{
			foreach ( Building build in m_buildings[ i - 1 ] )
			{
				build.ShowUI();
			}
		}
    }
}
