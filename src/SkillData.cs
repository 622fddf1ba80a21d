/*
 * Holds a skill's configured values and derives further data from them: the MP cost by level, buff
 * components cached by id, whether the delay is ready, and the formatted description text. Awake
 * formats both texts once, putting the min and max power into their placeholders.
 */
using UnityEngine;

//技能信息
public class SkillData : MonoBehaviour
{
    //技能ID
    public int m_skillID;
    Buff mbuffer;

    public string m_skillName;
    //在技能列表中的排序
    public int m_skillIndex;
    public int m_iconId;
    //技能板文本信息
    public string m_skillText;
    //1,弹道技能（大范围）; 2,弹道技能(范围小，一条线一条线); 3技能攻击、增益技能、; 4,跳转小范围技能; 5,跳转大范围伤害技能； 6,跳转大范围增益技能　 技能使用逻辑区分
    public int m_showType;
    //召唤士兵数量
    public int m_callSoldireNumber;
    //每个士兵发射的炮弹数量
    public int m_ballNumber;
    public int m_star;

    //技能等级
    public int m_skillLevel;
    //技能作用范围
    public SKILL_RANGE m_skillRange;
    //技能类型
    public SKILL_TYPE m_type;
    //伤害起始值
    public int m_attackMinPower;
    //增长伤害值
    public int m_growMinValue;
    //伤害结束值
    public int m_attackMaxPower;
    //增长伤害值
    public int m_growMaxValue;
    //占用MP值
    public int m_mp;
    //成长占用MP值
    public double m_growMP;
    //1级占用MP值
    int m_baseMp = -1;

    //伤害范围颜色
    string m_attackValueColor = "[FF0000]";
    //技能附帶的buffer
    public int m_buffId;
    public Buff buffer
    {
        get
        {
            // An id of zero or less clears the cache and returns null. A changed id forces the
            // buff to be loaded again as "Buff_" plus the id.
            if (m_buffId > 0)
            {
                if (mbuffer != null && mbuffer.m_Id != m_buffId)
                {
                    mbuffer = null;
                }
                if (mbuffer == null)
                {
                    mbuffer = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUFF, RES_TYPE.DATA, "Buff_" + m_buffId).GetComponent<Buff>();
                }
            }
            else
            {
                mbuffer = null;
            }
            return mbuffer;
        }
    }

    //需要移除的buff
    public int[] m_removeBuffId;
    Buff mLastRemoveBuffer;
    public Buff lastRemoveBuffer
    {
        get
        {
            if (m_removeBuffId != null && m_removeBuffId.Length > 0)
            {
                // Only the last id in m_removeBuffId is loaded and cached.
                int buffId = m_removeBuffId[m_removeBuffId.Length - 1];
                if (mLastRemoveBuffer != null && mLastRemoveBuffer.m_Id != buffId)
                {
                    mLastRemoveBuffer = null;
                }
                if (mLastRemoveBuffer == null)
                {
                    mLastRemoveBuffer = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUFF, RES_TYPE.DATA, "Buff_" + buffId).GetComponent<Buff>();
                }
            }
            else
            {
                mLastRemoveBuffer = null;
            }
            return mLastRemoveBuffer;
        }
    }

    //技能等待时间
    public float m_skillDeleyTime;
    public float m_skillDeleyMaxTime;

    public bool m_isDeleyReady
    {
        // Example: with both values zero the skill counts as ready.
        get { return m_skillDeleyTime >= m_skillDeleyMaxTime; }
    }
    //技能类型名称
    public string m_skillTypeName;
    //技能等待时间
    public int m_skillWaitTime;


    //技能简短文本描述
    public string m_skillShortText;

    //大范围技能确认
    public bool isBigRangeSkill()
    {
        // Depends on enum order: every range declared at or after COLUMN_ROW_NINE counts as big.
        return (m_skillRange >= SKILL_RANGE.COLUMN_ROW_NINE);
    }
    //技能等级
    public void SetSkillLevel(int level) {
        m_skillLevel = level;
        // The level-1 cost is captured on the first call, so repeated level changes do not
        // compound.
        if (m_baseMp < 0) m_baseMp = m_mp;
        m_mp = GetMpCost(level, m_baseMp, m_growMP);
    }

    //等级计算技能mp
    public static int GetMpCost(int level, int mp, double growMp) {
        double value = 0;
        // Example: base 10 with growth 2.5 gives 15 at level 3, and 17.5 truncated to 17 at level
        // 4.
        value = mp + (level - 1) * growMp;
        return (int)value;
    }

    void Awake()
    {
        init();
    }

    public void init()
    {
        //dataTable 文件转换格式
        m_skillText = System.String.Format(m_skillText, m_attackMinPower + System.String.Empty, m_attackMaxPower + System.String.Empty);
        string shortText = m_skillShortText;
        // Each value is wrapped in m_attackValueColor and a closing [-] tag.
        m_skillShortText =  System.String.Format(shortText, m_attackValueColor + m_attackMinPower + "[-]", m_attackValueColor + m_attackMaxPower + "[-]");
    }
}
