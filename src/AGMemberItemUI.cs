/*
 * Shows one row of the member list: name, level, rank, battle power and a job icon. Clicking the
 * row hands its member data to the list's m_setUI.
 */
using UnityEngine;

public class AGMemberItemUI : MonoBehaviour {

	public UILabel m_rank;
	public UILabel m_name;
	public UILabel m_level;
	public UISprite m_jopSprite;
	public UILabel m_battlePower;
	
	
	ArmyGroupMemberData m_data;
	ArmyGroupMemberListUI m_listUI;
	private string m_id;
	
	public void ShowData(ArmyGroupMemberData data,ArmyGroupMemberListUI ui)
	{
		m_rank.text = "" + data.m_rank;
		m_name.text = data.m_name;
		m_battlePower.text = Util.ConvertIntToKMGString(data.m_battlepower);
		m_level.text = "" + data.m_level;
		// Jobs 2, 1 and 0 map to the three icons; any other value keeps the sprite already set.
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
		m_listUI = ui;
		m_id = m_data.m_id;
	}
	
	public void OnClickButton()
	{
		
		m_listUI.m_setUI.SetData(m_data);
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
