/*
 * Shows one item in the resource panel and uses it, buying one first when the player has none. The
 * use button branches. During the guide at step 33 it grants crystal and advances the guide
 * locally. With items in stock it sends a use request. With none it checks gold and, after
 * confirmation, sends a buy request; on success a use request for the bought item follows. Use
 * responses end in OnUseFinished, which reports the result, redraws the item and fires onUseProps
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源界面道具项
/// </summary>
public class ResPropsUI : MonoBehaviour
{
    public UITexture m_propsIcon;               //道具贴图
    public UILabel m_titleLabel;                //名称标题
    public UILabel m_detailLabel;               //描述
    public UILabel m_priceLabel;                //价格
    public UILabel m_propsNumLabel;             //道具数量
    public UIButton m_useButton;                //使用按钮
    public UILabel m_useLabel;                  //使用按钮文本

    public VoidDelegate onUseProps;             //使用道具 

    private PropsInfo mPropsInfo;               //道具数据
    private bool mStarted = false;              //是否已经初始化 

    #region Unity回调
    void Start()
    {
        if (mStarted == false)
        {
            UIEventListener.Get(m_useButton.gameObject).onClick = OnUseButtonClick;
            UpdateContent();
            mStarted = true;
        }
    }
    #endregion

    #region 属性
    /// <summary>
    /// Write-only; it redraws at once only after Start, and before that Start draws it.
    /// </summary>
    public PropsInfo propsInfo
    {
        set
        {
            mPropsInfo = value;
            if (mStarted)
            {
                UpdateContent();
            }
        }
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 更新内容
    /// </summary>
    private void UpdateContent()
    {
        // Nothing is drawn until both the item data and its template are present.
        if (mPropsInfo != null && mPropsInfo.propsTemplate != null)
        {
            m_propsIcon.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, mPropsInfo.propsTemplate.iconId.ToString());
            // Resizes the icon to match the loaded texture.
            m_propsIcon.MakePixelPerfect();
            m_titleLabel.text = mPropsInfo.propsTemplate.name;
            m_detailLabel.text = mPropsInfo.propsTemplate.des;
            m_priceLabel.text = mPropsInfo.propsTemplate.price.ToString();
            // With stock, the count, a use text and one sprite set are shown. At zero, the count
            // is shown in a second color and the button offers buy-and-use with another sprite
            // set.
            if (mPropsInfo.propsNum > 0)
            {
                m_propsNumLabel.text = string.Format("[{0}]数量：{1}[-]", "40CEFE", mPropsInfo.propsNum);
                m_useLabel.text = "使用";
                m_useButton.normalSprite = "UI_common_btn_xiao_huang";
                m_useButton.hoverSprite = "UI_common_btn_xiao_huang";
                m_useButton.pressedSprite = "UI_common_btn_xiao_huang_anxia";
            }
            else
            {
                m_propsNumLabel.text = string.Format("[{0}]数量：[-][{1}]{2}[-]", "40CEFE", "FE0000", mPropsInfo.propsNum);
                m_useLabel.text = "购买并使用";
                m_useButton.normalSprite = "UI_common_btn_xiao_lan";
                m_useButton.hoverSprite = "UI_common_btn_xiao_lan";
                m_useButton.pressedSprite = "UI_common_btn_xiao_lv_anxia";
            }
        }
    }
    #endregion

    #region 回调函数
    /// <summary>
    /// 点击使用道具
    /// </summary>
    /// <param name="obj"></param>
    private void OnUseButtonClick(GameObject obj)
    {
        // In guide mode only step 33 does anything, and no request is sent.
        if (GuideDataUtil.m_IsGuide)
        {
            if (GuideDataUtil.Instance._monoData.m_Id == 33)
            {
                User.m_resource.crystal.currentValue += 10000;
                GuideCity.Instance.ShowStep33();
            }
        }
        else
        {
            if (mPropsInfo.propsNum > 0)
            {
                // Uses exactly one item and reports back through OnUseFinished.
                CommonNetwork.GetInstance().UseProps(mPropsInfo.propsId, mPropsInfo.propsTemplateId, 1, OnUseFinished);
            }
            else
            {
                // A price equal to the gold balance is allowed; only a higher price opens the
                // buy-gold prompt.
                if (mPropsInfo.propsTemplate.price > User.m_resource.gold.currentValue)
                {
                    MenuUIControl.Instance.ShowBuyGoldTip(mPropsInfo.propsTemplate.price, User.m_resource.gold.currentValue);
                }
                else
                {
                    string tipStr = string.Format("花费{0}钻石购买1个{1}？", mPropsInfo.propsTemplate.price, mPropsInfo.propsTemplate.name);
                    // Confirming the dialog starts the purchase through ToBuyProps.
                    CommonUIManager.Instance.m_messageTip.onConfirm = ToBuyProps;
                    CommonUIManager.Instance.m_messageTip.Show("提示", tipStr, ResStrData.GetString((int)T_STR_DATA.Str_Confirm), ResStrData.GetString((int)T_STR_DATA.Str_Cancel), true);
                }
            }
        }
    }

    /// <summary>
    /// 使用道具返回
    /// </summary>
    /// <param name="res_code"></param>
    /// <param name="responseData"></param>
    private void OnUseFinished(int res_code, Dictionary<string, object> responseData)
    {
        if (res_code == 0)
        {
            CommonUIManager.Instance.m_bannerTip.ShowMessage(string.Format("{0}使用成功",mPropsInfo.propsTemplate.name));

            UpdateContent();

            // The callback is cleared after one call, so a caller must assign it again before each
            // use.
            if (onUseProps != null)
            {
                onUseProps();
                onUseProps = null;
            }
        }
        else
        {
            CommonUIManager.Instance.m_bannerTip.ShowMessage(string.Format("{0}使用失败",mPropsInfo.propsTemplate.name));
        }
    }

    /// <summary>
    /// 去购买道具
    /// </summary>
    private void ToBuyProps()
    {
        // Buys one item by template id; BuyPropsFinished then continues with the use request.
        CommonNetwork.GetInstance().BuyProps(mPropsInfo.propsTemplateId, 1, BuyPropsFinished);
    }

    /// <summary>
    /// 购买道具返回
    /// </summary>
    /// <param name="res_code"></param>
    private void BuyPropsFinished(int res_code)
    {
        if (res_code == 0)
        {
            // The bought item is looked up by template id to get the item id that the use request
            // needs.
            PropsInfo propsInfo = User.m_props.GetPropsInfoByTemplateId(mPropsInfo.propsTemplateId);
            CommonNetwork.GetInstance().UseProps(propsInfo.propsId, propsInfo.propsTemplateId, 1, OnUseFinished);
        }
        else
        {
            // A failed purchase shows the same failure banner as a failed use.
            CommonUIManager.Instance.m_bannerTip.ShowMessage(string.Format("{0}使用失败", mPropsInfo.propsTemplate.name));
        }
    }
    #endregion
}
