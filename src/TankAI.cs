/*
 * While m_isMove is set, moves the tank toward its cell's position at a constant speed each frame,
 * and turns the turret in the horizontal plane once rotation has been enabled. Callers set the
 * cell and the turret, start a move with RunMove, and poll IsAIFinish. IsAIFinish turns true when
 * the tank reaches the cell or when StopMove is called.
 */
using UnityEngine;

/// <summary>
/// 坦克的移动和炮塔转向。Tank在NOMAL状态下让它移动回自己的格子，攻击时停下并把炮塔转向目标。
/// </summary>
public class TankAI : MonoBehaviour
{
    public float m_moveSpeed = 5f;     //移动速度（每秒）
    public float m_runSpeed = 10f;     //快速移动速度（每秒）

    private Transform thisTransform;
    private GameObject m_cellObj;      //所在的格子
    private Transform m_turretTr;      //炮塔
    private bool m_is3dModel;          //是否3d部件模型
    private bool m_isMove;             //是否正在移动
    private float m_speed;             //当前移动速度
    private bool m_isCanRotate;        //开始游戏后炮塔才转向

    void Awake()
    {
        thisTransform = transform;
    }

    /// <summary>
    /// 设置所在格子，移动以它为目标
    /// </summary>
    public void SetCell(GameObject cell)
    {
        m_cellObj = cell;
    }

    public void SetTurrentTrans(Transform turret, bool is3dModel)
    {
        m_turretTr = turret;
        m_is3dModel = is3dModel;
    }

    /// <summary>
    /// 开始游戏，炮塔开始转向
    /// </summary>
    public void AddRotateComment()
    {
        m_isCanRotate = true;
    }

    /// <summary>
    /// 移动结束
    /// </summary>
    public bool IsAIFinish()
    {
        return !m_isMove;
    }

    /// <summary>
    /// 开始移动到所在格子，isRun为快速移动
    /// </summary>
    public void RunMove(bool isRun)
    {
        // The speed is fixed when the move starts; changing m_moveSpeed or m_runSpeed later does
        // not affect a move already running.
        if (isRun)
        {
            m_speed = m_runSpeed;
        }
        else
        {
            m_speed = m_moveSpeed;
        }
        m_isMove = true;
    }

    public void StopMove()
    {
        m_isMove = false;
    }

    /// <summary>
    /// 炮塔转向攻击目标，只在水平面上转
    /// </summary>
    public void AutoFaceToAttackObj(Vector3 attackPosition)
    {
        if (m_isCanRotate)
        {
            // Using the turret's own height keeps the look direction level, so the turret turns
            // sideways but never tilts toward a target above or below it.
            Vector3 lookPosition = new Vector3(attackPosition.x, m_turretTr.position.y, attackPosition.z);
            m_turretTr.LookAt(lookPosition);
        }
    }

    void Update()
    {
        if (m_isMove)
        {
            // The cell position is read every frame, so a cell that moves, or a new cell from
            // SetCell, redirects a move in progress; SetCell must come before RunMove.
            Vector3 target = m_cellObj.transform.position;
            Vector3 dir = target - thisTransform.position;
            // Distance covered this frame, for example 5 units per second times a 0.02 second
            // frame gives 0.1 units.
            float step = m_speed * Time.deltaTime;
            // The last step lands on the cell and ends the move.
            if (dir.magnitude <= step)
            {
                // Snapping onto the target prevents overshoot: with 0.05 units left and a step of
                // 0.1, the tank is placed on the cell and the move ends.
                thisTransform.position = target;
                m_isMove = false;
            }
            else
            {
                thisTransform.position = thisTransform.position + dir.normalized * step;
            }
        }
    }
}
