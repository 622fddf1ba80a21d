/*
 * A MonoBehaviour that drives one battle unit through a state machine. setState enters a state by
 * playing its animation and doing that state's work. Tick advances the NOMAL and HURT states by
 * filling a ready timer until an attack can fire. Awake builds the model, gun points, skill
 * objects and bullet prefab, and links the unit to its own and the enemy TankLeader1 found on the
 * parent; Start sets animation wrap modes, and the first Tick begins the WALK entry. Each
 * animation schedules ProAnimationDone, which sends ATTACK and HURT back to NOMAL or on to DEAD,
 * and the static m_deadCount shared by all tanks decides when GameOver runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;


public class Tank : MonoBehaviour
{
    /// <summary>
    /// Clip names looked up in m_animationTarget. Start and PlayAnimation index the animation by
    /// these names, so each clip they use must exist on the model or the lookup throws; only the
    /// ready clip is checked first, in PlayReadyAnimation.
    /// </summary>
    public const string ANIMATION_NOMAL = "idle01";
    public const string ANIMATION_WALK = "walk01";
    public const string ANIMAITON_RUN = "walk02";
    public const string ANIMATION_HURT = "hurt01";
    public const string ANIMATION_ATTACK = "skill02";
    public const string ANIMATION_SKILL = "skill01";
    public const string ANIMATION_DIE = "die01";
    public const string ANIMATION_READY = "ready";

    public const bool DEBUG_ANIMATION = false;
    /// <summary>
    /// Child names under the prefab model's gun path: Tar_att holds the gun muzzles (or is the
    /// single muzzle), and Tar_skill gives the point skills fire from.
    /// </summary>
    private const string ATTACK_HIT = "Tar_att";
    private const string SKILL_HIT = "Tar_skill";

    private const float m_minDistance = 50; //出本门点距离
    private const float m_maxDistance = 200; //出本门点距离
    private const float m_moveTime = 4.5f;// 动画移动时间

    public TankData m_tankData;
    public GameObject m_tankEditobj;
    public TankAI m_tankAI;
    public Transform m_leftUI;
    public Transform m_rightUI;
    public GameObject m_box;

    public static bool m_isLastAttack;   //最后攻击
    /// <summary>
    /// Shared by every Tank. setState increments it when a tank dies while its side has lost, and
    /// ProAnimationDone decrements it as those death animations finish; GameOver runs when it
    /// returns to 0. Each tank's Awake zeroes it.
    /// </summary>
    public static int m_deadCount;       //死去单位的数量

    public GameObject m_waveFab;
    public GameObject m_tankDeadBombFab;
    public GameObject m_bossFab;
    public GameObject m_tankUIFab;
    public GameObject m_tankBossUIFab;

    private Transform thisTransform; //效率考虑存储tans
    /// <summary>
    /// Muzzle transforms, one per gun; index 0 is the default attack point and MakeBall spawns at
    /// m_gunIndex.
    /// </summary>
    private Transform[] m_gunTr; //物体坐标
    private Transform m_skillAttackTr;
    private int m_gunCount = 0;      // gun数量
    private int m_gunIndex = 0;      // gun 当前下标
    private Transform m_hurtTransform;
    private TankUI m_tankUI;

    /// <summary>
    /// setState has no case for DEAD_BEFOR, so entering it only records the state.
    /// </summary>
    public enum TANK_STATE
    {
        NOMAL = 0,
        ATTACK = 1,
        HURT = 2,
        DEAD = 3,
        WALK = 4,
        SKILL = 5,
        READY = 6,  // 出场动画
        DEAD_BEFOR = 7,
    }

    private TANK_STATE m_state = TANK_STATE.NOMAL; //当前状态

    private TankLeader1 m_enemyTankLader; 
    private TankLeader1 m_selfTankLader; 


    /// <summary>
    /// Holds the target's m_tankData.m_position as returned by getAttackIndex, not a cell index; -1
    /// means no living target.
    /// </summary>
    private int m_attackPosition; //攻击目标

    /// <summary>
    /// The show object is a child of this tank and the data object a child of the show object, so
    /// both move and deactivate with the tank.
    /// </summary>
    private GameObject m_skillObj;                // 技能实例
    private GameObject m_skillDataObj;            //技能数据
    private TankSkill m_skill;                    // 技能脚本
    private SkillData m_skillData;                //技能脚本

    /// <summary>
    /// Per-instance flag set when this tank dies while its side has lost; only then does its death
    /// animation count down m_deadCount.
    /// </summary>
    private bool m_isGameEndState = false;        // 标签游戏终止状态这

    private float m_startDistance;      //单位出本本门点到位置的平移的量

    private TweenPosition m_tween;      //移动入场的动画

    /// <summary>
    /// Set in Start so the first Tick switches to WALK and starts the entry tween.
    /// </summary>
    private bool m_isFirstUpdate = false;

    private HandPostion m_handPostion;
    private GameObject m_tankModeObj;
    private Transform m_turretTransform;

    /// <summary>
    /// Set in StartGame before entering NOMAL; until then NOMAL never asks the AI to move.
    /// </summary>
    private bool m_isStartGame = false;  //0游戏是否开始
    /// <summary>
    /// Incremented on each ATTACK; NOMAL moves only when this is a multiple of m_redayContCanMove.
    /// </summary>
    private int m_readyAttackCount = 0;   //ai回合量

    private bool m_isAiRoateOk = false;   //ai控制坦克旋转状态

    private bool m_isUseAiMove;// 是否使用ai进行平移

    private int m_gunPower = 0; //蓄力时ai给的炮弹的威力

    private int m_lastGunPower;  //shangc 一次威力

    private Transform m_waveTR;  //波浪下层的transfrom

    /// <summary>
    /// The own side's manager feeds the buff part of the crit and miss percentages.
    /// </summary>
    private BuffManager m_buffManager;   //buff 管理器
    private BuffManager m_enemyBuffManager;   //敌方的buff 管理器

    /// <summary>
    /// Tick-mode replacement for the AnimationDone wait: Tick adds CONFIG.GetDelTime steps until
    /// the max, then calls ProAnimationDone.
    /// </summary>
    private bool m_isAmWaitTime = false;
    private int m_amWaitTimeCount = 0;
    private int m_amWaitTimeMaxCount = 0;

    /// <summary>
    /// Tick-mode counter that restarts ProSingeAttack once it reaches its max.
    /// </summary>
    private bool m_isGunWaitTime = false;
    private int m_gunWaitTimeCount = 0;
    private int m_gunWaitTimeMaxCount;

    /// <summary>
    /// 死亡技能支援
    /// </summary>
    private bool m_deadSkillAttack = false;

    /// <summary>
    /// Model prefab cached so Awake loads it only when it is not already assigned.
    /// </summary>
    private GameObject m_tankFab;

    public Animation m_animationTarget;

    /// <summary>
    /// Records the state, plays the matching animation (which schedules ProAnimationDone for that
    /// clip's length) and does the state's one-time work. Nothing here checks the previous state,
    /// so callers decide which moves are allowed, and calling it again re-enters the same state.
    /// </summary>
    public void setState(TANK_STATE state)
    {
        m_state = state;
        switch (m_state)
        {
            case TANK_STATE.NOMAL:
                PlayAnimation(ANIMATION_NOMAL);
                // AI movement only after StartGame and once the AI reports its previous step
                // finished.
                if (m_isStartGame && m_tankAI != null && m_tankAI.IsAIFinish())
                {
                   
                    // Move type 3 never moves. Otherwise the tank moves on every
                    // m_redayContCanMove-th attack count: with 2, counts 0, 2 and 4 move while 1
                    // and 3 only retarget. m_redayContCanMove must be nonzero or the modulo
                    // throws.
                    if (m_tankData.m_moveAIType != 3 && m_readyAttackCount % m_tankData.m_redayContCanMove == 0)
                    {
                        //移动找到攻击目标开始移动
                        m_attackPosition = getAttackIndex();
                        // A -1 target means no living enemy, so the tank stays put.
                        if (m_attackPosition >= 0)
                        {
                            m_tankAI.RunMove(true);
                        } 
                    }
                    else
                    {
                        //计算目标 目标移动中
                        m_attackPosition = getAttackIndex();
                    }
                }
                break;
            case TANK_STATE.ATTACK:
                // Counted when the attack starts, so the following NOMAL sees the new total.
                m_readyAttackCount++;
                
                PlayAnimation(ANIMATION_ATTACK);
                if( m_tankAI != null)
                {
                    m_tankAI.StopMove();
                    m_tankAI.AutoFaceToAttackObj(getAttackVector3());
                }

                // The volley restarts from the first gun; ProSingeAttack steps m_gunIndex through
                // all m_gunCount guns.
                m_gunIndex = 0;
                StartCoroutine("ProSingeAttack", m_tankData.m_gunIntervalTime);

                break;
            case TANK_STATE.SKILL:
                // Target recomputed right before use; UseSkill receives -1 when no living enemy is
                // found.
                m_attackPosition = getAttackIndex();
                PlayAnimation(ANIMATION_SKILL);
                if (m_tankAI != null)
                {
                    m_tankAI.StopMove();
                    m_tankAI.AutoFaceToAttackObj(getAttackVector3());
                }
                m_skill.UseSkill(m_attackPosition);
                break;
            case TANK_STATE.HURT:
                if (m_tankAI != null)
                {
                    m_tankAI.StopMove();
                }
                PlayAnimation(ANIMATION_HURT);
                break;
            case TANK_STATE.DEAD:
                // The explosion is spawned at the tank's pose without a parent, so deactivating
                // the tank later does not remove it.
                GameObject deadFx = (GameObject)GameObject.Instantiate(m_tankDeadBombFab, thisTransform.position, thisTransform.rotation);
                if (m_tankAI != null)
                {
                    m_tankAI.StopMove();
                }
                PlayAnimation(ANIMATION_DIE);
                // Only deaths on a side that has lost are counted. Each counted tank sets its own
                // game-end flag, and the camera shakes except in the skill-teach and demo modes.
                bool isLose = m_selfTankLader.isLose();//是否是输
                if (isLose)
                {
                    m_deadCount++;
                    if (!m_isGameEndState)
                    {
                        m_isGameEndState = true;
                        if ( BattleData.GetInstance().M_mode != BattleData.BATTLE_MODE.SKILL_TEACH && BattleData.GetInstance().M_mode != BattleData.BATTLE_MODE.DEMO)
                        {
                            Camera.main.animation.Play("shake");
                        }
                    }
                }
                break;
            case TANK_STATE.WALK:
                PlayAnimation(ANIMATION_WALK);

                // Entry start offset along local forward: players start ahead of their slot,
                // enemies behind. Example: a distance of 120 and a slot at local z 10 give a
                // player tween from z 130 to z 10, with the end y forced to 0.
                m_startDistance = UnityEngine.Random.Range(m_minDistance, m_maxDistance);
                Vector3 tmpPosition;
                if (m_tankData.m_isPlayer)
                {
                    tmpPosition = thisTransform.localPosition + Vector3.forward * m_startDistance;
                }
                else
                {
                    m_startDistance = -m_startDistance;
                    tmpPosition = thisTransform.localPosition + Vector3.forward * m_startDistance;
                }
                m_tween.from = tmpPosition;
                m_tween.to = new Vector3(thisTransform.localPosition.x, 0, thisTransform.localPosition.z);
                m_tween.duration = m_moveTime;
                m_tween.Play();
                break;
            case TANK_STATE.READY:
                PlayAnimation(ANIMATION_READY);
                break;
        }
    }


    /// <summary>
    /// Applies a hit whose amount is multiplied by 100 before leaving HP, and returns the unscaled
    /// amount; a miss still shows 0 on the UI. The unit count is HP divided by per-unit HP, rounded
    /// up: HP 1000, single HP 300 and ap 2 give HP 800 and a count of 800/300 = 2, plus 1 for the
    /// remainder = 3. HP is clamped at 0, and reaching it enters DEAD once.
    /// </summary>
    public int hurt(int ap, int attackType, bool isCritAttack, bool isMiss)
    {
        int lastHp = 0;
        if (isMiss)
        {
            m_tankUI.DecHpUI(lastHp, attackType, isMiss, isCritAttack);
        }
        else
        {
            lastHp = ap;
            m_tankUI.DecHpUI(lastHp, attackType, isMiss, isCritAttack);
            m_tankData.m_hp -= lastHp * 100;
            if (m_tankData.m_hp > 0)
            {
                m_tankData.m_number = m_tankData.m_hp / m_tankData.m_singleHp;
                if (m_tankData.m_hp % m_tankData.m_singleHp > 0)
                {
                    m_tankData.m_number++;
                }
            }
            else
            {
                m_tankData.m_hp = 0;
            }
        }
        if (m_tankData.m_hp <= 0 && m_state != TANK_STATE.DEAD)
        {
            setState(TANK_STATE.DEAD);
        }
        return lastHp;
    }

    /// <summary>
    /// Heals by hp, capped at m_maxHp; the UI receives the negative amount with attack type 1. The
    /// unit count is not recomputed here.
    /// </summary>
    public void Repair(int hp)
    {
        m_tankData.m_hp += hp;
        if (m_tankData.m_hp >= m_tankData.m_maxHp)
        {
            m_tankData.m_hp = m_tankData.m_maxHp;
        }
        m_tankUI.DecHpUI(-hp, 1, false, false);
    }

    /// <summary>
    /// Subtracts ap straight from HP, with no scaling unlike hurt, and returns it; an ap of 0 only
    /// shows a zero on the UI.
    /// </summary>
    public int SetHurt(int ap, int attackType, bool isCritAttack, bool isMiss)
    {
        int lastHp = 0;
        if (ap == 0)
        {
            m_tankUI.DecHpUI(0f, attackType, isMiss, isCritAttack);
        }
        else
        {
            //显示UI
            m_tankUI.DecHpUI(ap, attackType, isMiss, isCritAttack);
            m_tankData.m_hp -= ap;
            lastHp = ap;
            // The count is HP divided by single HP, truncated. When that is 0 or less it becomes 0
            // only at exactly zero HP and 1 otherwise: HP 250 with single HP 300 gives 0, then 1.
            m_tankData.m_number = m_tankData.m_hp / m_tankData.m_singleHp;
            if (m_tankData.m_number <= 0)
            {
                if (m_tankData.m_hp == 0)
                {
                    m_tankData.m_number = 0;
                }
                else
                {
                    m_tankData.m_number = 1;
                }
            }
        }
        
        // State changes only from NOMAL. A hit during ATTACK, SKILL or HURT leaves the state
        // alone, and Tick or ProAnimationDone sees the lower HP later. A killing hit records
        // whether attackType was 1 before entering DEAD.
        if (m_state == TANK_STATE.NOMAL)
        {
            if (m_tankData.m_hp > 0)
            {
                setState(TANK_STATE.HURT);
            }
            else
            {
                if (attackType == 1)
                {
                    m_deadSkillAttack = true;
                }
                else
                {
                    m_deadSkillAttack = false;
                }
                setState(TANK_STATE.DEAD);
            }
        }

        return lastHp;
    }


    /// <summary>
    /// 计算所有的伤害值辅助攻击
    /// </summary>
    /// <param name="ap"></param>
    /// <param name="attckType"></param>
    /// <returns></returns>
    public int GetHurt(int ap, int attckType,bool isCritAttack)
    {
        // Only computes: rolls a miss and returns what getAttackDecHp gives, or 0 on a miss. HP is
        // not changed here.
        int lastHp = 0;
        bool isMiss = IsMiss();
        if (!isMiss)
        {
            lastHp = getAttackDecHp(ap, attckType, isMiss, isCritAttack);
        }
        return lastHp;
    }


    public TANK_STATE GetState()
    {
        return m_state;
    }

    public Vector3 GetHirVecotr3()
    {
        // Aim point for incoming fire; the model must have a Tar_hurt child.
        return m_hurtTransform.position;
    }

    public Vector3 GetAttackVecotr3()
    {
        // First muzzle only.
        return m_gunTr[0].position;
    }


    public Vector3 GetSkillAttackVecotr3()
    {
        // Assigned only on the prefab-model path in Awake; with a Tank3dData model this transform
        // is not set.
        return m_skillAttackTr.position;
    }

    public bool IsCanUseSkill()
    {
        // True only when the tank has a skill, is not dead, and the skill itself reports ready.
        bool isCanUse = false;

        if (isHaveUseSkill() && m_skill.IsCanUseSkill())
        {
            isCanUse = true;
        }
        return isCanUse;   
    }

    public bool isHaveUseSkill()
    {
        bool isHave = false;
        if (m_skill != null && m_state != TANK_STATE.DEAD)
        {
            isHave = true;
        }
        return isHave;
    }

    public void MoveDone()
    {
        // The static TankLeader.s_isCountFps makes this fire once across all tanks: the first call
        // turns on FPS counting on the map tagged Map.
        if (!TankLeader.s_isCountFps)
        {

            TankLeader.s_isCountFps = true;
            MapBatlle1 mapTr1 = GameObject.FindWithTag("Map").GetComponent<MapBatlle1>();
            mapTr1.CountFps(true);
        }
    }

    public void StopAllAnimation()
    {
        m_animationTarget.Stop();
    }

    /// <summary>
    /// 计算攻击坦克下标
    /// </summary>
    /// <returns></returns>
    public int ProAttackIndex()
    {
        // Refreshes and stores the target, so the next attack and getAttackVector3 use it.
        m_attackPosition = getAttackIndex();
       return m_attackPosition;
    }

    public Vector3 getAttackVector3()
    {
        // Aims at the target tank's hurt point. If no tank stands at m_attackPosition, it uses the
        // map cell with that index on the enemy side (!m_isPlayer). Without an enemy leader it
        // returns this tank's own position.
        Vector3 endVector = Vector3.zero;
        if(m_enemyTankLader == null)
        {
            Debug.Log("ERROR: tank enemy ledaer is null");
        }
        if (m_enemyTankLader != null)
        {
            if (m_enemyTankLader != null)
            {
                Tank tmpTank = m_enemyTankLader.GetTank(m_attackPosition);
                if (tmpTank != null)
                {
                    endVector = tmpTank.GetHirVecotr3();
                }
                else
                {
                    GameObject mapObj = GameObject.FindWithTag("Map");
                    endVector = mapObj.GetComponent<MapBatlle1>().GetCellPosition(m_attackPosition, !m_tankData.m_isPlayer).transform.position;
                }
            }
        }
        else
        {
            endVector = thisTransform.position;
        }
        return endVector;
    }

    public SkillData GetTankSkillData()
    {
        return m_skillData;
    }

    public TankSkill GetTankSkill()
    {
        return m_skill;
    }


    public void SetSkillDone()
    {
        // The state is NOMAL while the leader's SkillEnd runs. Afterwards the tank settles into
        // NOMAL again, or into DEAD if HP ran out during the skill.
        setState(TANK_STATE.NOMAL);
        m_selfTankLader.SkillEnd();
        if (m_tankData.m_hp > 0)
        {
            setState(TANK_STATE.NOMAL);
        }
        else
        {
            setState(TANK_STATE.DEAD);
        }
    }


    //开始游戏
    public void StartGame()
    {
        // Releases the hand placement before the battle UI appears.
        if (m_handPostion != null)
        {
            m_handPostion.LeaveHand();
        }


        // Boss tanks use the boss UI prefab and anchor. Players get the UI on the left panel and
        // enemies on the right, parented under the anchor so it follows the panel.
        GameObject objTmp =  m_tankUIFab;
        string pointName = "TankUIPosition";
        if (m_tankData.m_isBoss)
        {
            objTmp = m_tankBossUIFab;
            pointName = "TankBossUIPosition";
        }
        
        if (m_tankData.m_isPlayer)
        {
            m_leftUI.gameObject.SetActiveRecursively(true);
            Transform tmpParent = m_leftUI.FindChild(pointName);
            GameObject tmpUIObj = (GameObject)GameObject.Instantiate(objTmp, tmpParent.position, tmpParent.rotation);
            tmpUIObj.transform.parent = tmpParent;
            m_tankUI = tmpUIObj.GetComponent<TankUI>();
        }
        else
        {
            m_rightUI.gameObject.SetActiveRecursively(true);
            Transform tmpParent = m_rightUI.FindChild(pointName);
            GameObject tmpUIObj = (GameObject)GameObject.Instantiate(objTmp, tmpParent.position, tmpParent.rotation);
            m_tankUI = tmpUIObj.GetComponent<TankUI>();
            tmpUIObj.transform.parent = tmpParent;
        }
        m_tankUI.initData(m_tankData,null);
        m_tankUI.UpataUI();
        // Set before entering NOMAL so that this entry can already start AI movement.
        m_isStartGame = true;
        if (m_tankAI != null)
        {
            m_tankAI.AddRotateComment();
        }
        setState(TANK_STATE.NOMAL);
        Debug.Log("game start");
    }


    public void DisplaySkillAttackRange()
    {
        // Shows the range only for results above 0, so a -1 (no target) is skipped.
        int tmp = getAttackIndex();
        if( tmp > 0)
        {
           m_skill.DisplayAttackRange(tmp);
        }
    }


    /// <summary>
    /// Activation flag read by IsCanActive; UseSkill clears it.
    /// </summary>
    public bool m_isCanAcitve;

    public void UseSkill()
    {
        // Using the skill empties the power timer and blocks activation until SetCanActime(true)
        // is called again.
        m_tankData.m_powerCurTime = 0;
        SetCanActime(false);
        setState(TANK_STATE.SKILL);
    }

    public bool IsCanActive()
    {
        return m_isCanAcitve;
    }

    public void SetCanActime(bool canActive)
    {
        m_isCanAcitve = canActive;
    }

    public float PlayReadyAnimation()
    {
        // Returns the ready clip's length so the caller can wait, or 0 without entering READY when
        // the model has no such clip.
        float readyTime = 0f;
        if (m_animationTarget.GetClip(ANIMATION_READY) != null)
        {
            readyTime = m_animationTarget[ANIMATION_READY].length;
            setState(TANK_STATE.READY);
        }
        return readyTime;
    }


    #region MONO
    /// <summary>
    /// Order matters. The skill data prefab names the show prefab through m_showType, the parent's
    /// TankLeader1 supplies both leaders and buff managers, and the model must exist before guns,
    /// hurt point, turret and waves can be found under it. The parent must carry TankLeader1, and
    /// the enemy leader must be set and carry a BuffManager.
    /// </summary>
    void Awake()
    {
        m_tankData.ProData();
        m_isLastAttack = false;
        m_deadCount = 0;
        thisTransform = transform;

        // A skill id of 0 is replaced with skill 1, so a skill prefab still loads for units
        // without one.
        if (m_tankData.m_skill == 0)
        {
            m_tankData.m_skill = 1;  //该死随便找的一个技能
        }
        // Skill data comes from data/skill_<id>. Its m_showType then selects
        // show/skillShow_<type>, which is placed at the tank's origin and becomes the parent of
        // the data object.
        m_skillDataObj = (GameObject)GameObject.Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.SKILL, RES_TYPE.DATA, "data/skill_" + m_tankData.m_skill));
        m_skillData = m_skillDataObj.GetComponent<SkillData>();
        m_skillObj = (GameObject)GameObject.Instantiate(ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.SKILL, RES_TYPE.DATA, "show/skillShow_" + m_skillData.m_showType));
        m_skillObj.transform.parent = thisTransform;
        m_skillObj.transform.localPosition = Vector3.zero;
        m_skillObj.transform.localEulerAngles = Vector3.zero;
        m_skillDataObj.transform.parent = m_skillObj.transform;

        m_tankEditobj.SetActive(false);
        m_selfTankLader = thisTransform.parent.gameObject.GetComponent<TankLeader1>();
        m_enemyTankLader = m_selfTankLader.m_enemyLader;
        m_buffManager = m_selfTankLader.GetComponent<BuffManager>();
        m_enemyBuffManager = m_enemyTankLader.GetComponent<BuffManager>();
        if (m_enemyTankLader == null)
        {
            DEBUG_TRACE.Log("enemy lader is null tag : " + tag + "postion : " + m_tankData.m_position);
        }
        // Both the tank and its hit box are tagged by side.
        if (m_tankData.m_isPlayer)
        {
            gameObject.tag = "Player";
            m_box.tag = "Player";
            
        }
        else
        {
            gameObject.tag = "Enemy";
            m_box.tag = "Enemy";
        }

        //3d坦克
        Tank3dData tank3dModeData = GetComponent<Tank3dData>();
        // A non-empty part model name switches to the assembled Tank3dData model, so Tank3dData
        // must be present whenever a part name is set.
        if ( m_tankData.m_tankPartModeName !=null && m_tankData.m_tankPartModeName.Length > 0)
        {
            tank3dModeData.m_isUse = true;
        }


        //亲繁值对大小的影响
        float sale = 1f;
        // m_sale is a percentage of normal size: 80 gives a uniform scale of 0.8, and 100 leaves
        // the scale untouched.
        if (m_tankData.m_sale != 100)
        {
            sale = m_tankData.m_sale / 100f;
        }
        if (tank3dModeData != null && tank3dModeData.m_isUse)
        {
            m_tankData.Pro3dModeData(true);
            tank3dModeData.SetData(m_tankData.m_tankPartModeName, m_tankData.m_type,m_tankData.m_bodyType);
            tank3dModeData.Install();
            
            if (m_tankData.m_sale != 100)
            {
                tank3dModeData.m_body.localScale = new Vector3(sale, sale, sale);
            }
            m_animationTarget = tank3dModeData.m_body.animation;
            m_tankModeObj = tank3dModeData.m_body.gameObject;
            // On the assembled model, every child of the attack transform is a muzzle.
            Transform gun = tank3dModeData.GetAttackTr();
            m_gunCount = gun.childCount;
            m_gunTr = new Transform[m_gunCount];
            for (int i = 0; i < m_gunCount; i++)
            {
                m_gunTr[i] = gun.GetChild(i);
            }
            m_turretTransform = tank3dModeData.GetTurretTR();
            m_hurtTransform = m_tankModeObj.transform.FindChild("Tar_hurt");
            
        }
        else
        {

            if (m_tankFab == null)
            {
                m_tankFab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.TANK_MODE, RES_TYPE.DATA, m_tankData.m_tank3dmodeName);
            }

            m_tankModeObj = (GameObject)GameObject.Instantiate(m_tankFab, thisTransform.position, thisTransform.rotation);
            m_animationTarget = m_tankModeObj.animation;

            m_tankModeObj.transform.parent = thisTransform;
            if (m_tankData.m_sale != 100)
            {
                m_tankModeObj.transform.localScale = new Vector3(sale, sale, sale);
            }
            // On the prefab model, Tar_att under the gun path holds the muzzles as children. With
            // one child or none, Tar_att itself is the single muzzle.
            Transform gunOrg = m_tankModeObj.transform.FindChild(CONST_DATA.TANK_MODE_GUN_PATH);


            Transform gun = gunOrg.FindChild(ATTACK_HIT);


            m_gunCount = gun.childCount;
            if (m_gunCount > 1)
            {
                m_gunTr = new Transform[m_gunCount];
                for (int i = 0; i < m_gunCount; i++)
                {
                    m_gunTr[i] = gun.GetChild(i);
                }
            }
            else
            {
                m_gunCount = 1;
                m_gunTr = new Transform[1];
                m_gunTr[0] = gun;
            }
            m_skillAttackTr = gunOrg.FindChild(SKILL_HIT);
            m_hurtTransform = m_tankModeObj.transform.FindChild("Tar_hurt");
            m_turretTransform = m_tankModeObj.transform.FindChild(CONST_DATA.TANK_MODE_TURRET_PATH);
        }

        
        //波浪
        m_waveTR = m_tankModeObj.transform.FindChild("tar_wave");
        // Each child of tar_wave gets a wave effect parented to it; models without tar_wave get
        // none.
        if (m_waveTR != null)
        {
            for (int i = 0; i < m_waveTR.childCount; i++)
            {
                Transform tmp = m_waveTR.GetChild(i);

                GameObject waveOnj = (GameObject)GameObject.Instantiate(m_waveFab, tmp.position, tmp.rotation);
                waveOnj.transform.parent = tmp;
            }
        }
        
        

        m_skill = m_skillObj.GetComponent<TankSkill>();
        //设置游戏标志位
        m_isGameEndState = false;
        m_deadCount = 0;
        m_tankAI = GetComponent<TankAI>();
        if (m_tankAI != null)
        {
            Debug.Log("name = " + gameObject.name);
            // Hands the turret to the AI. This reads tank3dModeData, so Tank3dData must be present
            // whenever a TankAI is.
            m_tankAI.SetTurrentTrans(m_turretTransform, tank3dModeData.m_isUse);
        }
        // Bullet prefab loaded once per instance from ball/data/Ball_<m_ballId>.
        if (m_builtPrefabe == null)
        {
            m_builtPrefabe = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE, RES_TYPE.DATA, "ball/data/Ball_" + m_tankData.m_ballId);

        }
     }

    void Start()
    {
        // Units marked not alive are deactivated at once. Otherwise idle and walk loop while the
        // other clips play once, so their AnimationDone timing ends them. The tank then enters
        // NOMAL, and because m_isStartGame is still false, no AI movement starts.
        if (!m_tankData.m_isLive)
        {
            gameObject.SetActive(false);
        }
        else
        {
            m_state = TANK_STATE.NOMAL;
            m_animationTarget.wrapMode = WrapMode.Loop;
            m_animationTarget[ANIMATION_NOMAL].wrapMode = WrapMode.Loop;

            m_animationTarget[ANIMATION_WALK].wrapMode = WrapMode.Loop;
            m_animationTarget[ANIMATION_HURT].wrapMode = WrapMode.Once;
            m_animationTarget[ANIMATION_ATTACK].wrapMode = WrapMode.Once;
            m_animationTarget[ANIMATION_DIE].wrapMode = WrapMode.Once;
            m_animationTarget[ANIMATION_SKILL].wrapMode = WrapMode.Once;


            setState(TANK_STATE.NOMAL);
            // The tween must exist before the first Tick enters WALK.
            m_tween = GetComponent<TweenPosition>();
            m_isFirstUpdate = true;

        }
    }

    void Update()
    {
        // Update runs Tick only in real-time mode. Otherwise Tick is public, and its tick counters
        // advance only when it is called.
        if (CONFIG.NOT_USE_TICK)
        {
            Tick();
        }
    }


    private int m_teachAttackSpeedValue = 0;   //技巧教程上次攻击速度值
    private GameObjDelegate m_teachCallBack;   //告诉tanker上次回合值 
    private GameObject m_teachReturnReckObj;   //  技巧教程回掉函数回传
    private bool m_isCheckAttackSpeedState = false;   //是否开启检查攻击速度状态
    private bool m_isCheckCirtAttaked = false;         // 是否开启检查暴击状态
    public void Tick()
    {
        //First Update;
        if (m_isFirstUpdate)
        {
            Debug.Log("first update");
            m_isFirstUpdate = false;
            setState(TANK_STATE.WALK);
        }
        switch (m_state)
        {
            case TANK_STATE.NOMAL:
                if (m_tankData.m_hp <= 0)
                {
                    setState(TANK_STATE.DEAD);
                }
                else
                {
                    upReadyTime();      //增加速度
                    if (isCanAttack())
                    {
                        // The timer is reset before ATTACK, so the next attack needs a full
                        // refill.
                        m_tankData.m_readyTime = 0;
                        setState(TANK_STATE.ATTACK);
                    }
                }

                break;
            case TANK_STATE.ATTACK:
                break;
            case TANK_STATE.HURT:
                upReadyTime();		//增加速度
                if (m_tankData.m_hp >= 0 && isCanAttack())
                {
                    m_tankData.m_readyTime = 0;
                    setState(TANK_STATE.ATTACK);
                }
                break;
            case TANK_STATE.DEAD:
                break;
            case TANK_STATE.WALK:
                break;
            case TANK_STATE.SKILL:
                break;
        }
       
        // 模拟 coun
        if (!CONFIG.NOT_USE_TICK)
        {
            // In tick mode, time is counted in CONFIG.GetDelTime units. AnimationDone stored the
            // clip length converted by Util.ToTickTime, and the wait ends when the count reaches
            // it.
            if (m_isAmWaitTime)
            {
                m_amWaitTimeCount += CONFIG.GetDelTime();
                if (m_amWaitTimeCount >= m_amWaitTimeMaxCount)
                {
                    m_isAmWaitTime = false;
                    ProAnimationDone();
                }
            }
            if (m_isGunWaitTime)
            {
                m_gunWaitTimeCount += CONFIG.GetDelTime();
                if (m_gunWaitTimeCount >= m_gunWaitTimeMaxCount)
                {
                    m_isGunWaitTime = false;
                    StartCoroutine("ProSingeAttack", m_tankData.m_gunIntervalTime);
                }
            }
        }
    }
    #endregion

    #region Animation done call
    IEnumerator AnimationDone(float time)
    {
        // Real-time mode waits the clip length. In tick mode the coroutine has no yield, so it
        // finishes inside StartCoroutine and only arms the counters that Tick advances; a later
        // call resets them, so only the most recent animation completes.
        if (CONFIG.NOT_USE_TICK)
        {
            yield return new WaitForSeconds(time);
            ProAnimationDone();
        }
        else
        {
            m_amWaitTimeCount = 0;
            m_amWaitTimeMaxCount = Util.ToTickTime(time);
            m_isAmWaitTime = true;
        }
    }

    private void ProAnimationDone()
    {
        
        // Runs when the current animation's time is up and picks the next state from the state
        // that played it.
        switch (m_state)
        {
            case TANK_STATE.NOMAL:
                break;
            case TANK_STATE.ATTACK:
                setState(TANK_STATE.NOMAL);
                break;
            case TANK_STATE.HURT:
                if (m_tankData.m_hp > 0)
                {
                    setState(TANK_STATE.NOMAL);
                }
                else
                {
                    setState(TANK_STATE.DEAD);
                }
                break;
            case TANK_STATE.DEAD:
                // Only tanks counted in setState decrement the count, and the one that brings the
                // shared count to 0 calls GameOver on its leader. The tank is deactivated either
                // way.
                if (m_isGameEndState)
                {
                    m_deadCount--;
                    if (m_deadCount == 0)
                    {
                      
                        m_selfTankLader.GameOver();
                    }
                }
                gameObject.SetActiveRecursively(false);
                break;
            case TANK_STATE.WALK:
                break;
            case TANK_STATE.SKILL:
                break;
        }

    }
    private void PlayAnimation(string animationName)
    {
        // Stops the pending AnimationDone coroutine and current clips so only this animation's
        // timing counts. The attack clip is not played here, yet its length still times ATTACK's
        // return to NOMAL. The clip must exist or the length lookup throws.
        StopCoroutine("AnimationDone");
        StopAllAnimation();
        if( animationName != Tank.ANIMATION_ATTACK)
        {
            m_animationTarget.Play(animationName);
        }
        float playTime = m_animationTarget[animationName].length;
        Debug.Log("animation name = " + animationName + " time = " + playTime);
        //速度优化思想：在其他阵营处理
        StartCoroutine("AnimationDone", playTime);
    }
    #endregion

    #region attack param
    private bool isCritAttack()
    {
        bool isCrit = false;
        return isCrit;

    }


    private int getCritPercent()
    {
        // Base crit plus base times the buff factor for buff id 1, which sums the plain value and
        // the two type-specific values for m_type. The result is truncated: base 1000 with a
        // factor of 0.2 gives 1200.
        int tanCrit = m_tankData.m_critPercent;
        if (m_buffManager != null)
        {
            int dazhongCrit = m_buffManager.GetBfValue(1) + m_buffManager.GetBfValue(1, m_tankData.m_type, true) + m_buffManager.GetBfValue(1, m_tankData.m_type, false);
            tanCrit += (int)(tanCrit * Buff.GetBuffProVallue(dazhongCrit));
        }
        return tanCrit;
    }

    private bool IsMiss()
    {
        // Rolls only when the miss value is positive. A roll from RandomInt(0, 10000) at or below
        // that value is a miss, so the value works on a 10000 scale: 500 misses on any roll up to
        // 500.
        bool isMiss = false;
        double misspercent = getMIssPercent();
        if (misspercent > 0)
        {
            int missRandom = RandomUtil.s_gameRandom.RandomInt(0, 10000);
            if (missRandom <= misspercent)
            {
                isMiss = true;
            }
        }
        return isMiss;
    }

    private int getMIssPercent()
    {
        // The same buff sum as crit, using buff id 2.
        int tanMiss = m_tankData.m_missPercent;
        if (m_buffManager != null)
        {
            int dazhongMIss = m_buffManager.GetBfValue(2) + m_buffManager.GetBfValue(2, m_tankData.m_type, true) + m_buffManager.GetBfValue(2, m_tankData.m_type, false);
            tanMiss += (int)(tanMiss * Buff.GetBuffProVallue(dazhongMIss));
        }
        return tanMiss;
    }


    private int getAttackDecHp(int ap, int attackType, bool isMiss,bool isCritAttack)
    {
        // A crit doubles ap first, so 30 becomes 60. Attack type 0 then subtracts the defence
        // value, twice on a miss; other types keep ap. Any result of 0 or less becomes 1, and a
        // miss overrides everything with 0.
        int lastAp = 0;
        if (isCritAttack)
        {
            ap = (int)(ap * 2.0f);
        }
        if (attackType == 0)
        {
            if (isMiss)
            {
                lastAp = ap - 2 * getDefanceValue();
               
            }
            else
            {
                lastAp = ap - getDefanceValue();
            }
        }
        else
        {
            lastAp = ap;
        }
        if (lastAp <= 0)
        {
            lastAp = 1;
        }
        if (isMiss)
        {
            lastAp = 0;
        }
        return lastAp;
    }

    private int getDefanceValue()
    {
        int tTankDefValue = 0; //单位防御值
        return tTankDefValue;
    }

    private int getAttackIndex()
    {
        // Picks a living enemy on a grid of two rows of three, with cell index row*3 + col. It
        // checks this tank's own column in rows 0 and 1 first, then the other columns row by row:
        // column 1 tries 2 then 3, column 2 tries 1 then 3, and column 3 tries 2 then 1. It
        // returns the found tank's m_position, or -1 if none is alive.
        int cellCol = GetCellCol(m_tankData.m_cellIndex); //当前攻击物排位置(物理的排和列相反)
        int cellRow = GetCellRow(m_tankData.m_cellIndex);//当前攻击物排位置(物理的排和列相反)
        int tmpPosition = -1;

        int space = 3;   //一行有几个

        int targetIndex;
        Tank tTank = null;
        for (int row = 0; row < 2; row++)
        {
            // Example: cell index 5 gives column 2, so enemy cells 2 and 5 are checked first. A
            // cell index outside 1 to 6 gives column 0, so only cells 0 and 3 are checked and no
            // fallback applies.
            targetIndex = row * space + cellCol;
            tTank = m_enemyTankLader.GetTankFormCellIndex(targetIndex);
            if (tTank != null && tTank.m_tankData.m_hp > 0)
            {
                tmpPosition = tTank.m_tankData.m_position;
                return tmpPosition;
                
            }
        }
        for (int row = 0; row < 2; row++)
        {
            switch (cellCol)
            {
                case 1:
                    for (int col = 2; col <= space; col++)
                    {
                        targetIndex = row * space + col;
                        tTank = m_enemyTankLader.GetTankFormCellIndex(targetIndex);
                        if (tTank != null && tTank.m_tankData.m_hp > 0)
                        {
                            tmpPosition = tTank.m_tankData.m_position;
                            return tmpPosition;


                        }
                    }
                    break;
                case 2:
                    for (int col = 1; col <= space; col++)
                    {
                        if (col == cellCol)
                        {
                            continue;
                        }
                        targetIndex = row * space + col;
                        tTank = m_enemyTankLader.GetTankFormCellIndex(targetIndex);
                        if (tTank != null && tTank.m_tankData.m_hp > 0)
                        {
                            tmpPosition = tTank.m_tankData.m_position;
                            return tmpPosition;
                        }
                    }
                    break;
                case 3:
                    for (int col = 2; col > 0; col--)
                    {
                        targetIndex = row * space + col;
                        tTank = m_enemyTankLader.GetTankFormCellIndex(targetIndex);
                        if (tTank != null && tTank.m_tankData.m_hp > 0)
                        {
                            tmpPosition = tTank.m_tankData.m_position;
                            return tmpPosition;
                        }
                    }
                    break;
            }
        }

        return tmpPosition;
    }

    private bool isCanAttack()
    {
        // Ready when the timer is full and a target exists. This also stores the target in
        // m_attackPosition for the attack.
        bool isCanAtack = false;
        if (m_tankData.m_readyTime >= m_tankData.m_readyMaxTime)
        {
            m_attackPosition = getAttackIndex();
            if (m_attackPosition >= 0)
            {
                isCanAtack = true;
            }
        }
        return isCanAtack;
    }

    private void upReadyTime()
    {

        // Outside battle the timer does not advance. In battle the UI is refreshed and one
        // CONFIG.GetDelTime step is added while below max; that step can overshoot, which
        // isCanAttack's >= still accepts, and a later call clamps it to max.
        if (TankLeader.s_isBattle)
        {
            m_tankUI.UpataUI();
            //update speedBar and powerBar
            if (m_tankData.m_readyTime < m_tankData.m_readyMaxTime)
            {
                //速度作用

                m_tankData.m_readyTime += CONFIG.GetDelTime();
                
            }
            else
            {
                m_tankData.m_readyTime = m_tankData.m_readyMaxTime;
            }

            if (m_skill != null)
            {

            }
        }
        UpdatePowerTime();
    }

    private void UpdatePowerTime()
    {
        if (TankLeader.s_isBattle)
        {

           
        }
    }
    #endregion

    IEnumerator ProSingeAttack(int time)
    {
        // Steps m_gunIndex once per gun. In real-time mode each step waits the converted interval
        // and restarts the coroutine by name until the index equals m_gunCount. In tick mode all
        // steps happen at once with no wait.
        if (CONFIG.NOT_USE_TICK)
        {
            if (m_gunIndex < m_gunCount)
            {
                m_gunIndex++;
                yield return new WaitForSeconds(Util.ToTickTime(time));

                StartCoroutine("ProSingeAttack", time);
            }
        }
        else
        {
            int tmp = 0;
            while (tmp < m_gunCount)
            {
                m_gunIndex++;
                tmp++;
            }


        }
    }

    private GameObject m_builtPrefabe;   // 子弹实例
    private void MakeBall()
    {
        // Spawns a bullet at the current muzzle, so m_gunIndex must be below m_gunCount. The last
        // muzzle's bullet carries the target, crit flag and parent position; earlier muzzles fire
        // empty bullets with no crit. Bullets are parented to the tank's parent, not to the tank.
        GameObject built = (GameObject)GameObject.Instantiate(m_builtPrefabe, m_gunTr[m_gunIndex].position, m_gunTr[m_gunIndex].rotation);
        Built builtSrc = built.GetComponent<Built>();
        builtSrc.SetEmptyBullit();
        if (m_gunIndex == m_gunCount - 1)
        {
            //异常值传
            int tmpI = 0; // 表示实际的威力
           
            builtSrc.setData(tmpI, m_attackPosition, m_tankData.m_isPlayer, m_enemyTankLader, isCritAttack(),m_tankData);
            builtSrc.SetParentTankPostion(m_tankData.m_position);
        }
        else
        {
            builtSrc.SetEmptyBullit();
            builtSrc.setData(0, m_attackPosition, m_tankData.m_isPlayer, m_enemyTankLader,false, m_tankData);
            Debug.Log("make empty built : " + Built.m_ballId);
        }
        built.transform.parent = thisTransform.parent;
    }



    

    private int GetCellCol(int cellIndex)
    {
        // Maps cells onto columns: 1 and 4 give column 1, 2 and 5 give 2, 3 and 6 give 3, and
        // anything else gives column 0.
        int col = 0;
        switch (cellIndex)
        {
            case 1:
            case 4:
                col = 1;
                break;
            case 2:
            case 5:
                col = 2;
                break;
            case 3:
            case 6:
                col = 3;
                break;


        }
        return col;
    }

    private int GetCellRow(int cellInex)
    {
        // Integer division: cells 1 and 2 give row 1, 3 to 5 give row 2, and 6 gives row 3.
        return (cellInex / 3 + 1);
    }
}
