/*
 * Fills one recharge list item from a RechargeInfo and shows or hides a VIP-upgrade hint based on
 * the player's VIP level and recharged total. The rechargeInfo setter refreshes the labels only
 * after Start has run. Both updates read rechargeInfo, so it must be set before Start. OnEnable
 * rechecks the hint each time the item is shown again.
 */
using UnityEngine;

public class PurchageItemUI : MonoBehaviour
{
    private const string KHotSpriteName = "UI_chongzhi_remai";
    private const string KRebateSpriteName = "UI_chongzhi_youhui";
    public const string KVipPrefix = "ui_main_vip";

    public UILabel m_goldLabel;
    public UILabel m_rmbLabel;
    public UILabel m_rebateLabel;
    public GameObject m_upgradeVip;
    public UISprite m_vipIcon;
    public UISprite m_StatusIcon;

    RechargeInfo mRechargeInfo;
    bool mStarted = false;

    void Start()
    {
        if (!mStarted)
        {
            UpdateContent();
            UpdateVip();
            mStarted = true;
        }
    }

    void OnEnable()
    {
        if (mStarted)
        {
            UpdateVip();
        }
    }

    void UpdateContent()
    {
        m_goldLabel.text = rechargeInfo.glod.ToString();
        m_rmbLabel.text = rechargeInfo.needRmb.ToString();
        m_rebateLabel.text = string.Format("{0}%优惠", rechargeInfo.rebate);
        // status 2 picks the hot sprite and any other value the rebate sprite; UpdateVip may later
        // overwrite the same m_vipIcon.
        if (rechargeInfo.status == 2)
        {
            m_vipIcon.spriteName = KHotSpriteName;
        }
        else
        {
            m_vipIcon.spriteName = KRebateSpriteName;
        }
    }

    void UpdateVip()
    {
        // At VIP 5 or above the hint is hidden without looking up a level.
        if (User.m_playerInfo.vip >= 5)
        {
            m_upgradeVip.gameObject.SetActive(false);
        }
        else
        {
            m_upgradeVip.gameObject.SetActive(true);
            // Looks up the level reached by adding this pack's glod to rechargeGold. A result
            // below the current level hides the hint; otherwise its index picks the icon, for
            // example ui_main_vip3.
            VipInfo info = VipConfig.Instance.GetVipInfoByGold(User.m_playerInfo.rechargeGold + rechargeInfo.glod);
            if (info.vipIndex < User.m_playerInfo.vip)
            {
                m_upgradeVip.gameObject.SetActive(false);
            }
            else
            {
                m_vipIcon.spriteName = string.Format("{0}{1}", KVipPrefix, info.vipIndex);
            }
        }
    }

    public RechargeInfo rechargeInfo
    {
        get
        {
            return mRechargeInfo;
        }

        set
        {
            mRechargeInfo = value;
            if (mStarted)
            {
                UpdateContent();
            }
        }
    }
}
