/*
 * Builds the commander skill list: twelve SkillInfo components loaded from resources, one for each
 * skill type with the player's level, each shown in a row created from a prefab. Start builds the
 * data and the rows once. RefreshList rebuilds the data and reassigns it to the existing rows by
 * index, so it depends on Start having created the rows in the same order. The buttons trigger a
 * skill reset costing 28 gold, an automatic upgrade or the shop. Upgrades go through
 * UserInfoControl, except in guide step 29.
 */
using UnityEngine;
using System.Collections.Generic;
public class UserSkillUI : MonoBehaviour
{
	private const float KYSpacing=115f;
	public UIScrollView m_scrollView;
	public GameObject m_scrollContent;
	public GameObject m_skillItemFab;
	
	public UIButton m_autoUpgradeButton;
	public UIButton m_resetButton;
	public UIButton m_buyButton;

	public UILabel m_honorMedalLabel;
	
	public SkillTipUI m_skillTip;

	/// <summary>
	/// Holds the twelve entries in display order: child i of the scroll content shows entry i.
	/// </summary>
	private List<SkillInfo> mSkillList;
	
	bool mStarted;
	
	void Awake()
	{
		mSkillList = new List<SkillInfo>();
	}

	void Start()
	{
		if (!mStarted)
		{
			CreateSkillData();
			CreateSkillList();
			m_honorMedalLabel.text = string.Format("当前拥有{0}本技能书",User.m_resource.skillBook);
			UIEventListener.Get(m_resetButton.gameObject).onClick = OnResetButtonClick;
			UIEventListener.Get(m_autoUpgradeButton.gameObject).onClick = OnAutoUpgradeClick;
			UIEventListener.Get(m_buyButton.gameObject).onClick = OnBuyButtonClick;
			mStarted = true;
            // Child 0 is the precision row, because it is created first.
            if(GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 28)
            {
                GuideCity.Instance.ShowStep28(m_scrollContent.transform.GetChild(0).GetComponent<SkillItemUI>().m_upgradeButton.gameObject);
            }
		}
	}

	void OnEnable()
	{
		if (mStarted)
		{
			m_honorMedalLabel.text = string.Format("当前拥有{0}本技能书",User.m_resource.skillBook);
		}
	}

	
	void CreateSkillData()
	{
		// Clearing first makes each call replace the twelve entries instead of adding to them.
		mSkillList.Clear();
		mSkillList.Add(GetSkillInfo(SkillType.Precision,User.m_skill.precisionLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Dodge,User.m_skill.dodgeLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Crit,User.m_skill.critLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Armor,User.m_skill.armorLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Artillery,User.m_skill.artilleryLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Piercing,User.m_skill.piercingLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Burst,User.m_skill.burstLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Rocket,User.m_skill.rocketLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Tank_MT,User.m_skill.tankMTLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Destroyer_MT,User.m_skill.destroyerMTLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Rocketcar_MT,User.m_skill.rocketcarMTLevel));
		mSkillList.Add(GetSkillInfo(SkillType.Artillery_MT,User.m_skill.artilleryMTLevel));
	}
	
	SkillInfo GetSkillInfo(SkillType skillType, int level)
	{
		// The resource path uses the enum's integer value. Example: a type with value 3 loads
		// "skillData/skill_3".
		GameObject skillObj = ResManager.GetInstance ().LoadResToGameObj (RES_FUNC_TYPE.USER, RES_TYPE.DATA, "skillData/skill_" + (int)skillType);
		SkillInfo skillInfo = skillObj.GetComponent<SkillInfo>();
		// Level, effect and upgrade cost are written onto the loaded component. Other fields, such
		// as skillType, come from the loaded object itself.
		skillInfo.level = level;
		skillInfo.levelEffect = SkillUpgradeConfig.Instance.GetSkillEffect(skillInfo.level,skillType);
		skillInfo.upgradeConsume = SkillUpgradeConfig.Instance.GetSkillUpgradeConsume(skillInfo.level);
		return skillInfo ;
	}

