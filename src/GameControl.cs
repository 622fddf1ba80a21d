/*
 * Drives the game's top-level flow as a persistent singleton keyed by an integer state. SetState
 * stores the new state and runs its entry action: playing the intro movie, showing the login root,
 * or loading a scene. Most scene states record their target in mLoadSceneName, exposed as
 * LoadSceneName, and load the "Loading" scene instead. Awake registers the object with
 * DonotDesotyObjs and initializes RandomUtil, User and CONFIG. Start then enters LOGIN when a
 * login root is assigned. The classes and enum after GameControl give other names to the same
 * STATE values.
 */
using UnityEngine;
using System.Security.Cryptography; 

public class GameControl : MonoBehaviour {

	public enum STATE
	{
		PLAY_MOVE = 0,// 播放片头
		LOGIN,		  // 登录界面
		SYNC_DATA,	  // 读取玩家数据
		MAIN_MENU,    // 主菜单
		/// <summary>
		/// The explicit 4 equals the position this member already has after PLAY_MOVE 0 through
		/// MAIN_MENU 3, so later members keep counting from 5.
		/// </summary>
		SYNC_BATTLEDATA = 4, //创建战场数据
		BATTLE,    //战斗
		WAREHOUSE, //仓库
		GARAGE_STORE, //物品购买
		GARAGE_MANAGE, // 物品研究
		STAR_EXPLORE, //远航舰队
		CAMPAIGN,
		CAMPAIGNOVER,
		BASEPILLAGE,
		ENEMYCITY,
		ENEMYGARAGE,
		STORY,
		DEMO_BATTLE,
		ATHLETICS,
		ATHLETICSVISIT,
		ATHLETICSVISITTANK,
		CARTOON,
		PVPMAP,
		BATTLE_LEVEL,
		ARMY_GROUP, //军团界面
		START_SCENE
	}

	public class GAME_STATE
	{
		/// <summary>
		/// Equals MAIN_MENU (3). This nested class is a separate type from the top-level GAME_STATE
		/// enum below.
		/// </summary>
		public const int GAME_RANKING = (int)STATE.MAIN_MENU;
	}

	public static GameControl m_self;

	public GameObject m_loginRoot;

	public string m_loadLevelAdditiveSceneName;
	
	public bool   m_isLoadPagkgeScene;

	public string m_loadPakgeScenePath;

	private int m_state = (int)STATE.PLAY_MOVE;

	private string mLoadSceneName;

	/// <summary>
	/// Creates a GameControl on a new object when none exists. AddComponent runs Awake at once, and
	/// Awake also sets m_self.
	/// </summary>
	public static GameControl GetInstance()
	{
		if( m_self == null )
		{
			GameObject o = new GameObject();
			m_self = o.AddComponent<GameControl>();
			o.name = "GameControl";
			DonotDesotyObjs.GetInstance().AddObj( o ); 
		}
		return m_self;
	}

	public string LoadSceneName
	{
		get { return mLoadSceneName;}
	}

	/// <summary>
	/// Any int is accepted and stored; a value with no case in the switch changes only m_state.
	/// </summary>
	public void SetState( int state  )
	{
		m_state = state;
	
		switch( m_state )
		{
		case (int)STATE.PLAY_MOVE:
			MoviePlay movePlay = GameObject.Find("MovePlayer").GetComponent<MoviePlay>();
			movePlay.onPlayMovieDone = MovieDone;
			movePlay.PlayMovie();
			break;
		case (int)STATE.LOGIN:
			m_loginRoot.SetActive( true );
			break;
		case (int)STATE.SYNC_DATA:
			mLoadSceneName = string.Empty;
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.MAIN_MENU:
			mLoadSceneName = "City Base";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.BATTLE:
			mLoadSceneName = "6vs6";
			Application.LoadLevel("Loading");
			break;
		// Loads the same scene as BATTLE, but first sets CONFIG.CLOSE_NET_WORK to true; nothing
		// here sets it back.
		case (int)STATE.DEMO_BATTLE:
			CONFIG.CLOSE_NET_WORK = true;
			mLoadSceneName = "6vs6";
			Application.LoadLevel("Loading");
			break;
		// Loads PVPMap directly and leaves mLoadSceneName at its previous value.
		case (int)STATE.PVPMAP :
			Application.LoadLevel("PVPMap");
			break;
		// Like SYNC_DATA, this state clears mLoadSceneName before loading the Loading scene.
		case (int)STATE.SYNC_BATTLEDATA:
			mLoadSceneName = string.Empty;
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.WAREHOUSE:
			mLoadSceneName = "Warehouse";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.GARAGE_STORE:
			mLoadSceneName = "Garage";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.GARAGE_MANAGE:
			mLoadSceneName = "Garage";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.STAR_EXPLORE:
			mLoadSceneName = "StarExplore";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.CAMPAIGN:
			mLoadSceneName = "Campaign";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.CAMPAIGNOVER:
			mLoadSceneName = "Campaign";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.BASEPILLAGE:
			mLoadSceneName = "BasePillage";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.ENEMYCITY:
			mLoadSceneName = "City_enemy";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.ENEMYGARAGE:
			mLoadSceneName = "EnemyGarage";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.STORY:
			mLoadSceneName = "Story";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.ATHLETICS:
			mLoadSceneName = "Athletics";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.ATHLETICSVISIT:
			mLoadSceneName = "City_enemy";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.ATHLETICSVISITTANK:
			mLoadSceneName = "EnemyGarage";
			Application.LoadLevel("Loading");
			break;
		case (int)STATE.CARTOON:
			mLoadSceneName = "Cartoon";
			Application.LoadLevel("Loading");
			break;
		// This state and the next two set mLoadSceneName but load their scene directly, without
		// going through the Loading scene.
		case (int)STATE.BATTLE_LEVEL:
			mLoadSceneName = "BattleLevel";
			Application.LoadLevel("BattleLevel");
			break;
		case (int)STATE.ARMY_GROUP:
			mLoadSceneName = "Juntuan";
			Application.LoadLevel("Juntuan");
			break;
		case (int)STATE.START_SCENE:
			mLoadSceneName = "Start";
			Application.LoadLevel("Start");
			break;
		}
	}

