/*
 * Runs one side of a tank battle: six tank child objects are collected in Init, filled from server
 * data in LoadServerData, and driven each frame by an outside caller through Tick and BuffTick. A
 * small LEADER_STATE machine gates skill use. On REDAY_OK the leader picks a skill from the demo
 * order, the AI, a recorded playback list or a queued hand choice, while the player side in NET or
 * teach modes opens the skill selection UI instead. Two leaders refer to each other through
 * m_enemyLader, and the static battle flags are shared by both. Init must run before any position
 * lookup or data load, because those index m_tanks and m_tankObjs.
 */
using UnityEngine;
using System.Collections;

public class TankLeader : MonoBehaviour
{
	public GameObject[] m_tankObjs;
	public bool m_isplayer=false;
	public TankLeader m_enemyLader=null;
	public int m_powerTime;
	public int m_powerMaxTime;

	public int m_maxMp=0;
	public int m_mp=0;

	public static bool s_isBattle=false;
	public static bool s_isCountFps=false;

	public int m_playBackSkillIndex=0;
	public int m_playBackSkillMaxIndex;
	public SkillEvent[] m_playBackSkills;

	public string m_headUrl;

	public bool m_isNpc=false;

	public int m_useSkillCount;
	private Tank[] m_tanks;

	public BattleDemoData m_demoData;

	public bool m_isUseSkilling=false;

	public bool m_isPlayBackUseSkill=false;



	//////////ui
	public TankLeaderUI m_tankLederUI;


	private int m_tankNumber;

	private ResultUI m_resultUI;

	public int m_attackValue=0;
	public int m_averageDefance=0;
	public int m_tanksCurrentHp=0;
	public int m_tanksMaxHp=0;


	public int[] m_attackSkills;
	public int  m_attackSkillNumber=0;

	public int[] m_repairSkills;
	public int  m_repairSkillNumber=0;

	public int[] m_bigRangeAttack;
	public int  m_bigRangeAttackNumber=0;


	public int[] m_smallRangeAttack;
	public int  m_smallRangeAttackNumber=0;
	
	public float m_killTime=1f;

	private bool DEBUG_ANIMATION=true;


	private LEADER_STATE m_state;


	private TankLeaderAI m_AI;

	private SkillAnimaion m_skillAnimation;

	public static bool m_isSelectUseSkillUI=false;
	
	private bool m_isSkillReadyOk=false;



	private BuffManager m_bfManager;
	private Transform thisTransform;
	private Camera m_mainCamera;



	private int m_killTankNumber=0;
	private bool m_isPlayedKillSound=false;
	
	
	
	private bool m_isLog;

	private SoundPlays m_soundPlays;

	private MapBattle m_map;

	private int[] m_buffData;



	private int m_powerSpeed=0;
	////////////教学用

	public bool m_isTeachOpenSkill=false;
	public bool m_isTeachSkillSpeed=false;
	public bool m_isTeachUseSkill=false;
	public bool m_isTeachUseSkillEndAfter=false;

	
	public int m_teachSkillSpeedValue;


	public enum TEACH_WAY
	{
		NONE=0,
		OPEN_SKILL,
		SKILL_SPEED,
		USE_SKILL,
		SKILL_INTRO,
		BF_INTRO,

	}

	private TEACH_WAY m_teachWay=TEACH_WAY.NONE;
	private GameObjDelegate m_teachCallBack;
	private string m_teachStoryId;
	private bool m_isTeachSkillSpeedCheck;
	//////////////hand

	public bool m_isAutoUseSkill=false;
	private bool m_isHandUseSkill=false;
	private int m_handCount=0;
	private int m_handUseSkill=0;


	/// <summary>
	/// Positions are 1-based and map to array index position-1, so position 1..6 reads slot 0..5;
	/// position 0 or below returns null. A tank counts only if its object is active, its data still
	/// holds the same position and it is marked live.
	/// </summary>
	public GameObject GetLiveTankObj(int position)
	{
		GameObject targetTank=null;
		int tankObjIndex=position-1;
		if(tankObjIndex>=0 && m_tankObjs[tankObjIndex]!=null&& m_tankObjs[tankObjIndex].active && m_tanks[tankObjIndex].m_tankData.m_position==position
		   && m_tanks[tankObjIndex].m_tankData.m_isLive)
		{
			targetTank=(m_tankObjs[tankObjIndex]);
		}
		return targetTank;
	}
	
