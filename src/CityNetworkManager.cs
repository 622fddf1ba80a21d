/*
 * Connects the City component to the server for city data and for building creation and upgrades.
 * Requests go out through NetworkUtil, and the responses arrive in the three Request methods
 * registered in Awake. Those methods update building data through City, then invoke the single
 * pending callback once and clear it. Because only one callback is stored, a new request replaces
 * the callback of one still waiting. The city response clears the unlocked list, applies every
 * building record and only then calls ProBuildingData.
 */
using UnityEngine;
using LitJson;

public class CityNetworkManager : MonoBehaviour
{
    /// <summary>
    /// One pending callback at a time; it is set by SetCallBack or a Start method and cleared after
    /// the next response calls it.
    /// </summary>
    public IntDelegate m_callBack = null;
	public bool		m_isResFullNotGain = false;

    /// <summary>
    /// SET_POSITION and UP_LEVEL both have the value 4, so a 4 from the server compares equal to
    /// either name.
    /// </summary>
    public enum ENEY_TYPE
    {
        CREATE = 1,
        CANCEL_CREATE = 2,
        CREATE_FINISH = 3,

        SET_POSITION = 4,

        UP_LEVEL = 4,
        CANCEL_UP_LEVEL = 5,
        UP_LEVEL_FINISH = 6,

        REBUILD = 7,
        GAIN_ALL = 8,
    };

    private City m_city;
    private int m_index;
    /// <summary>
    /// Event type of the last request, kept only when DEBUG_TRACE.DEBUG_NET_COMMAND is on and then
    /// used instead of the one in the response.
    /// </summary>
    private int m_enentType;
    public float m_syncPostionTime = 60f;
    // Use this for initialization

    void Start()
    {
    }

    #region Send network data.

    //Send msg to server, then wait server response. 
    public void StartGetCityDatas()
    {
        NetworkUtil.SendData( new NetworkRequestData( NetResponseType.GET_CITY, SERVER_TYPE.ROOM, null, 7, ResStrData.GetString( ResTextType.CONNECTING ), ResStrData.GetString( ResStr_Index.ST_MESSAGE_NETERROR_CITYDATA ) ) );
    }

    public void SetCallBack( IntDelegate callBack )
    {
        m_callBack = callBack;
    }

    #endregion

    #region Send request.

    public void StartCreateBuild( BuildingData data, ENEY_TYPE enventType, int usediamond, IntDelegate callBack )
    {
        NetworkDebugCmd.buildingType = data.m_type;

        Netcmd_CreateBuild sendBuidlCmd = new Netcmd_CreateBuild();
        sendBuidlCmd.template_id = data.m_id;
        sendBuidlCmd.bldType = ( int )data.m_type;
        sendBuidlCmd.event_type = ( int )enventType;
        sendBuidlCmd.gold = usediamond;
        sendBuidlCmd.position = data.m_postion;
        sendBuidlCmd.index = data.m_index;

        // A new building has no server instance yet, so 0 is sent; every other event refers to the
        // existing instance.
        if ( enventType == ENEY_TYPE.CREATE )
        {
            sendBuidlCmd.instance_id = "0";
        }
        else
        {
            sendBuidlCmd.instance_id = data.m_instanceId;
        }

        if( DEBUG_TRACE.DEBUG_NET_COMMAND )
        {
            m_enentType = sendBuidlCmd.event_type;
        }

		// Finishing with no diamonds goes out through SendHideData; every other case uses SendData
		// with the connecting and failure texts.
		if ( enventType == ENEY_TYPE.CREATE_FINISH && usediamond == 0) {
			NetworkUtil.SendHideData( NetResponseType.BUILDING_CREATE, sendBuidlCmd, true);
		} else {
			NetworkUtil.SendData( new NetworkRequestData( NetResponseType.BUILDING_CREATE, 
			                                             SERVER_TYPE.ROOM, 
			                                             sendBuidlCmd, 
			                                             3, 
			                                             ResStrData.GetString( ResTextType.CONNECTING ), 
			                                             ResStrData.GetString( ResTextType.CONNECT_FAIL ) ) );
		}

        m_callBack = callBack;
    }

    #endregion

    #region Response

