/*
 * Drives the skill selection panel for a TankLeader. Awake builds six hidden buttons, and OpenUI
 * binds the leader and calls OpenButtonUI, which fills buttons from the leader's living tanks that
 * have a skill; CloseUI hides them again. SetSelectButton highlights one button and shows that
 * skill's attack range, and UseSkillIndex hands the choice to the leader and clears the countdown
 * flags. The teaching methods select one button and disable the others. m_isOff records whether
 * the buttons are closed, so CloseUI and SetFullMp only close or rebuild them while they are open.
 */
using UnityEngine;

public class SkillSelectUI : MonoBehaviour {
	
	private SkillButtonUI[] m_buttons;
	
	public GameObject m_buttonUI;
	public GameObject m_mpNotButtonUI;
	public GameObject m_addMpButton;
	public GameObject m_backGoundObj;
	public GameObject m_skillUIFab;
	public GameObject m_skillPrompt;

	public UISprite m_skillFarame;
	public UILabel m_skillName;
	public GameObject m_SkillCanUseRectObj;
	
	public bool m_isDragState = false;
	public GameObject m_teachSkillHands;
	public GameObject m_arrowSkill;
	public UILabel m_skillTimeLabel;
	
	public TankLeader m_leader;
	
	Transform thisTransform;
	
	bool m_isOff;
	bool m_isStartCountTime;
	float m_skillCanUsetime;
	bool m_countTime = false;
	
	public GameObject m_teachSkillRangeBox;
	
	int m_curSelectButtonIndex;
	
	public BattleCamera m_battleCamera;
	bool m_resetCamera;
	
