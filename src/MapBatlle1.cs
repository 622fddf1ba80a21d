/*
 * Sets up and runs one battle scene between a player and an enemy TankLeader1, each with six
 * numbered cells. Awake builds both cell grids, initializes the tanks, loads BattleData when
 * networking is on, picks the turn limit, places tanks on their cells and hands everything to
 * BattleController. Update then ticks the event list, both tanks and the controller in that order
 * each frame. CountFps plays the ready animations, and after the longer one StartGame switches to
 * BATTLE; WaitSkillDone gives the controller a delayed next action and SetGameOver picks the exit
 * state.
 */
using UnityEngine;
using System.Collections;

public class MapBatlle1 : MonoBehaviour {

    public enum GAME_STATE
    {
        REDAY,
        BATTLE,
        END
    }

	/// <summary>
	/// map mode
	/// </summary>
    public enum MODE
    {
        NOMAL,
        PLAY_BACK,
        DEMO,
        TEACH_SKILL
    }

    /// <summary>
    /// Seconds WaitSkillDone waits before asking the controller for its next action.
    /// </summary>
    public float m_skillEndWaitTime = 0.5f;

	private const string SKY_ANIMATION_NAME = "Animationlight";

	private const string SCREEN_NOISE_ANIMATION = "noise";
	
	private GAME_STATE m_gameState;

	/// <summary>
	/// Static, so the mode is shared by every instance; Awake resets it to NOMAL.
	/// </summary>
	public static MODE m_mode;

	private GameEventList m_gameEvent;

	private Transform thisTransfrom;

	private Transform m_enemyPosition;

	private Transform m_playerPosition;

	/// <summary>
	/// Cell components at indices 0 to 5 for cells 1 to 6; each stores the position of the tank
	/// standing on it.
	/// </summary>
	private Cell[] m_playerAttackedCells;

	private Cell[] m_enemyAttackedCells;

	/// <summary>
	/// Indexed by tank position minus one, not by cell; SetTankPosition fills only positions that
	/// hold a tank, so others stay null.
	/// </summary>
	public GameObject[] m_playerCellObjs;

	public GameObject[] m_enemyCellObjs;

	public TankLeader1 m_enemyTank;

	public TankLeader1 m_playerTank;

	public GameObject m_cellFab;

    public GameObject m_playerCellsFab;

    public GameObject m_enemyCellsFab;

    public BattleController m_battleControl;

	private bool m_isLog;

    public GameObject m_mainLight;

    public GameObject m_screenLightning;

	private Animation m_sceneLightAnimation;

	private BattleData m_battleData;

    private bool m_isShowDebugMenu;

    public void SetGameState(GAME_STATE state)
    {
        m_gameState = state;
    }

    public GAME_STATE GetGameState()
    {
        return m_gameState;
    }

    /// <summary>
    /// range holds 1-based cell indices read in order, up to six; the first value of zero or less
    /// ends the list. Example: {2, 5, 0, ...} marks cells 2 and 5. When isPlayer is false the
    /// player cells are marked, when true the enemy cells. All twelve cells are cleared first.
    /// </summary>
    public void SetAttackRangeDisplay(ref int[] range, bool isDisplay, bool isPlayer, bool animaion, int attackCellIndex)
    {
        Debug.Log("set map attack range display");
        CloseAttackRange();
        if (isDisplay == true)
        {
            for (int i = 0; i < 6; i++)
            {
                int index = range[i];
                Debug.Log("set cell index attack range index : " + index);
                if (index > 0)
                {
                    if (isPlayer == false)
                    {
                        m_playerAttackedCells[index - 1].SetDisplayAttack(isDisplay, animaion, attackCellIndex);
                    }
                    else
                    {
                        m_enemyAttackedCells[index - 1].SetDisplayAttack(isDisplay, animaion, attackCellIndex);
                    }
                }
                else
                {
                    break;
                }
            }
        }
    }

