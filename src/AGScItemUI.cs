/*
 * One technology hall row. InitStr sets the titles, icon, click callback and locked state, SetData
 * fills the level and progress, and OnCllick reports the row's type back to its owner.
 */
using UnityEngine;

public class AGScItemUI : MonoBehaviour {
	
	public const int ICON_ID = 10101;
	
	public UISprite m_Icon;
	public UILabel m_upTitle;
	public UILabel m_level;
	public UILabel m_downTitle;
	public UILabel m_value;
	public UIProgressBar m_bar;
	public UILabel m_lockLabel;
	
	public int m_type;
		
	public const string LOCK_TEXT = "军团等级达到{0}级将解锁";
	
	private IntDelegate m_callBack;
	
	public void InitStr(string str1, string str2 , int type, IntDelegate onClick)
	{
		m_upTitle.text = str1;
		// Icon sprite names count up from ICON_ID, so type 2 gives "10102".
		string tag = (ICON_ID +(type-1))+"";
		m_Icon.spriteName = tag;
		if(m_downTitle != null)
		{
			m_downTitle.text = str2;
		}
		m_callBack = onClick;
		m_type = type;
		
		bool isLock = false;
		
		int level = 1;
		// S_TECH_LEVEL is indexed by type; type 2 needs group rank 1, and a rank below the entry
		// locks the row. If the table is null, nothing is locked.
		if(ArmyGroupData.S_TECH_LEVEL != null)
		{
			level = ArmyGroupData.S_TECH_LEVEL[m_type];
			if(User.s_armyGroupData.m_rank < level)
			{
				isLock = true;
			}
		}
		
		if(isLock)
		{
			// Locked rows swap the progress bar for the unlock message.
			m_lockLabel.text = string.Format(LOCK_TEXT,""+level);
			m_bar.gameObject.SetActive(false);
			m_lockLabel.gameObject.SetActive(true);
		}
		else
		{
			m_bar.gameObject.SetActive(true);
			m_lockLabel.gameObject.SetActive(false);
		}
	}
	public void SetData(int level,int curValue,int maxValue)
	{
		// Float division gives the bar fraction: 30 of 120 yields 0.25 and the text "30/120". A
		// maxValue of 0 gives NaN or infinity rather than an exception.
		float progress = (float)curValue/maxValue;
		
		m_level.text = "LV"+level;
		m_value.text = curValue+"/"+maxValue;
		m_bar.value = progress;
	}
	
	public void OnCllick()
	{
		m_callBack(m_type);
	}
}
