/*
 * Stores the values for one loading-screen entry: an id, a tank's star rating, name and icon, and
 * an NPC's name, icon, rank and rank icon. They are serialized fields with plain get/set
 * properties. LoadController loads a prefab carrying this component and hands it to LoadingUI.
 */
using UnityEngine;

public class LoadingConfig : MonoBehaviour {
	
	[SerializeField]
	private int m_id;
	
	[SerializeField]
	private int m_tankStar;
	
	[SerializeField]
	private string m_tankName;
	
	[SerializeField]
	private int m_tankIcon;
	
	[SerializeField]	
	private string m_npcName;
	
	[SerializeField]	
	private int m_npcIcon;
	
	[SerializeField]	
	private string m_npcRank;
	
	[SerializeField]	
	private int m_npcRankIcon;
	
	public LoadingConfig()
	{
	}
	
	public int ID
	{
		get { return m_id; }
		set { m_id = value; }
	}
	public int tankStar
	{
		get { return m_tankStar; }
		set { m_tankStar = value; }
	}
	
	public string tankName
	{
		get { return m_tankName; }
		set { m_tankName = value; }
	}	
	public int tankIcon
	{
		get { return m_tankIcon; }
		set { m_tankIcon = value; }
	}
	
	public string npcName
	{
		get { return m_npcName; }
		set { m_npcName = value; }
	}	
	public int npcIcon
	{
		get { return m_npcIcon; }
		set { m_npcIcon = value; }
	}	
	
	public string npcRank
	{
		get { return m_npcRank; }
		set { m_npcRank = value; }
	}	
	public int npcRankIcon
	{
		get { return m_npcRankIcon; }
		set { m_npcRankIcon = value; }
	}

}
