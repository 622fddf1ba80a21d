/*
 * Drives one called plane or flying soldier through three stages: it flies from a Start marker to
 * an Attack marker, fires a series of Built projectiles at one enemy tank, then flies to an End
 * marker and destroys itself. SetModeData must come before SetData, because SetData instantiates
 * the plane prefab, finds the markers and starts the first stage at once. The StartWaitTime
 * coroutines, keyed on m_state, move it from one stage to the next. ProSingeAttack restarts itself
 * to space the shots, and the last shot gets the remainder of the split attack power.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CallSoldiers : MonoBehaviour {
    private const string PLAYR_CELL_NAME = "Player";
    private const string ENEMY_CELL_NAME = "Enemy";
    private const string PLANE_CHILD_NAME = "Plane_";
    private const string START_CHILD_NAME = "Start";
    private const string ATTACK_CHILD_NAME = "Attack";
    private const string END_CHILD_NAME = "End";
    private const string CELL_CHILD_NAME = "Cell_";

    private enum STATE
    {
        START_FLY,
        ATTACK,
        GO_HOME
    }

    private enum TYPE
    {
        PLANE,
        FLY_SOLDIER
    }

    GameObject m_planeFab;
    public float m_flytime;
    public float m_endTime;
    GameObject m_ballFab;
    public int m_ballMaxNumber;
    public float m_intervalTime;
    /// <summary>
    /// Compared with the TYPE values: FLY_SOLDIER uses the fly-soldier markers and waits after its
    /// last shot, while any other value uses the plane markers and goes home straight away.
    /// </summary>
    public int m_type;
    GameObject m_lastBallFab;
    int m_state;

    Transform m_startTr;
    Transform m_attackTr;
    Transform m_endTr;
    GameObject m_planeObj;
    Transform[] m_gunTr;
    TweenPosition m_tween;
    Transform thisTransform;
    int m_ballNumber;
    int m_attackPower;
    int m_attackPosition;
    int m_cellIndex;
    int m_lastAttackPower;
    bool m_isPlayer;
    TankLeader1 m_attckedLader;
    GameObject m_attckedTankObj;
    /// <summary>
    /// Copied from the last ball's Built component, so it is only meaningful once the final ball
    /// has been made.
    /// </summary>
    float m_gunAttackTime;
    int m_callIndex;

    public void SetModeData(GameObject mode, GameObject ball, GameObject lastBall) {
        m_planeFab = mode;
        m_ballFab = ball;
        m_lastBallFab = lastBall;
    }

    /// <summary>
    /// Resolves the target tank, builds the plane and starts the flight, and only then splits the
    /// power. This order holds because the START_FLY coroutine yields on WaitForSeconds before any
    /// ball is made.
    /// </summary>
    public void SetData(int attackPower, int cellIndex, bool isPlayer, TankLeader1 attackedLader, int index) {
        m_attackPower = attackPower;
        m_isPlayer = isPlayer;
        m_attckedLader = attackedLader;
        m_cellIndex = cellIndex;
        m_callIndex = index;

        MapBattle map = GameObject.FindWithTag("Map").GetComponent<MapBattle>();
        {
            // Turns the cell index into a tank position, with the side flag inverted relative to
            // isPlayer.
            m_attackPosition = map.GetPostionFormCellIndex(cellIndex, !isPlayer);
            Debug.Log("set data cellIndex  :" + m_cellIndex + " tank index : " + m_attackPosition + "inde  = " + index);
            m_attckedTankObj = m_attckedLader.GetTankObj(m_attackPosition);
            InitData(m_attackPosition);
            SetState((int)STATE.START_FLY);
        }
        // Splits the power evenly across the balls. With 100 and three balls, each ball carries 33
        // and the last carries 33 + 1 = 34. An m_ballMaxNumber of zero throws here.
        m_attackPower = m_attackPower / m_ballMaxNumber;
        m_lastAttackPower = m_attackPower + attackPower % m_ballMaxNumber;
    }

    /// <summary>
    /// thisTransform is cached here because SetData, which may be called right after Instantiate,
    /// already uses it.
    /// </summary>
    void Awake() {
        thisTransform = transform;
        Debug.Log("awake");
    }

	void Start () {
        GameObject cameraRoot = GameObject.FindWithTag("MainCamera").transform.parent.gameObject;
    }

    void Update() {

    }

    /// <summary>
    /// Each state sets up the tween or the firing. START_FLY and GO_HOME wait out their tween time
    /// in StartWaitTime, and ATTACK hands control to ProSingeAttack.
    /// </summary>
    void SetState(int state) {
        m_state = state;
        switch (m_state)
        {
            case (int)STATE.START_FLY:
                StartCoroutine("StartWaitTime", m_flytime);
                m_tween.duration = m_flytime;
                m_tween.from = m_startTr.localPosition;
                m_tween.to = m_attackTr.localPosition;
                m_tween.Play();

             // lookpos keeps this object's own height, so the turn happens only about the vertical
             // axis.
             if (thisTransform.position.y != m_attackTr.position.y || m_attackTr.position.x != thisTransform.position.x)
             {
                 Vector3 lookpos = new Vector3(m_attackTr.position.x, thisTransform.position.y, m_attackTr.position.z);
                 thisTransform.LookAt(lookpos);
             }
                break;
            case (int)STATE.ATTACK:
                thisTransform.LookAt(m_attckedTankObj.transform);
                Debug.Log("CALL COLDIER ATTACK");
                StartCoroutine("ProSingeAttack", m_intervalTime);

                    break;
            case (int)STATE.GO_HOME:
                m_tween.duration = m_endTime;
                m_tween.from = m_attackTr.localPosition;
                m_tween.to = m_endTr.localPosition;
                m_tween.Play();
                StartCoroutine("StartWaitTime", m_endTime);

                Vector3 lookpos2 = new Vector3(m_endTr.position.x, thisTransform.position.y, m_endTr.position.z);
                thisTransform.LookAt(lookpos2);

                break;
        }
    }

    /// <summary>
    /// Reads m_state when the wait ends. START_FLY goes to ATTACK, ATTACK goes to GO_HOME (reached
    /// only by fly soldiers after their last shot), and GO_HOME destroys the object.
    /// </summary>
    IEnumerator StartWaitTime(float time)
    {
        yield return new WaitForSeconds(time);

        switch (m_state)
        {
            case (int)STATE.START_FLY:
                SetState((int)STATE.ATTACK);               
                break;
            case (int)STATE.ATTACK:
                SetState((int)STATE.GO_HOME);
                break;
            case (int)STATE.GO_HOME:
                Destroy(gameObject);
                break;
        }

    }

    void AttackDone() {
        SetState((int)STATE.GO_HOME);
    }

    /// <summary>
    /// Each call fires one ball, waits m_intervalTime and then starts a fresh coroutine. After
    /// m_ballMaxNumber balls, planes go home after the final interval, while fly soldiers first
    /// wait m_gunAttackTime through StartWaitTime.
    /// </summary>
    IEnumerator ProSingeAttack(float time) {
        if (m_ballNumber < m_ballMaxNumber) {
            MakeBall();
            m_ballNumber++;
            yield return new WaitForSeconds(time);
            StartCoroutine("ProSingeAttack", time);
        }else if (m_type == (int)TYPE.FLY_SOLDIER) {
            StartCoroutine("StartWaitTime", m_gunAttackTime);
        }else {
            SetState((int)STATE.GO_HOME);
        }
    }

    void MakeBall() {
        // Guns are used in turn: with two guns, balls 0, 1 and 2 come from guns 0, 1 and 0.
        int gunNumber = m_ballNumber % m_gunTr.Length;
        GameObject obj;

        // The final ball uses m_lastBallFab when one is set, falling back to m_ballFab. It carries
        // the remainder power and is flagged with SetLastSkillBall.
        if (m_ballNumber == m_ballMaxNumber-1) {
            if (m_lastBallFab != null)
            {
                obj = Instantiate(m_lastBallFab, m_gunTr[gunNumber].position, thisTransform.rotation) as GameObject;
            }
            else
            {
                obj = Instantiate(m_ballFab, m_gunTr[gunNumber].position, thisTransform.rotation) as GameObject;
            }
            Built builtSrip = obj.GetComponent<Built>();
            builtSrip.setData(m_lastAttackPower, m_attackPosition, m_isPlayer, m_attckedLader, false, null);
            builtSrip.SetLastSkillBall();
            m_gunAttackTime = builtSrip.m_gunAttackTime;
            obj.transform.parent = thisTransform.parent;
        }else {
            obj = Instantiate(m_ballFab, m_gunTr[gunNumber].position, thisTransform.rotation) as GameObject;
            Built builtSrip = obj.GetComponent<Built>();
            builtSrip.setData(m_attackPower, m_attackPosition, m_isPlayer, m_attckedLader, false, null);
        }
        // Reparenting to this object's parent keeps the ball from being carried along by this
        // object's tween and rotation.
        obj.transform.parent = thisTransform.parent;
    }

    /// <summary>
    /// The tween stays disabled until SetState plays it. The player side is turned 180 degrees
    /// about the y axis.
    /// </summary>
    void InitData(int attackIndex)
    {
        SetTrData();
        m_tween = GetComponent<TweenPosition>();
        m_tween.ignoreTimeScale = false;
        m_tween.enabled = false;

        m_planeObj = Instantiate(m_planeFab) as GameObject;
        m_planeObj.transform.parent = thisTransform;
        m_planeObj.transform.localPosition = Vector3.zero;
        if (m_isPlayer)
        {
            thisTransform.eulerAngles = new Vector3(0, 180, 0);
        }
        // Every direct child of the plane instance is treated as a gun. A plane with no children
        // would make the modulo in MakeBall divide by zero.
        int gunNumber = m_planeObj.transform.childCount;
        m_gunTr = new Transform[gunNumber];
        for(int i =0; i<gunNumber; i++)
        {
            m_gunTr[i] = m_planeObj.transform.GetChild(i);
        }
    }

    /// <summary>
    /// Finds the Start, Attack and End markers. A plane uses CallPlanePosition/Player or
    /// Enemy/Plane_&lt;cell&gt;. A fly soldier uses CallFlySoldier/Player or
    /// Enemy/Cell_&lt;cell&gt;/Plane_&lt;call index&gt;, so an enemy soldier in cell 2 with index 1
    /// reads Enemy/Cell_2/Plane_1.
    /// </summary>
    void SetTrData() {
        Transform mapTransform;
        switch (m_type) {
            case (int)TYPE.PLANE:
            default:
                Transform callPlaneTrs = GameObject.FindWithTag("CallPlanePosition").transform;
                Transform objPlaneTrs;
                if (m_isPlayer)
                {
                    objPlaneTrs = callPlaneTrs.FindChild(PLAYR_CELL_NAME);
                }else
                {
                    objPlaneTrs = callPlaneTrs.FindChild(ENEMY_CELL_NAME);
                }
                mapTransform = objPlaneTrs.FindChild(PLANE_CHILD_NAME+m_cellIndex);
                break;
            case (int)TYPE.FLY_SOLDIER:
                Transform callFlySoldierTrs = GameObject.FindWithTag("CallFlySoldier").transform;
                Transform objFlySoldierTrs;
                if (m_isPlayer)
                {
                    objFlySoldierTrs = callFlySoldierTrs.FindChild(PLAYR_CELL_NAME);
                }
                else
                {
                    objFlySoldierTrs = callFlySoldierTrs.FindChild(ENEMY_CELL_NAME);
                }

                Transform cell = objFlySoldierTrs.FindChild(CELL_CHILD_NAME + m_cellIndex);
                mapTransform = cell.FindChild(PLANE_CHILD_NAME + m_callIndex);
                break;

        }

        m_startTr = mapTransform.FindChild(START_CHILD_NAME);
        m_attackTr = mapTransform.FindChild(ATTACK_CHILD_NAME);
        m_endTr = mapTransform.FindChild(END_CHILD_NAME);
    }
}