	/// <summary>
	/// Unlike GetLiveTankObj, this ignores whether the object is active and whether the tank is
	/// live, so dead tanks are still returned.
	/// </summary>
	public GameObject GetTankObj(int position)
	{
		GameObject targetTank=null;
		int tankObjIndex=position-1;
		if(tankObjIndex>=0&&m_tankObjs[tankObjIndex]!=null && m_tanks[tankObjIndex].m_tankData.m_position==position)
		{
			targetTank=(m_tankObjs[tankObjIndex]);
		}
		return targetTank;
	}

	/// <summary>
	/// Same checks as GetLiveTankObj, but returns the Tank component; nearly every per-tank loop in
	/// this class goes through it, so dead or inactive tanks are skipped everywhere.
	/// </summary>
	public Tank GetTank(int position)
	{
		Tank targetTank=null;
		int tankIndex=position-1;
		if(tankIndex>=0 && m_tankObjs[tankIndex]!=null&& m_tankObjs[tankIndex].active && m_tanks[tankIndex].m_tankData.m_position==position&& m_tanks[tankIndex].m_tankData.m_isLive)
		{
			targetTank=(m_tanks[tankIndex]);
		}
		return targetTank;
	}

	public Tank GetTankFormCellIndex(int cellInex)
	{
		Tank targetTank=null;
		// The map turns a grid cell into a position for this side; that position is then checked
		// like any other.
		int tankIndex=m_map.GetPostionFormCellIndex(cellInex,m_isplayer);
		targetTank=GetTank(tankIndex);
		return targetTank;
	}

	/// <summary>
	/// The state still moves to USE_SKILL even when no live tank sits at the position, so the power
	/// timer is reset either way.
	/// </summary>
	public void UseSkill(int position)
	{
		Tank tank=GetTank(position);
		if(tank!=null)
		{
			tank.UseSkill();
		}
		SetState(LEADER_STATE.USE_SKILL);
		// Clearing this lets the next REDAY_OK open the selection UI again.
		m_isSkillReadyOk=false;
		if(m_isplayer)
		{
			if(MapBattle.m_mode==MapBattle.MODE.NET ||MapBattle.m_mode==MapBattle.MODE.TEACH_SKILL)
			{
				m_tankLederUI.CloseSelectSkillUI();
			}
		}
		m_useSkillCount++;
		m_isUseSkilling=true;

		m_isTeachOpenSkill=false;


		// When the teach step is not marked "end after", its callback fires right here, as soon as
		// the skill is used.
		if(m_isTeachUseSkill && !m_isTeachUseSkillEndAfter)
		{
			m_isTeachUseSkill=false;
			TeachSkillUseEndAction();
		}
	}
	/// <summary>
	/// Uses the skill at once and also leaves m_isHandUseSkill set. If no demo, auto or playback
	/// branch takes priority, the next REDAY_OK in ProLeaderRedyOk uses the same position one more
	/// time and then clears the flag.
	/// </summary>
	public void SetPlayHandUseSkill(int position)
	{
		m_isHandUseSkill=true;
		m_handCount=1;
		m_handUseSkill=position;
		UseSkill(m_handUseSkill);
		if(m_isplayer)
		{
			if(MapBattle.m_mode==MapBattle.MODE.NET ||MapBattle.m_mode==MapBattle.MODE.TEACH_SKILL)
			{
				m_tankLederUI.CloseSelectSkillUI();
			}
		}
	}

	/// <summary>
	/// Displays the skill attack range.
	/// </summary>
	/// <param name="position">Position.</param>
	public void DisplaySkillAttackRange(int position)
	{
		Tank tank=GetTank(position);
		if(tank!=null && tank.IsCanUseSkill())
		{
			tank.DisplaySkillAttackRange();
		}
	}

	public void ColseSkillAttackRange()
	{
		m_map.CloseAttackRange();
	}

	public bool isRedayUseSkill()
	{
		return m_state==LEADER_STATE.REDAY_OK;
	}
	/// <summary>
	/// Returns the position of the active tank whose m_box collider was hit, or 0 when the ray hit
	/// none of them.
	/// </summary>
	public int  GetHitTank(RaycastHit hit)
	{
		int position=0;
		Tank tank=null;
		int length =m_tankObjs.Length;
		for(int i=0;i<length;++i)
		{	
			if(m_tankObjs[i]!=null && m_tankObjs[i].active)
			{
				tank=m_tankObjs[i].GetComponent<Tank>();
				if(hit.collider.gameObject.Equals(tank.m_box))
				{
					Debug.Log("touch find tank obj : "+tank.m_tankData.m_position);
					position=tank.m_tankData.m_position;
					break;
				}
			}
		}
		return position;
	}
	
