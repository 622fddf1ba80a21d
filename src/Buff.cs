/*
 * Defines what a buff changes and the indexes used to find it, plus a buff component that
 * BuffManager stores in its table, attaches to a leader and ticks. UseBF moves the buff under the
 * leader's object and records the manager. While counting is on, each Tick adds the frame delta to
 * an accumulator, and every 10000 units spends one unit of m_time. When m_time reaches zero the
 * buff calls the manager's CastBuffer, which subtracts its value and destroys its object.
 */
using UnityEngine;

/// <summary>
/// What a buff changes; BuffManager indexes its tables by it (Buff.USE_TYPE_NUMBER kinds).
/// </summary>
public enum USE_TYPE
{
	ATTACK = 0,
	CRIT = 1,
	MISS = 2,
	DEFENCE = 3,
}

/// <summary>
/// Indexes of BuffManager.GetBf: the buff table, and the kind of value.
/// </summary>
public class BattleConst
{
	public class BuffTarget
	{
		/// <summary>
		/// Matches the BUFF member, 0, which is the first index of GetBf.
		/// </summary>
		public const int TargetAll = (int)Buff.BUFE_TYPE.BUFF;
	}

	public class BuffChange
	{
		public const int Hurt = (int)USE_TYPE.ATTACK;
		public const int Crit = (int)USE_TYPE.CRIT;
		public const int Defence = (int)USE_TYPE.DEFENCE;
	}
}

public class Buff : MonoBehaviour {
	
	public const int BUFF_TYPE = 0;
	public const int DEBUFF_TYPE = 1;
	
	public const int RES_TYPE_NUMBER = 6;
	public const int USE_TYPE_NUMBER = 9;
	
	public int m_Id;
	public string m_sId;
	public string m_name;
	public int m_index;
	public int m_iconId;
	public string m_remark;
	public BUFE_TYPE m_type;
	public int m_level;
	public BUFF_RANGE m_target;
	public RES_TYPE m_resType;
	public USE_TYPE m_useType;
	
	public int m_useValue;
	
	public float m_maxTime;
	public int m_valuePercent;
	
	public bool m_notLight;
	
	public bool m_notNomal;
	
	public bool m_notHeavy;
	
	public enum BUFE_TYPE
	{
		BUFF 	= 0,
		DEBUFF 	= 1,
	}
	
	public enum RES_TYPE
	{
		TANK = 0,
	}
	
	TankLeader1 m_leader;
	
	int m_maxTickTime;
	
	float m_time;

	bool isFirst = true; 
	
	int m_tickTime;
	
	bool m_isStartCountTime;
	
	BuffManager m_manager;
	
	/// <summary>
	/// Reads value as thousandths, so 250 gives 0.25.
	/// </summary>
	public static float GetBuffProVallue(int value){
		return value*1.0f/1000;
	}
	
	public void UseBF(TankLeader1 leader,BuffManager bfManager)
	{
		m_leader = leader;
		
		m_manager = bfManager;
		
		transform.parent = m_leader.gameObject.transform;
	}
	
	public void CastBF()
	{
		Destroy(gameObject);
	}
	
	public float GetEndTime()
	{
		return m_time;
	}
	
	public void ProRange()
	{
		switch (m_target)
		{
		    case BUFF_RANGE.ALL:
		    break;
			case BUFF_RANGE.HUOJIAN:
			break;
			default:
				Debug.Log("ERROR BUFF RANDGE  : " + m_target);
			break;
    	}
	}
	
	public void Tick()
	{
		if (m_isStartCountTime)
		{
			m_tickTime +=  CONFIG.GetDelTime();
			
			// Each 10000 units spend one unit of m_time, so a frame that reaches 10300 leaves 300
			// toward the next unit.
			if (m_tickTime >= 10000)
			{
				DecTime();
			}
		}
	}
	
	private void CountTimeSecond()
	{
		m_tickTime = 0;
		
		m_maxTickTime -= m_tickTime;
		
		m_isStartCountTime = true;
	}
	
	/// <summary>
	/// Only the surplus over 10000 is carried over. At zero or below,
	/// the manager removes and destroys this buff.
	/// </summary>
	private void DecTime()
	{
		m_time -= 1f;

		if (m_time > 0)
		{
			if (m_tickTime >= 10000)
			{
				m_tickTime = m_tickTime - 10000;
			}
			
			m_isStartCountTime = true;
		}
		else
		{
			m_manager.CastBuffer(this);
		}
	}
}
