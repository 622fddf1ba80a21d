/*
 * Chooses which of its leader's tanks should fire a skill next and returns that tank's one-based
 * position, or -1 when none is picked. GetUseSkillTank dispatches on m_mode, which starts as
 * ATTACK and becomes RANDOM once SelectAiMode is called; the repair mode always returns -1. The
 * attack mode reads the enemy leader's HP and this leader's MP, and calls helpers that write their
 * results into shared arrays and counts, which the caller reads right after. Start must run first,
 * because it sizes those arrays for six tanks.
 */
using UnityEngine;
using System;

public class TankLeaderAI : MonoBehaviour {

	public enum AI_MODE{
		ATTACK,
		REPAIR,
		RANDOM
	}


	private TankLeader	m_leader;
	private TankLeader	m_enemyLeader;

	private int m_maxTankNumber;
	private int[] m_randomIndex;
	private AI_MODE m_mode ;

	private int m_canUseSkillNumber;
	private int[] m_canUseSkill;

	private int m_mp70SkillNumber;
	private int[] m_mp70Skill;

	private int m_killTankSkillNumber;
	private int[] m_killTankSkills ;
	private int[] m_killTankSkillNumbers;

	//等待攻击蓝
	private bool m_isWaitSkillMpState;
	private int m_isWaitTankPosition;

	public void SelectAiMode(){
		m_mode = AI_MODE.RANDOM;
	}

	public int GetUseSkillTank(){
		int position = -1;
		switch (m_mode) {
		case AI_MODE.ATTACK:
			position = GetAttackAIPostion();
			break;
		case AI_MODE.REPAIR:
			position = GetRepairAIPostion();
			break;
		case AI_MODE.RANDOM:
			position = GetRandomAIPostion();
			break;
		}


		return position;
	}