	/// <summary>
	/// True when every active tank is DEAD, which includes the case where no tank is active at all.
	/// </summary>
	public bool isLose()
	{
		bool bRet=true;
		Tank tank=null;
		int length =m_tankObjs.Length;
		for(int i=0;i<length;++i)
		{	
			if(m_tankObjs[i]!=null && m_tankObjs[i].active)
			{
				tank=m_tankObjs[i].GetComponent<Tank>();
				if(tank.GetState()!=Tank.TANK_STATE.DEAD)
				{
					bRet=false;
				}
			}
		}
		return bRet;

	}

	/// <summary>
	/// Runs only while s_isBattle is set and clears it at once, so a second call does nothing.
	/// </summary>
	public void GameOver()
	{
		if(s_isBattle)
		{
			int battleResult=0;
			// The enemy check comes first, so if both sides have lost, the result is still 2.
			// Otherwise the player leader reports 1 and the enemy leader reports 0.
			if(m_enemyLader.isLose())
			{
				//player win
				battleResult=2;
			}
			else if(m_isplayer)
			{
				battleResult=1;
			}
			else
			{
				battleResult=0;
			}
			s_isBattle=false;
			s_isCountFps=false;

			GameEventList.PrintDebugEvent();


			if(CONFIG.CLOSE_NET_WORK)
			{
				ShowBattleResult(battleResult);
				BattleData.GetInstance().m_battleResult=battleResult;
			}
			else
			{
				// With networking on in NET mode, the result is sent through GameEventList rather
				// than shown here.
				if(MapBattle.m_mode == MapBattle.MODE.NET)
				{
					//send battle result
					GameEventList.SendBattleOrder(battleResult,false);
				}
				else
				{
					ShowBattleResult(battleResult);
					BattleData.GetInstance().m_battleResult=battleResult;
				}
			}

		}
	}

	/// <summary>
	/// Keeps m_mp within 0..m_maxMp. For example, with mp 30, max 100 and cost 50, mp becomes 0. A
	/// negative cost adds mp: a cost of -80 gives 110, which is capped to 100.
	/// </summary>
	public void DecMp(int mpCost)
	{
		m_mp=m_mp-mpCost;
		if(m_mp<0)
		{
			m_mp=0;
		}
		if(m_mp > m_maxMp)
		{
			m_mp=m_maxMp;
		}
		m_tankLederUI.updateMpValue();
	}

	public void OpenSelctSkillUI()
	{
		m_isSelectUseSkillUI=true;
		Debug.Log("open select skill ui");
	}
	public void CloseSelectSkillUI()
	{
		m_isSelectUseSkillUI=false;
	}

	public void SetFullMp()
	{
		m_mp=m_maxMp;
		m_tankLederUI.updateMpValue();
	}


	#region 技能逻辑
	public void PlaySkillAnimation(int id,GameObject fab,int callNumber)
	{

		m_skillAnimation.PlayAnimation(id,fab,callNumber);
	}
	#endregion



	public void LoadServerData(BattleData data)
	{
		TankData_net[] tanksObj;
		if(m_isplayer)
		{
			tanksObj=data.m_playerTanks;
			m_tankNumber=data.m_playerTankNumber;
			m_headUrl=data.m_playerHeadUrl;
		}
		else
		{
			tanksObj=data.m_enemyTanks;
			m_tankNumber=data.m_enmeyTankNumber;
			m_headUrl=data.m_enemyHeadUrl;
			m_isNpc=data.m_enemyIsNpc;
		}
		// Marks all six slots as not live first, so slots left empty by the loop below stay out of
		// play.
		CleaerAllTankData();
		int index=0;
		// Reads the first six entries and packs each one with id >= 0 into consecutive positions.
		// For example, ids [-1,5,-1,7,..] with a count of 2 put entry 1 at position 1 and entry 3
		// at position 2, then stop.
		for(int i=0;i<6;++i)
		{
			if(tanksObj[i].m_id>=0)
			{
				index++;
				LoadTankData(tanksObj[i],index);
				if(index>=m_tankNumber)
				{
					break;
				}
			}
		}


		if(m_isplayer)
		{
			m_buffData=data.m_playerBfData;
		}
		else
		{
			m_buffData=data.m_enemyBfData;
		}

	}
	public void ShowBattleResult(int result)
	{
		// The select UI that gets closed always belongs to the player-side leader, whichever
		// leader calls this.
		if(m_isplayer)
		{
			m_tankLederUI.m_skillSelectUI.CloseNotOpen();
		}
		else
		{
		m_enemyLader.m_tankLederUI.m_skillSelectUI.CloseNotOpen();
		}
		m_map.SetGameState(MapBattle.GAME_STATE.END);

		// Skill-teach and demo battles end through the map without showing ResultUI.
		if(BattleData.GetInstance().M_mode==BattleData.BATTLE_MODE.SKILL_TEACH || BattleData.GetInstance().M_mode == BattleData.BATTLE_MODE.DEMO )
		{
			m_map.SetGameOver();
		}
		else
			m_resultUI.Show(result);

	}

