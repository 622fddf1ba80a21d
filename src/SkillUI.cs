/*
 * Shows skill name and short text prompts for the player or the enemy side. Start caches the four
 * labels from the prompt objects and loads the wake text from string resources. upDataSkill writes
 * m_skillData into the player or enemy pair chosen by m_curIsPlayer. Update hides every prompt
 * once m_play is set and no skill is playing.
 */
using UnityEngine;

public class SkillUI : MonoBehaviour {
	
	public const bool IS_SHOW_SKILL_NAME_UI = false; 
	
	public GameObject m_upPrompt;
	
	public GameObject m_downPrompt;
	
	public GameObject m_enemyUpPrompt;
	
	public GameObject m_enemyDownPrompt;
	
	public GameObject m_wakePrompt;
	
	public UILabel m_wakeLabel;
	
	Transform m_thisTransfrom;
	SkillData m_skillData;
	bool isPlay ;
	bool m_play;
	GameObject m_tank;
	UILabel m_skillName;
	UILabel m_skillText;
	UILabel m_enemySkillName;
	UILabel m_enemySkillText;

	bool m_curIsPlayer;
	
	// Use this for initialization
	void Start () {
		
		m_play = false;
		
		m_thisTransfrom = this.transform;
		
		// Each prompt needs a child named name or infor with a UILabel; if one is missing, Find
		// returns null and this call throws.
		m_skillName = m_upPrompt.transform.Find("name").GetComponent<UILabel>();
		
		m_skillText = m_downPrompt.transform.Find("infor").GetComponent<UILabel>();
		
		m_enemySkillName = m_enemyUpPrompt.transform.Find("name").GetComponent<UILabel>();
		
		m_enemySkillText = m_enemyDownPrompt.transform.Find("infor").GetComponent<UILabel>();
		
		m_wakeLabel.text = ResStrData. GetString(ResStr_Index.ST_SKILL_UI_WAKE_INFOR);
	}
	
	public void Show (bool isPlayer, SkillData data,GameObject tank)
	{	
	}
	
	public void Hide (){										 
		m_play = false;
		
		m_upPrompt.SetActive(false);
		
		m_downPrompt.SetActive(false);
		
		m_enemyDownPrompt.SetActive(false);
		
		m_enemyUpPrompt.SetActive(false);
		
		Debug.Log("hide skill ui");
	}
		
	// Update is called once per frame
	void Update () {
		if(m_play)	
		{
			if(!TankSkill.s_isPlaySkill)
			{
				Hide();
			}
		}
	}

	void upDataSkill()	
	{
		if(m_curIsPlayer)
		{
			m_skillName.text = m_skillData.m_skillName;
			
			m_skillText.text = m_skillData.m_skillShortText;
		}
		else
		{
			m_enemySkillName.text = m_skillData.m_skillName;
			
			m_enemySkillText.text = m_skillData.m_skillShortText;
		}
	}
}
