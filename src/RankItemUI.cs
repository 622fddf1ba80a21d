/*
 * Shows the conditions and rewards of one military rank, read from RankUpgradeConfig at rankIndex.
 * Start sets the fixed titles and the first contents. After that, each rankIndex assignment
 * refreshes the contents at once. The entry that was looked up is exposed through rankUpgrade.
 */
using UnityEngine;

public class RankItemUI : MonoBehaviour
{
    public UILabel m_conditionLabel;          //达成条件文本
    public PropertyUI m_needMedals;           //所需军功
    public PropertyUI m_needLevel;            //所需等级
    public PropertyUI m_peopleLimit;          //人数限制

    public UILabel m_rewardLabel;             //达成奖励文本
    public PropertyUI m_troopsNum;            //带兵数量
    public PropertyUI m_baseAttack;           //基础攻击
    public PropertyUI m_baseLife;             //基础血量
    public PropertyUI m_dailyPrestige;        //每日军功

    /// <summary>
    /// Stays 0 until it is assigned.
    /// </summary>
    private int mRankIndex                    //当前军衔编号
        ;
    private RankUpgrade mRankUpgrade;         //军衔信息

    private bool mStarted = false;

    #region Unity回调
    void Start()
    {
        if (!mStarted)
        {
            m_conditionLabel.text = "达成条件";
            m_needMedals.m_title.text = "所需军功";
            m_needLevel.m_title.text = "所需等级";
            m_peopleLimit.m_title.text = "人数限制";
            m_rewardLabel.text = "达成奖励";
            m_troopsNum.m_title.text = "带兵数量";
            m_baseAttack.m_title.text = "基础攻击";
            m_baseLife.m_title.text = "基础血量";
            m_dailyPrestige.m_title.text = "每日声望";

            UpdateContent();

            mStarted = true;
        }
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// 更新文本内容
    /// </summary>
    private void UpdateContent()
    {
        // A missing list or an out-of-range index leaves the labels and mRankUpgrade as they were.
        if (RankUpgradeConfig.Instance.m_rankUpgradeList != null && rankIndex < RankUpgradeConfig.Instance.m_rankUpgradeList.Count)
        {
            mRankUpgrade = RankUpgradeConfig.Instance.m_rankUpgradeList[rankIndex];
            if (mRankUpgrade != null)
            {
                m_needMedals.m_content.text = string.Format("{0}", mRankUpgrade.medalsLimit);
                m_needLevel.m_content.text = string.Format("{0}", mRankUpgrade.levelLimit);
				
				// A limit of 0 shows a "none" text instead of a head count.
				if (mRankUpgrade.peopleLimit == 0)
				{
					m_peopleLimit.m_content.text = "无";
				}
				else
				{
                    m_peopleLimit.m_content.text = string.Format("{0}人", mRankUpgrade.peopleLimit);
				}

                m_troopsNum.m_content.text = string.Format("+{0}", mRankUpgrade.troopsNum);
                // Both additions are stored in hundredths of a percent: 250 is shown as "+2.5%".
                m_baseAttack.m_content.text = string.Format("+{0}%", mRankUpgrade.tankAttackAddition / 100f);
                m_baseLife.m_content.text = string.Format("+{0}%", mRankUpgrade.tankLifeAddition / 100f);
                m_dailyPrestige.m_content.text = string.Format("+{0}", mRankUpgrade.dailyPrestige);
            }
        }
    }
    #endregion

    #region 属性
    public int rankIndex
    {
        get { return mRankIndex; }
        set
        {
            mRankIndex = value;
            // Before Start the index is only stored; Start renders it.
            if (mStarted)
            {
                UpdateContent();
            }
        }
    }

    /// <summary>
    /// Null until UpdateContent finds an entry; RankScrollList reads the rank name through it.
    /// </summary>
    public RankUpgrade rankUpgrade
    {
        get { return mRankUpgrade; }
    }
    #endregion
}
