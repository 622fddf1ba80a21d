/*
 * One row of a prop list that either uses an owned prop or buys one with gold. InitData resolves
 * the template id to the user's owned stack, or to the workshop template if none is owned. Init
 * then shows either a use button or a buy button with the price. Buying asks for confirmation,
 * sends the purchase, and then uses the bought prop at once; a successful use re-runs InitData so
 * the count and buttons follow the new stock.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具使用的item
/// </summary>
public class PropUseItem : MonoBehaviour
{
	/// <summary>
	/// 道具名字
	/// </summary>
	public UILabel m_LabelProductName;
	/// <summary>
	/// 道具数量
	/// </summary>
	public UILabel m_LabelProuctCount;
	/// <summary>
	/// 道具图
	/// </summary>
	public UISprite m_SpriteProduct;
	/// <summary>
	/// 道具信息
	/// </summary>
	public UILabel m_LabelInfo;
	/// <summary>
	/// 使用按钮
	/// </summary>
	public UIButton m_ButtonUse;
	/// <summary>
	/// 购买按钮
	/// </summary>
	public UIButton m_ButtonBuy;
	/// <summary>
	/// 使用按钮文字
	/// </summary>
	public UILabel m_LabelUse;
	/// <summary>
	/// 购买按钮文字
	/// </summary>
	public UILabel m_LabelBuy;

	public UILabel m_LabelGoldCount;

	private PropsInfo _propsInfo;
	private PropsTemplate _propsTemplate;
	private int _propId;

	// Use this for initialization
	void Start()
	{
	}

	public void InitData(int propdId)
	{
		_propId = propdId;

		PropsInfo propsInfo = User.m_props.GetPropsInfoByTemplateId(propdId);
		if (propsInfo != null)
		{
			_propsInfo = propsInfo;
			_propsTemplate = _propsInfo.propsTemplate;
		}
		else
		{
			_propsInfo = null;
			PropsTemplate propsTemplate = BuildBaseDataUtil.Inst.m_WorkShopDataUtil.GetPropsInfoById(propdId);
			_propsTemplate = propsTemplate;
		}

		Init();

		// Handlers are assigned, not added, so repeated InitData calls keep one handler per
		// button.
		UIEventListener.Get(m_ButtonUse.gameObject).onClick = this.OnButtonUseClick;
		UIEventListener.Get(m_ButtonBuy.gameObject).onClick = this.OnButtonBuyClick;
	}

	private void Init()
	{
		// An owned stack with a zero count is treated like an unowned prop and offers buying; with
		// neither a stack nor a template, the row hides itself.
		if (_propsInfo != null && _propsInfo.propsNum > 0)
		{
			m_LabelProductName.text = _propsInfo.propsTemplate.name;
			m_LabelProuctCount.text = string.Format("数量：[{0}]", _propsInfo.propsNum);

			m_LabelInfo.text = _propsInfo.propsTemplate.des;

			NGUIAltasManager.Instance.SetSprite(ref m_SpriteProduct, NGUIAltasManager.IconType.Prop, _propsInfo.propsTemplate.iconId.ToString());

			SetButtonActive(true, false);
		}
		else if (_propsTemplate != null)
		{
			m_LabelProductName.text = _propsTemplate.name;
			m_LabelProuctCount.text = string.Format("数量：[{0}]", 0);
			m_LabelInfo.text = _propsTemplate.des;

			NGUIAltasManager.Instance.SetSprite(ref m_SpriteProduct, NGUIAltasManager.IconType.Prop, _propsTemplate.iconId.ToString());

			m_LabelGoldCount.text = _propsTemplate.price.ToString();

			SetButtonActive(false, true);
		}
		else
		{
			NGUITools.SetActive(this.gameObject, false);
		}
	}

	private void SetButtonActive(bool use, bool buy)
	{
		NGUITools.SetActive(m_ButtonUse.gameObject, use);
		NGUITools.SetActive(m_ButtonBuy.gameObject, buy);
	}

	private void OnButtonUseClick(GameObject gobj)
	{
		CommonNetwork.GetInstance().UseProps(_propsInfo.propsId, _propsInfo.propsTemplateId, 1, OnUseFinished);
	}

	private void OnButtonBuyClick(GameObject gobj)
	{
		var userGold = User.m_resource.gold.currentValue;
		// When gold is short, the buy-gold tip is shown and nothing is bought.
		if (_propsTemplate.price > userGold)
		{
			MenuUIControl.Instance.ShowBuyGoldTip(_propsTemplate.price, userGold);
			return;
		}
		else
		{
			string content = string.Format("花费{0}钻石购买1个{1}？", _propsTemplate.price, _propsTemplate.name);
			// The confirm callback is set on the shared message tip just before it is shown, so
			// confirming this dialog calls ToBuyProps for this row.
			CommonUIManager.Instance.m_messageTip.onConfirm = ToBuyProps;
			CommonUIManager.Instance.m_messageTip.Show("提示", content, ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM), ResStrData.GetString(ResStr_Index.ST_BUTTON_CANCEL), true);
		}

	}

	private void ToBuyProps()
	{
		CommonNetwork.GetInstance().BuyProps(_propsTemplate.propsId, 1, BuyPropsFinished);
	}

	private void OnUseFinished(int res_code, Dictionary<string, object> responseData)
	{
		if (res_code == 0)
		{
			CommonUIManager.Instance.m_bannerTip.ShowMessage(string.Format("{0}使用成功", _propsTemplate.name));

			// Reloads by the stored id so the row reflects the new count, switching to the buy
			// button when the last one is used.
			InitData(_propId);
		}
		else
		{
			CommonUIManager.Instance.m_bannerTip.ShowMessage(string.Format("{0}使用失败", _propsTemplate.name));
		}
	}

	private void BuyPropsFinished(int res_code)
	{
		if (res_code == 0)
		{
			// The owned stack is looked up again after buying so that its propsId can be sent to
			// UseProps.
			PropsInfo propsInfo = User.m_props.GetPropsInfoByTemplateId(_propsTemplate.propsId);
			CommonNetwork.GetInstance().UseProps(propsInfo.propsId, _propsTemplate.propsId, 1, OnUseFinished);
		}
		else
		{
			CommonUIManager.Instance.m_bannerTip.ShowMessage(string.Format("{0}使用失败", _propsTemplate.name));
		}
	}
}