    public void RequestCityDatas( JsonData data )
    {
        // On failure only the callback runs, and no city state is touched.
        int resCode = NetworkUtil.GetResCode( data );
        if ( ResCode.SUCCESS == resCode )
        {
            // Empties the unlocked list before records are applied; ProBuildingData rebuilds it
            // below.
            m_city.ClearData();
            
            long now = JsonUtil.GetKeyToLong( data, "nowtime" );
            ServerTimeUtil.GetInstance().SetServerLongTime( now );

            User.m_map.baseIndex = JsonUtil.GetKeyToInt( data, "baseIdx" );
            User.m_map.baseX = JsonUtil.GetKeyToInt( data, "base_x" );
            User.m_map.baseY = JsonUtil.GetKeyToInt( data, "base_y" );
            User.m_map.minX = JsonUtil.GetKeyToInt( data, "min_point_x" );
            User.m_map.minY = JsonUtil.GetKeyToInt( data, "min_point_y" );
            User.m_map.maxX = JsonUtil.GetKeyToInt( data, "max_point_x" );
            User.m_map.maxY = JsonUtil.GetKeyToInt( data, "max_point_y" );
            User.m_map.sizeX = JsonUtil.GetKeyToInt( data, "x_size" );
            User.m_map.sizeY = JsonUtil.GetKeyToInt( data, "y_size" );

            JsonData data_1 = JsonUtil.GetKeyToJsondata( data, "buildingsArr" );
            if ( data_1.IsArray )
            {
                User.m_resource.m_buildQueue.currentValue = 0;
                for ( int i = 0; i < data_1.Count; i++ )
                {
                    JsonData data_buildInfo = data_1[ i ];
                    ProBuildData( data_buildInfo );
                }
            }

			//如果是新手引导员
			if(GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 13)
			{
				//添加训练所
				string str = "{\"instance_id\":\"bd_10258755681779727\",\"template_id\":500010,\"index\":0,\"position\":0,\"FinishBldTime\":0,\"FinishUPTime\":0,\"bldType\":10,\"level\":1}";
				// During this guide step a fixed record is applied as though the server had sent
				// it.
				JsonData newdd = JsonMapper.ToObject( str );
				ProBuildData(newdd);
			}

            // Must follow every InitData call, since it reads the command-center level and lock
            // states those calls set.
            m_city.ProBuildingData();

            
            UITools.RefreshBuildingExitData();

            if (GuideDataUtil.m_IsGuide)
            {
                if (GuideDataUtil.Instance._monoData.m_Id == 2)//创建基地中心
                {
                    GuideCity.Instance.ShowStep2();
                }
                else if (GuideDataUtil.Instance._monoData.m_Id == 13)//引导创建任务训练所
                {
                    GuideCity.Instance.ShowStep13();
                }
            }

            // Invoked with the success code and then cleared, so it fires at most once.
            if( null != m_callBack )
            {
                m_callBack.Invoke( resCode );
                m_callBack = null;
            }
        }
        else if ( null != m_callBack )
        {
            m_callBack.Invoke( resCode );
            m_callBack = null;
        }
    }

    #endregion

    /// <summary>
    /// Builds a BuildingData from the template id and level, fills in instance, index, position and
    /// finish times, and applies it only when Building.IsNotOpenBuild3dMode returns false; other
    /// records are dropped.
    /// </summary>
    private void ProBuildData( JsonData data )
    {
        int temp_id = JsonUtil.GetKeyToInt( data, "template_id" );
        int temp_level = JsonUtil.GetKeyToInt( data, "level" );

        BuildingData oneData = Building.MakeBuildingDataFormId( temp_id, temp_level );

        oneData.m_instanceId = JsonUtil.GetKeyToString( data, "instance_id" );
        oneData.m_index = JsonUtil.GetKeyToInt( data, "index" );
        oneData.m_postion = JsonUtil.GetKeyToInt( data, "position" );
        oneData.m_finishBuildServerTime = JsonUtil.GetKeyToLong( data, "FinishBldTime" );
        oneData.m_finishUpLevelServerTime = JsonUtil.GetKeyToLong( data, "FinishUPTime" );

        if ( false == Building.IsNotOpenBuild3dMode( oneData.m_type ) )
        {
            oneData.m_isLock = false;
            m_city.InitData( oneData );
        }
    }

