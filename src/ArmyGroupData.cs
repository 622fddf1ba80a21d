/*
 * Client-side state of the player's army group, along with the member, join-request and technology
 * hall records it holds. Static tables give the hall count, the level cap and each hall type's
 * required group rank. GetSCData fills missing hall entries lazily, and the member record provides
 * comparison methods for sorting lists in descending order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyGroupData : MonoBehaviour {

	/// <summary>
	/// Slots of m_juanxianCount, on the ResourceType values.
	/// </summary>
	public enum JUAN_XIAN_TYPE
	{
		CRYSTAL = (int)ResourceType.Crystal,
		IRONORE = (int)ResourceType.Iron,
		OIL = (int)ResourceType.Oil,
		LEADORE = (int)ResourceType.Lead,
		TITANIUM = (int)ResourceType.Titanium,
		GOLD = (int)ResourceType.Gold,
	}
	
	/// <summary>
	/// Also sizes the hall arrays; the list code uses slots 1 to S_SC_COUNT - 1.
	/// </summary>
	public static int S_SC_COUNT = 11; // 科技馆数量
	public static int S_SC_LEVEL = 30; // 科技馆等级上限
	/// <summary>
	/// Indexed by hall type, as AGScItemUI reads it; its 13 entries cover indexes 0 to 12.
	/// </summary>
	public static int[] S_TECH_LEVEL = {0, 1, 1, 2, 4, 6, 8, 10, 12, 14, 16, 18, 30}; // 科技馆升级条件

	public bool m_isGetdataOK;
	public bool m_isHaveArmyGroup;
	public  string m_name;
	public int m_id;
	public int m_rank;
	public int m_ranking;
	public string m_intro;
	public string m_announcement;
	public int m_money;
	public int m_activity;
	public int m_addType;
	public int m_needRank;
	public long m_needbtpower;

	public int m_number;
	public int m_maxNumber;
	public long m_battlePower;
	public string m_headName;
	public List<ArmyGroupMemberData> m_merberDatas; 
	public IList<ArmyGroupAddEnterData> m_addDatas;
		
	/// <summary>
	/// Compared with member m_job values (2, 1, 0) to choose the available actions; a value above 0
	/// shows the edit button.
	/// </summary>
	public int m_userjob;
	public ArmyGroupMemberData m_userinMerberData;
	
	public int m_curExp;
	public int m_nextExp;
	
	//j军团贡献度
	public int[] m_juanxianCount;
	
	public AGScData[] m_scDatas;
	public void Init()
	{
		
	}
	
	/// <summary>
	/// Type is 1-based, so type 2 maps to index 1. A null slot is replaced with a new empty record
	/// stored back into the array, so later calls return the same object. m_scDatas must already be
	/// allocated and long enough.
	/// </summary>
	public AGScData GetSCData(AG_TECH_TYPE type)
	{
		int index = (int) type-1;
		AGScData data = m_scDatas[index];
		if(m_scDatas[index] == null)
		{
			data = new AGScData();
			m_scDatas[index] = data;
		}
		return data;
	}

	public ArmyGroupMemberData GetSelfData()
	{
		return m_userinMerberData;
	}
}

public class ArmyGroupMemberData
{
	public string m_id;
	public string m_name;
	public int m_weekContb;
	public int m_histyContb;
	public int m_job;
	public int m_level;
	public long m_battlepower;
	public  int m_contb;
	public int m_logintime;
	public int m_coin;
	public  int m_rank;
	
	/// <summary>
	/// Comparison for List.Sort that returns b minus a, so larger weekly contribution sorts first:
	/// a with 5 and b with 8 gives 3, placing a after b. Ties fall back to the higher job first,
	/// and a null b returns 1.
	/// </summary>
	public static int SortByWeekContb(ArmyGroupMemberData a,ArmyGroupMemberData b )
	{
	if(b == null) return 1;
	
	int val =  b.m_weekContb- a.m_weekContb;
		if(val == 0)
		{
			val = b.m_job - a.m_job;
		} 
		return val;
	}
	
	/// <summary>
	/// Higher job first; ties fall back to higher battle power.
	/// </summary>
	public static int SortByJob(ArmyGroupMemberData a,ArmyGroupMemberData b )
	{
		if(b == null) return 1;
		
		int val =  b.m_job- a.m_job;
		if(val == 0)
		{
			val = (int)(b.m_battlepower - a.m_battlepower);
		} 
		return val;
	}

	/// <summary>
	/// Higher battle power first; ties fall back to higher job.
	/// </summary>
	public static int SortByPower(ArmyGroupMemberData a,ArmyGroupMemberData b )
	{
		if(b == null) return 1;

		int val =  (int)(b.m_battlepower - a.m_battlepower);
		if(val == 0)
		{
			val = b.m_job - a.m_job;
		} 
		return val;
	}
}

/// <summary>
/// One pending join request, as shown and answered by ApplyForItemUI.
/// </summary>
public class ArmyGroupAddEnterData
{
	public string m_id;
	public string m_name;
	public int m_rank;
	public long m_battlepower;
	public int m_time;
}

public class AGScData
{
	public AG_TECH_TYPE m_type;
	public  int m_level;
	public int m_curExp;
	public int m_nextExp;
	
	public int[] m_juanxianCount;
}
