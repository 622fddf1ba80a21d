/*
 * Drives one projectile from launch to impact through the MAKE, FLY and BOMB states, moving on
 * when a timer ends or a trigger hit arrives. setData fixes the target and works out miss, crit
 * and damage up front in ProData, and attackObjTank applies that result once the projectile
 * reaches BOMB. Timers go through WaitSeconds, which either waits in a coroutine or arms a counter
 * that Tick advances; normal balls are ticked by BuiltBuffers, skill balls by their own Update.
 * m_type picks the flight: laser and gun draw their effect straight to the target and hit when the
 * timer ends, the follow type steers onto the tank, and every other type is pushed by its
 * rigidbody until a trigger hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

using System.Collections;

///炮弹类型
public class Built : MonoBehaviour {
	/// <summary>
	/// Values for m_type; SetState gives laser, gun and follow their own flight, while TYPE_NOMAL,
	/// TYPE_CELL and any other value take the default rigidbody flight.
	/// </summary>
	public const int TYPE_NOMAL = 0;
	public const int TYPE_LASER = 1;
	public const int TYPE_GUN = 2;
	public const int TYPE_FOLLOW = 3;
	public const int TYPE_CELL = 4;
	
	public const bool IS_USE_BUFFER_TICK = true;

	/// <summary>
	/// MAKE shows the ready effect, FLY moves toward the target, and BOMB applies damage and plays
	/// the explosion.
	/// </summary>
	enum STATE{
		MAKE,
		FLY,
		BOMB
	}
	
	public const float LASER_CELL_LENGTH = 8.0f;
	
	/// <summary>
	/// Timer for laser flight, homing flight and effect-less default flight; like m_readyTime,
	/// m_gunAttackTime and m_bombParTime it goes through WaitSeconds, so all four share one unit.
	/// </summary>
	public int m_flyToBombTime = 5*1000;
	/// <summary>
	/// Inspector prefabs; Awake replaces each one whose matching mode string is set with a model
	/// loaded from the "ball/" folder.
	/// </summary>
	public GameObject m_attackParticle;
	public GameObject m_flyParticle;
	public GameObject m_bombParticle;
	public Transform m_cameraPosition;

	public int m_type;
	/// <summary>
	/// Static, so the count runs across every Built; only normal balls (m_attckType 0) raise it in
	/// setData.
	/// </summary>
	public static int m_ballId = 0;
	public int m_id;
	public float m_speed;
	/// <summary>
	/// Zero marks a normal ball that BuiltBuffers ticks; any other value makes a skill ball that
	/// ticks itself. It is also handed to the target's damage call.
	/// </summary>
	public int m_attckType;
	public int m_bombParTime;
	public int m_gunAttackTime;
	public int m_readyTime;
	public string m_flyModeStr;
	public string m_bombModeStr;
	public string m_readyModeStr;

	public string m_debugName;
	public string m_debugText;

	private GameObject m_flyParticleObj;
	private GameObject m_bombParticleObj;

	private int m_attackRange ;
	private int m_attackPower ;
	/// <summary>
	/// Position of the target tank in the enemy leader; 0 makes getAttackPosition fall back to the
	/// cell in m_attackCellInex when no live tank is there.
	/// </summary>
	private int m_attackPosition ;
	private int m_attackCellInex;
	private Transform thisTransform;
	private int m_makeBuiltTime;
	/// <summary>
	/// Tag a trigger collider must carry to count as a hit; setData sets it to the opposite side.
	/// </summary>
	private string m_objTag = "Enemy";
	private bool m_isPlayer = false;
	private bool m_isCritAttack = false;
	private bool m_isMiss = false;
	private bool m_isSkillBall = false;
	private bool m_isLastSkillBall = false;
	/// <summary>
	/// Starts true, so a ball ticks itself in Update until setData marks it as buffered.
	/// </summary>
	private bool m_isUseSelfTick = true;
	
	private TankLeader1 m_enemyLader;
	private Tank m_objTank;
	private GameObject m_attackParObj;
	private STATE m_state ;
	private bool m_isCameraFollow = false;
	private GameObject m_followCameraObj;
	private bool m_isBeforProAttack;
	private Tank m_parentTank;
	private int m_parentTankPosition;
	/// <summary>
	/// An empty bullet still flies and explodes but skips attackObjTank.
	/// </summary>
	private bool m_isEmptyBullt;
	
	private double m_followMinDistance = 0.1;
	private Transform m_followTr;
	/// <summary>
	/// Tick-mode timer: WaitSeconds arms the flag and resets the count, and Tick adds frame time
	/// until the count reaches m_amWaitTimeMaxCount.
	/// </summary>
	private bool m_isAmWaitTime = false;
	private int m_amWaitTimeCount = 0;
	private int m_amWaitTimeMaxCount;

	private int m_saveOutMakeTimeCount;
	/// <summary>
	/// While set, OnTriggerEnter ignores every hit, so these flights end only through a timer or
	/// the homing snap.
	/// </summary>
	private bool m_isNotCollision;
	private TankData m_selfTank;

	/// <summary>
	/// Must run before Start, since Start can go straight into FLY, which aims using m_enemyLader
	/// and m_attackPosition. When tankData is given, ProData replaces ap and may switch the crit
	/// flag on from its roll; without tankData, ap and isCrit stay as passed. ProData can turn crit
	/// on but never off.
	/// </summary>
	public void setData(int ap ,int attackPosition, bool isPlayer, TankLeader1 enemyLader, bool isCrit, TankData tankData){
		m_selfTank = tankData;
		m_attackPower = ap;
		m_attackPosition = attackPosition;
		DEBUG_TRACE.Log("set built data ap :" + ap + "attackPosition : " + attackPosition);
		m_isPlayer = isPlayer;
		if(m_isPlayer){
			m_objTag = "Enemy";
		}else{
			m_objTag = "Player";
		}
		m_enemyLader = enemyLader;
		m_isCritAttack = isCrit;
		// Normal balls are handed to BuiltBuffers, whose AddBuilt renames them again from its own
		// "ball_" counter.
		if(m_attckType == 0){
			m_ballId++;
			name = "Ball_" + m_ballId;
			m_isUseSelfTick = false;
			//进缓冲
			BuiltBuffers.GetInstance().AddBuilt(gameObject);
		}else{
			m_isUseSelfTick = true;
			name = "SKILL BALL";
		}

		//取得敌方的tank;
		if(m_selfTank != null){
			// m_objTank is fixed here for ProData; getAttackPosition refreshes it later while the
			// target is alive.
			m_objTank = m_enemyLader.GetTank(m_attackPosition);
			//进行数据计算
			ProData();
		}
	}

	//返回炮塔
	public void SetParentTank(Tank tank){
		m_parentTank = tank;
	}

	//返回位置
	public void SetParentTankPostion(int position){
		m_parentTankPosition = position;
	}

	//设置摄像头的位置;
	public void SetFollowCamera(bool isFollow,GameObject cameraObj){
		m_isCameraFollow = isFollow;
		m_followCameraObj = cameraObj;
	}

	public void SetLastSkillBall(){
		m_isLastSkillBall = true;
	}

	//设置炮弹是空炮弹
	public void SetEmptyBullit(){
		m_isEmptyBullt = true;
	}

	//设置激光炮弹的位置
	public void SetAttackCellInex(int cellIndex){
		m_attackCellInex = cellIndex;
	}

	public void Tick(){
		///为形成有效的炮弹时间片
		if(!CONFIG.NOT_USE_TICK && m_isAmWaitTime){
			m_amWaitTimeCount += CONFIG.GetDelTime();
			if(m_amWaitTimeCount >= m_amWaitTimeMaxCount){
				// The flag is cleared before ParticlePlayDone because the next state may call
				// WaitSeconds and arm a new timer; clearing it afterwards would drop that timer.
				m_isAmWaitTime = false;
			
				//结束函数调用
				ParticlePlayDone();
			}
		}

		//直冲
		if(m_type == Built.TYPE_FOLLOW){
			switch (m_state) {
			case STATE.FLY:
				// Homing runs only while m_isAmWaitTime is set, and only the tick branch of
				// WaitSeconds sets it; with CONFIG.NOT_USE_TICK on, the ball stays put until its
				// coroutine ends the flight.
				if(m_isAmWaitTime &&  m_objTank != null && m_objTank.gameObject.activeSelf){
					thisTransform.LookAt(m_followTr);
					//炮弹位置
					Vector3 nextVector = thisTransform.position + Vector3.forward * m_speed * Time.deltaTime;
					//前进前距离
					float befor_dis = (nextVector - thisTransform.position).magnitude;
					//再前进前距离
					float now_dis = (m_followTr.position - thisTransform.position).magnitude;
					// befor_dis is just the step length m_speed * deltaTime. Example: speed 10 and
					// deltaTime 0.05 give a 0.5 step; with the tank 0.4 away, the ball snaps onto
					// it and explodes instead of overshooting.
					if(befor_dis < now_dis){
						thisTransform.Translate(Vector3.forward * m_speed * Time.deltaTime);	
					}else{
						//直接动画
						thisTransform.position = m_followTr.position;
						SetState(STATE.BOMB);
					}
				}
				break;
			case STATE.BOMB:
				// After impact the ball keeps copying the tank's position, so the explosion stays
				// on a moving target.
				if(m_followTr != null){
					thisTransform.position = m_followTr.position;
				}
				break;
			}
		}
	}

	void Awake(){
		// Awake, Start and Update all return early while DEBUG_TRACE.READ_EXCEL_STATE is set, so
		// no model is loaded and no state starts.
		if(DEBUG_TRACE.READ_EXCEL_STATE){
			return;
		}else{
			if(!string.IsNullOrEmpty(m_flyModeStr)){
				m_flyParticle = (ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE,RES_TYPE.MODE_3D, "ball/" + m_flyModeStr));
			}

			if(!string.IsNullOrEmpty(m_bombModeStr)){
				m_bombParticle = (ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE,RES_TYPE.MODE_3D, "ball/" +  m_bombModeStr));
			}

			if(!string.IsNullOrEmpty(m_readyModeStr)){
				m_attackParticle = (ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE,RES_TYPE.MODE_3D, "ball/" + m_readyModeStr));
			}
		}
	}
	
	void Start () {
		if(DEBUG_TRACE.READ_EXCEL_STATE){
			return;
		}else{
			// thisTransform must be cached before SetState, which reads it when spawning effects.
			thisTransform = transform;
			DEBUG_TRACE.Log("init built");
			SetState(STATE.MAKE);
		}
	}
	
	void Update () {
		if(DEBUG_TRACE.READ_EXCEL_STATE){
			return;
		}else{
			// Buffered normal balls skip this and are ticked by BuiltBuffers.Tick instead.
			if(m_isUseSelfTick){
				Tick();
			}
		}
	}

	void LateUpdate(){
		if(m_isCameraFollow){
		}
	}

	void OnDestroy(){
		// Only buffered balls unregister. The static field is read directly rather than through
		// GetInstance, so teardown does not create a new buffer object.
		if(!m_isUseSelfTick 
		   && BuiltBuffers.m_selfStance!= null){
			BuiltBuffers.m_selfStance.RemoveBuilt(gameObject);
		}
	}

	/// <summary>
	/// Called whenever a WaitSeconds timer ends, in either timing mode; each call moves one state
	/// forward, and the end of BOMB removes the ball.
	/// </summary>
	void ParticlePlayDone(){
		switch (m_state) {
		case STATE.MAKE:
			SetState(STATE.FLY);
			break;
		case STATE.FLY:
			SetState(STATE.BOMB);
			break;
		case STATE.BOMB:
			GameObject.Destroy(gameObject);
			break;
		}
	}

	void SetState(STATE state){
		m_state = state;
		switch (m_state) {
		case STATE.MAKE:
			// Without a ready effect, MAKE takes no time and recurses straight into FLY.
			if(m_attackParticle != null){
				m_attackParObj = GameObject.Instantiate(m_attackParticle, thisTransform.position, thisTransform.rotation) as GameObject;
				m_makeBuiltTime = m_readyTime;
				StartCoroutine("WaitSeconds", m_makeBuiltTime);
				m_attackParObj.transform.parent = thisTransform;
			}else{
				SetState(STATE.FLY);
			}
			break;
		case STATE.FLY:
			switch (m_type) {
			case TYPE_LASER:
				Vector3 vector3_laser = getAttackPosition();
				//更改长度
				Vector3 det = vector3_laser - thisTransform.position;
				// Example: a distance of 24 gives 24 / 8 - 1 = 2, which is added to the effect's z
				// scale; under 8 the value is negative and the next step zeroes it.
				float realLength = det.magnitude / LASER_CELL_LENGTH - 1;
				if(realLength < 0){
					realLength -= realLength;
				}

				m_flyParticleObj = GameObject.Instantiate (m_flyParticle, thisTransform.position, thisTransform.rotation) as GameObject;
				AttackParticle flyParScript = m_flyParticleObj.GetComponent<AttackParticle>();
				m_flyParticleObj.transform.localScale += new Vector3(0,0,realLength);
				m_flyParticleObj.transform.LookAt (vector3_laser);



				// The explosion effect is placed at the target at once; both effects become
				// children, so destroying the ball removes them.
				m_bombParticleObj = GameObject.Instantiate (m_bombParticle, vector3_laser, m_flyParticleObj.transform.rotation) as GameObject;
				m_bombParticleObj.transform.parent = thisTransform;
				//必须在powerParticle生成后，为父节点
				m_flyParticleObj.transform.parent = thisTransform;

				//为了更显著表现冲击效果，先发射3s，在爆炸
				StartCoroutine ("WaitSeconds", m_flyToBombTime);
				// This flag triggers the skill-done notice in attackObjTank; laser damage itself
				// does not depend on it.
				m_isLastSkillBall = true;
				break;
			// Gun balls hit when the timer ends, like lasers, but attackObjTank deals damage only
			// for the ball flagged by SetLastSkillBall.
			case TYPE_GUN:
				Vector3 vector3_gun = getAttackPosition();
				m_flyParticleObj = GameObject.Instantiate (m_flyParticle, thisTransform.position, thisTransform.rotation) as GameObject;
				m_flyParticleObj.transform.LookAt (vector3_gun);
				m_bombParticleObj = GameObject.Instantiate (m_bombParticle, vector3_gun, m_flyParticleObj.transform.rotation) as GameObject;
				m_bombParticleObj.transform.parent = thisTransform;
				//必须在powerParticle生成后，为父节点
				m_flyParticleObj.transform.parent = thisTransform;
				//为了更显著表现冲击效果，先发射3s，在爆炸
				StartCoroutine ("WaitSeconds", m_gunAttackTime);
				break;
			case TYPE_FOLLOW:
				if(m_attackParObj != null){
					//离开父类，达到粒子正常显示
					m_attackParObj.transform.parent = null;
					//设置炮弹为总炮弹的子类
					thisTransform.parent = GameObject.FindWithTag("Balls").transform;
				}
				Vector3 followVector = getAttackPosition();
					
				//设置直冲的目标
				if(m_objTank != null){
					m_followTr = m_objTank.transform;
				}

				thisTransform.LookAt(followVector);	

				// With the collider off, this flight ends only through the timer or the homing
				// snap in Tick.
				m_isNotCollision = true;
				collider.enabled = false;
				StartCoroutine(WaitSeconds(m_flyToBombTime));
				
				m_flyParticleObj = GameObject.Instantiate (m_flyParticle, thisTransform.position, thisTransform.rotation) as GameObject;
				m_flyParticleObj.transform.parent = thisTransform;
				break;
			default:
				//分析攻击目标
				if(m_attackParObj != null){
					//离开父类，达到粒子正常显示
					m_attackParObj.transform.parent = null;
					//设置炮弹为总炮弹的子类
					thisTransform.parent = GameObject.FindWithTag("Balls").transform;
				}
				Vector3 underVector = getAttackPosition();
				thisTransform.LookAt(underVector);

				//判断有没有粒子，如果存在则将粒子作为父类（父类不可为静态的，固定传值了）
				if(m_flyParticle == null || !m_flyParticle.activeSelf){
					m_isNotCollision = true;
					collider.enabled= false;
					m_saveOutMakeTimeCount = m_amWaitTimeCount;
					StartCoroutine(WaitSeconds(m_flyToBombTime));
				}else{
					m_flyParticleObj = GameObject.Instantiate (m_flyParticle, thisTransform.position, thisTransform.rotation) as GameObject;
					//设置为Built的子体，计时开始以后，才产生作用
					m_flyParticleObj.transform.parent = thisTransform;
					// With a fly effect, the ball is pushed once by m_speed and ends only when
					// OnTriggerEnter meets its target or a wall, since no timer is started.
					rigidbody.AddForce(transform.TransformDirection(Vector3.forward) * m_speed);
				}

				break;
			}
			break;
		case STATE.BOMB:
			//防止在定身状态下，不计算攻击，会出现死循环
			m_isAmWaitTime = false;
			switch (m_type) {
			// Laser and gun balls have no explosion wait: damage is applied and the ball is
			// removed at once, taking its child effects with it.
			case TYPE_LASER:
			case TYPE_GUN:
				//扣除敌兵生命
				if(!m_isEmptyBullt){
					attackObjTank();
				}
				GameObject.Destroy(gameObject);
				break;
			default:
				GameObject.Destroy(m_flyParticleObj);
				rigidbody.velocity = new Vector3(0,0,0);
				// Timed flights never moved, so they jump to the tank before the explosion is
				// spawned there.
				if(m_flyParticle == null || !m_flyParticle.activeSelf){
					//防止穿过坦克
					if(m_objTank != null){
						thisTransform.position = m_objTank.transform.position;
					}
				}

				m_bombParticleObj = GameObject.Instantiate (m_bombParticle, thisTransform.position, thisTransform.rotation) as GameObject;
				m_bombParticleObj.transform.parent = thisTransform;

				//扣除敌兵生命
				if(!m_isEmptyBullt){
					attackObjTank();
				}

				//播放爆炸动画
				StartCoroutine("WaitSeconds", m_bombParTime);
				break;
			}
			break;
		}
	}

	void attackObjTank(){
		// Damage applies only while TankLeader.s_isBattle is set and a target is known; a wall hit
		// clears m_objTank, so it deals none.
		if(m_objTank != null && TankLeader.s_isBattle){
			bool isDead = false;
			if(m_objTank.GetState() == Tank.TANK_STATE.DEAD){
				isDead = true;
			}

			int killNumber = 0;
			if(m_type == Built.TYPE_GUN){
				if(m_isLastSkillBall){
					// m_isBeforProAttack is never set, so hurt always applies the damage ProData worked out;
					// the SetHurt branch is never taken.
					if(!m_isBeforProAttack){
						killNumber = m_objTank.hurt(m_attackPower, m_attckType, m_isCritAttack, m_isMiss);
					}else{
						killNumber = m_objTank.SetHurt(m_attackPower, m_attckType, m_isCritAttack, m_isMiss);
					}
				}
			}else{
				if(!m_isBeforProAttack){
					killNumber = m_objTank.hurt(m_attackPower, m_attckType, m_isCritAttack, m_isMiss);
				}else{
					killNumber = m_objTank.SetHurt(m_attackPower, m_attckType, m_isCritAttack, m_isMiss);
				}
			}
		}

		// The skill-finished notice runs even when no damage was dealt, and each flag is cleared
		// so it fires once per ball; a camera-following ball also tells the map its skill is done.
		if(m_isCameraFollow){
			m_isCameraFollow = false;
			MapBattle mapScript = GameObject.FindWithTag("Map").GetComponent<MapBattle>();
			mapScript.WaitSkillDone();
			if(m_parentTank != null && !DEBUG_TRACE.IS_QUICKLY_ATTACK){
				//停止技能的end函数被捕获
				m_parentTank.SetSkillDone();
			}
		}else if(m_isLastSkillBall){
			m_isLastSkillBall = false;
			//技能的end函数被捕获
			if(m_parentTank != null && !DEBUG_TRACE.IS_QUICKLY_ATTACK){
				m_parentTank.SetSkillDone();
			}
		}
	}
	
	void OnCollisionEnter(Collision collsion){
	}
	
	void OnTriggerEnter(Collider collsion){
		//敌方坦克
		if(m_isNotCollision){
			return;
		}

		DEBUG_TRACE.Log("collistion tag : " + collsion.gameObject.tag + " built tag : " + m_objTag);
		// An enemy-tagged collider counts only if its parent's Tank stands at m_attackPosition, so
		// the ball passes through other enemy tanks; a tagged collider with no Tank on its parent
		// explodes the ball.
		if(collsion.gameObject.tag == m_objTag){
			m_objTank = collsion.transform.parent.gameObject.GetComponent<Tank>();
			if(m_objTank != null){
				DEBUG_TRACE.Log("collistion tank position : " + m_objTank.m_tankData.m_position);
				if(m_objTank.m_tankData.m_position == m_attackPosition){
					SetState(STATE.BOMB);
				}
			}else{
				SetState(STATE.BOMB);
			}
		}else if(collsion.gameObject.tag == "CollistionWall"){

			Debug.Log("bullt collsiton tag : " + collsion.gameObject.tag);
			// A wall hit clears the target, so BOMB explodes without damage.
			m_objTank = null;
			SetState(STATE.BOMB);
		}
	}

	/// <summary>
	/// With CONFIG.NOT_USE_TICK, the wait is a real coroutine timed through Util.ToGameTime.
	/// Otherwise nothing is awaited here and Tick counts the time, so each ball runs one tick-mode
	/// timer at a time.
	/// </summary>
	IEnumerator WaitSeconds(int time){
		if(CONFIG.NOT_USE_TICK){
			yield return new WaitForSeconds(Util.ToGameTime(time));
			ParticlePlayDone();
		}else{
			m_amWaitTimeCount = 0;
			m_amWaitTimeMaxCount = time;
			m_isAmWaitTime = true;
		}
	}
	
	/// <summary>
	/// Returns the live target's hit point and refreshes m_objTank. If the tank is gone or
	/// inactive, it aims at a map cell on the other side (!m_isPlayer): from m_attackCellInex when
	/// the position is 0, otherwise from the position, so a dead tank at 3 gives GetCellPosition(3,
	/// !m_isPlayer). With no enemy leader, it returns the ball's own position.
	/// </summary>
	Vector3 getAttackPosition(){
		Vector3 resVector3 =new Vector3();
		if(m_enemyLader == null){
			Debug.Log("ERROR: bullt enemy ledaer is null");
		}

		if(m_enemyLader != null){
			if(m_enemyLader != null){
				///获得当前状态下的被攻击的tank， 发现没有被攻击的tank，改变移动轨迹
				GameObject attackTankObj = m_enemyLader.GetLiveTankObj(m_attackPosition);
				if(attackTankObj == null){
					Debug.Log("ERROR: bullt attack tank is null position : " + m_attackPosition);
				}
				if(attackTankObj != null && attackTankObj.activeSelf){
					m_objTank = m_enemyLader.GetTank(m_attackPosition);
					resVector3 = m_objTank.GetHirVecotr3();
				}else{
					//修改火箭弹的行走方向
					GameObject map = GameObject.FindWithTag("Map");
					MapBatlle1 mapBatlleSp = map.GetComponent<MapBatlle1>();
					if(m_attackPosition == 0){
						Debug.Log("bullt attack tank is null position : " + m_attackPosition);
						GameObject cell = mapBatlleSp.GetCellp(m_attackCellInex, !m_isPlayer).gameObject;
						resVector3 = cell.transform.position;
					}else{
						Debug.Log("bullt attack tank is dead position : " + m_attackPosition);
						resVector3 = mapBatlleSp.GetCellPosition(m_attackPosition , !m_isPlayer).transform.position ;
					}
				}
			}		
		}else{
			resVector3 = thisTransform.position;
		}

		return resVector3;
	}

	/// <summary>
	/// Only a live target is rolled; otherwise the damage passed to setData stands. One roll from
	/// RandomUtil.s_gameRandom decides both miss and crit, and all rates are on a 10000 scale.
	/// </summary>
	private void ProData(){
		if(m_objTank != null 
		   && m_objTank.GetState() != Tank.TANK_STATE.DEAD
		   && m_objTank.m_tankData.m_isLive){
			TankData objTankData = m_objTank.m_tankData;
			m_isMiss = false;

			// Example: target miss 1500 and own hit 500 give deff 1000, so a roll under 1000
			// misses; a negative deff never misses.
			int deff = objTankData.m_missPercent - m_selfTank.m_hitPercent;
			int randRes = RandomUtil.s_gameRandom.RandomInt (0, 10000);
			if(randRes < deff){
				m_isMiss = true;
			}

			//计算人物攻击command
			if(!m_isMiss){
				//计算buff
				int attackBuffpercent = 0;
				int critBuffpercent = 0;
				if(!DEBUG_TRACE.DEBUG_NOT_OPEN_BUFF){
					int selfBuffPercent = 0;
					// The enemy's enemy leader is this ball's own side, so its buffs raise attack
					// while the target side's buffs lower it.
					BuffManager selfBuffMananger = m_enemyLader.m_enemyLader.m_bf;
					BuffManager enemyBuffMananger = m_enemyLader.m_bf;
					if(selfBuffMananger != null){
						//获得攻击buffer
						Buff attackBuff = selfBuffMananger.GetBf(0,0,0);
						if(attackBuff != null){
							selfBuffPercent = attackBuff.m_useValue;
						}
					}

					int objBuffPercent = 0;
					if(enemyBuffMananger != null){
						//获得防御buffer
						Buff subAttackBffu = enemyBuffMananger.GetBf(0,3,0);
						if(subAttackBffu != null){
							objBuffPercent = subAttackBffu.m_useValue;
						}
					}

					//获得针对性的buffer加成 攻方只占有一方的类别
					int selfSpeBuffPercent = 0;
					if(selfBuffMananger != null){
						//获得攻击buffer
						int selfType = m_selfTank.m_type;
						Buff att = selfBuffMananger.GetBf(0,0,selfType);
						if(att != null){
							selfSpeBuffPercent = att.m_useValue;
						}
					}
					
					int objSpeBuffPercent = 0;
					if(enemyBuffMananger != null){
						//获得防御buffer
						int selfType = m_selfTank.m_type;
						Buff att = enemyBuffMananger.GetBf(0,3,selfType);
						if(att != null){
							objSpeBuffPercent = att.m_useValue;
						}
					}

					// General and type-specific buffs add up: own attack buffs minus the target
					// side's defence buffs against this tank type.
					attackBuffpercent = selfBuffPercent - objBuffPercent + selfSpeBuffPercent- objSpeBuffPercent;

					//获得暴击加成
					int critBuffPercent = 0;
					if(selfBuffMananger != null){
						//获得攻击buffer
						Buff critBufa = selfBuffMananger.GetBf(0,1,0);
						if(critBufa != null){
							critBuffPercent = critBufa.m_useValue;
						}
					}

					critBuffpercent = critBuffPercent;
				}

				// This is the attacker's rate per target type; target types start at 1, hence the
				// - 1.
				int attackHitPercent = m_selfTank.m_attackHitPercent[objTankData.m_type - 1];
				// Example: a buff total of 1200 gives 1 + 1200 / 10000 = 1.12.
				double buffPercent = 1 +  (double)attackBuffpercent / 10000;
				int critHitPercent = m_selfTank.m_critPercent + critBuffpercent - objTankData.m_defancePercent;
				// The same roll is reused, and a hit already means roll >= deff, so a crit lands
				// in the band just above the miss band. Example: deff 1000 and critHitPercent 800
				// give crits for rolls 1000 to 1799.
				if(randRes < (critHitPercent + Mathf.Max(deff, 0))){
					m_isCritAttack = true;
				}

				// Example: attack 200, multiplier 1.12 and rate 10000 give 224; a crit doubles it
				// to 448.
				m_attackPower = (int)(m_selfTank.GetAttack() * buffPercent * attackHitPercent / 10000);

				if(m_isCritAttack){
					buffPercent = 2;
					m_attackPower = (int)(m_attackPower * buffPercent);
				}

				//直线杀死对手
				if(objTankData.m_hp <= m_attackPower * 100){
					m_objTank.setState(Tank.TANK_STATE.DEAD_BEFOR);
				}
			}
		}
	}
}