    #region Response create.

    public void RequestCreateBuild( JsonData data )
    {
        int resCode = NetworkUtil.GetResCode( data );
        if ( ResCode.SUCCESS == resCode )
        {
            int event_type = JsonUtil.GetKeyToInt( data, "event_type" );
            string instanceId = JsonUtil.GetKeyToString( data, "instance_id" );
            int index = JsonUtil.GetKeyToInt( data, "index" );
            BUILDING_TYPE type = ( BUILDING_TYPE )JsonUtil.GetKeyToInt( data, "bldType" );

            // For resource types the index goes through GetBuilding's plot mapping, so it must be
            // the value that plot was sent with.
            Building build = m_city.GetBuilding( type, index );

            BuildingData buildData = build.m_data;

            long nowTime                          = JsonUtil.GetKeyToLong( data, "nowtime" );
            ServerTimeUtil.GetInstance().SetServerLongTime( nowTime );

            int templateId = JsonUtil.GetKeyToInt( data, "template_id" );
            long buildDataTime                    = JsonUtil.GetKeyToLong( data, "FinishBldTime" );

			int usegold							  = JsonUtil.GetKeyToInt(data, "gold");
            buildData.m_instanceId                = instanceId;

            // A missing or past finish time is clamped to now: with now 1000 and finish 950, the
            // finish becomes 1000 and nothing remains to wait.
            if ( buildDataTime == 0 )
            {
                buildDataTime = nowTime;
            }
            else if ( buildDataTime - nowTime < 0 )
            {
                buildDataTime = nowTime;
            }

            buildData.m_finishBuildServerTime = buildDataTime;
            // Remaining build time from ServerTimeUtil for the clamped finish time, cast to int.
            buildData.m_currentBuildTime      = ( int )ServerTimeUtil.GetInstance().GetLengTime( buildDataTime );

            if( DEBUG_TRACE.DEBUG_NET_COMMAND )
            {
                event_type = m_enentType;
            }

            ENEY_TYPE Type = ( ENEY_TYPE )event_type;

            // Branch order matters: cancel and rebuild win over the gold check, and a finish event
            // with no gold changes only the data set above.
            if ( Type == ENEY_TYPE.CANCEL_CREATE )
            {
                build.CalcelBuild();
            }
            else if ( Type == ENEY_TYPE.REBUILD )
            {
                build.ReBuild();
            }
            else if( usegold > 0 )//Finish this step!
			{
				// The response's gold value replaces the player's current gold.
				User.m_resource.gold.currentValue = usegold;
				build.QuciklyFinish();
			}
			else if ( Type != ENEY_TYPE.CREATE_FINISH ) //Just for New Building Event.
            {
                build.MakeBuild();
            }

            if( null != m_callBack )
            {
                m_callBack.Invoke( resCode );
                m_callBack = null;
            }
        }
        else if ( null != m_callBack )
        {
            m_callBack.Invoke( resCode );
            m_callBack = null;
        }
    }

    #endregion

	/// <summary>
	/// Works like StartCreateBuild but for upgrades, and the existing instance id is always sent.
	/// </summary>
	public void StartUpLevelBuild( BuildingData data, ENEY_TYPE enventType, int usediamond, IntDelegate callBack )
    {
        NetworkDebugCmd.buildingType = data.m_type;

        Netcmd_UpLevelBuild upLevelBuildCmd = new Netcmd_UpLevelBuild();
        upLevelBuildCmd.template_id = data.m_id;
        upLevelBuildCmd.bldType = ( int )data.m_type;
        upLevelBuildCmd.event_type = ( int )enventType;
        upLevelBuildCmd.gold = usediamond;
        upLevelBuildCmd.position = data.m_postion;
        upLevelBuildCmd.index = data.m_index;
        upLevelBuildCmd.instance_id = data.m_instanceId;

        if( DEBUG_TRACE.DEBUG_NET_COMMAND )
        {
            m_enentType = upLevelBuildCmd.event_type;
        }

        // As with creation, only a finish with no diamonds is sent hidden.
        if ( enventType == ENEY_TYPE.UP_LEVEL_FINISH && usediamond == 0)
        {
            NetworkUtil.SendHideData( NetResponseType.BUILDING_UP_LEVEL, upLevelBuildCmd, true);
        }
        else
        {
            NetworkUtil.SendData( new NetworkRequestData( NetResponseType.BUILDING_UP_LEVEL, 
			                                             SERVER_TYPE.ROOM, 
			                                             upLevelBuildCmd, 
			                                             3, 
			                                             ResStrData.GetString( ResTextType.CONNECTING ), 
			                                             ResStrData.GetString( ResTextType.CONNECT_FAIL ) ) );
        }

        m_callBack = callBack;
    }

