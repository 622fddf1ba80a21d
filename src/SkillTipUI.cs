/*
 * Popup that lists the upgrade requirements for one skill. Show stores the skill, activates the
 * panel and fills the labels. Clicking the collider hides the panel and clears the labels, so old
 * text is not seen when the panel opens again. Each requirement line uses one color tag when it is
 * met and another when it is not.
 */
using UnityEngine;

public class SkillTipUI : MonoBehaviour
{
    public GameObject m_collider;                //碰撞区域
    public UILabel m_titleLabel;                 //标题
    public UILabel m_nameLabel;                  //技能名称
    public UILabel m_remarkLabel;                //技能说明
    public UILabel m_upgradeLabel;               //升级标题
    public UILabel m_condition1Label;             //解锁条件1
    public UILabel m_condition2Label;             //解锁条件2

    private SkillInfo mSkillInfo;                //当前控制的技能数据

    private bool mStarted = false;

    #region Unity回调
    void Start()
    {
        if (mStarted == false)
        {
            m_titleLabel.text = "提示";
            UIEventListener.Get(m_collider).onClick = OnBackgroundClick;
            UpdateContent();
            mStarted = true;
        }
    }
    #endregion

    #region 公共方法中
    /// <summary>
    /// 刷新当前脚本控制的内容
    /// </summary>
    private void UpdateContent()
    {
        // Without a stored skill the labels are left as they are.
        if (mSkillInfo != null)
        {
            m_nameLabel.text = string.Format("{0}等级.{1}", mSkillInfo.skillName, mSkillInfo.level);
            // The remark's placeholder is filled with a fixed "1%" rather than a value from the
            // skill.
            m_remarkLabel.text = string.Format(mSkillInfo.skillRemark, string.Format("{0}%", 1));

            m_upgradeLabel.text = "升级需求：";
            // The next skill level needs a commander of that level, as SkillItemUI checks it.
            if (User.m_playerInfo.level > mSkillInfo.level)
            {
                // The required commander level shown is the next skill level, level + 1.
                m_condition1Label.text = string.Format("[{0}]指挥官{1}级[-]", "70FF0A", mSkillInfo.level + 1);
            }
            else
            {
                m_condition1Label.text = string.Format("[{0}]指挥官{1}级[-]", "FE0000", mSkillInfo.level + 1);
            }

            // A count equal to the cost is enough, the same check the upgrade button uses.
            if (User.m_resource.skillBook >= mSkillInfo.upgradeConsume)
            {
                m_condition2Label.text = string.Format("[{0}]需要荣誉勋章*{1}(可从每日任务获得)[-]", "70FF0A", mSkillInfo.upgradeConsume);
            }
            else
            {
                m_condition2Label.text = string.Format("[{0}]需要荣誉勋章*{1}(可从每日任务获得)[-]", "FE0000", mSkillInfo.upgradeConsume);
            }
        }
    }

    /// <summary>
    /// 显示技能解锁条件
    /// </summary>
    /// <param name="skillInfo"></param>
    public void Show(SkillInfo skillInfo)
    {
        mSkillInfo = skillInfo;
        gameObject.SetActive(true);
        // Redraws with the new skill on every call, not only before Start.
        UpdateContent();
    }
    #endregion

    #region 回调函数
    /// <summary>
    /// 点击黑色区域
    /// </summary>
    /// <param name="obj"></param>
    private void OnBackgroundClick(GameObject obj)
    {
        gameObject.SetActive(false);

        // Emptying the labels after hiding keeps the next Show from briefly displaying the
        // previous skill.
        ClearContent();
    }

    private void ClearContent()
    {
        m_nameLabel.text = string.Empty;
        m_remarkLabel.text = string.Empty;
        m_condition1Label.text = string.Empty;
        m_condition2Label.text = string.Empty;
    }
    #endregion
}
