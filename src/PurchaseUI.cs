using UnityEngine;


public class PurchaseUI : MonoBehaviour
{
    const float KYSpacing = 120;
    const float KXSpacing = 185;

#if UNITY_IPHONE
    const string SDK = "AppStore";
#elif UNITY_ANDROID
    const string SDK = "meisheng";
#endif

    public UILabel m_titleLabel;
    public UIButton m_closeButton;
    public UILabel m_goldLabel;
    public UILabel m_vipLabel;
    public UILabel m_progressLabel;
    public UIProgressBar m_progressBar;
    public UIButton m_vipButton;
    public GameObject m_giftList;
    public GameObject m_giftItem;

    public UIScrollView m_scrollView;
    public GameObject m_ItemsObj;
    public GameObject m_purchageItemFab;
    public GameObject m_itemFoucsObj;

    public UIButton m_purchaseButton;

    GameObject mCurrentItem;

    bool mStarted = false;

    void Start()
    {
        if (!mStarted)
        {
            m_titleLabel.text = "钻石购买";

            UIEventListener.Get(m_vipButton.gameObject).onClick = OnVipButtonClick;

            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;

            UIEventListener.Get(m_purchaseButton.gameObject).onClick = OnPurchaseButtonClick;

            CreatePurchaseList();
            UpdateContent();
            mStarted = true;
        }
    }

    void OnEnable()
    {
        if (mStarted)
        {
            UpdateContent();
        }
    }

    void CreatePurchaseList()
    {
        for (int i = RechargeConfig.Instance.m_rechargeList.Count - 1; i >= 0; --i)
        {
            int itemIndex = RechargeConfig.Instance.m_rechargeList.Count - 1 - i;
            GameObject itemGameObj = NGUITools.AddChild(m_ItemsObj, m_purchageItemFab);
            itemGameObj.transform.localPosition = new Vector3(((itemIndex % 2 == 0) ? -1 : 1) * KXSpacing, -(itemIndex / 2) * KYSpacing, 0);
            itemGameObj.GetComponent<PurchageItemUI>().rechargeInfo = RechargeConfig.Instance.m_rechargeList[i];
            itemGameObj.GetComponent<UIDragScrollView>().scrollView = m_scrollView;
            UIEventListener.Get(itemGameObj.gameObject).onClick = OnPurchageItemClick;
        }
    }

    void UpdateContent()
    {
        UpdateGold();

        Transform itemTransform = m_ItemsObj.transform;
        //默认选中第一个
        if (itemTransform.childCount > 0)
        {
            OnPurchageItemClick(itemTransform.GetChild(0).gameObject);
        }
    }

    void UpdateGold()
    {
        m_goldLabel.text = string.Format("钻石数量：{0}", User.m_resource.gold.currentValue);
        m_vipLabel.text = string.Format("贵宾等级：{0}", User.m_playerInfo.vip);
        if (User.m_playerInfo.vip == 10)
        {
            m_progressLabel.text = "您已达到贵宾10";
        }
        else
        {
            VipInfo info = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip + 1);
            m_progressLabel.text = string.Format("再充值{0}钻石可达贵宾{1}", info.needGold - User.m_playerInfo.rechargeGold, info.vipIndex);
            m_progressBar.value = (float)User.m_playerInfo.rechargeGold / info.needGold;
        }
    }

    void OnPurchageItemClick(GameObject obj)
    {
        mCurrentItem = obj;
        m_itemFoucsObj.transform.localPosition = obj.transform.localPosition;
    }

    void OnVipButtonClick(GameObject obj)
    {
        NGUITools.SetActive(this.gameObject, false);
        VipControl.Instance.ShowVip();
    }

    void OnCloseButtonClick(GameObject obj)
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    void OnPurchaseButtonClick(GameObject obj)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        RechargeInfo rechargeInfo = mCurrentItem.GetComponent<PurchageItemUI>().rechargeInfo;
        jo.Call("startPayActivity", "XXYZ", rechargeInfo.needRmb + "", "qudao", "钻石", rechargeInfo.index + "");
        Debug.Log("购买成功 增加 钻石");
    }

    // 充值返回通知
    public void DefrayMeishengPay(string result)
    {
        if (result == "0")
        {
            RechargeInfo rechargeInfo = mCurrentItem.GetComponent<PurchageItemUI>().rechargeInfo;
            CommonNetwork.GetInstance().Recharge(rechargeInfo.index, OnRechargeFinished);
        }
        else
        {//充值失败 通知 显示
            Debug.Log("购买结果：" + result);
        }
    }

    public void DefrayBaiduPay(string result)
    {
        if (result == "0")
        {
            RechargeInfo rechargeInfo = mCurrentItem.GetComponent<PurchageItemUI>().rechargeInfo;
            CommonNetwork.GetInstance().Recharge(rechargeInfo.index, OnRechargeFinished);
        }
        else
        {//充值失败 通知 显示
            Debug.Log("购买结果：" + result);
        }
    }

    void OnRechargeFinished(int res_code)
    {
        UpdateGold();
    }
}
