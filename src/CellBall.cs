/*
 * A skill ball sits at a target cell and shows an effect loaded from resources. After m_attckTime
 * it damages or repairs the tank given to SetData, then destroys itself after m_playTime. The
 * states move REDAY to ATTACK to DEAD through MakeBuilt and ParticlePlayDone. When SetData
 * receives both a tank object and attacker data, ProData works out the miss, crit and final damage
 * in advance, and the ATTACK state uses those stored values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CellBall : MonoBehaviour {

    public enum BALL_TYPE {
        ATTACK,
        REPAIR
    }

    enum STATE {
        REDAY,
        ATTACK,
        DEAD
    }

    public int m_id;
    public string m_attackModeStr;
    GameObject m_attackParticle;
    public float m_attckTime;
    public float m_playTime;
    BALL_TYPE m_type;
    public string m_debugName;
    public string m_debugText;
    STATE m_state;
    public int m_attackPower;
    Transform thisTransform;
    Tank m_objTank;
    int m_cellIndex;
    bool m_isMiss;
    TankData m_selfTank;
    TankData m_enemyData;
    bool m_isCritAttack;
    bool m_isPlayer;
    TankLeader1 m_enemyLader;

    /// <summary>
    /// isAttack chooses damage or repair. The given power is kept unless ProData replaces it.
    /// leader is read only when obj is non-null, and ProData runs only when data is also given.
    /// </summary>
    public void SetData(int attackPower, int position, GameObject obj, TankLeader1 leader, bool isAttack, TankData data)
    {
        if (isAttack)
        {
            m_type = BALL_TYPE.ATTACK;
        }else
        {
            m_type = BALL_TYPE.REPAIR;
        }

        m_attackPower = attackPower;
        m_cellIndex = position;
        if (obj != null) {
            m_objTank = obj.GetComponent<Tank>();
            m_enemyLader = leader.m_enemyLader;
            if (data != null)
            {
                m_selfTank = data;           
                ProData();
            }
        }
    }


    void Start () {
        thisTransform = transform;
        SetState(STATE.REDAY);
	}	


    void Update () {
	}

    /// <summary>
    /// REDAY parents the loaded effect at zero local position and unit scale, then waits
    /// m_attckTime. ATTACK applies the effect, or only logs if there is no tank, and in both cases
    /// waits m_playTime before DEAD.
    /// </summary>
    void SetState(STATE state) {
        m_state = state;
        switch (m_state)
        {
            case STATE.REDAY:
                m_attackParticle = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLE, RES_TYPE.MODE_3D, "ball/" + m_attackModeStr);
                GameObject obj = Instantiate(m_attackParticle) as GameObject;
                obj.transform.parent = thisTransform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                StartCoroutine("MakeBuilt", m_attckTime);
                {
                    if (!m_isPlayer)
                    {
                        obj.transform.Rotate(new Vector3(0.0f, 180.0f, 0.0f));
                    }
                }
                break;
            case STATE.ATTACK:
                if (m_objTank == null)
                {                   
                    Debug.Log("CELL BALL NOT ATTACK TANK");
                }else
                {
                    Debug.Log("CELL BALL COLLOSTION TANK : " + m_objTank.m_tankData.m_position);
                    if (m_type == BALL_TYPE.ATTACK) {
                        m_objTank.hurt(m_attackPower, 1, false, m_isMiss);
                    }else {
                        m_objTank.Repair(m_attackPower);
                    }
                }
                StartCoroutine("MakeBuilt", m_playTime);
                break;
            case STATE.DEAD:
                Destroy(gameObject);
                break;

        }
    }

    /// <summary>
    /// The coroutine name is passed as a string to StartCoroutine, so renaming this method breaks
    /// both calls.
    /// </summary>
    IEnumerator MakeBuilt(float time)
    {
        yield return new WaitForSeconds(time);
        ParticlePlayDone();
    }

    //特效播放完毕时的回调
    void ParticlePlayDone()
    {
        Debug.Log("state " + m_state + " play done");
        switch (m_state)
        {
            case STATE.REDAY:
                SetState(STATE.ATTACK);
                break;
            case STATE.ATTACK:
                SetState(STATE.DEAD);
                break;
        }
    }

    /// <summary>
    /// Runs only against a tank that is neither dead nor not live. A single roll from RandomInt(0,
    /// 10000) decides both the miss and the crit, and percentages are counted per ten thousand.
    /// </summary>
    void ProData() {
        if (m_objTank != null && m_objTank.GetState() != Tank.TANK_STATE.DEAD && m_objTank.m_tankData.m_isLive) {
            TankData enemyData = m_objTank.m_tankData;
            m_isMiss = false;
            // Example: enemy miss 1500 minus own hit 500 gives 1000, so a roll of 800 misses. On a
            // miss, m_attackPower keeps the value passed to SetData.
            int randomStart = enemyData.m_missPercent - m_selfTank.m_hitPercent;
            int randomValue = RandomUtil.s_gameRandom.RandomInt(0, 10000);
            if (randomValue < randomStart) {
                m_isMiss = true;
            }
            {
                if (!m_isMiss)
                {
                    //计算攻击值
                    int valueIndex = 0;
                    int attackBuffValue = 0;
                    // When buffs are switched off, valueIndex and the crit bonus both stay zero.
                    if (!DEBUG_TRACE.DEBUG_NOT_OPEN_BUFF)
                    {
                        int attackAll = 0;
                        BuffManager enemyBuff = m_enemyLader.m_enemyLader.m_bf;
                        BuffManager selfBuff = m_enemyLader.m_bf;

                        if (enemyBuff != null)
                        {
                            Buff bf = enemyBuff.GetBf(BattleConst.BuffTarget.TargetAll, BattleConst.BuffChange.Hurt, 0);
                            if (bf != null)
                            {
                                attackAll = bf.m_useValue;
                            }
                        }

                        int defanceOtherBuff = 0;
                        if (selfBuff != null)
                        {
                            Buff bf = selfBuff.GetBf(BattleConst.BuffTarget.TargetAll, BattleConst.BuffChange.Defence, 0);
                            if (bf != null)
                            {
                                defanceOtherBuff = bf.m_useValue;
                            }
                        }

                        int attackSingle = 0;
                        if (enemyBuff != null)
                        {
                            int type = m_selfTank.m_type;
                            Buff bf = enemyBuff.GetBf(BattleConst.BuffTarget.TargetAll, BattleConst.BuffChange.Hurt, type);
                            if (bf != null)
                            {
                                attackSingle = bf.m_useValue;
                            }
                        }

                        int defanceSingleBuff = 0;
                        if (selfBuff != null)
                        {
                            int type = m_selfTank.m_type;
                            Buff bf = selfBuff.GetBf(BattleConst.BuffTarget.TargetAll, BattleConst.BuffChange.Defence, type);
                            if (bf != null)
                            {
                                defanceSingleBuff = bf.m_useValue;
                            }
                        }

                        // Example: hurt 1000 minus defence 200, with no per-type buffs, gives 800,
                        // so valueCot becomes 1.08.
                        valueIndex = (attackAll - defanceOtherBuff) + (attackSingle - defanceSingleBuff);

                        //暴击buff
                        int npcBuff = 0;
                        if (enemyBuff != null) {
                            Buff buff = enemyBuff.GetBf(BattleConst.BuffTarget.TargetAll, BattleConst.BuffChange.Crit, 0);
                            if (buff != null) {
                                npcBuff = buff.m_useValue;
                            }
                        }
                        attackBuffValue = npcBuff;
                    }

                    //属性克制
                    int mp = m_selfTank.m_attackHitPercent[enemyData.m_type-1];
                    //攻击值系数
                    double valueCot = 1 + valueIndex / 10000d;
                    //暴击概率 受buff影响
                    int attckPercent = (m_selfTank.m_critPercent + attackBuffValue) - enemyData.m_defancePercent;

                    
                    // A roll that did not miss is at least randomStart. With randomStart 1000 and
                    // attckPercent 500, a crit happens for rolls from 1000 up to but not including
                    // 1500.
                    if (randomValue < attckPercent + Mathf.Max(randomStart, 0))
                    {
                        m_isCritAttack = true;
                    }
                    

                    // Example: attack 200 times 1.08 times mp 10000 divided by 10000 gives 216,
                    // and a crit doubles it to 432.
                    m_attackPower = (int)(m_selfTank.GetAttack() * valueCot * mp / 10000d);
                    if (m_isCritAttack)
                    {
                        valueCot = 2.0f;
                        m_attackPower = (int)(m_attackPower * valueCot);
                    }
                    // Damage is compared after scaling by 100. A tank whose hp is covered is
                    // marked DEAD_BEFOR before the hit lands.
                    if (enemyData.m_hp <= m_attackPower*100) {
                        m_objTank.setState(Tank.TANK_STATE.DEAD_BEFOR);
                    }
                }
            }
        }
    }

   

}