	bool m_isNotOpen;
	TankLeaderUI m_tankLeaderUI;
	// Use this for initialization
	void Awake () {
		 
		thisTransform = this.transform;
		
		m_buttons = new SkillButtonUI[6];
		
		// Children are named 1 to 6, so button i-1 sits under child i; OpenTeachUseSkill uses the
		// same names to place the arrow.
		for(int i = 1; i < 7; ++i)
		{
			Transform buttonTransf = thisTransform.FindChild((i).ToString());
			
			GameObject buttonObj = (GameObject)GameObject.Instantiate(m_skillUIFab,buttonTransf.position,buttonTransf.rotation);
			
			buttonObj.transform.parent = buttonTransf;
			
			buttonObj.transform.localScale = Vector3.one;
			
			m_buttons[i-1] = buttonObj.GetComponent<SkillButtonUI>();
			
			buttonObj.SetActive(false);
		}
	}
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if( m_countTime ) 
		{
		}
	}
	
	/// <summary>
	/// 打开按钮界面
	/// </summary>
	public void OpenUI (TankLeader data) {

		// After CloseNotOpen sets m_isNotOpen, the leader is no longer replaced and the panel is
		// not reactivated, but OpenButtonUI still runs with the last leader.
		if (!m_isNotOpen)
		{	
			m_leader = data;
			
			m_tankLeaderUI = m_leader.GetComponent<TankLeaderUI>();
			
			m_buttonUI.SetActive(true);
				
			// OpenButtonUI clears this only if it gets past its early return, so a playing skill
			// or a missing leader leaves the buttons counted as off.
			m_isOff = true;
		}	
		
		m_skillTimeLabel.gameObject.SetActive(false);
		
		OpenButtonUI();
	}
	
	/// <summary>
	/// 关闭按钮界面
	/// </summary>
	public void CloseUI()
	{
		if( !m_isOff )
		{
			CloseButtonUI();
		}
		
		m_buttonUI.SetActive(false);	
	}
	
	/// <summary>
	/// 返回无法开启界面
	/// </summary>
	public void CloseNotOpen()
	{
		m_skillPrompt.SetActive(false);
		
		m_isNotOpen = true;
		
		CloseUI();
	}
	
	/// <summary>
	/// 加号显示
	/// </summary>
	public void SetFullMp()
	{
		m_leader.SetFullMp();
		
		// Rebuilds the buttons after the leader's mp is filled, so their usable state reflects it;
		// nothing happens while they are closed.
		if( !m_isOff )
		{
			OpenButtonUI();
		}
	}
	
	/// <summary>
	/// 按钮
	/// </summary>
	public void ButoonClick ()
	{
		Debug.Log("open skill button ui");
	}
	
	/// <summary>
	/// 选择button
	/// </summary>
	/// <param name="index">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="position">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void SetSelectButton (int index , int position)
	{
		m_isDragState = true;
		
		m_leader.ColseSkillAttackRange();
	
		// Every button is visited, so only the one at index ends up selected; an index outside 0
		// to 5 deselects all and leaves no range shown.
		for(int i = 5; i >= 0; --i)
		{
			if( i != index )
			{
				m_buttons[i].SetSelect(false);
			}
			else
			{
				m_buttons[i].SetSelect(true);
				
				m_skillName.text = m_buttons[i].GetSkillName();
				
				m_leader.DisplaySkillAttackRange(position);
			}
		}
		
		// Stored one-based to match the child names, so index 2 is kept as 3.
		m_curSelectButtonIndex = index + 1;
	}
	
	public void UseSkillIndex(int index)
	{
		m_SkillCanUseRectObj.SetActive(false);
		
		m_leader.ColseSkillAttackRange();
		
		m_leader.SetPlayHandUseSkill(index);
		
		m_isStartCountTime = false;
		
		m_countTime = false;
		
		if (m_resetCamera)
		{
			m_resetCamera = false;
			
			if (m_battleCamera.GetState() == BattleCamera.BATTLE_CAMERA_STATE.ROTATE)
				m_battleCamera.PlayBattleAnimation();
		}
	}
	
	public Vector2 GetTankUIScreenVector2(int index)
	{
		return m_leader.GetTankScreenVector2(index);
	}
	
	public void OpenTeachUseSkill(int skillIndex, string storyId)
	{
		// skillIndex is one-based: it names the child directly, while the buttons array is read at
		// skillIndex - 1.
		m_arrowSkill.transform.parent = thisTransform.FindChild(skillIndex+string.Empty);
		
		m_arrowSkill.transform.localPosition = Vector3.zero;
		
		m_arrowSkill.SetActive(true);
		
		PlayTeachStory(storyId);
		
		SetSelectButton(skillIndex - 1,m_buttons[skillIndex - 1].GetPosition());
		
		// Only the taught button stays clickable, and it alone gets m_isCloseTeachStory set.
		for( int i=0; i < m_buttons.Length; ++i )
		{
			if( i != skillIndex - 1)
			{
				m_buttons[i].m_button.enabled = false;
			}
			else
			{
				m_buttons[i].m_button.enabled = true;
				
				m_buttons[i].m_isCloseTeachStory = true;
			}
		}
		
		m_countTime = true;
	}
	
	public void OpenTeachSkillIntro(int skillIndex, GameObjDelegate callBack)
	{
		SetSelectButton(skillIndex - 1, m_buttons[skillIndex - 1].GetPosition());
	
		// The callback gets the selected button's object before every button is disabled.
		callBack.Invoke(m_buttons[skillIndex - 1].gameObject);
		
		for (int i = 0; i < m_buttons.Length; ++i)
		{
			m_buttons[i].m_button.enabled = false;
		}
		
		m_countTime = false;
	}
	
	public SkillButtonUI GetButton(int position){
		// position is one-based, so 1 returns the first button.
		return m_buttons[position-1];
	}
	
	void OpenButtonUI ()
	{
		if (TankSkill.s_isPlaySkill == true || m_leader == null)
			return;
		
			// The countdown length is set only when m_isStartCountTime is false, that is on the
			// first open after UseSkillIndex; 10 in SKILL_TEACH mode and 45 otherwise.
			if( !m_isStartCountTime )
			{
				m_isStartCountTime = true;
				
				if( BattleData.GetInstance().M_mode == BattleData.BATTLE_MODE.SKILL_TEACH )
				{
					m_skillCanUsetime = 10f;
				}
				else
				{
					m_skillCanUsetime = 45f;
				}
			}
			
			m_countTime = true;
		
		
		if( m_skillName != null )
		{
			m_skillName.text = string.Empty;
			
			m_skillFarame.spriteName = "skill_namebox_big";
		}
		m_skillPrompt.SetActive(false);
		
		m_backGoundObj.SetActive(true);
		
		m_leader.OpenSelctSkillUI();
		
		m_isOff = false;
		
		if (m_teachSkillHands.activeSelf)
			m_teachSkillHands.SetActive(false);
		
		for (int i = 0; i < m_buttons.Length; ++i)
		{
			m_buttons[i].m_button.enabled = true;
		}
		
		int tankUnitCount = m_leader.m_tankObjs.Length;
		
		int curTankUnit = 0;
		
		// Reads six slots, so m_tankObjs needs at least six entries. Buttons are packed: inactive,
		// dead or skill-less tanks take none, so if slot 0 is dead and slots 1 and 2 have skills,
		// they fill buttons 0 and 1. Each tank's own slot is passed as m_tankData.m_position.
		for (int i = 0; i < 6; ++i)
		{
			if (m_leader.m_tankObjs[i] != null && m_leader.m_tankObjs[i].active)
			{
				Tank tank = m_leader.m_tankObjs[i].GetComponent<Tank>();
					
					if (tank.GetState() == Tank.TANK_STATE.DEAD)
					{
						continue;
					}
					
					if( tank.isHaveUseSkill() )
					{
						Debug.Log("button : " + curTankUnit +" set");
						
						SkillData data = tank.GetTankSkillData();
						
						m_buttons[curTankUnit].gameObject.SetActive(true);
						
						// Only the usable flag differs between the two calls; the same rect object
						// is passed either way.
						if( tank.IsCanUseSkill() == true )
						{
							Debug.Log("button : " + curTankUnit + " true");
						
							m_buttons[curTankUnit].SetSkillData(tank.m_tankData.m_position,curTankUnit,data,this,true,m_SkillCanUseRectObj);
						}
						else
						{
							Debug.Log("button : " + curTankUnit + " false");
							
							m_buttons[curTankUnit].SetSkillData(tank.m_tankData.m_position,curTankUnit,data,this,false,m_SkillCanUseRectObj);
						}
						
						++curTankUnit;
				}
			}
		}
	}
	/// <summary>
	/// 关闭选择栏
	/// </summary>
	void CloseButtonUI()
	{
		m_isDragState = false;
		
		if (m_leader != null) {
			
			m_leader.CloseSelectSkillUI();
				
		}
		
		m_isOff = true;
		
		m_backGoundObj.SetActive(false);
		
		// Every button is deselected and hidden, however many OpenButtonUI filled.
		int tankUnitCount = m_buttons.Length;
		
		for( int i = 0 ; i < tankUnitCount ; ++i)
		{
			m_buttons[i].SetSelect(false);
			
			m_buttons[i].gameObject.SetActive(false);
		}
		
		if( m_skillName != null )
		{
			m_skillFarame.gameObject.SetActive(false);
		}
		
		if( m_arrowSkill.activeSelf )
			m_arrowSkill.SetActive(false);
		
		m_countTime = false;

		m_skillTimeLabel.gameObject.SetActive(false);
		
		// m_tankLeaderUI is set only in OpenUI, so a close before any open does not touch the
		// auto-skill button.
		if (m_tankLeaderUI != null) 
		{
			m_tankLeaderUI.SetShowAutoUseSkillButoon(true);
		}
		
	}
	void PlayTeachStory(string id)
	{
		
	}
	
}