    public void CloseAttackRange()
    {
        // Touches all six cells of both sides, so both arrays must already be built by Awake.
        for (int i = 0; i < 6; i++)
        {
            m_playerAttackedCells[i].SetDisplayAttack(false, false, 1);
            m_enemyAttackedCells[i].SetDisplayAttack(false, false, 1);
        }
    }

	public void SetSkyBlack(bool use)
	{
	}

    /// <summary>
    /// Finds the child cell_&lt;index&gt; under the prefab clone, whose name Unity forms as the
    /// prefab name plus (Clone); returns null if there is no such child.
    /// </summary>
    public Transform GetCellp(int index, bool isPlayer)
    {
		if (isPlayer)
		{
			return m_playerPosition.FindChild(m_playerCellsFab.name + "(Clone)/cell_" + index);
		}
		else
		{
			return m_enemyPosition.FindChild(m_enemyCellsFab.name + "(Clone)/cell_" + index);
		}
		
    }

    /// <summary>
    /// cellIndex is 1-based; the result is the tank position SetTankPosition stored on that cell.
    /// </summary>
    public int GetPostionFormCellIndex(int cellIndex, bool isPlayer)
    {
        int position = 0;
        if (isPlayer == true)
        {
            position = m_playerAttackedCells[cellIndex - 1].m_tankPosition;
        }
        else
        {
            position = m_enemyAttackedCells[cellIndex - 1].m_tankPosition;
        }
        return position;
    }

    public void WaitSkillDone()
    {
        StartCoroutine(WaitSkillEndTime(m_skillEndWaitTime));
    }

    /// <summary>
    /// attackTankIndex is a 1-based tank position; returns the cell object that tank stands on, or
    /// null if no tank had that position.
    /// </summary>
    public GameObject GetCellPosition(int attackTankIndex, bool isPlayer)
    {
        if (isPlayer == true)
        {
            return m_playerCellObjs[attackTankIndex - 1];
        }
        else
        {
            return m_enemyCellObjs[attackTankIndex - 1];
        }
    }

    public void SetGameOver()
    {
        // Leaving the guide battle turns networking back on and returns to the home state;
        // otherwise the next state follows the battle mode, and nothing changes when no BattleData
        // was found.
        if (GameControl.m_self.GetState() == (int)global::GAME_STATE.GUIDE_BATTLE_STATE)
        {
            CONFIG.CLOSE_NET_WORK = false;
            GameControl.m_self.SetState((int)global::GAME_STATE.HOME_STATE);
        }
		else if (m_battleData!=null)
		{
			switch (m_battleData.M_mode)
			{
			case BattleData.BATTLE_MODE.EMAIL:
				GameControl.m_self.SetState((int)global::GAME_STATE.MAP_STATE);
                break;
            case BattleData.BATTLE_MODE.PVE:
                GameControl.GetInstance().SetState((int)global::GAME_STATE.CHECKPOINT_BATTLE_RESULT_STATE);
				break;
            case BattleData.BATTLE_MODE.SKILL_TEACH:
                GameControl.GetInstance().SetState((int)global::GAME_STATE.MAP_STATE);
                break;
            case BattleData.BATTLE_MODE.PVP:
                GameControl.GetInstance().SetState((int)global::GAME_STATE.MAP_STATE);
				break;
			}
			
		}

        
    }

