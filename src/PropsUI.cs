/*
 * A bag window with four tabs, each backed by its own PropsListUI. A tab click first marks every
 * tab unselected and hides every list, then highlights the clicked tab, shows its list and asks it
 * to refresh. Start wires the buttons and opens the all tab, and ShowAll does the same later.
 * RefreshList, called by ShopPropsControl after a successful use, asks all four lists to refresh,
 * but each redraws only once it has started.
 */
using UnityEngine;

public class PropsUI : MonoBehaviour
{
	public UILabel m_titleLabel;
	public UIButton m_closeButton;

	public UIButton m_allButton;
	public UIButton m_resButton;
	public UIButton m_bufferButton;
	public UIButton m_otherButton;

	public PropsListUI m_allListUI;
	public PropsListUI m_resListUI;
	public PropsListUI m_bufferListUI;
	public PropsListUI m_otherListUI;

	// Use this for initialization
	void Start ()
	{
		m_titleLabel.text = "背包";
		UIEventListener.Get (m_closeButton.gameObject).onClick = OnCloseButtonClick;

		UIEventListener.Get (m_allButton.gameObject).onClick = OnAllButtonClick;
		UIEventListener.Get (m_resButton.gameObject).onClick = OnResButtonClick;
		UIEventListener.Get (m_bufferButton.gameObject).onClick = OnBufferButtonClick;
		UIEventListener.Get (m_otherButton.gameObject).onClick = OnOtherButtonClick;

		// Opening on the all tab leaves exactly one list visible from the start.
		OnAllButtonClick (m_allButton.gameObject);
	}

	void OnAllButtonClick (GameObject button)
	{	
		// Clearing first keeps one tab selected and one list shown at a time.
		ClearUI ();
		SetButtonState (m_allButton, true);
		// Activating the list runs its OnEnable, which refreshes once the list has started; before
		// that, the list's own Start draws it.
		m_allListUI.gameObject.SetActive (true);
		m_allListUI.RefreshContent ();
	}

	void OnResButtonClick (GameObject button)
	{
		ClearUI ();
		SetButtonState (m_resButton, true);
		m_resListUI.gameObject.SetActive (true);
		m_resListUI.RefreshContent ();
	}

	void OnBufferButtonClick (GameObject button)
	{
		ClearUI ();
		SetButtonState (m_bufferButton, true);
		m_bufferListUI.gameObject.SetActive (true);
		m_allListUI.RefreshContent ();
	}

	void OnOtherButtonClick (GameObject button)
	{
		ClearUI ();
		SetButtonState (m_otherButton, true);
		m_otherListUI.gameObject.SetActive (true);
		m_otherListUI.RefreshContent ();
	}

	void ClearUI ()
	{
		SetButtonState (m_allButton, false);
		m_allListUI.gameObject.SetActive (false);
		SetButtonState (m_resButton, false);
		m_resListUI.gameObject.SetActive (false);
		SetButtonState (m_bufferButton, false);
		m_bufferListUI.gameObject.SetActive (false);
		SetButtonState (m_otherButton, false);
		m_otherListUI.gameObject.SetActive (false);
	}

	/// <summary>
	/// Selected tabs use one sprite for all four button states plus one label color; unselected
	/// tabs use another sprite and label color.
	/// </summary>
	void SetButtonState (UIButton button, bool isFoucs)
	{
		if (isFoucs) {
			button.normalSprite = "UI_common_label-xuanzhong";
			button.hoverSprite = "UI_common_label-xuanzhong";
			button.pressedSprite = "UI_common_label-xuanzhong";
			button.disabledSprite = "UI_common_label-xuanzhong";
			button.GetComponentInChildren<UILabel> ().color = new Color (36f / 255f, 196f / 255f, 254f / 255f);
		} else {
			button.normalSprite = "UI_common_label-weixuanzhong";
			button.hoverSprite = "UI_common_label-weixuanzhong";
			button.pressedSprite = "UI_common_label-weixuanzhong";
			button.disabledSprite = "UI_common_label-weixuanzhong";
			button.GetComponentInChildren<UILabel> ().color = new Color (201f / 255f, 255f / 255f, 1, 1);
		}
	}

	void OnCloseButtonClick (GameObject obj)
	{
		// Exit hides every panel that ShopPropsControl manages.
		ShopPropsControl.Instance.SetControlState (ShopPropsControl.ControlState.Exit);
	}

	public void ShowAll ()
	{
		OnAllButtonClick (m_allButton.gameObject);
	}

	public void RefreshList ()
	{
		m_allListUI.RefreshContent ();
		m_resListUI.RefreshContent ();
		m_bufferListUI.RefreshContent ();
		m_otherListUI.RefreshContent ();
	}
}
