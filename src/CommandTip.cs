/*
 * Tooltip for the player's next command level. It shows the troop bonus and success chance of that
 * level, plus two conditions: the player's level and command books owned. Each condition is
 * colored by whether it is met. Show activates the tip and fills it, and a click on the background
 * hides it and blanks the per-level labels.
 */
using UnityEngine;

public class CommandTip : MonoBehaviour 
{
    public GameObject m_collider;
    public UILabel m_remarkLabel;
    public UILabel m_nextLabel;
    public UILabel m_probabilityLabel;
    public UILabel m_upgradeLabel;
    public UILabel m_condition1Label;
    public UILabel m_condition2Label;

    private bool mStarted;
    void Start()
    {
        if (!mStarted)
        {
            
            UIEventListener.Get(m_collider).onClick = OnBackgroundClick;
            UpdateContent();
            mStarted = true;
        }
    }


    private void UpdateContent()
    {
        m_remarkLabel.text = "高级统率可带领更多坦克部队战斗\n使用统率书有一定几率提高统率等级";
        // Looks up the next level's config. When it is null, for example past the last level, the
        // per-level labels keep their text, which after a close is empty.
        CommandUpgrade commandUpgrade=CommandUpgradeConfig.Instance.GetCommandUpgrade(User.m_playerInfo.commandLevel+1);
        if (commandUpgrade != null)
        {
            m_nextLabel.text = string.Format("下一级等级.{0}(带兵量+{1})", User.m_playerInfo.commandLevel + 1, commandUpgrade.troopsNum);
            // The two probability fields are summed and divided by 100, so 2500 and 500 give 30%.
            m_probabilityLabel.text = string.Format("成功几率:{0}%", (commandUpgrade.initialProbability + commandUpgrade.addProbability) / 100);
            m_upgradeLabel.text = "升级需求：";
            // The level condition counts as met once the player's level reaches the required
            // userLevel. The book condition is met with at least one command book.
            if (User.m_playerInfo.level >= commandUpgrade.userLevel)
            {
                m_condition1Label.text = string.Format("[{0}]指挥官{1}级[-]", "70FF0A", commandUpgrade.userLevel);
            }
            else
            {
                m_condition1Label.text = string.Format("[{0}]指挥官{1}级[-]", "FE0000", commandUpgrade.userLevel);
            }

            if (User.m_resource.commandBook >= 1)
            {
                m_condition2Label.text = string.Format("[{0}]统率书一个(拥有:{1}个)", "70FF0A", User.m_resource.commandBook);
            }
            else
            {
                m_condition2Label.text = string.Format("[{0}]统率书一个(拥有:{1}个)", "FE0000", User.m_resource.commandBook);
            }
       }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        UpdateContent();
    }


    private void OnBackgroundClick(GameObject obj)
    {
        gameObject.SetActive(false);
        ClearContent();
    }

    /// <summary>
    /// Only the four per-level labels are cleared. The remark and the heading are written again on
    /// every show.
    /// </summary>
    private void ClearContent()
    {
        m_nextLabel.text = string.Empty;
        m_probabilityLabel.text = string.Empty;
        
        
        m_condition1Label.text = string.Empty;
        m_condition2Label.text = string.Empty;
        
    }
}
