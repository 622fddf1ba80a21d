/*
 * Runs the shop window. On the first Start and on each later enable, it resets all four category
 * tabs and asks ShopPropsControl to load the mall, and RequestShopFinish then selects the resource
 * tab. Each tab click resets every tab, highlights its own button, and shows and refreshes its own
 * list. The close button only sets ShopPropsControl to its Exit state.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour {

    public UILabel m_titleLabel;

    public UIButton m_closeButton;
    public UIButton m_resButton;
    public UIButton m_bufferButton;
    public UIButton m_growButton;
    public UIButton m_specialButton;
    public ShopListUI m_resListUI;
    public ShopListUI m_bufferListUI;
    public ShopListUI m_growListUI;
    public ShopListUI m_specialListUI;

    private bool mStarted = false;
	void Start ()
    {
        // mStarted keeps the handlers from being added twice. It also stops OnEnable, which runs
        // before the first Start, from requesting the shop a second time on first open.
        if (!mStarted)
        {
            m_titleLabel.text = "商店";

            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
            UIEventListener.Get(m_resButton.gameObject).onClick = OnResButtonClick;
            UIEventListener.Get(m_bufferButton.gameObject).onClick = OnBufferButtonClick;
            UIEventListener.Get(m_growButton.gameObject).onClick = OnGrowButtonClick;
            UIEventListener.Get(m_specialButton.gameObject).onClick = OnSpecialButtonClick;

            ClearUI();
            RequestShop();
            mStarted = true;
        }
    }

    void OnEnable()
    {
        if (mStarted)
        {
            ClearUI();
            RequestShop();
        }
    }
    void Update()
    {

    }

    private void OnResButtonClick(GameObject obj)
    {
        ClearUI();
        SetButtonState(m_resButton, true);

        // On a list's first activation, both its OnEnable and RefreshContent skip their work and
        // the list's own Start draws it later. On later activations, OnEnable and RefreshContent
        // each redraw it.
        m_resListUI.gameObject.SetActive(true);        
        m_resListUI.RefreshContent();
    }
    private void OnBufferButtonClick(GameObject obj)
    {
        ClearUI();
        SetButtonState(m_bufferButton, true);

        m_bufferListUI.gameObject.SetActive(true);
        m_bufferListUI.RefreshContent();
    }
    private void OnGrowButtonClick(GameObject obj)
    {
        ClearUI();
        SetButtonState(m_growButton, true);

        m_growListUI.gameObject.SetActive(true);
        m_growListUI.RefreshContent();
    }
    private void OnSpecialButtonClick(GameObject obj)
    {
        ClearUI();
        SetButtonState(m_specialButton, true);

        m_specialListUI.gameObject.SetActive(true);
        m_specialListUI.RefreshContent();
    }
    private void OnCloseButtonClick(GameObject obj)
    {
        ShopPropsControl.Instance.SetControlState(ShopPropsControl.ControlState.Exit);
    }

    /// <summary>
    /// Deselects every tab and hides every list, so each tab handler can then enable just its own.
    /// </summary>
    private void ClearUI()
    {
        SetButtonState(m_resButton, false);
        m_resListUI.gameObject.SetActive(false);

        SetButtonState(m_bufferButton, false);
        m_bufferListUI.gameObject.SetActive(false);

        SetButtonState(m_growButton, false);
        m_growListUI.gameObject.SetActive(false);

        SetButtonState(m_specialButton, false);
        m_specialListUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// isFoucs picks the selected or unselected sprite for all four button states, so hover and
    /// press keep the same look, and it also tints the child label.
    /// </summary>
    private void SetButtonState(UIButton button, bool isFoucs)
    {
        if (isFoucs)
        {
            button.normalSprite = "UI_common_label-xuanzhong";
            button.hoverSprite = "UI_common_label-xuanzhong";
            button.pressedSprite = "UI_common_label-xuanzhong";
            button.disabledSprite = "UI_common_label-xuanzhong";
            button.GetComponentInChildren<UILabel>().color = new Color(36f / 255, 196f / 255, 254f / 255);
        }
        else
        {
            button.normalSprite = "UI_common_label-weixuanzhong";
            button.hoverSprite = "UI_common_label-weixuanzhong";
            button.pressedSprite = "UI_common_label-weixuanzhong";
            button.disabledSprite = "UI_common_label-weixuanzhong";
            button.GetComponentInChildren<UILabel>().color = new Color(201f / 255, 1f, 1f);
        }
    }

    private void RequestShop()
    {        
        ShopPropsControl.Instance.LoadPropsMall();
    }

    /// <summary>
    /// Callback for the finished mall load, which makes the resource tab the default selection.
    /// </summary>
    public void RequestShopFinish()
    {
        OnResButtonClick(m_resButton.gameObject);
    }
}
