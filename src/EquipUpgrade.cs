/*
 * Looks up an equipment level's upgrade gold cost in an array set in the inspector.
 */
using UnityEngine;

public class EquipUpgrade : MonoBehaviour
{
	public int [] m_equipUpgradeData;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public int GetEquipLvUpGold(int level)
	{
		// Levels are 1-based, so level 1 reads index 0. Zero, negative or past-the-end levels
		// return -1.
		if(level <= m_equipUpgradeData.Length && level>0)
		{
			return m_equipUpgradeData[level - 1];
		}
		return -1;	
	}
}
