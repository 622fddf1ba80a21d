/*
 * Holds one side's six tank slots for a battle and drives them. Init caches the child objects
 * "Tank1" to "Tank6" and their Tank components. LoadServerData fills each slot's TankData from
 * BattleData for the player or enemy side. StartGame then optionally applies passive-skill buffs
 * and starts each tank, and Tick forwards updates to them. Init must run before any slot lookup,
 * since the arrays are created there. The position lookups differ only in which active, live and
 * state checks they apply. TankPart places a model under a named mount point, and TankPartData
 * holds part fields.
 */
using UnityEngine;

/// <summary>
/// 坦克头领脚本.
/// </summary>
public class TankLeader1 : MonoBehaviour
{
	/// <summary>
	/// 六个坦克物件.
	/// </summary>
	public GameObject[] m_tankObjs;

	/// <summary>
	/// 是否是玩家估计.
	/// </summary>
	public bool m_isplayer;

	/// <summary>
	/// 敌人的坦克头领.
	/// </summary>
	public TankLeader1 m_enemyLader;

	public static bool s_isBattle;
	public string m_headUrl;
	public bool m_isNpc;
	public string m_name;
	public int m_level;
	public int m_orderNumber;
	public bool m_isUseSkilling;

	/// <summary>
	/// 控制头领的面板 战斗时有.
	/// </summary>
	public TankLeaderUI m_tankLederUI;

	public BuffManager m_bf;
	/// <summary>
	/// 坦克逻辑脚本数组/保存是为了方便获取
	/// </summary>
	private Tank[] m_tanks;
	/// <summary>
	/// Number of tanks the server says this side has; LoadServerData stops loading slots once this
	/// many have been filled.
	/// </summary>
	private int m_tankNumber;
	
	private ResultUI m_resultUI;
	private MapBatlle1 m_map;
	
	private Transform thisTransform;

	/// <summary>
	/// 是否frame计数log.
	/// </summary>
	private bool m_isLog;

	/// <summary>
	/// 回调.
	/// </summary>
	private VoidDelegate m_callBack;

	/// <summary>
	/// 头领当前的状态
	/// </summary>
	public enum LEADER_STATE : int
	{
		NOMAL,
		REDAY_OK,
		USE_SKILL,
		PAUSE,
		LOSE
	}

	public TankLeader1 ()
	{
	}

	/// <summary>
	/// 初始化数据与坦克逻辑脚本
	/// </summary>
	public void Init ()
	{
		// Init replaces any inspector-assigned array with exactly six slots; each child
		// "Tank1".."Tank6" must exist, or FindChild returns null and reading .gameObject throws.
		m_tankObjs = new GameObject[6];
		m_tanks = new Tank[6];	

		//获取坦克部件的根transform，方便之后的按路径寻找
		thisTransform = this.transform;
		for (int i = 0; i<6; ++i) {
			m_tankObjs [i] = thisTransform.FindChild ("Tank" + (i + 1)).gameObject;
			m_tanks [i] = m_tankObjs [i].GetComponent<Tank> ();
		}
	}

	/// <summary>
	/// 获取存活的坦克 
	/// 
	/// </summary>
	/// <param name="position">坦克所在位置 1-6.</param>
	public GameObject GetLiveTankObj (int position)
	{
		GameObject obj = null;
		// Positions are 1-based, so position 1 maps to slot 0; a position of 0 or less returns
		// null.
		int index = position - 1;
		// The slot's data must still claim this position and be live, and the tank must not be
		// DEAD; unlike GetLiveTank, a tank in DEAD_BEFOR still passes here.
		if (index >= 0
			&& m_tankObjs [index] != null
			&& m_tankObjs [index].active 
		    && m_tanks [index].m_tankData.m_position == position
			&& m_tanks [index].m_tankData.m_isLive
		    &&m_tanks[index].GetState()!=Tank.TANK_STATE.DEAD) {
			obj = m_tankObjs [index];
		}
		return obj;
	}
	
	public void SetActiveTank ()
	{
		this.gameObject.SetActive (true);
		// Shows or hides each slot by its live flag, so slots cleared by LoadServerData and never
		// refilled stay hidden.
		for (int i = 0; i < 6; ++i) {
			TankData data = m_tanks [i].m_tankData;
			if (data.m_isLive) {
				data.gameObject.SetActive (true);
			} else {
				data.gameObject.SetActive (false);

			}
		}

	
	}

