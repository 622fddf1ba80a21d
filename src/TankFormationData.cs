/// <summary>
/// Describes one formation slot: a tank type, how many of it and the slot index, with fight power
/// and carrying capacity derived from the tank's property info. TankId must be set before Count,
/// because the Count setter computes the totals only when an id and its info are present; e.g. 3
/// tanks with fight power 120 give 360.
/// </summary>
public class TankFormationData
{
	private int tankId;

	public TankPropertyInfo m_tankPropertyInfo;

	private int count;

	private int slot;

	public float m_FightPower;

	public int m_MaxRes;

	public int TankId
	{
		get
		{
			return tankId;
		}
		set
		{
			tankId = value;
			m_tankPropertyInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(tankId);
		}
	}

	public int Count
	{
		get
		{
			return count;
		}
		set
		{
			count = value;
			if (tankId != 0 && m_tankPropertyInfo != null)
			{
				// Both totals scale linearly with the count, using the tank's per-unit values.
				m_FightPower = count * m_tankPropertyInfo.m_fightPower;
				m_MaxRes = count * m_tankPropertyInfo.Resouces_volume;
			}
		}
	}

	public int Slot
	{
		get
		{
			return slot;
		}
		set
		{
			slot = value;
		}
	}

	/// <summary>
	/// Initializer order sets TankId before Count so the totals are recomputed, then the copied
	/// m_FightPower and m_MaxRes overwrite them with this object's values.
	/// </summary>
	public TankFormationData NewClone()
	{
		return new TankFormationData
		{
			TankId = tankId,
			Count = count,
			Slot = slot,
			m_FightPower = m_FightPower,
			m_MaxRes = m_MaxRes
		};
	}

	/// <summary>
	/// Only id, count and slot go into the network form; the derived totals are left out.
	/// </summary>
	public NetData_FormationData NewCloneNetData()
	{
		return new NetData_FormationData
		{
			tempid = tankId,
			cnt = count,
			slot = slot
		};
	}

	/// <summary>
	/// Resets the id, property info and derived totals; count and slot are left as they were.
	/// </summary>
	public void Clear()
	{
		tankId = 0;
		m_FightPower = 0f;
		m_MaxRes = 0;
		m_tankPropertyInfo = null;
	}
}
