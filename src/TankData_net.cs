/// <summary>
/// 服务器下发的一个战斗坦克数据，BattleData.ProTankData读入，TankLeader1.LoadTankData拷到TankData
/// </summary>
public class TankData_net
{
    /// <summary>
    /// Stays -1 unless the server fills the slot, so a slot left unfilled counts as empty.
    /// </summary>
    public int m_id = -1;               //坦克ID，-1为空位
    public string m_name;               //名字
    public int m_position;              //位置 1-6
    public int m_cellIndex;             //格子 1-6
    public int m_number;                //数量
    public int m_type;                  //类型
    public int m_ballId;                //子弹ID

    /// <summary>
    /// Values for a single tank; the count is carried separately in m_number.
    /// </summary>
    public int m_hp;                    //单个血量
    public int m_hp_b;                  //血量增加值
    public int m_attack;                //攻击力
    public int m_attack_b;              //攻击力增加值

    public int m_hitPercent;            //命中
    public int m_missPercent;           //闪避
    public int m_critPercent;           //暴击
    public int m_defancePercent;        //护甲（抗暴）
    public int m_attackDestroyPercent;  //破甲
    public int m_protectPercent;        //防护
    public int m_critAttackAddPercent;  //暴伤
    public int m_critAttackDecPercent;  //韧性

    //对四种坦克的攻击系数：坦克、歼击车、自行火炮、火箭炮
    public int[] m_attackHitPercent = new int[4];
}