	//计算当前有几个坦克存活
	public int GetTankNumber()
	{
		// Besides returning the count, this overwrites m_tankNumber, which GetAttackValue uses
		// as its divisor.
		m_tankNumber=0;
		int length =m_tankObjs.Length;
		for(int i=0;i<length;++i)
		{	
			if(m_tankObjs[i]!=null && m_tankObjs[i].active)
			{
				Tank tank=m_tankObjs[i].GetComponent<Tank>();
				if(tank.GetState()!=Tank.TANK_STATE.DEAD && tank.m_tankData.m_isLive)
				{
					m_tankNumber++;
				}
			}
		}
		return m_tankNumber;
	}
	public void SendGameFpsTime()
	{

	}

	/// <summary>
	/// Sets the shared battle flag that GameOver later checks, starts every live tank, and lets
	/// BuffManager configure buffs after the tanks have started.
	/// </summary>
	public void StartGame()
	{
		s_isBattle=true;

		if(m_AI!=null)
		{
			m_AI.SelectAiMode();
		}

		for(int i=0;i<6;++i)
		{
			Tank tank=GetTank(i+1);
			if(tank!=null)
			{
				tank.StartGame();
			}
		}
		if(m_isplayer)
		{
			m_tankLederUI.OpenSelectSkillUI();
		}
		m_bfManager.ConfigBF();
	}

	/// <summary>
	/// No liveness or range check is done, so this also gives the place of dead or inactive tanks.
	/// </summary>
	public Vector3 GetTankVector3(int position)
	{
		return m_tankObjs[position-1].transform.position;
	}
	public Vector2 GetTankScreenVector2(int position)
	{
		Vector3 pos=GetTankVector3(position);
		return m_mainCamera.WorldToScreenPoint(pos);
	}

	/// <summary>
	/// The log block runs once per leader, because Awake sets m_isLog and the block clears it. The
	/// ready state is handled before the tanks tick, so a skill picked here is already in effect
	/// during this tick.
	/// </summary>
	public void Tick()
	{
		if(!CONFIG.NOT_USE_TICK)
		{
			if(m_isLog)
			{
				m_isLog=false;
				if(m_isplayer)
				{
					Debug.Log("player Leader update");
				}
				else
					Debug.Log("enemy Leader update");
			}
			if(m_state==LEADER_STATE.REDAY_OK)
			{
				ProLeaderRedyOk();
			}
			for(int i=0;i<6;++i)
			{
				Tank tank=GetTank(i+1);
				if(tank!=null)
				{
					tank.Tick();
				}
			}
		}
	}

	public void BuffTick()
	{
		if(m_bfManager!=null)
		{
			m_bfManager.Tick();
		}
	}

	/// <summary>
	/// Only kills of enemy tanks (playerTank false) are counted. Restarting the coroutine on each
	/// kill means kills less than m_killTime seconds apart add up into one streak.
	/// </summary>
	public void SetDead(bool playerTank)
	{
		if(!playerTank)
		{
			m_killTankNumber++;
			m_isPlayedKillSound=false;
			// Stopping by name only matches coroutines that were started by name, which is why the
			// string form is used on both lines.
			StopCoroutine("CoutKillPaitical");
			StartCoroutine("CoutKillPaitical",m_killTime);
		}
	}
	private IEnumerator CoutKillPaitical(float time)
	{
		yield return new WaitForSeconds(time);
		PlaySkillUI();
		m_killTankNumber=0;
	}
	/// <summary>
	/// A streak of 2 kills plays sound and UI index 0, and a streak of 3 plays index 1. Single
	/// kills only set the played flag.
	/// </summary>
	private void PlaySkillUI()
	{
		if(m_killTankNumber>=2)
		{
			Debug.Log(" skill number : "+m_killTankNumber);

			m_soundPlays.PlaySound(m_killTankNumber-2);

			m_tankLederUI.OpenDoubleKillUI(m_killTankNumber-2);
		}
		m_isPlayedKillSound=true;
	}
	#region 回放技能
	/// <summary>
	/// Plays at most one recorded skill per call, once the global tick time reaches that skill's
	/// recorded time.
	/// </summary>
	private void ProPlayBackSkill()
	{
		if(m_playBackSkillIndex<m_playBackSkillMaxIndex)
		{
			int time=GameEventList.GetInStanceObj().GetTickTime();
			if(time>=m_playBackSkills[m_playBackSkillIndex].time)
			{
				UseSkill(m_playBackSkills[m_playBackSkillIndex].index);
				m_playBackSkillIndex++;
			}
		}

	}
	#endregion
	//玩家满足 自动放技能
	#region 自动放技能
	private void AutoUseSkill()
	{
		if(!TankSkill.s_isPlaySkill && isCanUseSkill())
		{
			int tankID=0;
			// The AI returns a position; 0 or less means no tank was chosen.
			tankID=m_AI.GetUseSkillTank();
			if(tankID>0)
			{
				UseSkill(tankID);
			}
		}
	}
	#endregion

