/*
 * A singleton hub for the bag and shop: it switches among the bag, shop and batch panels, forwards
 * mall loading to ShopPropsNetwork, and sends item use requests. UseProps remembers the item and
 * count. The network then calls OnUseFinished, which shows the bag again, gathers rewards from the
 * response, shows them in the treasure box or as a banner, and refreshes the bag lists. Instance
 * and m_net are set in Awake, so they are not ready before it runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopPropsControl : MonoBehaviour
{
	public enum ControlState
	{
		Props,
		Shop,
		Exit
	}

	public PropsUI m_propsUI;
	public ShopUI m_shopUI;
	public BatchUseUI m_batchUseUI;
	public TreasureBoxUI m_treasureBoxUI;

	private static ShopPropsControl s_instance;

	private ShopPropsNetwork m_net;

	/// <summary>
	/// These hold the latest use request for OnUseFinished; a second use sent before the first
	/// answer overwrites them.
	/// </summary>
	PropsInfo mUsePropsInfo ;
	int mUsePropsNum;

	// Use this for initialization
	void Awake ()
	{
		m_net = GetComponent<ShopPropsNetwork> ();
		s_instance = this;
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public static ShopPropsControl Instance {
		get{ return s_instance; }
	}

	/// <summary>
	/// All three panels are hidden first, so at most one shows afterwards; the treasure box panel
	/// is not touched here.
	/// </summary>
	public void SetControlState (ControlState state)
	{
		m_propsUI.gameObject.SetActive (false);
		m_shopUI.gameObject.SetActive (false);
		m_batchUseUI.gameObject.SetActive (false);
		switch (state) {
		case ControlState.Props:
			m_propsUI.gameObject.SetActive (true);
			break;
		case ControlState.Shop:
			m_shopUI.gameObject.SetActive (true);
			break;
		case ControlState.Exit:
			Exit ();
			break;
		}
	}

	void Exit ()
	{
	
	}

	public void LoadPropsMall ()
	{
		m_net.LoadPropsMall ();
	}

	public void LoadPropsMallFinish ()
	{
		m_shopUI.RequestShopFinish ();
	}

	public void BatchUserProps (PropsInfo propsInfo, VoidDelegate callBack)
	{
		m_batchUseUI.Show (propsInfo);
	}

	public void UseProps (PropsInfo propsInfo, int useNum)
	{
		mUsePropsInfo = propsInfo;
		mUsePropsNum = useNum ;
		CommonNetwork.GetInstance ().UseProps (propsInfo.propsId, propsInfo.propsTemplateId, useNum, OnUseFinished);
	}

	void OnUseFinished (int res_code, Dictionary<string,object> responseData)
	{
		// A result code of 0 is handled as success; any other code takes the failure banner.
		if (res_code == 0) {
			SetControlState (ControlState.Props);

			List<object> rewardList = new List<object> ();
			// Returned items sharing the used item's id are left out, so only other items count as
			// rewards; e.g. three returned items, one with the used id, give two rewards.
			if (responseData.ContainsKey ("props")) {
				List<PropsInfo> propsList = (List<PropsInfo>)responseData ["props"];
				if (propsList != null && propsList.Count > 0) {
					for (int i = 0; i < propsList.Count; i ++) {
						if(!propsList[i].propsId.Equals(mUsePropsInfo.propsId))
						{
							rewardList.Add (propsList [i]);
						}
					}
				}
			}

			if (responseData.ContainsKey ("tank")) {
				List<TankFormationData> tankList = (List<TankFormationData>)responseData ["tank"];
				if (tankList != null && tankList.Count > 0) {
					for (int i = 0; i < tankList.Count; i ++) {
						rewardList.Add (tankList [i]);
					}
				}
			}

			// If there are rewards, the treasure box opens with the used count and item name;
			// otherwise a success banner names the item.
			if (rewardList.Count > 0) {
				m_treasureBoxUI.Show (mUsePropsNum,mUsePropsInfo.propsTemplate.name,rewardList);
			} else {
				CommonUIManager.Instance.m_bannerTip.ShowMessage (string.Format ("{0}使用成功", mUsePropsInfo.propsTemplate.name));
			}
			// The bag lists refresh in both success branches so the counts reflect the use.
			m_propsUI.RefreshList ();
		}
		else
		{
			CommonUIManager.Instance.m_bannerTip.ShowMessage (string.Format ("{0}使用失败", mUsePropsInfo.propsTemplate.name));
		}
	}

	public void ShowShop ()
	{
		SetControlState (ControlState.Shop);
	}

	public void ShowBag ()
	{
		SetControlState (ControlState.Props);
	}
}
