using UnityEngine;

/// <summary>
/// 战斗中一个坦克（一队同种坦克）的数据。TankLeader1.LoadTankData填入服务器数据，Tank.Awake调用ProData算出血量。
/// 血量以攻击力的100倍存放：攻击5点扣500血。
/// </summary>
public class TankData : MonoBehaviour
{
    public int m_id;                    //坦克ID
    public string m_name;               //名字
    public int m_position;              //位置 1-6
    public int m_cellIndex;             //格子 1-6
    public int m_type;                  //类型 1坦克 2歼击车 3自行火炮 4火箭炮
    public int m_attackWay;             //攻击方式
    public int m_bodyType;              //车身类型（3d部件模型的目录）
    public int m_ballId;                //子弹ID
    public int m_skill;                 //技能ID
    public int m_skillLevel;            //技能等级
    public int m_minInjury;             //技能杀伤力最小值
    public int m_maxInjury;             //技能杀伤力最大值

    public bool m_isLive;               //是否上场
    public bool m_isPlayer;             //是否玩家方
    public bool m_isBoss;               //是否boss

    //血量
    public int m_hp;                    //当前血量
    public int m_maxHp;                 //最大血量
    public int m_singleHp;              //单个坦克血量
    public int m_singleHp_base;         //单个坦克基础血量
    public int m_singleHp_b;            //单个坦克血量增加值
    public int m_number;                //当前数量
    public int m_maxNumber;             //最大数量

    //攻击
    public int m_attack_base;           //单个坦克基础攻击力
    public int m_attack_b;              //单个坦克攻击力增加值
    public int m_dps;                   //攻击力
    public int m_hitPercent;            //命中
    public int m_missPercent;           //闪避
    public int m_critPercent;           //暴击
    public int m_defancePercent;        //护甲（抗暴）
    public int m_attackDestroyPercent;  //破甲
    public int m_protectPercent;        //防护
    public int m_critAttackAddPercent;  //暴伤
    public int m_critAttackDecPercent;  //韧性
    //对四种坦克的攻击系数（万分比）：坦克、歼击车、自行火炮、火箭炮
    public int[] m_attackHitPercent = new int[4];

    //时间（tick，1秒10000）
    public int m_readyTime;             //攻击准备时间
    public int m_readyMaxTime;          //攻击准备满的时间
    public int m_powerCurTime;          //技能充能时间
    public int m_powerMaxTime;          //技能充能满的时间
    public int m_gunIntervalTime;       //多个炮管开火的间隔

    //移动
    public int m_moveAIType;            //移动AI类型，3为不移动
    /// <summary>
    /// Defaults to moving after every attack.
    /// </summary>
    public int m_redayContCanMove = 1;  //每几次攻击移动一次

    //模型
    public int m_sale = 100;            //模型大小百分比
    public string m_tank3dmodeName;     //整体模型资源名
    public string m_tankPartModeName;   //3d部件模型名，以;分隔：车身;装甲;履带;炮;炮塔
    public bool m_isHightMode;          //3d部件模型是否用高模

    /// <summary>
    /// 按坦克ID读坦克属性表（Tank_&lt;id&gt;）：整体模型、子弹和技能（Attack_skill 形如 "sk1"，
    /// 同 Passive_skills1 的 "bf1" 一样去掉两个字母前缀）。
    /// 单个血量 = (基础 + 增加值) * 100，当前血量和最大血量按数量算
    /// </summary>
    public void ProData()
    {
        TankPropertyInfo info = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(m_id);
        // With no property row, the model, bullet and skill keep their earlier values, but HP and
        // attack are still computed.
        if (info != null)
        {
            m_tank3dmodeName = info.m_mode3d;
            m_ballId = info.m_ballMode;
            if (!string.IsNullOrEmpty(info.Attack_skill))
            {
                // Drops the two-letter prefix: "sk12" gives 12. A string shorter than two
                // characters or a non-numeric rest throws.
                m_skill = int.Parse(info.Attack_skill.Substring(2));
            }
        }
        // Base 30 plus 5 gives 3500 per tank; with m_maxNumber 10 and m_number 8, max HP is 35000
        // and current HP is 28000. Products beyond int range wrap around.
        m_singleHp = (m_singleHp_base + m_singleHp_b) * 100;
        m_maxHp = m_singleHp * m_maxNumber;
        m_hp = m_singleHp * m_number;
        // Attack depends on the current count, so it must be recomputed whenever m_number changes:
        // (12+3)×8 = 120.
        m_dps = GetAttack();
    }

    /// <summary>
    /// 使用3d部件模型时调用，记录部件模型取高模还是低模
    /// </summary>
    public void Pro3dModeData(bool isHightMode)
    {
        m_isHightMode = isHightMode;
    }

    /// <summary>
    /// 攻击力 = (基础 + 增加值) * 当前数量
    /// </summary>
    public int GetAttack()
    {
        return (m_attack_base + m_attack_b) * m_number;
    }
}
