/*
 * Top-level player info window with three toggled tabs: detail, skill and build. ShowUserSkill and
 * ShowBuild can be called before Start has run, in which case they set a pending flag that Start
 * uses to open that tab instead of the detail tab. Closing clears both flags and closes through
 * UserInfoControl, and guide step 30 may follow.
 */
using UnityEngine;
public class UserInfoUI : MonoBehaviour {
    public CommonBgUI m_CommonBgUI;
	public UIToggle m_detailButton;
	public UIToggle m_skillButton;
	public UIToggle m_buildButton;
	public UILabel m_detailLabel;
	public UILabel m_skillLabel;
	public UILabel m_BuildLabel;
	public UserDetailUI m_detailUI;
	public UserSkillUI m_skillUI;
	public UserBuildUI m_buildUI;

	bool mStarted = false;	
	/// <summary>
	/// Pending tab requests made before Start. Start and the Show methods clear them once they have
	/// been applied.
	/// </summary>
	bool mShowUserBuild = false ;
	bool mShowUserSkill = false ;
	void Start()
	{
		if (!mStarted)
		{
            m_CommonBgUI.m_MainTitle.text = "玩家信息";
			UIEventListener.Get(m_CommonBgUI.m_CloseObj.gameObject).onClick = OnCloseButtonClick;

			m_detailLabel.text = "详情";
			m_skillLabel.text = "技能";
			m_BuildLabel.text = "建造";
			// If both tabs were requested before Start, the build tab takes priority over the
			// skill tab.
			if(mShowUserBuild)
			{
				SetToggleActive (TabType.Tab3);
				mShowUserBuild = false ;
			}
			else if(mShowUserSkill)
			{
				SetToggleActive (TabType.Tab2);
				mShowUserSkill = false ;
			}
			else
			{
				SetToggleActive(TabType.Tab1);
			}
			mStarted = true ;
		}
	}

    void Update()
    {

    }
	
	private void SetToggleActive(TabType type)
	{
		// Exactly one call passes true, so exactly one tab is selected.
		m_detailButton.Set (type == TabType.Tab1);
		m_skillButton.Set (type == TabType.Tab2);
		m_buildButton.Set (type == TabType.Tab3);
	}

	private void OnCloseButtonClick(GameObject button)
	{
		mShowUserBuild = false;
		mShowUserSkill = false;
		UserInfoControl.Instance.Close();
        if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 30)
         {
            GuideCity.Instance.ShowStep30();
         }
	}

	public void ShowUserDetail()
	{
		SetToggleActive (TabType.Tab1);
        // In guide step 26 the guide highlight is placed on the detail page's command upgrade
        // button, using its screen rectangle from the city UI camera, and the step is marked done.
        if(GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 26)
        {
            RectInt iRect = GuideControl.GetRectIntFromGobj(m_detailUI.m_commandUpgradeButton.gameObject, GuideCity.Instance.m_CityUICamera);

            GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, iRect, m_detailUI.m_commandUpgradeButton.gameObject);
            GuideDataUtil.Instance.StepOver();
            
        }
	}

	public void ShowUserSkill()
	{
		mShowUserSkill = true ;
		// Once started, the tab switches at once and the flag is cleared again.
		if (mStarted) {
			SetToggleActive (TabType.Tab2);
			mShowUserSkill = false ;
		}
	}

	public void ShowBuild()
	{
		mShowUserBuild =true;
		if (mStarted) {
			SetToggleActive (TabType.Tab3);
			mShowUserBuild = false ;
		}
	}
}
