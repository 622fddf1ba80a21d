/*
 * Holds per-hall level data; init allocates ArmyGroupData.S_SC_COUNT slots, all null.
 */
using UnityEngine;

public class AGSCLevelData : MonoBehaviour {
	
	public AGLevelData[] m_data;
	
	public void init()
	{
		m_data = new AGLevelData[ArmyGroupData.S_SC_COUNT];
	}
}