	#region  AI AND PLAY_BACK
	/// <summary>
	/// Branches are tried in priority order: demo, then auto, then playback, then the queued hand
	/// skill. Demo mode indexes its skill order by m_useSkillCount, and each UseSkill call moves it
	/// forward.
	/// </summary>
	private void ProLeaderRedyOk()
	{

		if(MapBattle.m_mode==MapBattle.MODE.DEMO)
		{
			if(m_useSkillCount<m_demoData.m_demoSkillOrder.Length)
			{
				int skillIndex=m_demoData.m_demoSkillOrder[m_useSkillCount];
				UseSkill(skillIndex);
			}
		}
		else if(m_isAutoUseSkill && !TankSkill.s_isPlaySkill)
		{
			AutoUseSkill();
		}
		else if(m_isPlayBackUseSkill && MapBattle.m_mode==MapBattle.MODE.PLAY_BACK)
		{
			ProPlayBackSkill();
		}
		else if(m_isHandUseSkill)
		{
			m_isHandUseSkill=false;
			UseSkill(m_handUseSkill);
		}
	}
	#endregion
	public enum LEADER_STATE
	{
		NOMAL=0,
		REDAY_OK,
		USE_SKILL,
		PAUSE,
		LOSE
	}
	/// <summary>
	/// Sums m_dps over live tanks at positions 1..m_tankNumber and takes the integer average; for
	/// example, dps 100 and 200 with a count of 2 gives 150. The enemy's average defence is then
	/// subtracted from it. Only those first positions are scanned.
	/// </summary>
	public int GetAttackValue()
	{
		int tempValue=0;
		for(int i=0;i<m_tankNumber;++i)
		{
			Tank tank=GetTank(i+1);
			if(tank!=null)
			{
				TankData d= tank.m_tankData;
				tempValue+=d.m_dps;
			}
		}
		tempValue=tempValue/m_tankNumber;
		m_attackValue=tempValue-m_enemyLader.GetAverageDefance();
		return m_attackValue;
	}
	/// <summary>
	/// Resets the field and returns 0, so GetAttackValue subtracts nothing.
	/// </summary>
	public int GetAverageDefance()
	{
		m_averageDefance=0;
		return m_averageDefance;
	}
	public int GetHpValue()
	{
		m_tanksCurrentHp=0;
		for(int i=0;i<6;++i)
		{
			Tank tank=GetTank(i+1);
			if(tank!=null)
			{
				m_tanksCurrentHp+=tank.m_tankData.m_hp;
			}
		}
		return m_tanksCurrentHp;
	}
	/// <summary>
	/// Summed once and cached while the total is nonzero, so tanks already dead at the first call
	/// are never counted.
	/// </summary>
	public int GetMaxHpValue()
	{
		
		if(m_tanksMaxHp==0)
		{
			for(int i=0;i<6;++i)
			{
				Tank tank=GetTank(i+1);
				if(tank!=null)
				{
					m_tanksMaxHp+=tank.m_tankData.m_maxHp;
				}
			}
		}
		
		return m_tanksMaxHp;
	}


	/// <summary>
	/// Stores zero-based slot indexes (not positions) of live tanks with attack skills. Each one
	/// also goes into exactly one of the big-range or small-range lists, so the big and small
	/// counts add up to the attack count.
	/// </summary>
	public int GetAttackSkillNumber()
	{
		m_attackSkillNumber=0;
		m_bigRangeAttackNumber=0;
		m_smallRangeAttackNumber=0;
		for(int i=0;i<6;++i)
		{
			Tank tank=GetTank(i+1);
			if(tank!=null)
			{
				SkillData skillData= tank.GetTankSkillData();
				if(skillData.m_type==SKILL_TYPE.ATTACK)
				{
					m_attackSkills[m_attackSkillNumber]=i;
					m_attackSkillNumber++;

					if(skillData.isBigRangeSkill())
					{
						m_bigRangeAttack[m_bigRangeAttackNumber]=i;
						m_bigRangeAttackNumber++;
					}
					else
					{
						m_smallRangeAttack[m_smallRangeAttackNumber]=i;
						m_smallRangeAttackNumber++;
					}
				}
			}
		}
		return m_attackSkillNumber;
	}
	
