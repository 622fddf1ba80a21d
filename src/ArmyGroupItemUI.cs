/*
 * One row in a group list, owned either by ArmyGruopListUI or by ArmyGroupRankUI. ShowData draws
 * the rank, name, member count and power, picks which of two buttons is visible, and keeps the
 * data and the owners. OnClickButton forwards the group data to whichever owner was given.
 */
using UnityEngine;

public class ArmyGroupItemUI : MonoBehaviour {
	
	public UISprite m_sprite;
	public UILabel m_oneLabel;
	
	public UILabel m_name;
	public UILabel m_number;
	public UILabel m_battlePower;
	
	public UIButton m_button1;
	public UIButton m_button2;
	
	private ArmyGroupData m_data;
	private ArmyGruopListUI m_listUI;
	private ArmyGroupRankUI m_agListUI;
	private int m_id;
	private bool m_isAddEnter; 
	
	/// <summary>
	/// Prefix for the top-rank sprites; the rank number is appended to it.
	/// </summary>
	private string LEVEL_SPRITE_NAME = "Legion_paihang_";
	
	public void ShowData(int level,string name,int number,long battlePower,bool isAddEnter ,ArmyGroupData data ,ArmyGruopListUI ui ,ArmyGroupRankUI agUi = null)
	{
		// Ranks below 4 use a sprite, so rank 2 shows "Legion_paihang_2"; rank 4 and above show
		// the number as text.
		if(level < 4)
		{
			m_oneLabel.gameObject.SetActive(false);
			m_sprite.gameObject.SetActive(true);
			m_sprite.spriteName = LEVEL_SPRITE_NAME + level;
		}
		else 
		{
			m_sprite.gameObject.SetActive(false);
			m_oneLabel.text = ""+level;
			m_oneLabel.gameObject.SetActive(true);
		}

		m_name.text = name;
		m_number.text = ""+ number;
		// Power is shown as the raw number, without the shortening used elsewhere.
		m_battlePower.text = ""+battlePower;
			
		m_isAddEnter = isAddEnter;
		// m_button2 is shown when isAddEnter is true, and m_button1 otherwise.
		if(m_isAddEnter)
		{
			m_button2.gameObject.SetActive(true);
			m_button1.gameObject.SetActive(false);
		}
		else 
		{
			m_button1.gameObject.SetActive(true);
			m_button2.gameObject.SetActive(false);
		}
		
		m_data = data;
		m_listUI = ui;
		m_id = m_data.m_id;
		m_agListUI = agUi;
	}
	
	public void OnClickButton()
	{
		// The list owner takes priority and receives the m_isAddEnter flag. Without it the rank
		// owner is used, which must then have been passed, since agUi defaults to null.
		if(m_listUI != null)
		{
			if(m_isAddEnter)
			{
				m_listUI.OpenShowItemUI(m_data,true);
			}
			else 
			{
				m_listUI.OpenShowItemUI(m_data,false);
			}
		}
		else {
			// The rank owner always receives false.
			m_agListUI.OpenShowItemUI(m_data,false);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
