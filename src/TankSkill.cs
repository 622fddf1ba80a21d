/*
 * Runs one tank skill in a Unity battle, from trigger to impact: it works out which grid cells the
 * skill hits, shows the range and ready effects, spawns balls, soldiers or lasers one at a time,
 * and tells the tank when the skill is done. UseSkill starts the chain: ProSkill builds the range
 * and starts DisableReday, which after m_readTime calls ProBall; ProBall can play a lead-in
 * animation, then ProAttack counts live targets and starts a coroutine that calls MakeBall once
 * per target cell or once per ball. The range is kept in m_attackRange, a six-slot array of cell
 * indices that ends at the first value of 0 or less. CoutAttackRange rebuilds it before each use,
 * including inside the AI scoring methods GetSkillKillTankNumber and GetSkillAttackDecHpValue.
 * Start must run first, since it finds the parent tank, the leaders, the buff managers and the
 * map, and copies power values from TankData into SkillData.
 */
using UnityEngine;
using System.Collections;

public class TankSkill : MonoBehaviour {

	/// <summary>
	/// Because this is true, IsCanUseSkill returns true without checking the delay timer or
	/// s_isPlaySkill.
	/// </summary>
	public const bool CAN_USE_MANY_SKILLS = true;		// 不停等待技能
	
	/// <summary>
	/// Static, so one flag covers every TankSkill instance; ProSkill sets it unless
	/// CONFIG.IS_NOT_PAUSE_SKILL is set, and Awake resets it.
	/// </summary>
	public static bool s_isPlaySkill = false;
	/// <summary>
	/// When set, the first TankSkill to run Awake writes the range table through TestAttackRange
	/// and clears the flag, so later instances skip it.
	/// </summary>
	public static bool s_debugTestSkillRange = false;
	
	/// <summary>
	/// Picks the lead-in model that Start loads: values 3, 4 and 9 (the same values as SHOW_TYPE's
	/// call-soldier members) load a model from call_soldier/ named by m_callSoilderModeStr.
	/// </summary>
	public int m_baseType;						 		// 技能逻辑类型
	public int m_id;
	public int m_ballId;								// 球ID
	public string m_callSoilderModeStr;					// 召唤士兵模型
	public int m_callSoilderAttackNumber;
	public int m_callSoilderBallId;						// 召唤士兵最后一个球ID
	public int m_callSoilerAttackNumber;
	public string m_readModeStr;						// 准备好的模型
	public GameObject m_skillBallFab;					// 技能球
	public GameObject m_skillParticleFab;				// 技能特效
	public GameObject m_redayOkFab;						// 准备好的特效
	public GameObject m_enemyRedayOkFab;				// 敌人准备好的特效
	public float m_readTime;							// 准备时间
	public float m_waitAnimationTime;					// 等待技能动画时间
	public int m_skillBeforAnimationId;					// 技能前期动画ID
	public GameObject m_skillBeforAnimationFab;			// 技能前期动画
	public bool m_isAllTrans;
	public float m_intervalTime;						// 发射间隔时间
	public BALL_TYPE m_ballType;						// 球类型
	public bool m_isDisplayUI;							// 是否显示UI
	public AudioClip m_skillSound;						// 技能声音
	public float m_skillSoundDelayTime;					// 技能声音延迟时间
	public GameObject m_delaySoundFab;
	public GameObject m_callSoldierFab;					// 士兵模型
	public GameObject m_lastBallFab;					// 最后一个球
	public bool m_isRandomRange;
	private GameObject m_buffFab;
	private GameObject m_readyOk3dModeFab;
	
	private float m_redayParticleTime = 3;				// 准备发射时间
	private int m_attackPostion = 0;					// 攻击位置
	private int m_cellIndex = 0; 						// 当前坦克位置
	/// <summary>
	/// Cell indices hit by the skill; ProAttackRangeArray fills it from slot 0 and sets unused
	/// slots to -1, and every reader stops at the first value of 0 or less.
	/// </summary>
	private int[] m_attackRange = new int[6];			// 获取攻击范围数组
	private int m_skillID = 0;							// 技能ID
	private MapBatlle1 m_map;											// 地图
	private SkillData m_skillData;								// 技能对象
	private int m_ballNumber = 0;						// 球的当前个数
	/// <summary>
	/// Holds the soldier count for CALL skills and the ball count otherwise; ProSingeAttack fires
	/// this many balls at one cell.
	/// </summary>
	private int m_ballMaxNumber = 0;					// 球的数量
	private GameObject m_tankObj; 								// 坦克对象
	private Tank m_tank; 										// 坦克脚本
	private int m_attackPower = 0;						// 攻击力
	private TankData m_tankData; 								// 坦克数据
	private TankLeader1 m_tankLeader;								// 坦克管理对象
	private TankLeader1 m_enemyLeader;								// 坦克敌人管理对象
	/// <summary>
	/// Index of the target slot the current ball uses; ProAttack resets it to 0 and only
	/// ProRangeAttack advances it, so single-target volleys keep using slot 0.
	/// </summary>
	private int m_attckIndex = 0;						// 发射球的随机索引值
	/// <summary>
	/// ProSkillAttackValue reallocates this with m_attackMaxNumber slots; each coroutine step
	/// copies its target cell here before MakeBall reads it.
	/// </summary>
	private int[] m_attackRandomRange;					// 随机索引
	/// <summary>
	/// Count of the leading positive entries in m_attackRange, which is the number of balls a range
	/// attack fires.
	/// </summary>
	private int m_attackMaxNumber = 0;					// 攻击范围数量
	private Transform thisTransform;							// 技能本身的transform
	/// <summary>
	/// Live targets in range as counted by ProSkillAttackValue, never below 1, so the scoring
	/// methods can divide by it.
	/// </summary>
	private int m_attackTankNumber = 0;					// 被攻击的坦克数
	private GameObject m_redayOkParticle;						// 准备好的图像
	private bool m_isPlayRedayOkPaiticle = false;		// 是否显示重排特效
	private GameObject m_skillParticle;							// 技能特效
	private Transform m_redayOkParTranform;						// 重排位置
	private Vector3 m_bombPosition;						// 发射炸弹位置
	private PLAY_STATE m_playState;						// 播放状态机
	private Vector3 m_cameraPosition;					// 摄像机位置
	private GameObject m_mainCameraObj;							// 摄像机这兑现书
	/// <summary>
	/// Set by SetState(UI); the first FLY ball clears it and may attach the camera, and for other
	/// ball types it decides whether MOVE_CAMERA_DONE moves the camera or fires.
	/// </summary>
	private bool m_isFistBall = false;					// 是否第一个球
	private bool m_isMoveCamera = false;					// 是否移动过相对
	private bool m_isDisplaySkillName = false;			// 是否显示技能名称
	private BuffManager m_buffManager;
	private BuffManager m_enemyBuffManager;
	private Transform m_ballsTransform=null;				// 放球的容器
   
