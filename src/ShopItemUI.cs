/*
 * Displays one shop item row and runs its purchase flow: a gold check, a confirm dialog, then a
 * network buy with a banner reporting success or failure. Content is drawn from shopPropsInfo in
 * Start, or whenever the property is set after Start has run.
 */
using UnityEngine;

public class ShopItemUI : MonoBehaviour {

    public UITexture m_propsIcon;
    public UILabel m_nameLabel;
    public UILabel m_desLabel;
    public UISprite m_goldSprite;
    public UILabel m_priceLabel;
    public UIButton m_purchaseButton;

    private ShopPropsInfo mShopPropsInfo;
    private bool mStarted = false;


    void Start()
    {
        // The mStarted guard keeps the click handler and the first draw from running twice. Values
        // assigned before Start are drawn here instead of in the setter.
        if (!mStarted)
        {
            UIEventListener.Get(m_purchaseButton.gameObject).onClick = OnPurchaseButtonClick;
            UpdateContent();

            mStarted = true;
        }
    }

    public ShopPropsInfo shopPropsInfo
    {
        get { return mShopPropsInfo; }
        set
        {
            mShopPropsInfo = value;
            if (mStarted) { UpdateContent(); }
        }
    }

    private void UpdateContent()
    {
        m_propsIcon.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, shopPropsInfo.propsTemplate.iconId.ToString());
        m_propsIcon.MakePixelPerfect();
        m_nameLabel.text = shopPropsInfo.propsTemplate.name;
        m_desLabel.text = shopPropsInfo.propsTemplate.des;

        m_priceLabel.text = string.Format("{0}", shopPropsInfo.propsTemplate.price);
    }

    private void OnPurchaseButtonClick(GameObject obj)
    {
        // A price above current gold opens the buy-gold prompt instead of the confirm dialog. Gold
        // exactly equal to the price is enough to buy.
        if (shopPropsInfo.propsTemplate.price > User.m_resource.gold.currentValue)
        {
            MenuUIControl.Instance.ShowBuyGoldTip(mShopPropsInfo.propsTemplate.price, User.m_resource.gold.currentValue);
            return;
        }

        string sTips = string.Format("花费{0}钻石购买1个{1}？", mShopPropsInfo.propsTemplate.price, mShopPropsInfo.propsTemplate.name);
        CommonUIManager.Instance.m_messageTip.onConfirm = ToBuyProps;
        CommonUIManager.Instance.m_messageTip.Show("提示", sTips, ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM), ResStrData.GetString(ResStr_Index.ST_BUTTON_CANCEL), true);
    }

    private void ToBuyProps()
    {
        // Always buys quantity 1, matching the count shown in the confirm text.
        CommonNetwork.GetInstance().BuyProps(mShopPropsInfo.propsId, 1, BuyPropsFinished);
    }

    private void BuyPropsFinished(int res_code)
    {
        // Result code 0 shows the success banner; any other code shows the failure banner.
        if (0 == res_code)
        {
            CommonUIManager.Instance.m_bannerTip.ShowMessage(string.Format("购买{0}成功！", mShopPropsInfo.propsTemplate.name));
        }
        else
        {
            CommonUIManager.Instance.m_bannerTip.ShowMessage(string.Format("购买{0}失败！", mShopPropsInfo.propsTemplate.name));
        }
    }
}