    void Awake()
    {
		TankLeader.s_isCountFps = false;
		SetGameState (GAME_STATE.REDAY);
		SetMode (MODE.NOMAL);
        // Fetching or creating the event list here gives SaveEvent and the other static wrappers
        // an instance for the battle.
        m_gameEvent = GameEventList.GetInStanceObj();
		thisTransfrom = transform;
		m_enemyPosition = thisTransfrom.FindChild ("Enemy");
		m_playerPosition = thisTransfrom.FindChild ("Player");
       
		//map cell object
        GameObject playerMap;
        // Both cell prefabs are cloned as children of the Player and Enemy anchors, which GetCellp
        // then searches by the clone's name.
        playerMap = Instantiate(m_playerCellsFab, m_playerPosition.position, m_playerPosition.rotation) as GameObject;
		playerMap.transform.parent = m_playerPosition;

        GameObject enemyMap;
        enemyMap = Instantiate(m_enemyCellsFab, m_enemyPosition.position, m_enemyPosition.rotation) as GameObject;
        enemyMap.transform.parent = m_enemyPosition;

		m_playerAttackedCells = new Cell[6];
		m_enemyAttackedCells = new Cell[6];
        m_playerCellObjs = new GameObject[6];
        m_enemyCellObjs = new GameObject[6];
		// One Cell per slot, placed at the origin of cell_1 to cell_6 and numbered 1 to 6.
		for (int i = 0; i < 6; i++)
		{
			GameObject attakCell;
			attakCell = Instantiate(m_cellFab) as GameObject;
			attakCell.transform.parent = GetCellp(i + 1,true);
			attakCell.transform.localPosition = Vector3.zero;
			m_playerAttackedCells[i ] = attakCell.GetComponent<Cell>();
			m_playerAttackedCells[i].m_index = i + 1;
		}

		for (int i = 0; i < 6; i++)
		{
			GameObject attakCell;
			attakCell = Instantiate(m_cellFab) as GameObject;
			attakCell.transform.parent = GetCellp(i + 1,false);
			attakCell.transform.localPosition = Vector3.zero;
			m_enemyAttackedCells[i ] = attakCell.GetComponent<Cell>();
			m_enemyAttackedCells[i].m_index = i + 1;
		}

        m_playerTank.Init();
        m_enemyTank.Init();

		// Tanks are initialized before LoadServerData feeds them BattleData.
		LoadServerData ();

		// Turn limit used when no BattleData is available.
		int turn = 40;

		GameObject battledataObj = GameObject.FindWithTag ("BattleData");
		// With networking closed, BattleData is ignored even if present, so the limit stays 40 and
		// the random source is seeded locally with RandomUtil.SEED.
		if (CONFIG.CLOSE_NET_WORK)
		{
			battledataObj = null;
		}
		if (battledataObj != null)
		{
			m_battleData = battledataObj.GetComponent<BattleData>();
			turn = m_battleData.m_battleMaxTurn;
		}
		else
		{

            
			if (RandomUtil.s_gameRandom == null)
            {
            	RandomUtil.Init();
            }
            RandomUtil.s_gameRandom.SetData(RandomUtil.SEED);

		}

		// Tanks are activated and handed to the controller with the turn limit before
		// SetTankPosition moves them onto their cells.
		m_playerTank.SetActiveTank ();
		m_enemyTank.SetActiveTank ();
        m_battleControl.SetData(m_playerTank, m_enemyTank,turn);
        m_battleControl.SetFirstAct(true);

		SetTankPosition ();

        // Init creates and seeds the random source only when there is none yet; a source that
        // already exists is left as it is, so this does not reset it after setup.
        RandomUtil.Init();

    }

    void Start()
    {
		m_isLog = true;
		m_sceneLightAnimation = m_mainLight.animation;
    }

	void Update()
	{
		if (m_isLog == true)
		{
			m_isLog = false;
			Debug.Log("map battle update");
		}
        // The event clock advances before the tanks and controller run in the same frame, and the
        // skill update flag is reset at the end of every frame.
        m_gameEvent.Tick();
        m_playerTank.Tick();
        m_enemyTank.Tick();
        m_battleControl.Tick();
        BuffManager.m_isSkillUpdateTime = false;
	}