	public void MovieDone()
	{
		SetState( (int)STATE.LOGIN );
	}

	public int GetState()
	{
		return m_state;
	}

	public void ReLogin()
	{
	}

	/// <summary>
	/// Destroys the persistent objects and clears user data first, then returns to the Start scene.
	/// </summary>
	public void ResetLogin()
	{
		ClearData();
		Application.LoadLevel("Start");
	}

	public void ExitGame()
	{
		Debug.Log("exit game");
	}

	public void ClearData()
	{
		DonotDesotyObjs.GetInstance().DestorySelf();
		User.ClearUserData();
	}

	/// <summary>
	/// Copies the current account's name and password into the auto-login fields before ResetLogin
	/// calls User.ClearUserData.
	/// </summary>
	public void StartAutoLogin()
	{
		User.IsAutoLogin = true;
		User.AutoLoginUserName = User.m_accountInfo.userName;
		User.AutoLoginPassword = User.m_accountInfo.pwd;
		Debug.Log("StartAutoLogin IsAutoLogin = "+User.IsAutoLogin);
		ResetLogin();
	}

	public void EndAutoLogin()
	{
	}


	// Use this for initialization
	void Awake()
	{
		// Also set here, so a GameControl placed in a scene becomes the singleton when it wakes.
		m_self = this;

		DonotDesotyObjs.GetInstance().AddObj( gameObject ); 

		ConfigData();

		CONFIG.ConfigData();
		
		if( m_loginRoot != null )
		{
			m_loginRoot.SetActive( false );
		}	
		DEBUG_TRACE.WriteLog( "start game" );

		DEBUG_TRACE.WriteLog( "test log" );
	}

	void Start () 
	{
		if( m_loginRoot != null )
		{
			SetState( (int)STATE.LOGIN );
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void ConfigData()
	{
		RandomUtil.Init();
		User.Init();	
	}

	/// <summary>
	/// Writes the DEBUG_TRACE log to file when the application quits.
	/// </summary>
	void OnApplicationQuit() {
		DEBUG_TRACE.WriteLogFile ();
	}
}

/// <summary>
/// Other names callers use for GameControl.STATE values.
/// </summary>
public class GameState
{
	public const int Loading = (int)GameControl.STATE.SYNC_DATA;
	public const int Base = (int)GameControl.STATE.MAIN_MENU;
	public const int PVE = (int)GameControl.STATE.BATTLE;
	public const int BUILDING_INFO = (int)GameControl.STATE.PVPMAP;
}

public class GameStateType
{
	public const int BATTLE = (int)GameControl.STATE.BATTLE;
	public const int GameState_LGWizard = (int)GameControl.STATE.SYNC_DATA;
	public const int GameState_BaseFirstEnter = (int)GameControl.STATE.START_SCENE;
}

public class GAMESTATE_TYPE
{
	public const int GAMESTATE_PVP = (int)GameControl.STATE.BATTLE;
}

public enum GAME_STATE
{
	/// <summary>
	/// HOME_STATE and MAP_STATE both take MAIN_MENU's value, so they compare equal.
	/// </summary>
	HOME_STATE = (int)GameControl.STATE.MAIN_MENU,
	GUIDE_BATTLE_STATE = (int)GameControl.STATE.DEMO_BATTLE,
	MAP_STATE = (int)GameControl.STATE.MAIN_MENU,
	CHECKPOINT_BATTLE_RESULT_STATE = (int)GameControl.STATE.BATTLE_LEVEL,
}