	/// <summary>
	/// 获取存活的坦克
	/// </summary>
	/// <param name="position">坦克所在位置 1-6.</param>
	public Tank GetLiveTank (int position)
	{
		Tank t = null;
		int index = position - 1;
		// Stricter than GetLiveTankObj: DEAD_BEFOR is also excluded, so a tank about to die counts
		// as gone.
		if (index >= 0
			&& m_tankObjs [index] != null
			&& m_tankObjs [index].active 
			&& m_tanks [index].m_tankData.m_position == position
			&& m_tanks [index].m_tankData.m_isLive
			&&m_tanks[index].GetState()!=Tank.TANK_STATE.DEAD
			&&m_tanks[index].GetState()!=Tank.TANK_STATE.DEAD_BEFOR) {			
			
			t = m_tanks [index];
		}
		return t;
	}

	/// <summary>
	/// 获取的坦克
	/// </summary>
	/// <returns>The tank object.</returns>
	/// <param name="position">坦克所在位置 1-6.</param>
	public GameObject GetTankObj (int position)
	{
		GameObject obj = null;
		int index = position - 1;
		// Checks only that the slot's data matches the position, ignoring active and live flags,
		// so it can return hidden or dead tanks.
		if (index >= 0
			&& m_tankObjs [index] != null
			
			&& m_tanks [index].m_tankData.m_position == position) {
			obj = m_tankObjs [index];
		}
		return obj;
	}

	/// <summary>
	/// 获取的坦克
	/// </summary>
	/// <param name="position">Position.</param>
	public Tank GetTank (int position)
	{
		Tank t = null;
		int index = position - 1;
		// Requires an active, live slot but ignores the tank state, so a tank in DEAD with
		// m_isLive still true is returned; Tick, StartGame, UseSkill and PlayReadyAnimation all go
		// through this.
		if (index >= 0
			&& m_tankObjs [index] != null
			&& m_tankObjs [index].active 
			&& m_tanks [index].m_tankData.m_position == position
			&& m_tanks [index].m_tankData.m_isLive) {
			t = m_tanks [index];
		}
		return t;
	}

	public Tank GetTankFormCellIndex (int cellInex)
	{

		// The map turns a grid cell into a 1-6 position, using m_isplayer to pick the side.
		int position = m_map.GetPostionFormCellIndex (cellInex, m_isplayer);
		return GetTank (position);
	}

	/// <summary>
	/// 使用技能
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="skillEndBack">Skill end back.</param>
	public void UseSkill (int position, VoidDelegate skillEndBack)
	{
		// The callback is stored before the lookup, so SkillEnd can invoke it later; if no tank is
		// at the position, it is stored but no skill starts.
		m_callBack = skillEndBack;
		Tank t = GetTank (position);
		if (t != null) {
			t.UseSkill ();

		}
	}

	public bool isLose ()
	{
		// Starts as lost and clears the flag when any active slot holds a tank not in DEAD; null
		// or inactive slots count as lost, so a side with every slot hidden is lost.
		bool isLose = true;
		int tcout = m_tankObjs.Length;
		for (int i = 0; i < tcout; ++i) {
			if (m_tankObjs [i] != null && m_tankObjs [i].active) {
				Tank t = m_tankObjs [i].GetComponent<Tank> ();
				if (t.GetState () != Tank.TANK_STATE.DEAD) {
					isLose = false;
				}					
			}
		}
		return isLose;
	}

	/// <summary>
	/// 游戏结束
	/// </summary>
	public void GameOver ()
	{	
		// Result is 2 when the enemy side has lost, otherwise 1 for the player side and 0 for the
		// enemy side.
		if (TankLeader.s_isBattle) {
			int result=0;
			if(m_enemyLader.isLose())
			{
				result=2;
			}
			else if(m_isplayer)
			{
				result=1;
			}
			else 
			{
				result=0;
			}
		}
	}

	public void PlaySkillAnimation (int id, GameObject fab, int callNumber)
	{
	}

	private void CleaerAllTankData ()
	{
		for (int i = 0; i < 6; ++i) {
            // Marks all six slots dead so that any slot LoadServerData does not refill stays out
            // of play.
            m_tanks[i].m_tankData.m_isLive = false;
		}
	}

	public void Tick ()
	{
		// When m_isLog is set, a single line naming the side is logged and the flag is cleared.
		if (!CONFIG.NOT_USE_TICK) {
			if (m_isLog) {
				m_isLog = false;
				if (m_isplayer) {
					Debug.Log ("player Leader update");
				} else {
					Debug.Log ("enemy Leader update");
				}
				
			}
			for (int i = 0; i < 6; ++i) {
				Tank t = GetTank (i + 1);
				if (t != null) {
					t.Tick ();
				}
			}
		}
			                      
	}