    #region Respone uplevel.

    public void RequestUpLevelBuild( JsonData data )
    {
        int resCode = NetworkUtil.GetResCode( data );
        if ( ResCode.SUCCESS == resCode )
        {
            string instanceId = JsonUtil.GetKeyToString( data, "instance_id" );
            int index = JsonUtil.GetKeyToInt( data, "index" );
            BUILDING_TYPE type = ( BUILDING_TYPE )JsonUtil.GetKeyToInt( data, "bldType" );
            Building build = m_city.GetBuilding( type, index );
            BuildingData buildData = build.m_data;

            long nowTime                          = JsonUtil.GetKeyToLong( data, "nowtime" );
            ServerTimeUtil.GetInstance().SetServerLongTime( nowTime );

            int templateId = JsonUtil.GetKeyToInt( data, "template_id" );
            long buildDataTime                    = JsonUtil.GetKeyToLong( data, "FinishUPTime" );
            
            int usegold                           = JsonUtil.GetKeyToInt( data, "gold" );
            int event_type                        = JsonUtil.GetKeyToInt( data, "event_type" );

            buildData.m_instanceId                = instanceId;

            // Uses the same clamping as creation, but m_currentBuildTime is not updated here.
            if ( buildDataTime == 0 )
            {
                buildDataTime = nowTime;
            }
            else if ( buildDataTime - nowTime < 0 )
            {
                buildDataTime = nowTime;
            }

            buildData.m_finishUpLevelServerTime = buildDataTime;


            if( DEBUG_TRACE.DEBUG_NET_COMMAND )
            {
                event_type = m_enentType;
            }

            ENEY_TYPE Type = ( ENEY_TYPE )event_type;
            // Cancel wins over gold; an upgrade finish with no gold only updates the finish time.
            if ( Type == ENEY_TYPE.CANCEL_UP_LEVEL )
            {
                build.CancelUpLevel();
            }
            else if( usegold > 0 )//Finish this step!
            {
                User.m_resource.gold.currentValue = usegold;
                build.QuciklyFinish();
            }
            else if ( Type != ENEY_TYPE.UP_LEVEL_FINISH )
            {
                build.UpLevel();
            }

            if ( null != m_callBack )
            {
                m_callBack.Invoke( resCode );
                m_callBack = null;
            }
        }
        else if ( null != m_callBack )
        {
            m_callBack.Invoke( resCode );
            m_callBack = null;
        }
    }

    #endregion

    #region Monobehaviour

    void Awake()
    {
        // City must be on the same GameObject, because every response handler uses this reference.
        m_city = GetComponent<City>();

        // Handlers are named by string, so these strings have to change along with the method
        // names.
        NetworkUtil.RegisterResponseMethod( NetResponseType.GET_CITY_RESPONSE, this, "RequestCityDatas" );
        NetworkUtil.RegisterResponseMethod( NetResponseType.BUILDING_CREATE_RESPONSE, this, "RequestCreateBuild" );
        NetworkUtil.RegisterResponseMethod( NetResponseType.BUILDING_UP_LEVEL_RESPONSE, this, "RequestUpLevelBuild" );
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion

    void OnDestroy()
    {
        // Stops retries of pending create and upgrade requests once this object is gone.
        NetworkUtil.CancelAutoRetry( NetResponseType.BUILDING_CREATE );
        NetworkUtil.CancelAutoRetry( NetResponseType.BUILDING_UP_LEVEL );
    }
}