	public int GetRepairSkillNumber()
	{
		m_repairSkillNumber=0;
		for(int i=0;i<6;++i)
		{
			Tank tank=GetTank(i+1);
			if(tank!=null)
			{
				SkillData skillData= tank.GetTankSkillData();
				if(skillData.m_type==SKILL_TYPE.REPAIR)
				{
					m_repairSkills[m_repairSkillNumber]=i;
					m_repairSkillNumber++;
				}
			}
		}
		return m_repairSkillNumber;
	}


	/// <summary>
	/// Arrays are sized six to match the six tank slots. The statics are reset here because they
	/// would otherwise keep values from an earlier battle. Scene objects tagged MainCamera and Map
	/// must exist.
	/// </summary>
	void Awake()
	{
		m_attackSkills=new int[6];
		m_repairSkills=new int[6];
		m_bigRangeAttack=new int[6];
		m_smallRangeAttack=new int[6];

		s_isBattle=false;
		s_isCountFps=false;
		m_isSelectUseSkillUI=false;
		m_bfManager=this.GetComponent<BuffManager>();
		m_skillAnimation=this.GetComponent<SkillAnimaion>();

		m_mainCamera=GameObject.FindWithTag("MainCamera").camera;
		m_map=GameObject.FindWithTag("Map").GetComponent<MapBattle>();
		m_bfManager.SetBFData(m_buffData);

		m_isLog=true;
	}

	/// <summary>
	/// Relies on Init having filled m_tanks; the live flag from LoadServerData decides which tank
	/// objects are shown.
	/// </summary>
	public void SetActiveTank()
	{
		this.gameObject.SetActive(true);
		for(int i=0;i<6;++i)
		{	
			TankData tankData=m_tanks[i].m_tankData;
			if(tankData.m_isLive)
			{
				tankData.gameObject.SetActive(true);
			}
			else
			{
				tankData.gameObject.SetActive(false);
			}
		}
	}

	//初始化坦克
	public void Init()
	{
		// Expects six children named Tank1 to Tank6; a missing one makes FindChild return null.
		m_tankObjs=new GameObject[6];
		m_tanks=new Tank[6];
		GameObject temp;
		thisTransform=this.transform;
		for(int i=0;i<6;++i)
		{
			temp=thisTransform.FindChild("Tank"+(i+1)).gameObject;
			m_tankObjs[i]=temp;
			m_tanks[i]=m_tankObjs[i].GetComponent<Tank>();
		}
	}


	//准备完毕
	#region 准备完善
	public void SetSkillReadyOk()
	{
		SetState(LEADER_STATE.REDAY_OK);
	}
	#endregion

	#region  状态逻辑
	/// <summary>
	/// USE_SKILL resets the power timer and falls straight back to NOMAL through a recursive call.
	/// </summary>
	private void SetState(LEADER_STATE state)
	{
		m_state=state;
		switch(m_state)
		{
			case LEADER_STATE.NOMAL:
			{
				break;
			}
			case LEADER_STATE.REDAY_OK:
			{
				//是否可以进入选择技能状态AI

				if(m_isplayer && !TankSkill.s_isPlaySkill && isHaveUseSkill() &&!m_isSkillReadyOk)
				{
					m_isSkillReadyOk=true;
					if(MapBattle.m_mode==MapBattle.MODE.NET)
					{
						m_tankLederUI.OpenSelectSkillUI();

					}
					else if(MapBattle.m_mode==MapBattle.MODE.TEACH_SKILL)
					{
						if(m_isTeachOpenSkill)
						{
							m_tankLederUI.OpenTeachSkill();
							// The callback gets the selection button object, so the teach flow can
							// point at it.
							m_teachCallBack(m_tankLederUI.m_skillSelectUI.m_buttonUI);
						}
						else
						{
							m_tankLederUI.OpenSelectSkillUI();
						}

					}
				}
				break;
			}
			case LEADER_STATE.USE_SKILL:
			{
				m_powerTime=0;
				SetState(LEADER_STATE.NOMAL);
				break;
			}
			case LEADER_STATE.PAUSE:
			{
				if(MapBattle.m_mode==MapBattle.MODE.TEACH_SKILL)
				{
					// The state is set before the flag, so the REDAY_OK branch still sees the flag
					// as false and can open the UI.
					SetState(LEADER_STATE.REDAY_OK);
					m_isSkillReadyOk=true;


				}
				else if(m_map .IsDemoSkillStory(m_isplayer,false,m_useSkillCount+1) )
				{

					// For a demo skill story, the leader stays in PAUSE and is only marked ready,
					// so no selection UI opens.
					m_isSkillReadyOk=true;
				}
				else
				{
					SetState(LEADER_STATE.REDAY_OK);
				}
				break;
			}
			case LEADER_STATE.LOSE:
			{
				break;
			}
		}
	}
	#endregion

