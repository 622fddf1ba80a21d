/// <summary>
/// Holds one tank production queue entry, with lazily derived total and remaining times. Setting
/// TankId also looks up the tank's property info, and TotalTime is worked out from that info, the
/// building id and the count on first read, then cached once non-zero, so those three must be set
/// before it is read. Status 1 entries report the full total as remaining; status 0 entries get
/// remaining time from the server clock through UpdateTime, which moves them to status 2 when time
/// runs out.
/// </summary>
public class TankCreatingQueueData
{
	private string building_inst_id;

	private string queue_inst_id;

	private int tank_id;

	private int count;

	private long endTime;

	private TankPropertyInfo tankPropertyInfo;

	private int totalTime;

	private int remainingTime;

	/// <summary>
	/// Defaults to 1, so a new entry counts as waiting until status is set otherwise.
	/// </summary>
	private int status = 1;

	public BUILDING_TYPE m_BuildingType = BUILDING_TYPE.TANK_SCHOOL;

	public string BuildingInstId
	{
		get
		{
			return building_inst_id;
		}
		set
		{
			building_inst_id = value;
		}
	}

	public string QueueInstId
	{
		get
		{
			return queue_inst_id;
		}
		set
		{
			queue_inst_id = value;
		}
	}

	public int TankId
	{
		get
		{
			return tank_id;
		}
		set
		{
			tank_id = value;
			// Property info is refreshed on every set, and it feeds TotalTime and the row's name
			// and icon.
			tankPropertyInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(tank_id);
		}
	}

	public int Status
	{
		get
		{
			return status;
		}
		set
		{
			status = value;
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
		}
	}

	public long EndTime
	{
		get
		{
			return endTime;
		}
		set
		{
			endTime = value;
		}
	}

	public TankPropertyInfo TankPropertyInfo
	{
		get
		{
			return tankPropertyInfo;
		}
	}

	public int TotalTime
	{
		get
		{
			// Cached after the first non-zero result; a result of 0 is computed again on the next
			// read.
			if (totalTime == 0 && tankPropertyInfo != null)
			{
				totalTime = UITools.GetTankCreateTotalTime(building_inst_id, tankPropertyInfo.Time_create, count);
			}
			return totalTime;
		}
	}

	public int RemainingTime
	{
		get
		{
			// A waiting entry's remaining time is filled from TotalTime on first read and then
			// kept.
			if (status == 1 && remainingTime == 0)
			{
				remainingTime = TotalTime;
			}
			return remainingTime;
		}
	}

	/// <summary>
	/// Only entries with status 0 and a non-zero end time are updated; the return is false only
	/// when such an entry has just run out.
	/// </summary>
	public bool UpdateTime()
	{
		if (status == 0 && endTime != 0)
		{
			remainingTime = (int)ServerTimeUtil.GetInstance().GetLengTime(endTime);
			// Remaining seconds until endTime from the server clock; zero or less means done, and
			// status becomes 2.
			if (remainingTime <= 0)
			{
				remainingTime = 0;
				status = 2;
				return false;
			}
		}
		return true;
	}
}
