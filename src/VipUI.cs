/*
 * Drives the VIP panel. On first start it wires the close and purchase buttons, shows the player's
 * tier and progress, and builds one scroll row per configured tier. Opening a row fills the detail
 * view and hides the list; closing the detail brings the list back. Rows report clicks through
 * callbacks that take the clicked GameObject, and closing or buying goes through VipControl.
 */
using UnityEngine;

public class VipUI : MonoBehaviour {
	private const float KYSpacing = 75;
	private const string KVipSpriteNamePrefix = "VIP_shuzi_"; 

	public UILabel m_titleLabel;

	//for vipInfo
	public UIButton m_closeButton;
	public UISprite m_vipSprite;
	public UILabel m_remarkLabel;
	public UIProgressBar m_vipProgress;

	public UIScrollView m_scrollView;
	public GameObject m_scrollContent;
	public GameObject m_vipItemFab;

	public VipDetailUI m_detailUI;

	public GameObject m_listContent;
	public GameObject m_playCloseList;
	public GameObject m_PlayCloseDetailContent;

	//for bottom
	public UIButton m_purchaseButton;

	private bool mStarted = false;

	// Use this for initialization
	void Start () 
	{
		// Unity calls OnEnable before the first Start, so mStarted makes OnEnable skip its refresh
		// until setup is done; later re-enables only refresh the header.
		if(!mStarted)
		{
			m_titleLabel.text = "贵宾";

			UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
			UIEventListener.Get(m_purchaseButton.gameObject).onClick = OnPurchaseButtonClick;

			m_detailUI.gameObject.SetActive(false);

			m_listContent.SetActive(true);

			UpdateVip();

			CreateVipList();

			mStarted = true;
		}
	}

	void OnEnable()
	{
		if(mStarted)
			UpdateVip();
	}

	void UpdateVip()
	{
		// The tier number is appended to the prefix to pick the badge sprite, so tier 3 gives
		// VIP_shuzi_3.
		m_vipSprite.spriteName = string.Format("{0}{1}",KVipSpriteNamePrefix,User.m_playerInfo.vip);

		VipInfo info = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip);
		if(info != null)
		{
			VipInfo nextInfo = VipConfig.Instance.GetVipInfoByIndex(info.vipIndex + 1);
			if(nextInfo != null)
			{
				m_remarkLabel.gameObject.SetActive(true);

				// With rechargeGold 300 and a next needGold of 500, the label asks for 200 more
				// and the bar reads 300 / 500 = 0.6; the float cast keeps the division from
				// truncating to 0.
				m_remarkLabel.text = string.Format("再充值{0}钻石升级为贵宾{1}（赠送钻石不计）",nextInfo.needGold - User.m_playerInfo.rechargeGold,nextInfo.vipIndex);
				m_vipProgress.value = (float)User.m_playerInfo.rechargeGold/nextInfo.needGold;
			}
			else
			{
				m_remarkLabel.gameObject.SetActive(false);

				// At the top tier there is no next entry, so progress is measured against the
				// current tier's own threshold.
				m_vipProgress.value = (float)User.m_playerInfo.rechargeGold/info.needGold;
			}
		}
	}

	void CreateVipList()
	{
		float yLocalPos = 0;
		// Rows stack downward 75 units apart: row 0 at y 0, row 1 at -75, row 2 at -150. Each row
		// gets the scroll view so dragging a row scrolls the list.
		for(int i = 0;i<VipConfig.Instance.m_vipList.Count;i++)
		{
			GameObject item = NGUITools.AddChild(m_scrollContent,m_vipItemFab);
			item.transform.localPosition = new Vector3(0,yLocalPos,0);
			yLocalPos -= KYSpacing;

			item.GetComponent<VipItemUI>().SetData(VipConfig.Instance.m_vipList[i] , OnItemOpenButtonClick);
			item.GetComponent<UIDragScrollView>().scrollView = m_scrollView;
		
		}
	}

	void CloseList()
	{
		m_listContent.SetActive(false);

		// SendMessage calls an OnClick method on each component of that object, passing this
		// panel.
		m_playCloseList.SendMessage("OnClick", this);

	}

	public void CloseDetailContent()
	{
		m_listContent.SetActive(true);
		m_detailUI.OnPlayClose();
		m_PlayCloseDetailContent.SendMessage("OnClick", this);
	}

	void OnDetailCloseButtonClick(GameObject obj)
	{
		m_detailUI.gameObject.SetActive(false);
		CloseDetailContent();
	}

	void OnItemOpenButtonClick(GameObject obj)
	{
		VipItemUI item = obj.GetComponent<VipItemUI>();

		// The detail view takes the clicked row's tier, and its row is bound to
		// OnDetailCloseButtonClick, so closing it goes back through CloseDetailContent.
		m_detailUI.vipInfo = item.m_vipInfo;

		m_detailUI.m_vipItem.SetData(item.m_vipInfo,OnDetailCloseButtonClick);
		m_detailUI.gameObject.SetActive(true);

		CloseList();
	}

	void OnCloseButtonClick(GameObject obj)
	{
		VipControl.Instance.Close();
	}

	void OnPurchaseButtonClick(GameObject obj)
	{
		VipControl.Instance.ShowPurchase();
	}
}