	#region 逻辑检测
	/// <summary>
	/// True if any active tank reports a usable skill; it does not stop at the first match.
	/// </summary>
	private bool isCanUseSkill()
	{
		bool isCanUse=false;
		Tank tank=null;
		int length =m_tankObjs.Length;
		for(int i=0;i<length;++i)
		{	
			if(m_tankObjs[i]!=null && m_tankObjs[i].active)
			{
				tank=m_tankObjs[i].GetComponent<Tank>();
				if(tank.IsCanUseSkill())
				{
					isCanUse=true;
				}
			}
		}
		return isCanUse;
	}
	private bool isHaveUseSkill()
	{
		bool isCanUse=false;
		Tank tank=null;
		int length =m_tankObjs.Length;
		for(int i=0;i<length;++i)
		{	
			if(m_tankObjs[i]!=null && m_tankObjs[i].active)
			{
				tank=m_tankObjs[i].GetComponent<Tank>();
				if(tank.isHaveUseSkill())
				{
					isCanUse=true;
				}
			}
		}
		return isCanUse;
	}
	#endregion
	/// <summary>
	/// Writes position and cell index back into the net record as well, then copies the stats onto
	/// the TankData component of the matching slot.
	/// </summary>
	private void LoadTankData(TankData_net data,int postion)
	{
		data.m_position=postion;
		data.m_cellIndex=postion;
		int index=data.m_position-1;
		Debug.Log("index is :"+index);
		Debug.Log("Name is :"+data.m_name);
		TankData tankData=m_tankObjs[index].GetComponent<TankData>();
		tankData.m_position=data.m_position;
		tankData.m_cellIndex=data.m_cellIndex;

		tankData.m_id=data.m_id;
		tankData.m_name=data.m_name;
		tankData.m_singleHp=data.m_hp;
		tankData.m_singleHp_b=data.m_hp_b;
		tankData.m_maxNumber=data.m_number;
		tankData.m_number=data.m_number;
		tankData.m_attack_base=data.m_attack;
		tankData.m_attack_b=data.m_attack_b;
		tankData.m_attackDestroyPercent=data.m_attackDestroyPercent;
		tankData.m_protectPercent=data.m_protectPercent;
		tankData.m_critAttackAddPercent=data.m_critAttackAddPercent;
		tankData.m_critAttackDecPercent=data.m_critAttackDecPercent;
		tankData.m_type=data.m_type;
		for(int i=0;i<4;++i)
		{
			tankData.m_attackHitPercent[i]=data.m_attackHitPercent[i];
		}
		tankData.m_isLive=true;
		tankData.m_isPlayer=m_isplayer;
	}

	private void CleaerAllTankData()
	{
		for(int i=0;i<6;++i)
		{
			m_tanks[i].m_tankData.m_isLive=false;
		}
	}

	private void upPowerTime()
	{
	}

	/// <summary>
	/// The enemy leader sets m_isAutoUseSkill directly, while the NET player goes through
	/// SetAutoUseSkillMode, which also writes the user's saved setting. A playback with recorded
	/// skills turns auto off so the recording drives skill use.
	/// </summary>
	void Start () 
	{
		m_useSkillCount=0;
		if(m_isplayer)
		{
			m_soundPlays=this.GetComponent<SoundPlays>();
		}
		//AI
		m_AI=this.GetComponent<TankLeaderAI>();

		m_tankLederUI=this.gameObject.GetComponent<TankLeaderUI>();
		if(m_tankLederUI==null)
		{
			Debug.Log("ERROR : leder ui is null ");
		}
		proTankData();
		SetState(LEADER_STATE.NOMAL);
		if(m_isplayer)
		{
			if(MapBattle.m_mode==MapBattle.MODE.NET)
			{
				if(User.m_battleConfigData.m_autoUseSkill>0)
				{
					SetAutoUseSkillMode(true);
				}
				else
				{
					SetAutoUseSkillMode(false);
				}
			}
			else if(MapBattle.m_mode==MapBattle.MODE.PLAY_BACK)
			{
				if(m_isPlayBackUseSkill)
				{
					m_isAutoUseSkill=false;
				}
			}
		}
		else
		{
			//此名片AI
			if(MapBattle.m_mode==MapBattle.MODE.PLAY_BACK)
			{
				if(m_isPlayBackUseSkill)
				{
					m_isAutoUseSkill=false;
				}
				else
				{
					m_isAutoUseSkill=true;
				}
			}
			else
				m_isAutoUseSkill=true;
		}

		m_resultUI=GameObject.FindWithTag("ResultUI").GetComponent<ResultUI>();


		// An empty head URL falls back to a default, and with networking closed each side uses a
		// fixed value.
		if(string.IsNullOrEmpty(m_headUrl))
		{
			m_headUrl="1";
		}


		if(CONFIG.CLOSE_NET_WORK)
		{
			if(m_isplayer)
			{
				m_headUrl="13";

			}
			else
			{
				m_headUrl="3";
			}
		}
		m_tankLederUI.SetFaceUrl(m_isNpc,m_headUrl);
	}


