/*
 * Sends bag and mall load requests to the room server and turns the JSON replies into PropsInfo
 * and ShopPropsInfo lists. Start registers both reply handlers by method name. Bag replies go to
 * User.m_props and then to the callback stored by LoadBag. Mall replies go to ShopUtil and then to
 * ShopPropsControl.LoadPropsMallFinish.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ShopPropsNetwork : MonoBehaviour
{
	/// <summary>
	/// Only one pending bag callback is kept; a second LoadBag replaces the first.
	/// </summary>
	private IntDelegate m_callBack;

	// Use this for initialization
	void Start ()
	{
		NetworkUtil.RegisterResponseMethod (NCD_ROOM.BAG_LOAD_RESPONSE, SERVER_TYPE.ROOM, this, "HandleLoadBagResponse");
		NetworkUtil.RegisterResponseMethod (NCD_ROOM.LOAD_PROPS_MALL_RESPONSE, SERVER_TYPE.ROOM, this, "HandleLoadPropsMallResponse");
	}

	public void LoadBag (IntDelegate callBack)
	{
		m_callBack = callBack;
		// When CLOSE_NET_WORK is set, nothing is sent, so no reply arrives and the stored callback
		// is not called.
		if (!CONFIG.CLOSE_NET_WORK) {
			NetworkUtil.SendData (new NetworkRequestData (NCD_ROOM.BAG_LOAD, SERVER_TYPE.ROOM, null, 
		 	                                         3, ResStrData.GetString (ResTextType.CONNECTING)));
		} else {
		}
	}

	private void HandleLoadBagResponse (JsonData data)
	{
		int res_code = NetworkUtil.GetResCode (data);
		if (res_code == 0) {
			JsonData bagData = JsonUtil.GetKeyToJsondata (data, "bag");
			// A missing or empty bag leaves User.m_props unchanged, but the callback below still
			// runs.
			if (bagData != null && bagData.Count > 0) {
				List<PropsInfo> bagList = new List<PropsInfo> ();
				for (int i = 0; i < bagData.Count; i ++) {
					PropsInfo prosInfo = new PropsInfo ();
					prosInfo.propsId = JsonUtil.GetKeyToString (bagData [i], "instance_id");
					prosInfo.propsTemplateId = JsonUtil.GetKeyToInt (bagData [i], "template_id");
					prosInfo.propsNum = JsonUtil.GetKeyToInt (bagData [i], "count");
					bagList.Add (prosInfo);
				}
				User.m_props.LoadBag (bagList);
			}
		} else {
		}

		// The callback gets the server code on both success and failure.
		if (m_callBack != null) {
			m_callBack (res_code);
		}
	}

	public void LoadPropsMall ()
	{
		if (!CONFIG.CLOSE_NET_WORK) {
			NetworkUtil.SendData (new NetworkRequestData (NCD_ROOM.LOAD_PROPS_MALL, SERVER_TYPE.ROOM, null, 
		 	                                         3, ResStrData.GetString (ResTextType.CONNECTING)));
		} else {
		}
	}

	private void HandleLoadPropsMallResponse (JsonData data)
	{
		int res_code = NetworkUtil.GetResCode (data);
		if (res_code == 0) {
			JsonData shopData = JsonUtil.GetKeyToJsondata (data, "mall");
			// A missing or empty mall leaves ShopUtil unchanged.
			if (shopData != null && shopData.Count > 0) {
				List<ShopPropsInfo> shopList = new List<ShopPropsInfo> ();
				for (int i = 0; i < shopData.Count; i ++) {
					ShopPropsInfo prosInfo = new ShopPropsInfo ();
					prosInfo.category = JsonUtil.GetKeyToInt (shopData [i], "category");
					prosInfo.categorySort = JsonUtil.GetKeyToInt (shopData [i], "category_sort");
					prosInfo.propsId = JsonUtil.GetKeyToInt (shopData [i], "props_id");
					prosInfo.sales = JsonUtil.GetKeyToInt (shopData [i], "sales");
					shopList.Add (prosInfo);
				}
				ShopUtil.Instance.LoadShop (shopList);
			}
			// The shop is told loading finished on any successful reply, even an empty one; on
			// failure neither ShopUtil nor the shop is told.
			ShopPropsControl.Instance.LoadPropsMallFinish ();
		} else {
		}
	}
}