	private void SetTankPosition()
	{
        // Each tank's cell comes from its TankData. Example: a tank at position 2 on cell 5 moves
        // to cell_5, cell 5 records position 2, and entry 1 of the cell object array gets cell 5's
        // object.
        for (int i = 0; i < 6; i++)
        {

            Tank tank = m_playerTank.GetTank(i + 1);
            if (tank != null)
            {

                TankData data = tank.m_tankData;
                int cellIndex = data.m_cellIndex;
                Transform cell = GetCellp(cellIndex, true);
                tank.transform.position = cell.position;
                TankAI ai = tank.m_tankAI;
                ai.SetCell(cell.gameObject);
                m_playerAttackedCells[cellIndex - 1].m_tankPosition = data.m_position;
                m_playerCellObjs[data.m_position - 1] = m_playerAttackedCells[cellIndex - 1].gameObject;

            }
        }

        for (int i = 0; i < 6; i++)
        {
            Tank tank = m_enemyTank.GetTank(i + 1);
            if (tank != null)
            {
                TankData data = tank.m_tankData;
                int cellIndex = data.m_cellIndex;
                Transform cell = GetCellp(cellIndex, false);
                tank.transform.position = cell.position;
                TankAI ai = tank.m_tankAI;
                ai.SetCell(cell.gameObject);
                m_enemyAttackedCells[cellIndex - 1].m_tankPosition = data.m_position;
                m_enemyCellObjs[data.m_position - 1] = m_enemyAttackedCells[cellIndex - 1].gameObject;
            }
        }
	}

    public void CountFps(bool begin)
    {
        // During the first guide step the ready animation waits for the guide step's callback
        // instead of starting here.
        if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 0)
        {
            GuideCity.Instance.ShowStep0(new VoidDelegate(PlayBattleReadyAnimaiton));
            return;
        }
        
		PlayBattleReadyAnimaiton ();
    }

    private void SetMode(MODE mode)
    {
        m_mode = mode;
    }

    private void PlayBattleReadyAnimaiton()
    {
        // The time scale is reset to 1 so the scaled WaitForSeconds in the coroutine elapses at
        // normal speed.
        Time.timeScale = 1.0f;
        float playerAnimationTime = m_playerTank.PlayReadyAnimation();
        float enemyAnimationTime = m_enemyTank.PlayReadyAnimation();
        // Waits for the longer of the two animations; example: 1.2 s for the player and 2.0 s for
        // the enemy gives 2.0 s before StartGame.
        if (playerAnimationTime < enemyAnimationTime)
        {
            playerAnimationTime = enemyAnimationTime;
        }
        StartCoroutine("WaitBattleReadyTime", playerAnimationTime);
    }

    private void StartGame()
    {
        
        SetGameState(GAME_STATE.BATTLE);
        m_playerTank.StartGame();
        m_enemyTank.StartGame();
        m_battleControl.StartGame();
    }

    private void OnGUI()
    {
        if (m_isShowDebugMenu == true)
        {
            int width = 120;
            int height = 30;
            int guiX = 10;
            int guiY = height * 3;
            int tempHeight = 80;
            // Debug button that toggles DEBUG_TRACE.IS_QUICKLY_ATTACK between fast and slow.
            if (DEBUG_TRACE.IS_QUICKLY_ATTACK == false)
            {
                if (GUI.Button(new Rect(guiX, guiY, width, tempHeight), "快速"))
                {
                    DEBUG_TRACE.IS_QUICKLY_ATTACK = true;
                }
            }
            else
            {
                if (GUI.Button(new Rect(guiX, guiY, width, tempHeight), "慢速"))
                {
                    DEBUG_TRACE.IS_QUICKLY_ATTACK = false;
                }
            }
        }
    }

    IEnumerator WaitSkillEndTime(float time)
    {
        yield return new WaitForSeconds(time);
        m_battleControl.NextAct();
    }

    IEnumerator WaitBattleReadyTime(float time)
    {
        yield return new WaitForSeconds(time);
        StartGame();
    }

    private void LoadServerData()
    {
        // Runs only with networking on and a tagged BattleData object present; both tanks then
        // load their data from it.
        if (CONFIG.CLOSE_NET_WORK == false)
        {
            GameObject gameObj = GameObject.FindWithTag("BattleData");
            if (gameObj != null)
            {
                m_battleData = gameObj.GetComponent<BattleData>();
                m_playerTank.LoadServerData(m_battleData);
                m_enemyTank.LoadServerData(m_battleData);
            }
        }
    }
}
