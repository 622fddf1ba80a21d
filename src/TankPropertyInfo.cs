/*
 * Per-tank configuration read from a loaded data object by TankPropertyDataUtil. It holds costs,
 * build times, combat stats and display assets for one tank Id.
 */
using UnityEngine;

public class TankPropertyInfo : MonoBehaviour 
{
	public int Id;
	public string TankName;
	public int Type;
	public int Attack_type;
	public string m_attackTypeText;
	public int Factory_level;
	/// <summary>
	/// These are per-tank costs. Create and cancel replies multiply them by the order's count.
	/// </summary>
	public int Need_iron;
	public int Need_oil;
	public int Need_lead;
	public int Need_titanium;
	public int Time_create;
	public int Time_upgrade;
	public int Upgrade_id;
	public int RepairGold;
	public int RepairCrystal;
	public int Hp;
	public int Attack;
	public string Attack_skill;
	public string Passive_skills1;
	public string Passive_skills2;
	public int Precise;
	public int Dodge;
	public int Critical;
	public int Armor;
	public int Breakout;
	public int Protection;
	public int Resouces_volume;
	public int Df_tank;
	public int Df_destroyer;
	public int Df_selfgun;
	public int Df_rocket;
	public int m_basePower;
	public float m_fightPower;
	public int m_DestroyMilitary;
	public string m_mode3d;
	public int m_ballMode;
	public string m_IconId;
}
