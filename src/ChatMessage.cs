/// <summary>
/// 一条聊天信息，也用于军团情报（m_msgType 0 为战报）
/// </summary>
public class ChatMessage
{
    /// <summary>
    /// 信息类型
    /// </summary>
    public CHAT_TYPE m_type;
    /// <summary>
    /// 聊天频道
    /// </summary>
    public CHAT_CHANNEL m_channel;
    /// <summary>
    /// 军团情报类型，0为战报
    /// </summary>
    public int m_msgType;
    /// <summary>
    /// 内容
    /// </summary>
    public string m_text;
    /// <summary>
    /// 时间
    /// </summary>
    public string m_time;
    /// <summary>
    /// 玩家名字
    /// </summary>
    public string m_name;
    /// <summary>
    /// 对象名字（战报中被攻击的一方）
    /// </summary>
    public string m_toName;
    /// <summary>
    /// 攻击类型
    /// </summary>
    public string m_attackTypeStr;
    /// <summary>
    /// 获得的资源数量
    /// </summary>
    public string m_getResNumberStr;
    /// <summary>
    /// 头像
    /// </summary>
    public string m_headUrl;
    /// <summary>
    /// 军衔
    /// </summary>
    public int m_military;
    /// <summary>
    /// 等级
    /// </summary>
    public int m_level;
    /// <summary>
    /// 战力
    /// </summary>
    public long m_power;
    /// <summary>
    /// 军团
    /// </summary>
    public string m_juntuan;
    /// <summary>
    /// 坐标
    /// </summary>
    public string m_position;
    /// <summary>
    /// VIP等级
    /// </summary>
    public int m_vipLevel;
}