	/// <summary>
	/// 开始游戏时调用
	/// </summary>
	public void StartGame ()
	{
		//标志为战斗中
		TankLeader.s_isBattle = true;
		// Buffs are added only with networking enabled, since AddTankBuff loads property data by
		// each tank's id.
		if (!CONFIG.CLOSE_NET_WORK) {
			AddTankBuff ();
		}
		for (int i = 0; i < 6; ++i) {
			Tank t = GetTank (i + 1);
			if (t != null) {
				t.StartGame ();
			}
		}
	}

	/// <summary>
	/// 获取可以执行的坦克
	/// </summary>
	/// <returns>The can active tank.</returns>
	public Tank GetCanActiveTank ()
	{
		Tank tank = null;
		// Scans positions 1 to 6 and returns the first live tank that can act, or null when none
		// can.
		for (int i = 0; i < 6; ++i) {
			tank = GetLiveTank (i + 1);
			if (tank != null && tank.IsCanActive ())
				return tank;
			tank = null;
		}
			
		return tank;
	}

	/// <summary>
	/// 判断整排是否全部死亡
	/// </summary>
	/// <returns><c>true</c>, if all dead was gotten, <c>false</c> otherwise.</returns>
	public bool GetAllDead ()
	{
		// Built on GetLiveTank, so tanks in DEAD_BEFOR already count as dead.
		for (int i = 0; i < 6; ++i) {
			Tank t = GetLiveTank (i + 1);
			if (t != null) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 全部设置为可行动
	/// </summary>
	public void SetAllCanActive ()
	{
		for (int i = 0; i < 6; ++i) {
			Tank t = GetLiveTank (i + 1);
			if (t != null) {
				t.SetCanActime (true);
			}
		}
	}

	public void SkillEnd ()
	{
		// With the quick-attack flag, the map is told to wait for the skill instead; otherwise
		// this relies on UseSkill having stored a callback first.
		if(DEBUG_TRACE.IS_QUICKLY_ATTACK)
		{
			m_map.WaitSkillDone();
		}
		else
		{
        m_callBack();
		}
	}

	/// <summary>
	/// 播放所有的坦克为ready状态.
	/// </summary>
	/// <returns>The ready animation.</returns>
	public float PlayReadyAnimation ()
	{
		// Returns the longest ready-animation time among the tanks, e.g. 0.8 and 1.5 give 1.5;
		// with no tanks it is 0.
		float time = 0;
		for (int i = 0; i < 6; ++i) {
			Tank t = GetTank (i + 1);
			if (t != null) {
				float ftime = t.PlayReadyAnimation ();
				if (ftime > time) {
					time = ftime;
				}
			}
		}
		return time;
	}

	public void LoadServerData (BattleData data)
	{
		TankData_net[] tdatas;
		// The same BattleData carries both sides; m_isplayer picks which half this leader reads,
		// and only the enemy half sets m_isNpc.
		if (m_isplayer) {	
			m_name = data.m_playerName;
			m_level = data.m_playerLevel;
			m_orderNumber = data.m_playerHand;
			tdatas = data.m_playerTanks;		
            m_tankNumber = data.m_playerTankNumber;
			m_headUrl = data.m_playerHeadUrl;
		} else {		
			m_name = data.m_enemyName;
			m_level = data.m_enemyLevel;
			m_orderNumber = data.m_enemyHand;
			tdatas = data.m_enemyTanks;
			m_tankNumber = data.m_enmeyTankNumber;
			m_headUrl = data.m_enemyHeadUrl;
			m_isNpc = data.m_enemyIsNpc;
		}

		CleaerAllTankData ();
		int count = 0;
		// Entries with id >= 0 are loaded in order until m_tankNumber are done. E.g. with 2 tanks
		// and ids [5, -1, 7, 9, ...], entry 0 loads, slot 1 is hidden and entry 2 loads, then the
		// loop stops. Slots 3-5 stay active but not live.
		for (int i = 0; i < 6; ++i) {
			//读取佣兵数据
			if (tdatas [i].m_id >= 0) {
				count++;
				LoadTankData (tdatas [i], i);
				if (count >= m_tankNumber)
					break;
			} else {
				m_tankObjs [i].SetActive (false);
			}
		}
	}



	void Awake ()
	{
        // Needs a scene object tagged "Map" that carries MapBatlle1; GetTankFormCellIndex and
        // SkillEnd use it.
        m_map = GameObject.FindWithTag("Map").GetComponent<MapBatlle1>();
	}

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}

	private void LoadTankData (TankData_net data, int postion)
	{
		// The target slot comes from data.m_position, not the loop index, so entry 0 with position
		// 3 fills Tank3.
		int index = data.m_position - 1; 
		Debug.Log("index is :"+index);
        Debug.Log("Name is :" + data.m_name);
		 TankData tankData = m_tankObjs [index].GetComponent<TankData> ();
			



		tankData.m_position = data.m_position;			
		tankData.m_cellIndex = data.m_cellIndex;
		tankData.m_id = data.m_id;
		tankData.m_name = data.m_name;
		tankData.m_singleHp_base = data.m_hp;
		tankData.m_singleHp_b = data.m_hp_b;
		// Current and maximum counts both start at the server value.
		tankData.m_maxNumber = data.m_number;
		tankData.m_number = data.m_number;			
		
		tankData.m_attack_base = data.m_attack;
		tankData.m_attack_b = data.m_attack_b;
		tankData.m_hitPercent = data.m_hitPercent;
		tankData.m_missPercent = data.m_missPercent;
		
		tankData.m_critPercent = data.m_critPercent;
		tankData.m_defancePercent = data.m_defancePercent;
		
		tankData.m_attackDestroyPercent = data.m_attackDestroyPercent;
		tankData.m_protectPercent = data.m_protectPercent;
		
		tankData.m_critAttackAddPercent = data.m_critAttackAddPercent;
		tankData.m_critAttackDecPercent = data.m_critAttackDecPercent;
		
		tankData.m_type = data.m_type;
		tankData.m_attackWay = data.m_type;
		// Copies four attack hit percentages, so both arrays need at least four entries.
		for (int i = 0; i < 4; ++i) {
			tankData.m_attackHitPercent [i] = data.m_attackHitPercent [i];
		}


		// Setting the live flag is what makes the lookups and SetActiveTank treat this slot as in
		// play.
		tankData.m_isLive = true;
		tankData.m_isPlayer = m_isplayer;
	}

	private void AddTankBuff ()
	{
		for (int i = 0; i < 6; ++i) {
		    TankData data = m_tanks[i].m_tankData;
			if (data.m_isLive) {
                // Loads the property data for the tank's id. If it names a passive skill, the
                // first two characters are dropped and the rest is parsed as a buff index, e.g.
                // "xx12" gives "Buff_12". int.Parse throws if the rest is not a number. The buff
                // prefab is instantiated and passed to m_bf.
                TankPropertyInfo Tpi = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.TANKPROPERTY, RES_TYPE.DATA, "tankpropertydata/Tank_" + data.m_id).GetComponent<TankPropertyInfo>();
				if (!string.IsNullOrEmpty (Tpi.Passive_skills1)) {					
					string bufferStr=Tpi.Passive_skills1.Substring(2);
				   int bufferIdx=int.Parse(bufferStr); 
                    GameObject obj = GameObject.Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUFF, RES_TYPE.DATA, "Buff_" + bufferIdx)) as GameObject;
					Buff buff=obj.GetComponent<Buff>();
					m_bf.UseBuffer(buff);
				}
				
			}
		}
	}
}
/// <summary>
/// Tank part.
/// </summary>
public class TankPart : MonoBehaviour
{
    public string m_childModeName;