	/// <summary>
	/// Starts each battle with full mp and the power timer at zero before the UI is refreshed.
	/// </summary>
	private void proTankData()
	{
		m_powerSpeed=0;
		if(!CONFIG.CLOSE_NET_WORK && MapBattle.m_mode!=MapBattle.MODE.DEMO)
		{
		}

		m_powerTime=0;
		m_mp=m_maxMp;
		m_tankLederUI.updateUI();
		Debug.Log(" MAX value : "+m_powerMaxTime+" tank mp : "+m_mp);
	}

	#region 教学命令
	/// <summary>
	/// Returns the first position from 1 to 6 whose tank can use its skill, or -1 when none can.
	/// </summary>
	public int GetCanUseSkillIndex()
	{
		int index=-1;
		for(int i=1;i<7;++i)
		{
			Tank tank=GetTank(i);
			if(tank!=null && tank.IsCanUseSkill())
			{
				index=i;
				break;
			}
		}
		return index;
	}
	/// <summary>
	/// Teachs the skill use end action.
	/// </summary>
	public void TeachSkillUseEndAction()
	{
		// Needs a callback stored by one of the OpenTeach methods below; it is called with null.
		m_teachCallBack(null);
	}

	public void OpenTeachOpenSkill(GameObjDelegate callBack)
	{
		m_isTeachOpenSkill=true;
		m_teachCallBack=callBack;
	}

	public void OpenTeachUseSkill(int skillIndex,string storyId,bool isAfter, GameObjDelegate callBack)
	{
		m_isTeachUseSkill=true;
		m_teachStoryId=storyId;
		m_tankLederUI.m_skillSelectUI.OpenTeachUseSkill(skillIndex,storyId);
		m_teachCallBack=callBack;
		m_isTeachUseSkillEndAfter=isAfter;
	}

	public void OpenTeachSkillSpeed(int time, GameObjDelegate callBack)
	{
		// Turns a percentage into a power-time threshold, multiplying first so integer division
		// loses less. For example, a max of 600 and a time of 50 give 300.
		m_teachSkillSpeedValue=m_powerMaxTime*time/100;
		m_isTeachSkillSpeed=true;
		m_isTeachSkillSpeedCheck=true;
		m_teachCallBack=callBack;
	}

	public void OpenTeachSkillIntro(int index,GameObjDelegate callBack)
	{

		// If the selection UI is not open yet, it is opened and its button is clicked in code
		// before the intro is shown.
		if(!m_isSelectUseSkillUI)
		{
			m_tankLederUI.OpenSelectSkillUI();
			m_tankLederUI.m_skillSelectUI.ButoonClick();
		}
		m_tankLederUI.m_skillSelectUI.OpenTeachSkillIntro(index,callBack);
	}
	public GameObject GetTeachSkillRangeBox()
	{
		return m_tankLederUI.m_skillSelectUI.m_teachSkillRangeBox;
	}
	public void OpenTeachBfIntro(int bfType, GameObjDelegate callBack)
	{
		
	}
	#endregion

	#region 选择是否自动放技能
	public void ChangeAutoUseSkillMode()
	{
		SetAutoUseSkillMode(!m_isAutoUseSkill);
	}

	/// <summary>
	/// Also stores the choice in the user's battle config as 1 or 0, which Start reads in NET mode
	/// to restore it.
	/// </summary>
	public void SetAutoUseSkillMode(bool isAuto)
	{
		m_isAutoUseSkill=isAuto;
		if(isAuto)
		{
			User.m_battleConfigData.m_autoUseSkill=1;
		}
		else
		{
			User.m_battleConfigData.m_autoUseSkill=0;
		}

		m_tankLederUI.SetAutoUseSkillButton(isAuto);
	}
	#endregion

}