	public enum BALL_TYPE
	{
		FLY = 0,			// 飞行武器
		CELL = 1,			// 地表
		CALL = 2,			// 召唤士兵
		LAYSER = 3,			// 激光
		FLY_CELL = 4,		// 飞向地表
	}
	
	public enum SHOW_TYPE
	{
		FLY = 1,					// 飞行
		CELL = 2,					// 地表
		ANIMATION_CALL_CELL = 3,	// 召唤士兵 动画地表
		CALL_FLY = 4,				// 召唤士兵 飞行
		LASER = 5,					// 激光攻击
		REPAIR_SINGLE = 6,			// 单体修复
		REPAIR_RANGE = 7,			// 群体修复
       	RANGE_FLY = 8,             // 群体 飞行
        CALL_FLYS = 9,				// 召唤士兵 飞行多个
	}
	
	public enum PLAY_STATE
	{
		UI,					// UI
		MOVE_CAMERA,		// 移动摄像机
		MOVE_CAMERA_DONE,	// 摄像机完成
		USE_SKILL,			// 使用技能
		FOLLOW_BALL,		// 跟随球
		END,				// 结束
	}
	
	/// <summary>
	/// Finds the Balls container that cell balls are parented to and clears the shared playing
	/// flag; Awake, Start and Update all skip their work while DEBUG_TRACE.READ_EXCEL_STATE is set.
	/// </summary>
	void Awake()
	{
		if(!DEBUG_TRACE.READ_EXCEL_STATE)
		{
			m_ballsTransform = GameObject.FindWithTag("Balls").transform;
			s_isPlaySkill = false;
			
			if(s_debugTestSkillRange)
			{
				TestAttackRange();
				s_debugTestSkillRange = false;
			}
		}
	}

