/*
 * A row for the weekly contribution list. It has the same layout as the member row, but the power
 * label shows weekly contribution, and the row has no click handler.
 */
using UnityEngine;

public class AGMemberJunxianItem : MonoBehaviour {

	public UILabel m_rank;
	public UILabel m_name;
	public UILabel m_level;
	public UISprite m_jopSprite;
	public UILabel m_battlePower;
	
	
	ArmyGroupMemberData m_data;
	private string m_id;
	
	public void ShowData(ArmyGroupMemberData data)
	{
		m_rank.text = "" + data.m_rank;
		m_name.text = data.m_name;
		m_battlePower.text = Util.ConvertIntToKMGString(data.m_weekContb);
		m_level.text = "" + data.m_level;
		// Jobs 2, 1 and 0 pick the icon; other values leave the sprite unchanged.
		switch(data.m_job)
		{
		case 2 :
			m_jopSprite.spriteName = "Legion_paihang_1";
			break;
		case 1 :
			m_jopSprite.spriteName = "Legion_paihang_2";
			break;
		case 0:
			m_jopSprite.spriteName = "Legion_paihang_3";
			break;
		}
		m_data = data;
		m_id = m_data.m_id;
	}
	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