	void CreateSkillList()
	{
		if (mSkillList != null) 
		{
			float localY = 0f;
			for (int i = 0; i < mSkillList.Count; i++)
			{
				GameObject skillObj = NGUITools.AddChild(m_scrollContent,m_skillItemFab);
				// Rows are placed 115 units apart going down: 0, -115, -230, and the twelfth at
				// -1265.
				skillObj.transform.localPosition = new Vector3(0f, localY, 0f);
				skillObj.GetComponent<UIDragScrollView>().scrollView = m_scrollView ;
				SkillItemUI skillItem =skillObj.GetComponent<SkillItemUI>();
				skillItem.skillInfo = mSkillList[i];
				skillItem.onItemInfoClick = OnSkillItemInfoClick;
				skillItem.onItemUpgradeClick = OnSkillItemUpgradeClick;
				localY -= KYSpacing;
			}
			// Adds a collider to the scroll content, sized to the bounds of its widgets.
			NGUITools.AddWidgetCollider (m_scrollContent);
		}
	}

	private void OnSkillItemInfoClick(GameObject obj)
	{
		SkillInfo skillInfo = obj.GetComponent<SkillItemUI>().skillInfo;
		m_skillTip.Show(skillInfo);
	}
	

	private void OnSkillItemUpgradeClick(GameObject skillItemObj)
	{  
		SkillInfo skillInfo = skillItemObj.GetComponent<SkillItemUI>().skillInfo;
        if( GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 29)
        {
            
            // Guide step 29 applies the upgrade locally: precision is set to level 1, and the tip
            // and finish handlers run instead of UpgradeSkill.
            User.m_skill.precisionLevel = 1;
            UserInfoControl.Instance.ShowSkillUpgradeTip (SkillType.Precision, 1);
            UserInfoControl.Instance.UpgradeSkillFinish();
            GuideCity.Instance.ShowStep29();
        }
        else{
	      UserInfoControl.Instance.UpgradeSkill(((int)skillInfo.skillType));
        }
	}

	public void RefreshList () 
	{
		CreateSkillData();
		if (mSkillList != null)
		{
			for (int i = 0; i < mSkillList.Count; i++)
			{
				// Requires at least as many existing rows as entries, so this only works after
				// CreateSkillList has run in Start.
				Transform skillTransform = m_scrollContent.transform.GetChild(i);
				SkillItemUI skillItem = skillTransform.GetComponent<SkillItemUI>();
				skillItem.skillInfo = mSkillList[i];
			}
		}
		m_honorMedalLabel.text = string.Format("当前拥有{0}本技能书",User.m_resource.skillBook);
	}
	
	private void OnResetButtonClick(GameObject obj)
	{
		CommonUIManager.Instance.m_messageTip.onConfirm = OnConfirmReserSkill ;
		// The cost 28 is written both in this prompt and in the gold check in OnConfirmReserSkill,
		// so the two must change together.
		CommonUIManager.Instance.m_messageTip.Show("提示",string.Format ("是否花费{0}钻石重置所有指挥官技能？",28), ResStrData.GetString (ResStr_Index.ST_BUTTON_CONFIRM), ResStrData.GetString (ResStr_Index.ST_BUTTON_CANCEL),true);
	}

	private void OnConfirmReserSkill()
	{
		// Without enough gold, the buy-gold tip receives the required 28 and the current balance.
		if (User.m_resource.gold.currentValue >= 28L)
		{
			UserInfoControl.Instance.ResetSkill();
		}
		else
		{
			MenuUIControl.Instance.ShowBuyGoldTip(28L,User.m_resource.gold.currentValue);
		}
	}

	private void OnAutoUpgradeClick(GameObject obj)
	{
		UserInfoControl.Instance.AutoUpgradeSkill();
	}

	private void OnBuyButtonClick(GameObject obj)
	{
		MenuUIControl.Instance.ShowShop();
	}
}