	// Use this for initialization
	void Start () {
		
		// Expects the skill to sit under a tank object with TankData and Tank, a SkillData on the
		// skill's first child, a TankLeader1 with a BuffManager on the tank's parent, and a
		// BuffManager on the enemy leader; SyncTankData runs last so SkillData holds this tank's
		// level and power before any attack reads them.
		if(!DEBUG_TRACE.READ_EXCEL_STATE)
		{
		thisTransform = this.transform;			// 记录技能的transform
		m_tankObj = thisTransform.parent.gameObject;
		m_tankData = m_tankObj.GetComponent<TankData>();
		m_tank = m_tankObj.GetComponent<Tank>();
		m_skillData = thisTransform.GetChild(0).GetComponent<SkillData>();
		m_map = GameObject.FindWithTag("Map").GetComponent<MapBatlle1>();
		m_tankLeader = m_tankObj.transform.parent.GetComponent<TankLeader1>();
		m_buffManager = m_tankLeader.GetComponent<BuffManager>();
		m_enemyLeader = m_tankLeader.m_enemyLader;
		m_enemyBuffManager = m_enemyLeader.GetComponent<BuffManager>();
		
		m_redayOkParTranform = m_tankObj.transform.FindChild("SkillUIPosition");
		m_bombPosition = m_tank.GetSkillAttackVecotr3();
		// The skill effect is turned 180 degrees for the enemy side, parented to the skill and
		// kept inactive until ProSkill shows it.
		m_skillParticle = (GameObject)Instantiate(m_skillParticleFab);
		if(m_skillParticle != null)
		{
			m_skillParticle.transform.position = m_bombPosition;
			if(!m_tankData.m_isPlayer)
			{
				m_skillParticle.transform.Rotate(new Vector3(0f, 180f, 0f));
			}
			
			m_skillParticle.transform.parent = thisTransform;
			m_skillParticle.SetActive(false);
		}
		
		// CALL skills spawn one soldier per MakeBall, so their count comes from
		// m_callSoldireNumber and not from m_ballNumber.
		if(m_ballType == BALL_TYPE.CALL){
			m_ballMaxNumber = m_skillData.m_callSoldireNumber;
		}
		else
			m_ballMaxNumber = m_skillData.m_ballNumber;
		
		// 加载buff
		if(m_skillData.m_buffId > 0)
		{
			m_buffFab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUFF, RES_TYPE.DATA, "Buff_" + m_skillData.m_buffId);	
		}
		
		// 加载球
		m_skillBallFab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE, RES_TYPE.DATA, "ball/data/Ball_" + m_ballId);
		switch(m_baseType)
		{
		case 3:	// 召唤士兵 动画地表
		case 4:
		case 9:
			m_skillBeforAnimationFab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE, RES_TYPE.MODE_3D, "call_soldier/" + m_callSoilderModeStr);
			break;
		}
		
		// 加载技能相关的模型
		
		if(m_ballType == BALL_TYPE.CALL)
		{
			// 士兵模型
			m_callSoldierFab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE, RES_TYPE.DATA, "call_soldier/call_soldiers_1");
			
			
			if(m_callSoilderBallId > 0){
				m_lastBallFab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE, RES_TYPE.DATA, "ball/data/Ball_" + m_callSoilderBallId);
			}
			
		}
		
		// 加载重拍好动画
		if(!string.IsNullOrEmpty(m_readModeStr))
		{
			// A named ready model takes precedence; otherwise the player or enemy ready prefab is
			// used, and m_readyOk3dModeFab stays null when that prefab is unset.
			m_readyOk3dModeFab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.SKILL, RES_TYPE.MODE_3D, "ready_particle/" + m_readModeStr);
		}else if(m_tankData.m_isPlayer)
		{
			if(m_redayOkFab != null)
				m_readyOk3dModeFab = m_redayOkFab;
		}
		else
		{
			if(m_enemyRedayOkFab != null)
				m_readyOk3dModeFab = m_enemyRedayOkFab;
		}
		
		// 同步技能数据
		SyncTankData();
		} // endif
		
	}
	
	void Update () {
		
		if(!DEBUG_TRACE.READ_EXCEL_STATE)
		{
		// While no skill is playing, a ready effect turned on by OpenSkillPartical is hidden on
		// the next frame by DisplaySkillPartical, which also lifts the dark sky.
		if(!s_isPlaySkill)
		{
			// 新式 特效自动停止
			if(m_isPlayRedayOkPaiticle)
			{
				DisplaySkillPartical();
			}
		}
		}
		
	}
	
	// 状态机
	public void SetState(PLAY_STATE state)
	{
		// Called from outside: UI arms the first-ball flag, MOVE_CAMERA_DONE either fires directly
		// or first runs RangeSkillMoveCamera, and USE_SKILL launches ProBall.
		m_playState = state;
		switch(m_playState)
		{
		case PLAY_STATE.UI:	// UI显示状态
			m_isFistBall = true;
			
			break;
		
		case PLAY_STATE.MOVE_CAMERA:	// 可以移动相对了
			UnityEngine.Debug.Log("skill move camera ");
			break;
			
		case PLAY_STATE.MOVE_CAMERA_DONE:
			UnityEngine.Debug.Log("skill camera done ok");
			// FLY skills recurse into USE_SKILL, so ProBall runs before m_isMoveCamera is set, and
			// m_playState ends as USE_SKILL.
			if(m_ballType == BALL_TYPE.FLY)	// 飞行武器
			{
				SetState(PLAY_STATE.USE_SKILL);	
				m_isMoveCamera = true;
			}
			else
			{
				// For other types the first pass calls RangeSkillMoveCamera, which re-enters this
				// state with m_isFistBall already false and so reaches ProBall.
				if(m_isFistBall)
				{	
					m_isFistBall = false;
					RangeSkillMoveCamera();
					
				}else{
					m_isMoveCamera = true;
					ProBall();
				}
			}
			
			break;
			
		case PLAY_STATE.USE_SKILL:	// 播放技能
			ProBall();
			break;
		case PLAY_STATE.END:
			break;
		}
	}
	
	/// <summary>
	/// 使用技能
	/// </summary>
	/// <param name='attackPosition'>
	/// Attack position.
	/// 1-3		,nogui
	/// 4-6		,  |
	/// 7-9		 ,||
	/// </param>
	// 使用技能
	public void UseSkill(int attackPosition)
	{
		
		// attackPosition is a 1-based slot in the target leader's m_tankObjs; 0 or less does
		// nothing.
		if(attackPosition > 0)
		{
			m_attackPostion = attackPosition;
			int mp = m_skillData.m_mp;
			
			ProSkill();
			
		}
		
	}
	
	// 更新技能延迟时间
	public void UpdateSkillDelayTime()
	{
		// Adds frame time until the maximum is reached, then clamps; for the player, every call
		// made while full runs OpenSkillPartical, which destroys and recreates the ready effect.
		if(m_skillData.m_skillDeleyTime < m_skillData.m_skillDeleyMaxTime)
		{
			m_skillData.m_skillDeleyTime += Time.deltaTime;
		}
		else
		{
			m_skillData.m_skillDeleyTime = m_skillData.m_skillDeleyMaxTime;
			if(m_tankData.m_isPlayer)
			{
				OpenSkillPartical();
			}
		}
	}
	
	// 是否可以使用技能
	public bool IsCanUseSkill()
	{
		if(CAN_USE_MANY_SKILLS)
		{
			return true;
		}
		else
		{
			if(m_skillData.m_isDeleyReady && !s_isPlaySkill)
			{
					return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	// 显示攻击范围
	public void DisplayAttackRange(int attackPosition)
	{
		if(attackPosition > 0)
		{
			// Fills m_attackRange around the chosen tank and highlights it; the side flag is
			// m_isPlayer for attacks and its inverse for repairs, and the fourth argument is false
			// here but true in ProSkill.
			CoutAttackRange(attackPosition);
		
			// 设置范围显示
			if(m_skillData.m_type == SKILL_TYPE.ATTACK)
			{
				m_map.SetAttackRangeDisplay(ref m_attackRange, true, m_tankData.m_isPlayer, false, m_cellIndex);
			}else{
				m_map.SetAttackRangeDisplay(ref m_attackRange, true,  !m_tankData.m_isPlayer, false, m_cellIndex);
			}
		}
		
	}
	
	// 显示技能重拍特样式
	public void DisplaySkillPartical()
	{
		// Undoes OpenSkillPartical: clears the flag that Update checks, hides the ready effect if
		// one exists and lifts the dark sky.
		m_isPlayRedayOkPaiticle = false;
		if(m_redayOkParticle != null)
		{
			m_redayOkParticle.SetActive(false);
		}
		
		m_map.SetSkyBlack(false);
	}
	
	// 设置攻打死亡数量
	public int GetSkillKillTankNumber()
	{
		int score = 0;
		
		// 攻击坦克数直接为1
		int averagAttackHpValue = (m_skillData.m_attackMaxPower + m_skillData.m_attackMinPower)/2;
		
		// This overwrites m_attackRange and m_cellIndex, and ProSkillAttackValue recounts
		// m_attackTankNumber for that range.
		CoutAttackRange(m_attackPostion);
		ProSkillAttackValue();
		averagAttackHpValue = averagAttackHpValue/m_attackTankNumber;
		// Walks the first m_attackTankNumber range slots backwards and maps each cell to an enemy
		// position with !m_isPlayer as the side flag; empty slots and missing tanks are skipped.
		for(int i = m_attackTankNumber-1; i>=0; i--)
		{
			if(m_attackRange[i] <= 0)
				continue;
			
			int ballPos = m_map.GetPostionFormCellIndex(m_attackRange[i], !m_tankData.m_isPlayer);
			
			Tank obj = m_enemyLeader.GetTank(ballPos);
			if(obj == null)
				continue;
			
			if(obj.m_tankData.m_hp <= averagAttackHpValue){
				score++;
			}
		}
		
		return score;
	}
	
	// 挡板伤害值
	public int GetSkillAttackDecHpValue()
	{
		int score = 0;
		// Estimates total damage: each target in the first m_attackTankNumber slots adds the
		// per-target share, or its remaining HP if that is lower; e.g. a share of 100 against
		// targets with 80 and 150 HP gives 180.
		int averagAttackHpValue = (m_skillData.m_attackMaxPower + m_skillData.m_attackMinPower)/2;
		CoutAttackRange(m_attackPostion);
		ProSkillAttackValue();
		averagAttackHpValue = averagAttackHpValue/m_attackTankNumber;
		for(int i = m_attackTankNumber-1; i>=0; i--)
		{
			if(m_attackRange[i] <= 0)
				continue;
			
			int ballPos = m_map.GetPostionFormCellIndex(m_attackRange[i], !m_tankData.m_isPlayer);
			
			Tank obj = m_enemyLeader.GetTank(ballPos);
			if(obj == null)
				continue;
			
			if(obj.m_tankData.m_hp >= averagAttackHpValue){
				score += averagAttackHpValue;
			}
			else{
				score += obj.m_tankData.m_hp;	
			}
		}
		
		return score;
	}
	
	public void TestAttackRange()
	{
		// Logs the range built for each SKILL_RANGE value from 1 to 6 against cells 1 to 10,
		// printing slots up to the first non-positive one.
		for(int i=1; i<=6; i++)
		{
			DEBUG_TRACE.WriteLog("SKLL RANGE = " + (SKILL_RANGE)i + " DATA :");
			DEBUG_TRACE.WriteLog("{");
			for(int j=1; j<=10; j++)
			{
				ProAttackRangeArray(j, (SKILL_RANGE)i);
				string rangeStr = "cellIndex : " + j + "{";
				
				for(int k=0; k<m_attackRange.Length; k++)
				{
					if(m_attackRange[k] > 0)
					{
						if(k == 0)
							rangeStr += m_attackRange[k];
						else
						{
							rangeStr += ",";
							rangeStr += m_attackRange[k];
						}
					}
					else
					{
						break;
					}
				}
				
				rangeStr += "}";
				DEBUG_TRACE.WriteLog(rangeStr);
				
			} // end for j
			
			DEBUG_TRACE.WriteLog("}");
			
		} // end for i
	}
	
	// --------------------------------------------
	// 私有方法
	// --------------------------------------------
	
	// 是否是修复技能
	private bool IsRepairSkill()
	{
		if(m_skillData.m_type == SKILL_TYPE.REPAIR)
		{
			return true;
		}	
		
		return false;
	}
	
	// 处理技能加载
	private void ProSkill()
	{
		// Starts a use: shows the skill effect at the tank's attack point, builds and highlights
		// the range, resets the reload timer and schedules DisableReday, which continues with
		// ProBall after m_readTime.
		if(m_attackPostion > 0)
		{
			m_skillID = m_skillData.m_skillID;
			
			UnityEngine.Debug.Log("use skill id : " + m_skillID + "");
			
			m_skillParticle.transform.position = m_tank.GetSkillAttackVecotr3();
			m_skillParticle.SetActiveRecursively(true);
			
			// 计算出攻击范围
			CoutAttackRange(m_attackPostion);
			
			// 设置范围显示
			if(m_skillData.m_type == SKILL_TYPE.ATTACK)
			{
				m_map.SetAttackRangeDisplay(ref m_attackRange, true, m_tankData.m_isPlayer, true, m_cellIndex);
			}else{
				m_map.SetAttackRangeDisplay(ref m_attackRange, true,  !m_tankData.m_isPlayer, true, m_cellIndex);
			}
			
			// 计数装弹时间
			m_skillData.m_skillDeleyTime = 0f;
			
			// 是否有技能暂停
			if(!CONFIG.IS_NOT_PAUSE_SKILL)
			{
				s_isPlaySkill = true;
			}
			
			StartCoroutine("DisableReday", m_readTime);
			
			
			// Enemy skills never show the command UI; with the UI the ready effect is hidden,
			// otherwise OpenSkillPartical shows it and darkens the sky.
			if(!m_tankData.m_isPlayer)
			{
				m_isDisplayUI = false;
			}
			
			if(m_isDisplayUI)
			{
				// 显示UI技能
				m_isDisplaySkillName = false;
				
				DisplaySkillPartical();
			
			}else{
				
				// 不显示技能指令面板，直接播放特效技能
				OpenSkillPartical();
				m_isDisplaySkillName = false;
			
			}
			
			// 移除敌人buff
			if(m_skillData.m_removeBuffId.Length > 0)
			{
				// The listed buffs are removed at the start of the use, before the attack itself
				// begins.
				ReMoveEnemyBuff();
			}
		}
	} 
	
	// 发动球或者范围领域
	private void ProBall()
	{
		
		// The delayed sound plays only when both the clip and the delay-sound prefab are set.
		if(m_skillSound != null && m_delaySoundFab != null)
		{
			GameObject delaySoundObj = (GameObject)Instantiate(m_delaySoundFab);
			delaySoundObj.GetComponent<DelaySound>().PlaySound(m_skillSound, m_skillSoundDelayTime);
		}
		
		if(m_isDisplaySkillName)
		{
			m_tankObj.SendMessage("DisplaySkillName", m_skillData.m_skillName);
		}
		
		// A positive wait plays the leader's lead-in animation when an ID is set and delays
		// ProAttack by that time; otherwise the attack starts at once.
		if(m_waitAnimationTime > 0f)
		{
			// 播放技能前期 动画
			if(m_skillBeforAnimationId > 0)
			{
				m_tankLeader.PlaySkillAnimation(m_skillBeforAnimationId, m_skillBeforAnimationFab, m_skillData.m_callSoldireNumber);
			}
			StartCoroutine("WaitSkillAnimation", m_waitAnimationTime);
			
		}else
		{
			ProAttack();
		}
	}
	
	// 等待技能动作
	IEnumerator WaitSkillAnimation(float time)
	{
		yield return new WaitForSeconds(time);
		
		
		ProAttack();
	}
	
	// 处理技能效果
	void ProAttack()
	{
		
		m_bombPosition = m_tank.GetSkillAttackVecotr3();
		// Refreshes the target counts and allocates m_attackRandomRange, which MakeBall indexes
		// into.
		ProSkillAttackValue();
		
		m_attackPower = m_tankData.GetAttack();
		
		// 使用buff
		if(m_buffFab != null)
		{
			GameObject buffer = (GameObject)Instantiate(m_buffFab, m_bombPosition, transform.rotation);
			Buff buff = buffer.GetComponent<Buff>();
			
			// A beneficial buff goes to the caster's own side; any other type goes to the enemy
			// side.
			if(buff.m_type == Buff.BUFE_TYPE.BUFF)
			{
				// buff属于增益性的 ， 我方使用
				m_buffManager.UseBuffer(buff);
			}else{
				m_enemyBuffManager.UseBuffer(buff);
			}
		}
		Debug.Log("skill attack max number :" + m_attackMaxNumber + "attack tank numer : " + m_attackTankNumber + " attack power : " + m_attackPower);
		
		m_attckIndex = 0;
		// A second range slot means several cells, so one ball goes to each cell; otherwise
		// m_ballMaxNumber balls go to the single cell.
		if(m_attackRange[1] > 0)
		{
			// 目标个数随着间隔时间性能个个出现
			StartCoroutine("ProRangeAttack",  m_intervalTime);
		}else{
			// 处理单个球技能范围
			m_ballNumber = 0;
			
			// 单个目标个数随着间隔时间兴起个个出现
			StartCoroutine("ProSingeAttack", m_intervalTime);
			
		}
		
		// 写入技能事件
		WriteSkillEvent();
		
		// 快速设置完成，不用等动画
		if(DEBUG_TRACE.IS_QUICKLY_ATTACK)
		{
			// In quick mode the tank is released here, and CellBallEndSkill then skips its own
			// SetSkillDone.
			m_tank.SetSkillDone();
		}
		

	}
	
	// 技能结束，射击目标动画
	IEnumerator DisableReday(float time){
		
		// Ends the wind-up: once m_readTime has passed, the skill effect is hidden and ProBall is
		// launched.
		yield return new WaitForSeconds(time);
		m_skillParticle.SetActiveRecursively(false);
		
		ProBall();
	}
	
	// 计算技能攻击范围
	private void CoutAttackRange(int attackPosition)
	{
		// Finds the target tank in the enemy leader for attacks or in the own leader for repairs,
		// and uses its cell index as the centre of the range.
		m_attackPostion = attackPosition;
		
		if(m_attackPostion > 0)
		{
			GameObject tankObj;
			
			if(m_skillData.m_type == SKILL_TYPE.ATTACK)
			{
				// 攻击状态
				tankObj = m_enemyLeader.m_tankObjs[m_attackPostion - 1];
			}
			else
			{
				// 修复状态
				tankObj = m_tankLeader.m_tankObjs[m_attackPostion - 1];
			}
			
			
			// 个人计算个人的技能数据
			m_cellIndex = tankObj.GetComponent<TankData>().m_cellIndex;
			
			GetAttackRange(m_cellIndex);
		}
		else
			UnityEngine.Debug.Log("skill attack tank is null : " + m_attackPostion);
	}
	
	// 处理技能范围
	private void ProAttackRangeArray(int cellIndex, SKILL_RANGE range)
	{
		// 清空技能范围数组
		for(int i=0; i< 6; i++){
			// Clearing to -1 keeps entries from an earlier call out of the terminated list.
			m_attackRange[i] = -1;
		}
		int arrayIndex = 0;
		switch(range)
		{
		case SKILL_RANGE.SINGLE:	// 单体攻击
			m_attackRange[0] = cellIndex;
			m_attackRange[1] = -1;
			break;
		case SKILL_RANGE.EIGHT:		// 对8架坦克攻击
		case SKILL_RANGE.ALL:		// 对全体坦克进行攻击
			for(int i= 0; i < 6; i++)
			{
				// EIGHT and ALL both take every cell, 1 through 6.
				m_attackRange[i] = i + 1;
			}
			
			break;
		case SKILL_RANGE.LINE:		// 对每行最后剩余的半血坦克进行攻击
		case SKILL_RANGE.FOUR:		// 对4架坦克进行攻击，
			{
				// 取出最后血量的坦克坐标
				
				arrayIndex = 0;
				
				// 行优先
				for(int i = 1; i <= 3; i++)
				{
					// For each i from 1 to 3 this checks cells i and i+3 in that order (1 then 4,
					// 2 then 5, 3 then 6) and records the cell of the first live enemy tank, so
					// the range holds at most three cells.
					for(int j = 1; j <= 2; j++)
					{
						int index = (j-1)*3 + i;
						Tank tankData = m_enemyLeader.GetLiveTank(index);
						if(tankData != null)
						{
							m_attackRange[arrayIndex++] = tankData.m_tankData.m_cellIndex;
							break;
						}
					}	// end for j
				}	// end for m_tankLeader
			}	// end case
			
			break;
		case SKILL_RANGE.COL:		// 对一行，相呼应的右键进行攻击，如两次1号位进行攻击
			{
				// Holds the chosen cell, plus the cell three higher for cells 1 to 3 if a live
				// enemy stands there; e.g. cell 2 gives {2,5}, and cells above 3 stay single.
				m_attackRange[arrayIndex] = cellIndex;
				switch(cellIndex)
				{
					case 1:	// 1号位攻击增加7
					case 2:
					case 3:
						int cellIndex2 = 3 + cellIndex;
						Tank addTank = m_enemyLeader.GetLiveTank(cellIndex2);
						if(addTank != null)
						{
							m_attackRange[++arrayIndex] = (3 + cellIndex);
						}
						
						break;
				
				
				} // endcase
			}

			break;
			
		}
		
		for(int i=0; i<arrayIndex; i++)
		{
			UnityEngine.Debug.Log("attack Range : " + m_attackRange[i]);
		}
		
	}
	
	// 获取攻击法位
	private void GetAttackRange(int cellIndex)
	{
		SKILL_RANGE range = m_skillData.m_skillRange;
		UnityEngine.Debug.Log("use skill center postion " + cellIndex + " range : " + range);
		
		ProAttackRangeArray(cellIndex, range);
	}
	
	// 进行目的攻击
	private void ProSkillAttackValue()
	{
		
		// 技能攻击个数初始化
		m_attackMaxNumber = 0;
		int resultNumber = 0;
		bool isPrimAccount = false;
		bool isSingleSkill = false;
		
		// Single-range skills skip the live count, so m_attackTankNumber is always 1 for them.
		if(m_skillData.m_skillRange == SKILL_RANGE.SINGLE)
		{
			isSingleSkill = true;
		}
		
		// m_attackMaxNumber counts the leading positive slots, whether or not a tank stands on
		// them.
		for(int i=0; i<m_attackRange.Length; i++)
		{
			if(m_attackRange[i] > 0)
			{
				// 求坦克目的数量
				m_attackMaxNumber++;
			}else{
				// 目标坦克attack 范围小于 0 就跳出来
				break;
			}
		}
		
		// 求出坦克的数量
		// isSingleSkill 为了解决可能最后1个坦克endRoundAttackTanks == normalEndRoundAttackAccount 导致技能球pro者2次的问题 攻击单个坦克问题
		if(!isSingleSkill)
		{
			// The side flag for the map lookup is true when an enemy-owned skill attacks or a
			// player-owned skill repairs.
			if(m_skillData.m_type == SKILL_TYPE.ATTACK)
			{	
				// 目标对象为普通防加速
				if(!m_tankData.m_isPlayer)
				{
					isPrimAccount = true;
				}
			}else if(m_tankData.m_isPlayer)
			{
				isPrimAccount = true;
			}

			
			for(int i=0; i<m_attackRange.Length; i++)
			{
				if(m_attackRange[i] > 0)
				{
					int primPos = m_map.GetPostionFormCellIndex(m_attackRange[i], isPrimAccount);
					
					if(primPos > 0)
					{
						Tank tank = null;
						if(m_skillData.m_type == SKILL_TYPE.ATTACK)
						{
							tank = m_enemyLeader.GetTank(primPos);
						}else{
							tank = m_tankLeader.GetTank(primPos);
						}
						
						
						if(tank != null && tank.m_tankData.m_hp > 0) // 坦克1级都有血量为0的情况
						{
							resultNumber++;
						}
					}
				}else{
					// 目标坦克attack 范围小于 0 就跳出来
					break;
				}
			}	// 体用范围求出不死坦克个数
		}
		
		// 死活都坦克数量是1个
		if(resultNumber == 0)
		{
			// A result of 0 is raised to 1, so dividing by m_attackTankNumber is always defined.
			resultNumber = 1;
		}
		
		m_attackTankNumber = resultNumber;
		
		// 有攻击目标
		if(m_attackMaxNumber > 0)
			m_attackRandomRange = new int[m_attackMaxNumber];
		
	}
	
	// 处理范围球发射
	private IEnumerator ProRangeAttack(float time)
	{
		// Fires one ball per call, then waits and restarts itself by name; e.g. range {2,5} fires
		// at cell 2, waits m_intervalTime, fires at cell 5 and stops.
		if(m_attckIndex < m_attackMaxNumber)
		{
			m_attackRandomRange[m_attckIndex] = m_attackRange[m_attckIndex];
			MakeBall();
				
			// 停顿一段时间
			m_attckIndex++;
			yield return new WaitForSeconds(time);
			StartCoroutine("ProRangeAttack", time);
		}
	}
	
	// 单个怪兽此发射
	private IEnumerator ProSingeAttack(float time)
	{
		// 停顿一段时间
		if(m_ballNumber < m_ballMaxNumber)
		{
			// Fires m_ballMaxNumber balls at the cell in slot 0, one per interval, always writing
			// it to index 0 of m_attackRandomRange.
			UnityEngine.Debug.Log("pro single attack m_attckIndex :" + m_ballNumber);
			m_attackRandomRange[m_attckIndex] = m_attackRange[0];
			MakeBall();
			
			m_ballNumber++;
			yield return new WaitForSeconds(time);
			StartCoroutine("ProSingeAttack", time);
		}
	}

	// 继续播放技能球
	private IEnumerator CellBallEndSkill(float time)
	{
		// Waits for the cell ball's attack time before releasing the tank, unless quick mode has
		// already done so.
		yield return new WaitForSeconds(time);
		if(m_isMoveCamera)
		{
			m_isMoveCamera = false;
		}
		
		// 继续播放技能
		if(m_tank != null && !DEBUG_TRACE.IS_QUICKLY_ATTACK)
		{
			m_tank.SetSkillDone();
		}
	}
	
	// 制作球
	private void MakeBall()
	{
		switch(m_ballType)
		{
		case BALL_TYPE.CELL:	// 单元球发射
		{
			// Attack balls land on the enemy grid (!m_isPlayer) and repairs on the caster's own
			// grid; the flag passed to CellBall.SetData is true for attacks and false for repairs.
			bool isRepairSkill = true;
			bool accountType = !m_tankData.m_isPlayer;
			if(m_skillData.m_type == SKILL_TYPE.REPAIR)
			{
				accountType = m_tankData.m_isPlayer;
				isRepairSkill = false;
			}
			
			GameObject cell = m_map.GetCellp(m_attackRandomRange[m_attckIndex], accountType).gameObject;
			
			GameObject obj = (GameObject)Instantiate(m_skillBallFab, cell.transform.position,
																				cell.transform.rotation);
			obj.transform.parent = m_ballsTransform;
			
			// The target tank object is looked up only when the cell maps to a position above 0;
			// otherwise SetData gets null.
			int attackPosition = m_map.GetPostionFormCellIndex(m_attackRandomRange[m_attckIndex], accountType);
			GameObject bombTank = null;
			if(attackPosition > 0)
			{
				UnityEngine.Debug.Log("cell ball attck tank index : " + attackPosition);
				if(m_skillData.m_type == SKILL_TYPE.REPAIR)
				{
					bombTank = m_tankLeader.GetLiveTankObj(attackPosition);
				}else{
					bombTank = m_enemyLeader.GetLiveTankObj(attackPosition);
				}
				
			}
			
			CellBall cellBall = obj.GetComponent<CellBall>();
			
			// 设置数据
			cellBall.SetData(m_attackPower, m_attackRandomRange[m_attckIndex], bombTank, m_tankLeader, isRepairSkill, m_tankData);
			
			// Only the last ball schedules CellBallEndSkill: the last range slot, or, for
			// single-cell skills where m_attackMaxNumber is 1, the last ball.
			if(m_attckIndex == m_attackMaxNumber - 1 && (m_attackRange[1] > 0 || m_ballNumber == m_ballMaxNumber - 1))
			{
				StartCoroutine(CellBallEndSkill(cellBall.m_attckTime));
			}
			
		}
			break;
		case BALL_TYPE.FLY:		// 飞行武器
			// Flying balls start at the launch point, are parented to the tank's parent and carry
			// the target slot m_attackPostion, not a cell index.
			GameObject flyBallObj = (GameObject)Instantiate(m_skillBallFab, m_bombPosition, transform.rotation);
			Built flyBallData = flyBallObj.GetComponent<Built>();
			flyBallData.setData(m_attackPower, m_attackPostion, m_tankData.m_isPlayer, m_enemyLeader, false, m_tankData);
			flyBallObj.transform.parent = thisTransform.parent;
			
			// Only the first ball can follow the camera, and only in pause mode.
			if(m_isFistBall)
			{
				m_isFistBall = false;
				// 设置相对
				if(!CONFIG.IS_NOT_PAUSE_SKILL)
				{
					flyBallData.SetFollowCamera(true, m_mainCameraObj);
				}
			}
			
			// 验证该ball是否为最后一个
			if((m_attackRange[1] > 0 && m_attckIndex == m_attackMaxNumber - 1) || (m_attackRange[1] <= 0 && m_ballNumber == m_ballMaxNumber - 1))
			{
				// 最后一个球攻击
				flyBallData.SetLastSkillBall();
				flyBallData.SetParentTank(m_tank);
			}
			
			break;
			
		case BALL_TYPE.CALL:	// 召唤士兵
			
			// 加入额外值，如果非整数值分给最后1个士兵
			int finalHpValue = m_attackPower;
			// Each soldier carries the full m_attackPower, and the last one adds m_attackPower %
			// m_ballMaxNumber; e.g. 100 over 3 soldiers gives 100, 100, 101. The tank is released
			// as soon as the last soldier is made.
			if(m_ballNumber == m_ballMaxNumber - 1)
			{
				finalHpValue += m_attackPower%m_ballMaxNumber;
				
				if(m_tank != null)
				{
					m_tank.SetSkillDone();
				}
			}
			
			GameObject callobj = (GameObject)Instantiate(m_callSoldierFab);
			CallSoldiers callBall = callobj.GetComponent<CallSoldiers>();
			callBall.m_ballMaxNumber = m_skillData.m_ballNumber;
			
			callBall.SetModeData(m_skillBeforAnimationFab, m_skillBallFab, m_lastBallFab);
			// The soldier's sequence number is 1-based.
			callBall.SetData(finalHpValue, m_attackRandomRange[m_attckIndex], m_tankData.m_isPlayer, m_enemyLeader, m_ballNumber + 1);
			
			if(m_isMoveCamera)
			{
				m_isMoveCamera = false;
			}
			break;
		
		case BALL_TYPE.LAYSER:	// 激光攻击
			
			// Lasers are built like flying balls but never attach the camera.
			GameObject layserBallObj = (GameObject)Instantiate(m_skillBallFab, m_bombPosition, transform.rotation);
			Built layserBallData = layserBallObj.GetComponent<Built>();
			layserBallData.setData(m_attackPower, m_attackPostion, m_tankData.m_isPlayer, m_enemyLeader, false, m_tankData);
			layserBallObj.transform.parent = thisTransform.parent;
			
			if(m_isFistBall)
			{
				m_isFistBall = false;
			}
			
			// 验证该ball是否为最后一个
			if((m_attackRange[1] > 0 && m_attckIndex == m_attackMaxNumber - 1) || (m_attackRange[1] <= 0 && m_ballNumber == m_ballMaxNumber - 1))
			{
				// 最后一个球攻击
				layserBallData.SetLastSkillBall();
				layserBallData.SetParentTank(m_tank);
			}
			
			break;
			
		case BALL_TYPE.FLY_CELL:		// 飞行武器对 地表
			
			GameObject flyCellBallObj = (GameObject)Instantiate(m_skillBallFab, m_bombPosition, transform.rotation);
			Built flyCellBallData = flyCellBallObj.GetComponent<Built>();
			UnityEngine.Debug.Log("attack cellIndex = " + m_attackRandomRange[m_attckIndex]);
			// The impact cell is converted to an enemy-side position for the ball, and the raw
			// cell is also passed through SetAttackCellInex.
			int cellPos = m_map.GetPostionFormCellIndex(m_attackRandomRange[m_attckIndex], !m_tankData.m_isPlayer);
			flyCellBallData.setData(m_attackPower, cellPos, m_tankData.m_isPlayer, m_enemyLeader, false, m_tankData);
			flyCellBallData.SetAttackCellInex(m_attackRandomRange[m_attckIndex]);
			flyCellBallObj.transform.parent = thisTransform.parent;
			
			// 验证该ball是否为最后一个
			if(m_attckIndex == m_attackMaxNumber - 1 && (m_attackRange[1] > 0 || m_ballNumber == m_ballMaxNumber - 1))
			{
				// 最后一个球攻击
				flyCellBallData.SetLastSkillBall();
				flyCellBallData.SetParentTank(m_tank);
			}
			break;

		}

	}
	
	//     移动摄像机
	private void RangeSkillMoveCamera()
	{
		// Picks the enemy or all-field camera anchor, then re-enters MOVE_CAMERA_DONE; because
		// ProBall runs inside that call, m_isFistBall and m_isMoveCamera are only set after it
		// returns.
		GameObject cameraObj = GameObject.FindWithTag("SkillShowEnemyCameraTrans");
		if(m_isAllTrans)
		{
			cameraObj = GameObject.FindWithTag("SkillShowAllCameraTrans");
		}
		
		
		SetState(PLAY_STATE.MOVE_CAMERA_DONE);
		m_isFistBall = false;
		m_isMoveCamera = true;
	}
	
	IEnumerator DisableRedayOk(float time)
	{
		// Hides the ready effect after the given delay.
		yield return new WaitForSeconds(time);
		
		DisplaySkillPartical();
	}
	
	// 写入技能日志
	private void WriteSkillEvent()
	{
		string tankOwnerStr;
		string attackTankStr;
		string attackStateType;
		string rangeType;
		// Side flag for the map lookup: true for an enemy attack or a player repair, matching
		// ProSkillAttackValue; tankOwnerStr is empty for player tanks and Enemy otherwise.
		bool isPlayer = false;
		
		// 桥段目标
		bool isSingle = false;
		
		// 范围
		// 桥段方
		if(m_skillData.m_type == SKILL_TYPE.ATTACK)
		{
			attackStateType = "ATTACK";
			
			if(m_tankData.m_isPlayer)
			{
				tankOwnerStr = string.Empty;
			}else
			{
				tankOwnerStr = "Enemy";
				isPlayer = true;
			}
			
		}else{
			
			attackStateType = "REPAIR";
			
			if(m_tankData.m_isPlayer)
			{
				tankOwnerStr = string.Empty;
				isPlayer = true;
			}else
			{
				tankOwnerStr = "Enemy";
			}
		}
		
		// 范围类型
		switch(m_skillData.m_skillRange)
		{
		case SKILL_RANGE.SINGLE:
			rangeType = "SINGLE";
			isSingle = true;
			break;
		case SKILL_RANGE.ALL:
			rangeType = "ALL";
			break;
		case SKILL_RANGE.LINE:
			rangeType = "LINE";
			break;
		case SKILL_RANGE.COL:
			rangeType = "COL";
			break;
		case SKILL_RANGE.FOUR:
			rangeType = "FOUR";
			break;
		case SKILL_RANGE.EIGHT:
			rangeType = "EIGHT";
			break;

		}
		
		// Non-single skills list every mapped target position except tanks already at 0 HP; single
		// skills log only the chosen slot.
		if(!isSingle)
		{
			attackTankStr = ", attack tanks{";
			bool isFirst = true;
			// 坦克范围
			for(int i = 0; i < m_attackRange.Length; i++)
			{
				if(m_attackRange[i] > 0)
				{
					// 求出敌人坦克中的对象
					int pos = m_map.GetPostionFormCellIndex(m_attackRange[i], isPlayer);
					if(pos > 0)
					{
						bool isBreak = false;
						if(  IsRepairSkill() )	// 字段是否在该队伍
						{
							Tank tankData = m_tankLeader.GetTank(pos);
							if(tankData != null && tankData.m_tankData.m_hp <= 0)
							{
								isBreak = true;
							}
						}else{
							Tank tankData = m_enemyLeader.GetTank(pos);
							if(tankData != null && tankData.m_tankData.m_hp <= 0)
							{
								isBreak = true;
							}
						}
						
						if(!isBreak)
						{
							if(isFirst)
							{
								isFirst = false;
							}else{
								attackTankStr += ",";
							}
							
							attackTankStr += pos;
						}
					}
					
				}else{
					break;
				}
			}
			
			attackTankStr += "}";
		}else{
			attackTankStr = ", attack tanks{" + m_attackPostion + "}";
		}
		
		string lh = "SKILL --- " + tankOwnerStr + "Tank" + m_tankData.m_position + 
									" SKILL ID : " + m_skillID + 
									" SKILL TYPE : " + attackStateType +
									" attack postion : " + m_attackPostion +
									attackTankStr +
									" RANGE TYPE : " + m_skillData.m_skillRange +
									" attack power : " + m_attackPower;
		
		// Each use writes one line to GameEventList, and the player's uses also record the skill
		// ID with the source and target positions.
		GameEventList.SaveEvent(lh);
		
		// 记录技能起点，终点
		if(m_tankData.m_isPlayer)
		{
			GameEventList.SaveSkill(m_skillID, m_tankData.m_position, m_attackPostion);
		}
	}
	
	private int GetCellIndexFormRowCol(int row, int col)
	{
		// Numbers a grid of four rows holding 3, 2, 3 and 2 cells from 1 to 10, row by row; e.g.
		// row 1, col 1 gives 5, and any position outside the grid gives -1.
		int index = -1;
		int skillIndex = 0;
		for(int i=0; i<4; i++)
		{
			int account = 2;
			if(( i%2 ) == 0)
				account = 3;
			
			for(int j=0; j<account; j++)
			{
				skillIndex++;
				if(row == i && col == j)
				{
					index = skillIndex;
				}
			}
		}
		
		return index;
	}
	
	// 展示技能面板
	private void OpenSkillPartical()
	{
		// 展示UI图片
		if(m_redayOkParticle != null)
		{
			// Any previous ready effect is destroyed first so only one exists; the new one is
			// placed at the tank's SkillUIPosition child, and the sky stays dark until
			// DisplaySkillPartical.
			Destroy(m_redayOkParticle);
		}
		m_redayOkParticle = (GameObject)Instantiate(m_readyOk3dModeFab, m_redayOkParTranform.position, m_redayOkParTranform.rotation);
		m_redayOkParticle.transform.parent = m_redayOkParTranform;
		m_redayOkParticle.SetActive(true);
		
		// 开启黑幕
		m_map.SetSkyBlack(true);
		
		m_isPlayRedayOkPaiticle = true;
		
	}
	
	// 移除敌人技能
	private void ReMoveEnemyBuff()
	{
		// Walks the remove list from the end; a beneficial buff is removed through the enemy's
		// manager and any other type through the caster's own, with a log line when CastBuffer
		// returns true.
		for(int i = m_skillData.m_removeBuffId.Length - 1; i >=0 ; i--)
		{
			GameObject buffSkillObj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUFF, RES_TYPE.DATA, "Buff_" + m_skillData.m_removeBuffId[i]);
			if(buffSkillObj != null)
			{
				Buff skillData = buffSkillObj.GetComponent<Buff>();
				
				BuffManager buffManager;
				if(skillData.m_type == Buff.BUFE_TYPE.BUFF)
				{
					buffManager = m_enemyBuffManager;
				}else{
					buffManager = m_buffManager;
				}
				
				if(buffManager.CastBuffer(skillData))
				{
					UnityEngine.Debug.Log("Remove buff id :" + skillData.m_Id);	
				}
				
			}else{
				UnityEngine.Debug.Log("Remove buff id not exist");	
			}
		}
	}
	
	private void SyncTankData()
	{
		// Copies the level and injury range from TankData before SkillData.init runs; the scoring
		// methods later read these power values.
		m_skillData.SetSkillLevel(m_tankData.m_skillLevel);
		m_skillData.m_attackMinPower = m_tankData.m_minInjury;				// 杀伤力最小影响力
		m_skillData.m_attackMaxPower= m_tankData.m_maxInjury;				// 杀伤力最大影响力
		
		m_skillData.init();
	}
}