    private string m_mainModeName;
    private GameObject m_mainFab;
    private GameObject[] m_childFabs;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Finds the mount point by the name listed for this part type and loads the model from the
    /// resource path plus modeName. It parents the model there, then destroys this helper object.
    /// </summary>
    public void ProData(Transform main, string modeName, int type, int tankType)
    {
        m_mainModeName = modeName;
        Transform point = main.Find(TankModePointName.NAMES[type]);
        string path = RES_PATH.GetTank3dModeResPath(tankType, type, true);
        m_mainFab = GameObject.Instantiate(Resources.Load(path + modeName, typeof(GameObject))) as GameObject;
        m_mainFab.transform.parent = point;
        // Assigning the parent keeps the world pose, so copying world position and rotation into
        // local ones turns the prefab's own placement into an offset from the mount point.
        m_mainFab.transform.localPosition = m_mainFab.transform.position;
        m_mainFab.transform.localEulerAngles = m_mainFab.transform.eulerAngles;
        Destroy(this.gameObject);
    }
}

/// <summary>
/// Plain data holder for one tank part, with its part type, level and model, icon and suit names.
/// </summary>
public class TankPartData : MonoBehaviour
{
    public int m_id;
    public string m_name;
    public int m_level;
    public enum TYPE : int
    {
        BODY, ARMOR, SHOE, GUN, TURRET
    }
    public TankPartData.TYPE m_type;
    public int m_tankType;
    public string m_text;
    public string m_modeHeightName;

    public string m_modeLowName;

    public string m_icon;

    public string m_suitId;

    public int m_weight;

    public int m_start;

    public string m_upLevelStr;

    public TankPartData()
    {

    }

}