	// Use this for initialization
	void Start () {
		m_leader = gameObject.GetComponent<TankLeader>();
		m_enemyLeader = m_leader.m_enemyLader;
		// Every array holds at most six entries, matching the six positions GetRandomAIPostion
		// scans.
		m_maxTankNumber = 6;
		m_randomIndex = new int[m_maxTankNumber];
		m_canUseSkill = new int[m_maxTankNumber];
		m_mp70Skill = new int[m_maxTankNumber];
		m_killTankSkills = new int[m_maxTankNumber];
		m_killTankSkillNumbers = new int[m_maxTankNumber];
		Debug.Log("max tank number : " + m_maxTankNumber);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//获得敌方进攻tankLeader
	//只要辅助技能与进攻技能同时具备，就2方同时进攻
	//微操作系统，当是辅助技能到达cd就使用，组建btank队伍的时候就按升序排列技能
	int GetAttackAIPostion(){
		// Skill arrays hold zero-based slots, and adding 1 turns a slot into a position. Below 10%
		// enemy HP, the strongest usable big-range skill is chosen; if none is usable but one
		// passes the MP check in GetMp70Skill, that one is chosen and marked as waiting for MP.
		int position = -1;
		int hpValue = m_enemyLeader.GetHpValue();
		int maxHpValue = m_enemyLeader.GetMaxHpValue();
		bool isNormalSkill = false;
		bool isBigAttackSkill = false;
		//2.是否有进攻的技能
		bool isAttackSKill = false;
		//3.是否可回复cd后满蓝
		bool isPositionUseNow = false;
		bool isNextSkill = false;
		int attackSkillNumber = m_leader.GetAttackSkillNumber();
		//获得坦克数量
		int leaderTankNumber = m_leader.GetTankNumber();

		if(attackSkillNumber > 0){
			isAttackSKill = true;
		}
		if(m_leader.m_bigRangeAttackNumber > 0){
			isBigAttackSkill = true;
		}
		if(m_leader.m_mp >= m_leader.m_maxMp){
			isPositionUseNow = true;
		}

		//PLAYER假如有波技能必须发出
		if(isAttackSKill){
			// Example: max HP 1000 and HP 80 is under 100, so big-range skills are tried; HP 300
			// skips to the 350 check for kill skills.
			if(hpValue < maxHpValue * 0.1){
				if(isBigAttackSkill){
					bool isCanUse = false;
					GetCanUseSkill(m_leader.m_bigRangeAttack, m_leader.m_bigRangeAttack.Length);
					if(m_canUseSkillNumber > 0){
						isCanUse = true;
					}

					if(isCanUse){
						position =  GetMaxValueAttackSkill(m_canUseSkill, m_canUseSkillNumber);
					}else{
						bool isMp70 = false;
						GetMp70Skill(m_leader.m_bigRangeAttack, m_leader.m_bigRangeAttack.Length);
						if(m_mp70SkillNumber > 0){
							isMp70 = true;
						}

						if(isMp70){
							position =  GetMaxValueAttackSkill(m_mp70Skill, m_mp70SkillNumber);
							SetWaitSkllPostion(position);
						}else{
							isNextSkill = true;
						}
					}
				}else{
					isNextSkill = true;
				}
			}else{
				isNextSkill = true;
			}

			if(isNextSkill){
				if(hpValue < maxHpValue * 0.35){
					GetKillTankSkill(m_leader.m_smallRangeAttack, m_leader.m_smallRangeAttack.Length);
					if(m_killTankSkillNumber > 0){
						GetCanUseSkill(m_killTankSkills, m_killTankSkillNumber);
						if(m_canUseSkillNumber > 0){
							// GetKillTankSkill sorts in ascending order and GetCanUseSkill scans
							// backwards, so index 0 holds the usable skill that kills the most
							// tanks.
							position = m_canUseSkill[0] + 1;
						}else{
							GetMp70Skill(m_killTankSkills, m_killTankSkillNumber);
							if(m_mp70SkillNumber > 0){
								position = m_mp70Skill[0] + 1;
								SetWaitSkllPostion(position);
							}else{
								isNextSkill = true;
							}
						}
					}else{
						isNextSkill = true;
					}
				}else{
					isNextSkill = true;
				}
			}

			if(isNextSkill){
				if(isPositionUseNow){
					GetCanUseSkill(m_leader.m_attackSkills , m_leader.m_attackSkillNumber);
				}else if (isNormalSkill){

				}
			}
		}else{
			// With no attack skills, the first tank position is returned.
			int sucRadNumber = 1;
			position = sucRadNumber;
		}

		return position;
	}

	int GetRepairAIPostion(){
		int position = -1;
		return position;
	}

	/// <summary>
	/// Collects positions 1 to 6 whose tank can use its skill and picks one at random; the player
	/// side uses Unity's generator, the other side the shared RandomUtil one.
	/// </summary>
	int GetRandomAIPostion(){
		int position = -1;

		//清空buffer
		int sucNumber = 0;
		int[] waitArr = new int[m_maxTankNumber];
		// If no tank qualifies, slot 0 keeps -1, so a draw of 0 returns -1; for the player side,
		// Random.Range(0, 0) yields 0.
		waitArr[0] = -1;
		for(int i=1;i<=m_maxTankNumber;i++){
			Tank tankTemp = m_leader.GetTank(i);
			if(tankTemp != null && tankTemp.IsCanUseSkill()){
				waitArr[sucNumber++] = i;
			}
		}

		int randTimeSucNumber;
		if(m_leader.m_isplayer){
			randTimeSucNumber = UnityEngine.Random.Range(0,sucNumber);
		}else{
			randTimeSucNumber = RandomUtil.s_gameRandom.RandomInt(0, sucNumber);
		}

		position = waitArr[randTimeSucNumber];
		return position;
	}

	//1.获得可以使用的技能tank
	void GetCanUseSkill(int[] skill , int len){
		m_canUseSkillNumber = 0;
		// Scanning from the end stores matches in reverse order of the input.
		for(int i=len - 1; i>=0; i-- ){
			Tank tank = m_leader.GetTank(skill[i] + 1);
			if(tank != null && tank.IsCanUseSkill()){
				m_canUseSkill[m_canUseSkillNumber++] = skill[i];
			}
		}
	}

	//2.获得消除MP70%的tank
	void GetMp70Skill(int[] skill , int len){
		m_mp70SkillNumber = 0;
		for(int i=len - 1; i>=0; i-- ){
			Tank tank = m_leader.GetTank(skill[i] + 1);
			if(tank != null){
				SkillData skillData = tank.GetTankSkillData();
				// Example: a skill costing 100 qualifies once the leader has 70 MP.
				if(skillData.m_mp  * 0.7 <= m_leader.m_mp){
					m_mp70Skill[m_mp70SkillNumber++] = skill[i];
				}	
			}
		}
	}

	//3.获得最大攻击值的
	int GetMaxValueAttackSkill(int[] skill , int len){
		int position = -1;
		int attackTemp = 0;
		int maxValue = -1;
		for(int i= len - 1; i>=0; i-- ){
			Tank tank = m_leader.GetTank(skill[i] + 1);
			if(tank != null){
				attackTemp = tank.GetTankSkill().GetSkillAttackDecHpValue();
				// Strict > keeps the first one scanned, the highest slot, on a tie; the stored
				// result is already a one-based position.
				if(attackTemp > maxValue){
					maxValue = attackTemp;
					position = skill[i] + 1;
				}
			}
		}
		return position;
	}

	//4. 设置等待使用MP
	void SetWaitSkllPostion(int position){
		m_isWaitSkillMpState = true;
		m_isWaitTankPosition = position;
	}
	
	//5.获得杀死坦克tank技能
	void GetKillTankSkill(int[] skill , int len){
		m_killTankSkillNumber = 0;
		for(int i= len - 1; i>=0; i-- ){
			Tank tank = m_leader.GetTank(skill[i] + 1);
			if(tank != null){
				int number = tank.GetTankSkill().GetSkillKillTankNumber();
				if(number > 0){
					m_killTankSkills[m_killTankSkillNumber] = skill[i];
					m_killTankSkillNumbers[m_killTankSkillNumber++] = number;
				}
			}
		}

		//6.给结果进行排序
		int mTemp = 0;
		// Bubble sort ascending by kill count, swapping both arrays together so each skill stays
		// paired with its count.
		for(int i=m_killTankSkillNumber-1;i>0;i--){
			for(int j=0;j<i;j++){
				if(m_killTankSkillNumbers[j+1] < m_killTankSkillNumbers[j]){
					mTemp = m_killTankSkillNumbers[j];
					m_killTankSkillNumbers[j] = m_killTankSkillNumbers[j+1];
					m_killTankSkillNumbers[j + 1] = mTemp;

					mTemp = m_killTankSkills[j];
					m_killTankSkills[j] = m_killTankSkills[j+1];
					m_killTankSkills[j + 1] = mTemp;
				}	
			}	
		}
	}

	//6.获得可以是本MP上限的tank技能
	int GetCostMaxMpSkill(int[] skill, int len){
		// Appends one-based positions and their kill counts to the kill-skill arrays after any
		// existing entries; the returned value is -1.
		int position = -1;
		for(int i= len - 1; i>=0; i-- ){
			Tank tank = m_leader.GetTank(skill[i] + 1);
			if(tank != null){
				int number = tank.GetTankSkill().GetSkillKillTankNumber();
				if(number > 0){
					m_killTankSkills[m_killTankSkillNumber] = skill[i] + 1;
					m_killTankSkillNumbers[m_killTankSkillNumber++] = number;
				}
			}
		}
		return position;
	}
}
