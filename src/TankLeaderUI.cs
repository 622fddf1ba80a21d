/*
 * Feeds a TankLeader's power and mp values into its HUD, and also handles the kill-streak sprite,
 * the head image and the auto-skill button. updateUI reads the leader's power time and mp, and the
 * power fraction toggles the full-power sprite and the skill prompt. OpenSelectSkillUI passes the
 * same leader to SkillSelectUI.OpenUI. The kill sprite starts a named coroutine that hides it
 * after a wait, and CloseDoubleKillUI can cancel it.
 */
using UnityEngine;
using System.Collections;

public class TankLeaderUI : MonoBehaviour {
	
	public UISlider m_powerSlider;
	
	public UILabel m_mpLabel;
	
	public UISprite m_powerOverSprite;
	
	public GameObject m_skillPrompt;
	
	public SkillSelectUI m_skillSelectUI;
	
	public UISprite m_doubleKillSprite;
	
	public TGImageCache m_headImage;
	
	public UISprite m_autoUseSkillButtonSprite;
	
	public float m_killUITime = 1.5f;//连杀UI停留时间
	
	string m_headUrl;
	
	TankLeader m_tankLeader;
	
	float m_powerPrecent;
	
	float m_mpPercent;
	
	bool m_isShowAutoButton;
	GameObject m_autoButtonObj;
	UILabel m_autoUseSkillTextLabel;
	
	void Awake()
	{
		m_tankLeader = GetComponent<TankLeader>();
	}
		
	public void updateUI()
	{
		
		updatePowerTime();
		
		updateMpValue();
	}
	
	/// <summary>
	/// update power time
	/// </summary>
	public void updatePowerTime()
	{
		if( m_powerSlider != null )
		{
			SetPowerTime(m_tankLeader.m_powerTime);
		}
	}
	
	/// <summary>
	/// update buttom mp value
	/// </summary>
	public void updateMpValue()
	{
		SetMpValue(m_tankLeader.m_mp);
	}
	
	public void OpenSelectSkillUI()
	{
		m_skillSelectUI.OpenUI(m_tankLeader);
	}
	
	public void CloseSelectSkillUI()
	{
	}
	
	
	#region Double Kill
	
	/// <summary>
	/// 连杀次数
	/// </summary>
	/// <param name="index">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void OpenDoubleKillUI(int index)
	{
		// index 0 selects sprite ui_kill_2, and index 1 selects ui_kill_3.
		m_doubleKillSprite.spriteName = "ui_kill_"+(index + 2);
		
		m_doubleKillSprite.gameObject.SetActive(true);
		
		m_doubleKillSprite.animation.Play();
		
		// Started by name so that CloseDoubleKillUI can stop it with the same string; the argument
		// 1 becomes the wait in seconds.
		StartCoroutine("WaitDoubleKillUI",1);
	}
	
	/// <summary>
	/// 关闭
	/// </summary>
	public void CloseDoubleKillUI()
	{
		m_doubleKillSprite.animation.Stop();
		
		m_doubleKillSprite.gameObject.SetActive(false);
		
		StopCoroutine("WaitDoubleKillUI");
	}
	
	#endregion
	
	public void SetFaceUrl(bool isNpc, string url)
	{
		m_headUrl = url;
		
		if( isNpc )
		{
			m_headImage.ShowImage("npc/head/" + m_headUrl);
		}
		else
		{
			m_headImage.ShowImage("player/head/" + m_headUrl);
		}
	}
	
	public void OpenTeachSkill()
	{
		OpenSelectSkillUI();
	}
	
	public void SetAutoUseSkillButton(bool isAuto)
	{
		// The button object and its Label child are looked up once, on the first call. Until then
		// SetShowAutoUseSkillButoon does nothing.
		if (!m_isShowAutoButton)
		{		
			m_isShowAutoButton = true;
			
			m_autoButtonObj = m_autoUseSkillButtonSprite.transform.parent.gameObject;
			
			m_autoUseSkillTextLabel = m_autoButtonObj.transform.FindChild("Label").GetComponent<UILabel>();
			
			SetShowAutoUseSkillButoon(true);
		}
		
		if (isAuto)
		{
			m_autoUseSkillButtonSprite.spriteName = "camera_auto";
		}
		else
		{
			m_autoUseSkillButtonSprite.spriteName = "camera_offauto";
		}
	}
	
	public void SetShowAutoUseSkillButoon(bool isShow)
	{
		if (m_isShowAutoButton)
		{
			m_autoButtonObj.SetActive(isShow);
		}
	}
	
	#region private methods
	void SetPowerTime(float time)
	{
		// Power time 3 of a maximum of 6 gives 0.5. Any value of 1 or more counts as full.
		m_powerPrecent = time / m_tankLeader.m_powerMaxTime;
		
		m_powerSlider.sliderValue = m_powerPrecent;
		
		if( m_powerPrecent >= 1)
		{	
			if (MapBattle.m_mode != MapBattle.MODE.DEMO)
			{
				if( m_powerOverSprite != null )
				{
					m_powerOverSprite.gameObject.SetActive(true);
				}
				
				if (MapBattle.m_mode == MapBattle.MODE.TEACH_SKILL)
				{
					// In skill teaching, a full bar for the player leader with either teaching
					// flag skips the prompt. The speed flag is cleared so that it skips only once,
					// while the open flag stays set.
					if (m_tankLeader.m_isTeachOpenSkill || m_tankLeader.m_isTeachSkillSpeed)
					{
						if (m_tankLeader.m_isplayer)
						{
							if (m_tankLeader.m_isTeachSkillSpeed) m_tankLeader.m_isTeachSkillSpeed = false;
							
							return;
						}
					}
				}
					
				if( m_skillPrompt != null )
				{
					m_skillPrompt.SetActive(true);
				}
			}
		}
		else
		{
			if( m_powerOverSprite != null )
			{
				m_powerOverSprite.gameObject.SetActive(false);
			}
			
			if( m_skillPrompt != null )
			{
				m_skillPrompt.SetActive(false);
			}
		}
		
			
	}
	
	void SetMpValue(int mp)
	{
		
		Debug.Log(" mp : value" + mp +" max mp : " + m_tankLeader.m_maxMp);
		
		if( m_mpLabel != null )
		{
			m_mpLabel.text = mp + "/" + m_tankLeader.m_maxMp;
		}
		
		
	}
	
	/// <summary>
	/// 连杀停留时间
	/// </summary>
	/// <param name="time">
	/// A <see cref="System.Int32"/>
	/// </param>
	IEnumerator WaitDoubleKillUI(int time)
	{
		// Only the sprite's object is deactivated here; its animation is stopped only by
		// CloseDoubleKillUI.
		yield return new WaitForSeconds(time);
		
		m_doubleKillSprite.gameObject.SetActive(false);
	}
	#endregion
	
}
