/*
 * Runs one tank battle scene. Awake builds two sets of six formation cells, loads the battle data
 * and places both TankLeader sides on their cells. Start plays the camera intro, and Update drives
 * the countdown timer and ticks events, tanks and buffs every frame. Before combat starts, frame
 * time is sampled over a few frames; that value, the server's reply to it, or a replay's recorded
 * tick is passed to CONFIG.SetDelTime, and StartGame then switches to BATTLE. While
 * TankSkill.s_isPlaySkill is set the timer stops, until a delayed coroutine or a finished demo
 * story raises m_isSetSkillDone for Update to clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class MapBattle : MonoBehaviour
{

    private const string SKY_ANIMATION_NAME = "Animationlight";
    private const string SCREEN_NOISE_ANIMATION = "noise";

    private Transform thisTransfrom;


    /// <summary>
    /// Static, so it is shared by every MapBattle; Awake resets it to false.
    /// </summary>
    public static bool s_isGamePause;

    /// <summary>
    /// Indexed by tank formation position minus one, not by cell index; SetTankPosition fills them
    /// so that GetCellPosition can find the cell a tank stands on.
    /// </summary>
    public UnityEngine.GameObject[] m_playerCellObjs;
    public UnityEngine.GameObject[] m_enemyCellObjs;


    public TankLeader m_enemyTank;
    public TankLeader m_playerTank;

    public GameObject m_cellFab;
    public GameObject m_playerCellsFab;
    public GameObject m_enemyCellsFab;

    public GameObject m_screenLightning;
    public GameObject m_mainLight;

    public enum GAME_STATE
    {
        REDAY,
        BATTLE,
        END
    }

    public enum MODE
    {
        NOMAL,
        PLAY_BACK,
        DEMO,
        TEACH_SKILL,
        /// <summary>
        /// NET is an alias with the same value as NOMAL, so the two compare equal.
        /// </summary>
        NET = NOMAL


    }

    public static string s_currentLevelName;
    /// <summary>
    /// Static, so the mode set by one scene stays visible to other code until the next Awake resets
    /// it to NOMAL.
    /// </summary>
    public static MODE m_mode;

    public int m_endDemoStoryId;

    public UILabel m_battleTimeLabel;

    public float m_demoEndStayTime;
    
    public GameObject m_2dCamera;


    public UIImageButton m_planBackEndbutton;

    public UIImageButton m_exitDemo;

    private Transform m_enemyPosition;
    private Transform m_playerPosition;

    /// <summary>
    /// Cell components indexed by cell index minus one (cells 1 to 6), created in Awake under each
    /// cell anchor.
    /// </summary>
    private Cell[] m_playerAttackedCells;
    private Cell[] m_enemyAttackedCells;


    private BattleData m_battleData;

    private float m_battleTime;
    /// <summary>
    /// Remaining battle time in engine ticks; Update subtracts CONFIG.GetDelTime each frame and
    /// ends the battle at or below zero.
    /// </summary>
    private int m_battleTickTime;

    private float m_canUseInputSkillTime;
    private bool m_isPause;
    private bool m_isResume;
    private bool m_isGetTime;
    private int m_fpsCount;
    private float m_fpsCountTime;
    /// <summary>
    /// Average frame time scaled by 10000, computed by CountFps and later used as the tick length.
    /// </summary>
    private int m_fpsTime;
    /// <summary>
    /// Number of frames sampled before the average frame time is taken.
    /// </summary>
    private int m_fpsMaxCount = 10;

    private bool m_isFpsCount;
    /// <summary>
    /// True while the tick-length request is waiting for its server reply.
    /// </summary>
    private bool m_isSenddataState;
    private bool m_isLog;

    private GameEventList m_gameEvent;
    private Animation m_sceneLightAnimation;

    public float m_skillEndWaitTime = 2.0f;
    private bool m_isSetSkillDone;
    private bool m_isUseStory;
    private bool m_battleEnd;
    private bool m_skillEndStoryState;
    private bool m_isPlayerSkillStory;
    private int m_demoStoryId;

    private GAME_STATE m_gameState;

    private BattleCamera m_battleCamera;
    private BuiltBuffers m_builtBuffer;

    /// <summary>
    /// attackTankIndex is a 1-based formation position, so position 1 reads element 0; the arrays
    /// hold whatever SetTankPosition stored there.
    /// </summary>
    public UnityEngine.GameObject GetCellPosition(int attackTankIndex, bool isPlayer)
    {
        if (isPlayer)
        {
            return m_playerCellObjs[attackTankIndex - 1];
        }
        else
        {
            return m_enemyCellObjs[attackTankIndex - 1];
        }
        ;
    }

    /// <summary>
    /// range holds up to six 1-based cell indices and ends at the first value of 0 or less; for
    /// example {2, 5, 0, ...} marks cells 2 and 5. When isPlayer is true the marks go on the enemy
    /// cells, the side being attacked, and the other way round. Earlier marks are always cleared
    /// first.
    /// </summary>
    public void SetAttackRangeDisplay(ref int[] range, bool isDisplay, bool isPlayer, bool animaion, int attackCellIndex)
    {
        Debug.Log("set map attack range display");
        CloseAttackRange();
        if (isDisplay)
        {
            for (int i = 0; i < 6; ++i)
            {
                int rangeIndex = range[i];
                Debug.Log("set cell index attack range index : " + rangeIndex);
                if (rangeIndex > 0)
                {
                    if (!isPlayer)
                    {
                        m_playerAttackedCells[rangeIndex - 1].SetDisplayAttack(true, animaion, attackCellIndex);
                    }
                    else
                    {
                        m_enemyAttackedCells[rangeIndex - 1].SetDisplayAttack(true, animaion, attackCellIndex);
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
        // Clears the attack mark on all six cells of both sides.
        for (int i = 0; i < 6; ++i)
        {

            m_playerAttackedCells[i].SetDisplayAttack(false, false, (int)PLAYER_FORMATION.Center);
            m_enemyAttackedCells[i].SetDisplayAttack(false, false, (int)PLAYER_FORMATION.Center);

        }
    }

    /// <summary>
    /// 通过坦克所在格子的下标获取该格子的transform，位置信息
    /// </summary>
    /// <param name="index"> 坦克格子的下标 </param>
    /// <param name="isPlayer"> 格子是不是属于玩家的格子  玩家的格子和敌人的格子是分离开的，分属方格物体中</param>
    /// <returns></returns>
    public Transform GetCellp(int index, bool isPlayer)
    {
        // Unity names an instantiated copy "<prefab name>(Clone)", so this path finds only the
        // cell anchors that Awake instantiated under the Player and Enemy transforms.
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
    /// 通过坦克位置信息获取坦克所在的格子下标
    /// </summary>
    /// <param name="cellIndex"> 所在的格子下标</param>
    /// <param name="isPlayer"> 属于谁，玩家还是敌人</param>
    /// <returns></returns>
    public int GetPostionFormCellIndex(int cellIndex, bool isPlayer)
    {
        // Reads the formation position that SetTankPosition stored on the cell; a cell that never
        // held a tank keeps the Cell's default value.
        int position = 0;
        if (isPlayer)
        {
            position = m_playerAttackedCells[cellIndex - 1].m_tankPosition;
        }
        else
        {
            position = m_enemyAttackedCells[cellIndex - 1].m_tankPosition;
        }
        return position;

    }

    public void ResumeBattle()
    {
        m_isGetTime = false;
    }

    public void ProBattleNotExist()
    {
        string msg = "Yor battle not exist.";
        string msg1 = "Please return mainmenu.";

        // Both buttons of the message lead to the same exit to the ranking state.
        CommonUIManager.Instance.m_messageTip.onConfirm = this.GotoMianMenu;
        CommonUIManager.Instance.m_messageTip.onCancel = this.GotoMianMenu;
        CommonUIManager.Instance.m_messageTip.Show(msg, msg1);
    }

    /// <summary>
    /// 计算机器运行的FPS
    /// </summary>
    /// <param name="begin"></param>
    public void CountFps(bool begin)
    {
        if (begin)
        {

            // Starts sampling, which Update then advances once per frame until m_fpsMaxCount
            // frames have been counted.
            m_isFpsCount = true;
            m_fpsCountTime = 0;
            m_fpsCount = 0;
        }
        else
        {
            m_isFpsCount = false;
            // The accumulated seconds are scaled by 10000 before the integer division; for
            // example, 10 frames over 0.2 s gives 2000 / 10 = 200.
            m_fpsTime = (int)(m_fpsCountTime * 10000.0f) / m_fpsCount;
            // Marks this as a pre-battle point, so that SetStoryEnd takes its SendFpsTime branch
            // when a story finishes.
            m_battleEnd = false;
            if (!PlayStory(false))
            {
                SendFpsTime();
            }
        }
    }

    //等待技能释放结束
    public void WaitSkillDone()
    {

        // Skill completion is not signalled at once; the coroutine waits m_skillEndWaitTime
        // seconds (2 by default) before deciding.
        StartCoroutine(WaitSkillEndTime(m_skillEndWaitTime));
    }

    public void SetSkyBlack(bool use)
    {
        if (use)
        {
            // Darkening plays the light clip forward from its start.
            m_sceneLightAnimation[SKY_ANIMATION_NAME].time = 0;
            m_sceneLightAnimation[SKY_ANIMATION_NAME].speed = 1;
            m_sceneLightAnimation.Play();
            m_screenLightning.SetActive(true);
        }
        else
        {
            // Restoring starts from the clip's end at speed -1, so the same clip plays backwards
            // to its first frame.
            m_sceneLightAnimation[SKY_ANIMATION_NAME].time = m_sceneLightAnimation[SKY_ANIMATION_NAME].clip.length;
            m_sceneLightAnimation[SKY_ANIMATION_NAME].speed = -1;
            m_sceneLightAnimation.Play();
            m_screenLightning.SetActive(false);
        }



    }

    public void SetStoryEnd()
    {
        // A story that finished before the battle ended goes on to tick-length setup and the
        // battle start.
        if (!m_battleEnd)
        {
            SendFpsTime();
        }
        else
        {
            if (m_mode == MapBattle.MODE.TEACH_SKILL)
            {
                m_battleData.SetBattleModeToNone();
                GameControl.m_self.SetState(GameControl.GAME_STATE.GAME_RANKING);
            }
            else
            {

            }
        }
    }



    public void SetGameOver()
    {
        // Makes SetStoryEnd treat any story that ends from now on as a post-battle story.
        m_battleEnd = true;

        if (m_battleData != null)
        {
            switch (m_battleData.M_mode)
            {
                case BattleData.BATTLE_MODE.PVE:

                    if (User.m_battleConfigData != null)
                    {
                        User.m_battleConfigData.SaveSetting();
                    }

                    // The save and story step runs only for a battle result equal to 0.
                    if (m_battleData.m_battleResult == 0)
                    {

                        if (!PlayStory(true))
                        {

                        }
                    }
                    break;

                case BattleData.BATTLE_MODE.SKILL_TEACH:
                    if (!PlayStory(true))
                    {
                        m_battleData.SetBattleModeToNone();

                    }

                    break;
                case BattleData.BATTLE_MODE.DEMO:
                    // The demo ends after the same delay that is used for skill completion.
                    StartCoroutine(EndDemo(m_skillEndWaitTime));

                    break;
                case BattleData.BATTLE_MODE.PVP:

                    if (User.m_battleConfigData != null)
                    {
                        User.m_battleConfigData.SaveSetting();
                    }

                    m_battleData.SetBattleModeToNone();

                    break;
            }
        }
    }

    public void GotoMianMenu()
    {
        m_isGetTime = false;
        GameControl.m_self.SetState(GameControl.GAME_STATE.GAME_RANKING);
    }

    public bool IsDemoSkillStory(bool isPlayer, bool isSkillEnd, int count)
    {
        bool isUseStory = false;
        // Records which side and which phase the story belongs to, so that EndDemoStory can resume
        // the right tank later.
        m_isPlayerSkillStory = isPlayer;
        m_skillEndStoryState = isSkillEnd;
        m_demoStoryId = GetSkillEndStory(count);
        // GetSkillEndStory returns -1 when no id is found, so only positive ids count as a story
        // to play.
        if (m_demoStoryId > 0)
        {
            PlayDemoStory(m_demoStoryId, isSkillEnd);
            isUseStory = true;
            Debug.Log("story id : " + m_demoStoryId);
        }
        return isUseStory;
    }

    public void PlayTeachSkillStory()
    {
        m_isPlayerSkillStory = true;
        PlayDemoStory(100005, false);
    }

    public void EndDemoStory()
    {
        // For a story at skill end, the skill is marked done unless this is the final demo story.
        // For a story before the skill, the side that asked for it is told its skill may go ahead.
        if (m_skillEndStoryState)
        {
            if (m_demoStoryId == m_endDemoStoryId)
            {
            }
            else
            {
                m_isSetSkillDone = true;
            }
        }
        else
        {
            if (m_isPlayerSkillStory)
            {
                m_playerTank.SetSkillReadyOk();
            }
            else
            {
                m_enemyTank.SetSkillReadyOk();
            }
        }


    }

    public void SetGameState(GAME_STATE state)
    {
        m_gameState = state;
    }

    public GAME_STATE GetGameState()
    {
        return m_gameState;
    }

    public void EndPlayBack(GameObject button)
    {
        // Ending a replay from its button takes the same path as a normal game over.
        SetGameOver();
    }


    private IEnumerator WaitSkillEndTime(float time)
    {
        yield return new WaitForSeconds(time);
        // In demo mode the skill-use count comes from the side that is casting. The player's count
        // is used while the player tank is marked as casting, otherwise the enemy's.
        if (m_mode == MapBattle.MODE.DEMO)
        {
            int count = m_enemyTank.m_useSkillCount;
            if (m_playerTank.m_isUseSkilling)
            {
                count = m_playerTank.m_useSkillCount;
            }
            // When a story starts, m_isSetSkillDone is left for EndDemoStory to set after that
            // story.
            if (IsDemoSkillStory(m_playerTank.m_isUseSkilling, true, count))
            {

            }
            else
            {
                m_isSetSkillDone = true;
            }
        }
        else
        {
            m_isSetSkillDone = true;
        }

        if (m_playerTank.m_isUseSkilling)
        {

            // Clears the player's casting flag after the wait, so the next skill end picks its
            // side again.
            m_playerTank.m_isUseSkilling = false;
        }

    }


    private void SetTankPosition()
    {
        // Formation positions 1 to 6 are walked for each side; an empty position returns null and
        // is skipped.
        for (int count = 0; count < 6; ++count)
        {
            Tank tank = m_playerTank.GetTank(count + 1);
            if (tank != null)
            {

                TankData tankData = tank.m_tankData;
                int cellIndex = tankData.m_cellIndex;
                Transform trans = GetCellp(cellIndex, true);
                tank.transform.position = trans.position;
                TankAI ai = tank.m_tankAI;
                ai.SetCell(trans.gameObject);

                // Links cell and position both ways: the cell remembers its tank's position, and
                // the position array points at the cell's object, replacing the empty arrays made
                // in Awake.
                m_playerAttackedCells[cellIndex - 1].m_tankPosition = tankData.m_position;
                m_playerCellObjs[tankData.m_position - 1] = m_playerAttackedCells[cellIndex - 1].gameObject;
            }

        }

        for (int count = 0; count < 6; ++count)
        {
            Tank tank = m_enemyTank.GetTank(count + 1);
            if (tank != null)
            {
                TankData tankData = tank.m_tankData;
                int cellIndex = tankData.m_cellIndex;
                Transform trans = GetCellp(cellIndex, false);
                tank.transform.position = trans.position;
                TankAI ai = tank.m_tankAI;
                ai.SetCell(trans.gameObject);

                m_enemyAttackedCells[cellIndex - 1].m_tankPosition = tankData.m_position;
                m_enemyCellObjs[tankData.m_position - 1] = m_enemyAttackedCells[cellIndex - 1].gameObject;
            }
        }
    }

    void Awake()
    {
        SetGameState(GAME_STATE.REDAY);

        // Each scene starts in NOMAL; the battle data found below may switch it to DEMO,
        // TEACH_SKILL or PLAY_BACK.
        SetMode(MODE.NOMAL);

        m_gameEvent = GameEventList.GetInStanceObj();
        // The reply is matched by method name, so ReQuestFpsTime must keep this name and
        // signature.
        NetworkUtil.RegisterResponseMethod(NET_COMMAND.BATTLE_FPS_TIME_RESPONSE, this, "ReQuestFpsTime");

        thisTransfrom = this.transform;


        m_enemyPosition = thisTransfrom.FindChild("Enemy");
        m_playerPosition = thisTransfrom.FindChild("Player");

        // The cell anchor prefabs must be instantiated before any GetCellp call, because that
        // lookup searches for their "(Clone)" names.
        GameObject playerPrb = Instantiate(m_playerCellsFab, m_playerPosition.position, m_playerPosition.rotation) as GameObject;
        playerPrb.transform.parent = m_playerPosition;

        GameObject enemyPrb = Instantiate(m_enemyCellsFab, m_enemyPosition.position, m_enemyPosition.rotation) as GameObject;
        enemyPrb.transform.parent = m_enemyPosition;


        m_playerAttackedCells = new Cell[6];
        m_enemyAttackedCells = new Cell[6];
        m_playerCellObjs = new GameObject[6];
        m_enemyCellObjs = new GameObject[6];

        for (int count = 0; count < 6; ++count)
        {
            // One Cell is placed at the local origin of each anchor and numbered 1 to 6 to match
            // its anchor.
            GameObject cellPrb = Instantiate(m_cellFab) as GameObject;
            cellPrb.transform.parent = GetCellp(count + 1, true);
            cellPrb.transform.localPosition = Vector3.zero;
            m_playerAttackedCells[count] = cellPrb.GetComponent<Cell>();
            m_playerAttackedCells[count].m_index = count + 1;



        }

        for (int count = 0; count < 6; ++count)
        {
            GameObject cellPrb = Instantiate(m_cellFab) as GameObject;
            cellPrb.transform.parent = GetCellp(count + 1, false);
            cellPrb.transform.localPosition = Vector3.zero;
            m_enemyAttackedCells[count] = cellPrb.GetComponent<Cell>();
            m_enemyAttackedCells[count].m_index = count + 1;



        }

        // Both sides are initialised before any battle data is loaded into them.
        m_playerTank.Init();
        m_enemyTank.Init();

        if (CONFIG.CLOSE_NET_WORK)
        {
            RandomUtil.Init();
            User.Init();
            BattleData.GetInstance();
        }
        GameObject battleDataGo = GameObject.FindWithTag("BattleData");
        bool isNoOffline = false;
        // With networking on, battle data is used only when an object tagged BattleData exists in
        // the scene. With networking off it is always used, after the singletons above are
        // created.
        if (battleDataGo != null && !CONFIG.CLOSE_NET_WORK)
        {
            isNoOffline = true;
        }

        if (CONFIG.CLOSE_NET_WORK)
        {
            isNoOffline = true;
        }

        if (isNoOffline)
        {

            m_battleData = battleDataGo.GetComponent<BattleData>();
            if (m_battleData.M_mode == BattleData.BATTLE_MODE.DEMO)
            {

                GameObject.FindWithTag("UICamera3d").camera.enabled = false;
                SetMode(MODE.DEMO);
                // A demo reseeds the game random generator with the fixed seed, so every run of
                // the demo makes the same random choices.
                RandomUtil.s_gameRandom.SetData(RandomUtil.SEED);

                m_2dCamera.camera.enabled = false;
            }
            else
            {

                if (m_battleData.M_mode == BattleData.BATTLE_MODE.SKILL_TEACH)
                {
                    SetMode(MODE.TEACH_SKILL);
                }
                if (!CONFIG.CLOSE_NET_WORK)
                {
                    LoadServerData();
                }


            }
        }
        else
        {
            // Without battle data, a debug flag can still load local tank data for the player side
            // only; the random generator is initialised in either case.
            if (DEBUG_TRACE.GAME_USE_LOCAL_TANK_DATA)
            {

                if (battleDataGo != null)
                {
                    m_battleData = battleDataGo.GetComponent<BattleData>();

                    if (m_battleData != null)
                    {
                        m_battleData.LoadLocalTankData();
                        m_playerTank.LoadServerData(m_battleData);
                    }
                }
            }



            RandomUtil.Init();
        }




        // Tanks are activated before SetTankPosition so that GetTank can return them for
        // placement.
        m_playerTank.SetActiveTank();

        m_enemyTank.SetActiveTank();


        SetTankPosition();

        TankSkill.s_isPlaySkill = false;

        s_isGamePause = false;


        // The battle camera component sits on the parent of the main camera.
        m_battleCamera = Camera.main.transform.parent.GetComponent<BattleCamera>();
        m_builtBuffer = BuiltBuffers.GetInstance();


    }

    void Start()
    {
        // Initial value shown before the first timer update.
        m_battleTime = 40;
        m_isLog = true;

        m_sceneLightAnimation = m_mainLight.animation;

        // Teaching mode uses its own intro index, or 1 when offline; every other mode uses intro
        // 2.
        if (m_battleData.M_mode == BattleData.BATTLE_MODE.SKILL_TEACH)
        {
            if (CONFIG.CLOSE_NET_WORK)
            {
                m_battleCamera.PlayComeinAnimation(1);
            }
            else
            {
                m_battleCamera.PlayComeinAnimation(m_battleData.m_teachModeIndex);
                Camera.main.transform.parent.animation.Play(CONST_DATA.BATTLE_ANIMATION_NAMES[m_battleData.m_teachModeIndex]);

            }
        }
        else
        {
            m_battleCamera.PlayComeinAnimation(2);
        }
        // The end button is shown only during a replay, and clicking it calls SetGameOver.
        if (m_battleData.m_isPlayBack && m_planBackEndbutton != null)
        {
            m_planBackEndbutton.gameObject.SetActive(true);

            UILabel label = m_planBackEndbutton.transform.FindChild("Label").GetComponent<UILabel>();
            
            UIEventListener.Get(m_planBackEndbutton.gameObject).onClick = EndPlayBack;
        }


        // The exit button appears only when networking is switched off, and it loads the debug
        // configuration scene.
        if (CONFIG.CLOSE_NET_WORK && m_exitDemo != null)
        {
            m_exitDemo.gameObject.SetActive(true);
            UIEventListener.Get(m_exitDemo.gameObject).onClick = ExitDemo;
        }
    }

    void Update()
    {


        if (m_isLog)
        {

            m_isLog = false;
            Debug.Log("map battle update");
        }


        if (m_isFpsCount)
        {
            m_fpsCountTime += Time.deltaTime;
            ++m_fpsCount;
            // After m_fpsMaxCount frames the average is computed once and the tick-length setup
            // continues.
            if (m_fpsCount >= m_fpsMaxCount)
            {
                m_isFpsCount = false;
                CountFps(false);
            }


        }

        // The countdown runs only in normal and replay modes, and only during combat while no
        // skill is playing.
        if (m_mode == MODE.NOMAL || m_mode == MODE.PLAY_BACK)
        {
            if (TankLeader.s_isBattle && !TankSkill.s_isPlaySkill)
            {
                m_battleTickTime -= CONFIG.GetDelTime();
                if (m_battleTickTime <= 0)
                {
                    // ProBattleTimeOutResult clears TankLeader.s_isBattle, so this branch stops
                    // running after it has fired once.
                    ProBattleTimeOutResult();
                }
                else
                {
                    m_battleTime = Util.ToGameTime(m_battleTickTime);
                }

                if (m_battleTimeLabel != null)
                {
                    // The label shows the remaining time in whole units, with any fraction cut
                    // off.
                    m_battleTimeLabel.text = string.Empty + (int)m_battleTime;
                }
            }
        }


        if (m_isResume)
        {
            m_isResume = false;
            ResumeGame();
        }
        // Set by WaitSkillEndTime or EndDemoStory; clearing TankSkill.s_isPlaySkill here restarts
        // the countdown above.
        if (m_isSetSkillDone)
        {
            if (m_playerTank.m_isTeachUseSkillEndAfter)
            {
                m_playerTank.m_isTeachUseSkillEndAfter = false;

                m_playerTank.m_isTeachUseSkill = false;
                m_playerTank.TeachSkillUseEndAction();
            }
            m_isSetSkillDone = false;
            TankSkill.s_isPlaySkill = false;
        }
        // The event list is ticked first, then both tanks, then their buffs, then the built
        // buffers.
        m_gameEvent.Tick();
        m_playerTank.Tick();
        m_enemyTank.Tick();
        m_playerTank.BuffTick();
        m_enemyTank.BuffTick();

        m_builtBuffer.Tick();

        // The flag is reset at the end of each frame, so it covers at most one frame.
        BuffManager.m_isSkillUpdateTime = false;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("application pause");
    }
    void OnApplicationFocus()
    {
        // Each call switches the pause flag, and every second call asks Update to resume the game
        // on the next frame.
        if (m_isPause)
        {
            m_isPause = false;
            m_isResume = true;
        }
        else
        {
            m_isPause = true;
        }
        Debug.Log("application focus");

    }


    private void LoadServerData()
    {
        m_playerTank.LoadServerData(m_battleData);
        m_enemyTank.LoadServerData(m_battleData);
        // A replay switches the mode here, after the tank data has been loaded.
        if (m_battleData.m_isPlayBack)
        {
            SetMode(MapBattle.MODE.PLAY_BACK);
        }
        if (m_mode == MODE.PLAY_BACK)
        {
            // In a replay only one side plays the recorded skill events; the flag chooses which
            // side gets them and turns off the other.
            if (BattleData.GetInstance().m_playBackUserAttack)
            {
                m_playerTank.m_isPlayBackUseSkill = true;
                m_enemyTank.m_isPlayBackUseSkill = false;
                m_playerTank.m_playBackSkillMaxIndex = m_battleData.m_playerSkillEvents.Length;
                m_playerTank.m_playBackSkills = m_battleData.m_playerSkillEvents;
            }
            else
            {
                m_enemyTank.m_playBackSkillMaxIndex = m_battleData.m_playerSkillEvents.Length;
                m_enemyTank.m_playBackSkills = m_battleData.m_playerSkillEvents;
                m_enemyTank.m_isPlayBackUseSkill = true;
                m_playerTank.m_isPlayBackUseSkill = false;
            }

        }
    }




    /// <summary>
    /// 处理端游戏时间结束战果
    /// </summary>
    private void ProBattleTimeOutResult()
    {
        if (TankLeader.s_isBattle)
        {
            // Remaining tank counts decide the result; for example, 3 player tanks against 2 enemy
            // tanks gives PLAYER_WIN.
            int playerTankNum = m_playerTank.GetTankNumber();
            int enemyTankNum = m_enemyTank.GetTankNumber();

            int result = 0;
            if (playerTankNum > enemyTankNum)
            {
                result = (int)BattleData.BATTLE_RESULT.PLAYER_WIN;
            }
            else if (playerTankNum < enemyTankNum)
            {
                result = (int)BattleData.BATTLE_RESULT.PLAYER_LOSE;
            }
            else if (playerTankNum == enemyTankNum)
            {
                result = (int)BattleData.BATTLE_RESULT.DRAW;
            }
            // Stops combat, which also stops the Update countdown.
            TankLeader.s_isBattle = false;
            TankLeader.s_isCountFps = false;

            if (CONFIG.CLOSE_NET_WORK)
            {
                m_playerTank.ShowBattleResult(result);
            }
            else
            {
                // In online normal battles the server receives the result; offline and in other
                // modes the player tank shows it directly.
                if (m_mode == MODE.NOMAL)
                {
                    GameEventList.SendBattleOrder(result, true);
                }
                else
                {
                    m_playerTank.ShowBattleResult(result);
                }
            }

        }
    }

    private void ResumeGame()
    {
    }

    private void SendFpsTime()
    {
        // Offline, or in any mode other than normal, the locally measured tick is used. A replay
        // instead uses its recorded tick so that the replay runs at the recorded timing.
        if (CONFIG.CLOSE_NET_WORK || m_mode != MODE.NOMAL)
        {
            if (m_mode == MODE.PLAY_BACK)
            {
                m_fpsTime = m_battleData.m_tickTime;
            }
            CONFIG.SetDelTime(m_fpsTime);
            StartGame();
        }
        else
        {
            m_isSenddataState = true;

            Netcmd_gameFpsTime getFpsTime;

            getFpsTime = new Netcmd_gameFpsTime();
            getFpsTime.tickTime = m_fpsTime;

            // The game starts only after the server replies, through ReQuestFpsTime.
            NetworkUtil.SendData(new NetworkRequestData(NET_COMMAND.BATTLE_FPS_TIME, SERVER_TYPE.ROOM, getFpsTime, true, ResStrData.GetString(ResTextType.CONNECTING), ResStrData.GetString(ResStr_Index.ST_MESSAGE_NETERROR_TICK), NET_ACTION_STATE.RETURN_LOGIN));
        }
    }

    private void ReQuestFpsTime(JsonData data)
    {
        m_isSenddataState = false;
        int code = NetworkUtil.GetResCode(data);

        // A code of 0 means the server accepted; the game then uses the tick length the server
        // returned, not the one measured locally.
        if (code == 0)
        {
            m_fpsTime = JsonUtil.GetKeyToInt(data, "tickTime");
            CONFIG.SetDelTime(m_fpsTime);
            StartGame();
        }
        else
        {
            NetworkUtil.ProDataOutSync(NET_COMMAND.BATTLE_FPS_TIME_RESPONSE);
        }
    }

    private IEnumerator WaitScreenNoisePaitical(float time)
    {
        yield return new WaitForSeconds(time);

    }

    private void StartGame()
    {
        // The game moves from REDAY to BATTLE only after the tick length has been set.
        SetGameState(GAME_STATE.BATTLE);
        m_playerTank.StartGame();
        m_enemyTank.StartGame();

        if (m_battleData.M_mode == BattleData.BATTLE_MODE.SKILL_TEACH)
        {

        }



    }

    private bool PlayStory(bool end)
    {
        bool isUseStory = false;
        if (m_battleData == null)
        {
            return false;
        }
        return isUseStory;
    }

    /// <summary>
    /// GetStory receives the phase (before or at the end of a skill) and the skill-use count of the
    /// chosen side.
    /// </summary>
    private int GetSkillEndStory(int count)
    {
        int storyId = -1;
        if (m_isPlayerSkillStory)
        {
            storyId = m_playerTank.m_demoData.GetStory(m_skillEndStoryState, count);
        }
        else
        {
            storyId = m_enemyTank.m_demoData.GetStory(m_skillEndStoryState, count);
        }
        return storyId;
    }

    private void PlayDemoStory(int storyId, bool isEnd)
    {
        // Only the phase of the requested story is recorded.
        m_skillEndStoryState = isEnd;
    }

    private void SetMode(MODE mode)
    {
        m_mode = mode;
    }

    private IEnumerator EndDemo(float time)
    {
        yield return new WaitForSeconds(time);
    }

    private void ExitDemo(GameObject gb)
    {
        Application.LoadLevel("DebugConfig");
    }
}

/// <summary>
/// Cell of a formation that SetDisplayAttack marks; the centre cell is 1.
/// </summary>
public enum PLAYER_FORMATION
{
    Center = 1,
}
