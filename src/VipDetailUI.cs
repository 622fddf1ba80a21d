/*
 * Shows the privilege text for one VipInfo in a scrolling label, with one line for each feature
 * the level grants, and sizes the drag collider to fit the text. The vipInfo setter only stores
 * the value. The text is rebuilt when OnPlayOpenFinish is called after Start, and OnPlayClose
 * clears it. A null VipInfo leaves the label empty.
 */
using UnityEngine;

public class VipDetailUI : MonoBehaviour
{
    public VipItemUI m_vipItem;
    public UILabel m_detailLabel;
    public UIScrollView m_scrollView;
    public GameObject m_scrollContent;
    bool mStarted = false;
    VipInfo mVipInfo;

    void Start()
    {
        // Start only sets the flag, so OnPlayOpenFinish does nothing if it is called before Start.
        if (!mStarted)
        {
            mStarted = true;
        }
    }

    void UpdateContent()
    {
        // Moves the scroll view by minus its current local y, returning it to y 0 before the new
        // text is shown.
        m_scrollView.MoveRelative(new Vector3(0, -m_scrollView.transform.localPosition.y, 0));
        string localDetail = string.Empty;
        if (mVipInfo != null)
        {
            m_vipItem.m_nameLabel.text = mVipInfo.vipName;
            // A waitQueue of 0 or less gets the no-queue line instead of a count.
            if (mVipInfo.waitQueue > 0)
            {
                localDetail = string.Format("{0}个生产和科研等待队列", mVipInfo.waitQueue);
            }
            else
            {
                localDetail = "无生产和科研等待队列";
            }

            // These three lines are always added, even when their values are zero.
            localDetail = string.Format("{0}\n每天可购买{1}次能量", localDetail, mVipInfo.buyEnergyNum);
            localDetail = string.Format("{0}\n同时出{1}战支部队", localDetail, mVipInfo.battleTroops);
            localDetail = string.Format("{0}\n军事演习购买次数{1}次", localDetail, mVipInfo.buyMilitaryNum);

            if (mVipInfo.resetLevelNum > 0)
            {
                localDetail = string.Format("{0}\n每日可重置补给钱关卡{1}次", localDetail, mVipInfo.resetLevelNum);
            }

            if (mVipInfo.addLevelExp > 0)
            {
                // Percentage fields are shown divided by 100, so a stored 1500 prints 15.
                localDetail = string.Format("{0}\n关卡战斗经验增加{1}%", localDetail, mVipInfo.addLevelExp / 100);
            }

            if (mVipInfo.strengthenSuccessRate > 0)
            {
                localDetail = string.Format("{0}\n强化配件的基础成功率提高{1}%", localDetail, mVipInfo.strengthenSuccessRate / 100);
            }

            if (mVipInfo.createTankSpeed > 0)
            {
                localDetail = string.Format("{0}\n生产坦克基础速度提高{1}%", localDetail, mVipInfo.createTankSpeed / 100);
            }

            if (mVipInfo.refitTankSpeed > 0)
            {
                localDetail = string.Format("{0}\n改装坦克基础速度提高{1}%", localDetail, mVipInfo.refitTankSpeed / 100);
            }

            if (mVipInfo.researchRate > 0)
            {
                localDetail = string.Format("{0}\n科研基础速度提高{1}%", localDetail, mVipInfo.researchRate / 100);
            }

            if (mVipInfo.commandSuccessRate > 0)
            {
                localDetail = string.Format("{0}\n统率升级基础成功率提高{1}%", localDetail, mVipInfo.commandSuccessRate / 100);
            }

            if (mVipInfo.marchSpeed > 0)
            {
                localDetail = string.Format("{0}\n行军速度基础提高{1}%", localDetail, mVipInfo.marchSpeed / 100);
            }

            if (mVipInfo.resourceStorage > 0)
            {
                localDetail = string.Format("{0}\n资源存储基础上限提高{1}%", localDetail, mVipInfo.resourceStorage / 100);
            }

            if (!string.IsNullOrEmpty(mVipInfo.other1))
            {
                localDetail = string.Format("{0}\n{1}", localDetail, mVipInfo.other1);
            }

            if (!string.IsNullOrEmpty(mVipInfo.other2))
            {
                localDetail = string.Format("{0}\n{1}", localDetail, mVipInfo.other2);
            }
            // Level 2 and up add a line naming the level below; the needGold line is added for
            // every level above 0.
            if (mVipInfo.vipIndex > 1)
            {
                localDetail = string.Format("{0}\n包含VIP{1}全部特权", localDetail, mVipInfo.vipIndex - 1);
            }
            if (mVipInfo.vipIndex > 0)
            {
                localDetail = string.Format("{0}\n累计充值{1}钻石可达到", localDetail, mVipInfo.needGold);
            }
        }
        m_detailLabel.text = localDetail;
        // Runs before the collider is sized, so the height read below reflects the new text.
        m_detailLabel.MakePixelPerfect();
        BoxCollider2D collider = m_scrollContent.GetComponent<BoxCollider2D>();
        // Only the height changes; the collider's width is kept.
        collider.size = new Vector2(collider.size.x, m_detailLabel.height);
    }

    public VipInfo vipInfo
    {
        get
        {
            return mVipInfo;
        }

        set
        {
            mVipInfo = value;
        }
    }

    public void OnPlayOpenFinish()
    {
        if (mStarted)
        {
            UpdateContent();
        }
    }

    public void OnPlayClose()
    {
        // After a close, nothing is shown until UpdateContent runs again on the next open.
        m_detailLabel.text = string.Empty;
    }
}
