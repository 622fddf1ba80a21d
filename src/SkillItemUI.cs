/*
 * Shows one skill row with its icon, name, level and effect, and enables the upgrade button only
 * when the player meets both upgrade conditions. Info and upgrade clicks go to onItemInfoClick and
 * onItemUpgradeClick with the row's GameObject. The row redraws when skillInfo is assigned after
 * Start and each time it is re-enabled.
 */
using UnityEngine;

/// <summary>
/// 技能条目
/// </summary>
public class SkillItemUI : MonoBehaviour
{
    public UISprite m_skillIcon;                       //技能图片
    public UILabel m_nameLabel;                        //技能名称
    public UIButton m_infoButton;                      //说明按钮
    public UIButton m_upgradeButton;                   //升级按钮

    public GameObjDelegate onItemInfoClick;            //点击技能说明按钮
    public GameObjDelegate onItemUpgradeClick;         //点击升级按钮

    private SkillInfo mSkillInfo;                      //控制的技能数据

    private bool mStarted = false;                     //是否已经初始化

    #region Unity回调
    void Start()
    {
        if (mStarted == false)
        {
            UIEventListener.Get(m_infoButton.gameObject).onClick = OnInfoButtonClick;
            UIEventListener.Get(m_upgradeButton.gameObject).onClick = OnUpgradeButtonClick;
            UpdateContent();
            mStarted = true;
        }
    }

    /// <summary>
    /// Refreshes after Start so the button state reflects level or skill book changes made while
    /// the row was hidden.
    /// </summary>
    void OnEnable()
    {
        if (mStarted)
        {
            UpdateContent();
        }
    }
    #endregion

    #region 属性
    public SkillInfo skillInfo
    {
        get { return mSkillInfo; }
        set 
        {
            mSkillInfo = value;
            if (mStarted)
            {
                UpdateContent();
            }
        }
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 刷新内容
    /// </summary>
    private void UpdateContent()
    {
        m_skillIcon.spriteName = skillInfo.iconId.ToString();

        // Name and level use one color tag and the effect another. levelEffect is divided by 100,
        // formatted as "+n%" and placed into the skillEffect format string.
        m_nameLabel.text = string.Format("[{0}]{1}等级.{2}[-][{3}]{4}[-]", "FFFFFF", skillInfo.skillName, skillInfo.level, "40CEFE",string.Format(skillInfo.skillEffect,string.Format("+{0}%",skillInfo.levelEffect / 100)));

        // Both must hold: the player's level above the skill level, and at least as many skill
        // books as the cost. For example, player level 10 with skill level 10 keeps the button
        // disabled whatever the book count.
        if (User.m_playerInfo.level > skillInfo.level && User.m_resource.skillBook >= skillInfo.upgradeConsume)
        {
            m_upgradeButton.isEnabled = true;
        }
        else
        {
            m_upgradeButton.isEnabled = false;
        }
    }
    #endregion

    #region 回调函数
    private void OnInfoButtonClick(GameObject obj) 
    {
        if (onItemInfoClick != null)
        {
            // Passes this row rather than the button that was clicked.
            onItemInfoClick(gameObject);
        }
    }

    private void OnUpgradeButtonClick(GameObject obj) 
    {
        if (onItemUpgradeClick != null)
        {
            // Listeners receive the row so they can read its skillInfo.
            onItemUpgradeClick(gameObject);
        }
    }
    #endregion
}
