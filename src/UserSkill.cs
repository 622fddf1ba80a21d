/*
 * Stores twelve skill levels as separate ints behind plain get/set properties. totalLevel sums all
 * twelve on every read, so it always reflects the current values. Init does nothing, so every
 * level starts at 0 until assigned.
 */
using UnityEngine;

public class UserSkill {

	private int m_precisionLevel;
	private int m_dodgeLevel;
	private int m_critLevel;
	private int m_armorLevel;

	private int m_artilleryLevel;
	private int m_piercingLevel;
	private int m_burstLevel;
	private int m_rocketLevel;
		
	private int m_tankmtLevel;
	private int m_destroyermtLevel;
	private int m_rocketcarmtLevel;
	private int m_artillerymtLevel;


	public int precisionLevel{
		get{return m_precisionLevel;}
		set{m_precisionLevel = value;}
	}

	public int dodgeLevel{
		get{return m_dodgeLevel;}
		set{m_dodgeLevel = value;}
	}

	public int critLevel{
		get{return m_critLevel;}
		set{m_critLevel = value;}
	}

	public int armorLevel{
		get{return m_armorLevel;}
		set{m_armorLevel = value;}
	}

	public int artilleryLevel{
		get{return m_artilleryLevel;}
		set{m_artilleryLevel = value;}
	}

	public int piercingLevel{
		get{return m_piercingLevel;}
		set{m_piercingLevel = value;}
	}

	public int burstLevel{
		get{return m_burstLevel;}
		set{m_burstLevel = value;}
	}

	public int rocketLevel{
		get{return m_rocketLevel;}
		set{m_rocketLevel = value;}
	}

	public int tankMTLevel{
		get{return m_tankmtLevel;}
		set{m_tankmtLevel = value;}
	}

	public int destroyerMTLevel{
		get{return m_destroyermtLevel;}
		set{m_destroyermtLevel = value;}
	}

	public int rocketcarMTLevel{
		get{return m_rocketcarmtLevel;}
		set{m_rocketcarmtLevel = value;}
	}

	public int artilleryMTLevel{
		get{return m_artillerymtLevel;}
		set{m_artillerymtLevel = value;}
	}

	/// <summary>
	/// Example: precision 3, crit 2 and the rest 0 give 5. A new level field counts toward the
	/// total only if it is also added to this sum.
	/// </summary>
	public int totalLevel{
		get{return precisionLevel + dodgeLevel   + critLevel   + armorLevel 
			  + artilleryLevel + piercingLevel + burstLevel  + rocketLevel
			  + tankMTLevel	  + destroyerMTLevel+rocketcarMTLevel+artilleryMTLevel;}
	}

	public void Init(){
	}
}
