/*
 * Switches the VIP screen between the VIP panel, the purchase screen and closed, with Close,
 * ShowVip and ShowPurchase as one-line entry points. Instance is only what Awake last set, so it
 * is null until a VipControl has awakened.
 */
using UnityEngine;

public class VipControl : MonoBehaviour {

	public VipUI m_vipUI;

	public enum ControlState
	{
		Vip,
		Purchase,
		Exit,
	};

	private static VipControl s_instance;

	void Awake()
	{
		s_instance = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	public static VipControl Instance
	{
		get
		{
		   return s_instance;
		}
	}

	public void SetControlState(ControlState state)
	{
		// Hiding first means every state starts from a hidden panel and only Vip shows it again;
		// Purchase leaves it hidden while MessageControl shows its own UI.
		m_vipUI.gameObject.SetActive(false);


		switch(state)
		{
			case ControlState.Vip:
			m_vipUI.gameObject.SetActive(true);
			break;

			case ControlState.Purchase:
			MessageControl.Instance.ShowPurchaseUI();
			break;

			case ControlState.Exit:
			break;
		}
	}

	public void Close()
	{
		SetControlState(ControlState.Exit);
	}

	public void ShowVip()
	{
		SetControlState(ControlState.Vip);
	}

	public void ShowPurchase()
	{
		SetControlState(ControlState.Purchase);
	}

}
