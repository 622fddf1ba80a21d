/*
 * Draws one leaderboard row, or serves as the next-page button at the end of a page. ShowData
 * fills the row according to the board type and shows m_root. SetButton hides m_root and shows
 * m_button instead. Because ShowData hides m_button again, RankListUI can turn a button row back
 * into a player row.
 */
using UnityEngine;

public class RankListItemUI : MonoBehaviour {

	public const string ONE = "UI_paihang_one";
	public const string TWO = "UI_paihang_two";
	public const string THREE = "UI_paihang_three";

	public UILabel m_rank;
	public UISprite m_rankSprite;
	public UILabel m_name;
	public UILabel m_level;
	public UILabel m_battlePower;
	public UILabel m_star;
	public UIButton m_button;
	public UIButton m_battleButton;
	public int m_index;

	public GameObject m_root;
	RankMemberData m_data;
	private string m_id;
	private int m_type;

	public void ShowData(RankMemberData data,RankListUI.RANK_TYPE type)
	{
		m_data = data;
		m_button.gameObject.SetActive(false);
		// Ranks 1 to 3 get a medal sprite and a colored name, with the numeric label left blank;
		// other ranks show the number.
		if(data.m_rank == 1)
		{
			m_rank.text = "";
			m_rankSprite.spriteName = ONE;
			m_name.color = new Color(255/255.0f,145/255.0f,0/255.0f);
			m_rankSprite.gameObject.SetActive(true);
		}
		else if(data.m_rank == 2)
		{
			m_rank.text = "";
			m_rankSprite.spriteName = TWO;
			m_name.color = new Color(213/255.0f,3/255.0f,3/255.0f);
			m_rankSprite.gameObject.SetActive(true);
		}
		else if(data.m_rank == 3)
		{
			m_rank.text = "";
			m_rankSprite.spriteName = THREE;
			m_name.color = new Color(190/255.0f,0/255.0f,255/255.0f);
			m_rankSprite.gameObject.SetActive(true);
		}
		else 
		{
			m_rank.text = "" + data.m_rank;
		}
		m_name.text = data.m_name;
		switch(type)
		{
		// The power and honor boards show the number in the power label. The level board shows it
		// in the star label and hides the power label.
		case RankListUI.RANK_TYPE.POWER:
		case RankListUI.RANK_TYPE.RONGYV:
			m_battlePower.text = Util.ConvertIntToKMGString(data.m_number);
			m_battlePower.gameObject.SetActive(true);
			break;
		case RankListUI.RANK_TYPE.LEVEL:
			m_star.text = "" + data.m_number;
			m_star.gameObject.SetActive(true);
			m_battlePower.gameObject.SetActive(false);
			break;
		case RankListUI.RANK_TYPE.JJC_LIST:
			m_battlePower.text = Util.ConvertIntToKMGString(data.m_powerBattle);
			m_battlePower.gameObject.SetActive(true);
			// On the arena list, the player's own row has its challenge button hidden.
			if(m_battleButton != null && m_data.m_uid.Equals(User.m_playerInfo.uid))
			{
				SetBattleButton(false);
			}
			break;
		}
		m_level.text = "" + data.m_level;

		m_id = m_data.m_uid;
		m_root.SetActive(true);
		m_index = m_data.m_index;
	}

	public void SetButton()
	{
		m_root.SetActive(false);
		m_button.gameObject.SetActive(true);
	}

	/// <summary>
	/// false hides and disables the challenge button. true shows it only on rows that are not the
	/// player's own; on the player's own row it changes nothing.
	/// </summary>
	public void SetBattleButton(bool isCanuse)
	{
		if(!isCanuse)
		{
			m_battleButton.gameObject.SetActive(false);
			m_battleButton.SetState(UIButtonColor.State.Disabled,true);
		}
		else if(m_data.m_uid == null || !m_data.m_uid.Equals(User.m_playerInfo.uid))
		{
			m_battleButton.gameObject.SetActive(true);
			m_battleButton.SetState(UIButtonColor.State.Normal,true);
		}
	}

	public void OnClickButton()
	{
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
