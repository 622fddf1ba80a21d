/*
 * Shows the player's name, current rank with its icon, and military statistics, and the close
 * button returns to the user info state. Start sets the titles, hooks the buttons and fills the
 * contents once. OnEnable refreshes the contents each later time the panel is shown, because Start
 * runs only once.
 */
using UnityEngine;

/// <summary>
/// 军衔界面
/// </summary>
public class RankUI : MonoBehaviour
{
    public UILabel m_titleLabel;                  //标题文本
    public UIButton m_closeButton;                //关闭按钮

    public UISprite m_rankIcon;                   //军衔图片
    public UILabel m_userNameLabel;               //玩家名称
    public UILabel m_userRankNameLabel;           //玩家军衔名称

    public UIButton m_rankInfoButton;             //军衔信息按钮
    public UILabel m_medalStatisticsLabel;        //军功统计文本

    public PropertyUI m_todayMedal;               //今日军功
    public PropertyUI m_totalMedal;               //累计军功
    public PropertyUI m_currentMedal;             //当前军功币

    private bool mStarted = false;                //本脚本是否已经初始化

    #region Unity回调
    void Start()
    {
        if (mStarted == false)
        {
            m_titleLabel.text = "军衔";
            m_medalStatisticsLabel.text = "军功统计";
            m_todayMedal.m_title.text = "今日获得军功";
            m_totalMedal.m_title.text = "累计军功";
            m_currentMedal.m_title.text = "当前军功币";

            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
            UIEventListener.Get(m_rankInfoButton.gameObject).onClick = OnRankInfoButtonClick;

            UpdateContent();

            mStarted = true;
        }
    }

    void OnEnable()
    {
        // Skipped before Start, which does the first fill itself.
        if (mStarted)
        {
            UpdateContent();
        }
    }
    #endregion

    /// <summary>
    /// 更新当前脚本控制内容
    /// </summary>
    private void UpdateContent()
    {
        m_userNameLabel.text = User.m_playerInfo.playerName;
        // The rank is looked up from User.m_resource.military; if no entry is returned, the rank
        // name and icon keep their previous values.
        RankUpgrade rankUpgrade = RankUpgradeConfig.Instance.GetRankUpgrade(User.m_resource.military);
        if (rankUpgrade != null)
        {
            m_userRankNameLabel.text = rankUpgrade.rankName;
            // The icon sprite is named after the numeric icon id.
            m_rankIcon.spriteName = rankUpgrade.iconId.ToString();
        }
        // The three statistics are written as plain numbers with no formatting.
        m_todayMedal.m_content.text = User.m_resource.dailyMilitary.ToString();
        m_totalMedal.m_content.text = User.m_resource.totalMilitary.ToString();
        m_currentMedal.m_content.text = User.m_resource.military.ToString();
    }

    #region 回调函数
    private void OnRankInfoButtonClick(GameObject obj) { }

    private void OnCloseButtonClick(GameObject obj)
    {
        UserInfoControl.Instance.SetControlState(UserInfoControl.ControlState.UserInfo);
    }
    #endregion
}
