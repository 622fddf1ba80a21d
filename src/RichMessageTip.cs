/*
 * A confirm dialog with a title, a message and a price shown on the confirm button, opened and
 * closed through BaseTip's ShowBase and CloseBase. Values set before Start are only stored and
 * then applied in Start. Once mStarted is true, the title, message and buyDiamond setters update
 * the labels directly. Confirm runs onConfirm and closes only when closeOnConfirm was passed,
 * while the close button runs onClose and always closes.
 */
using UnityEngine;

public class RichMessageTip : BaseTip
{
    public delegate void VoidDelegate();

    public UIImageButton mConfirmButton;
    public UILabel m_buttonLabel;
    public UISprite m_buttonSprite;
    public const int ButtonWidth = 198;

    public UILabel mTitleLabel;
    public UILabel mMessageLabel;

    public UIImageButton mCloseButton;

    public GameObject m_buttonFloat;

    public VoidDelegate onClose;
    public VoidDelegate onConfirm;

    private string mTitle;
    private string mMessage;
	private int mBuyDiamond;
    private bool mCloseOnConfirm;
	/// <summary>
	/// Tells the property setters whether the labels exist yet and whether Start has already wired
	/// the buttons.
	/// </summary>
	private bool mStarted;
    // Use this for initialization
	void Start () 
	{
		if(!mStarted)
		{
			mTitleLabel.text = mTitle;
			mMessageLabel.text = mMessage;

			// A negative price leaves the button label and layout untouched.
			if(buyDiamond >= 0)
			{
				//购买goods的价格格式化
				m_buttonLabel.text = mBuyDiamond.ToString();
				m_buttonLabel.MakePixelPerfect();
				m_buttonSprite.transform.localPosition = new Vector3(m_buttonLabel.width + 10, 0, 0);
				// The price label and the sprite are centred as a group. With a label width of 40,
				// the sprite sits at x=50; with a sprite width of 30, the group is shifted to
				// -(50+30)/2 = -40.
				m_buttonFloat.transform.localPosition = new Vector3(-(m_buttonSprite.transform.localPosition.x + m_buttonSprite.width) / 2, 0, 0);
			}

			UIEventListener.Get(mConfirmButton.gameObject).onClick = OnConfirmButtonClick;
            if (mCloseButton != null)
			{
                UIEventListener.Get(mCloseButton.gameObject).onClick = OnCloseButtonClick;
			}
			gameObject.GetComponent<UIPanel>().Refresh();
			mStarted = true;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	private void OnConfirmButtonClick(GameObject button)
	{
		if (onConfirm != null)
		{
			onConfirm();
		}

		if (mCloseOnConfirm)
		{
			Close();
		}
	}

	private void OnCloseButtonClick(GameObject button)
	{
		if(onClose != null)
		{
			onClose();
		}
		Close();
	}

	public void Show()
	{
		// Reuses whatever title, message and price are already set, and confirm does not close the
		// dialog.
		mCloseOnConfirm = false;
		ShowBase();
	}
	public void Show(string titleStr,string messageStr,int diamond)
    {
        Show(titleStr, messageStr, diamond, false);
    }
	public void Show(string titleStr,string messageStr,int diamond,bool closeOnConfirm)
	{
	   title = titleStr;
       message = messageStr;
       buyDiamond = diamond;
       mCloseOnConfirm = closeOnConfirm;
	   ShowBase();
	}

    public void Close()
    {
        CloseBase();
        // Callbacks are dropped so a later Show does not fire the previous caller's handlers.
        // Resetting buyDiamond to 0 makes a started dialog show 0.
        onClose = null;
        onConfirm = null;
        buyDiamond = 0;
        title = string.Empty;
        message = string.Empty;
    }

    public string title
    {
        get
		{
			return mTitle;
        }
        set
        {
            mTitle = value;
			if(mStarted)
			{
				mTitleLabel.text = mTitle;
			}
        }
    }

    public string message
    {
        get
        {
            return mMessage;
        }
        set
        {
            mMessage = value;
			if(mStarted)
			{
				mMessageLabel.text = mMessage;
			}
        }
    }

	public int buyDiamond
	{
		get
		{
			return mBuyDiamond;
		}
		set
		{
			mBuyDiamond = value;
			if(mStarted)
			{
				if(buyDiamond >= 0)
				{
					//购买goods的价格格式化
					m_buttonLabel.text = mBuyDiamond.ToString();
					m_buttonLabel.MakePixelPerfect();
					m_buttonSprite.transform.localPosition = new Vector3(m_buttonLabel.width + 10, 0, 0);
					m_buttonFloat.transform.localPosition = new Vector3(-(m_buttonSprite.transform.localPosition.x + m_buttonSprite.width) / 2, 0, 0);				
				}
				
			}
		}
	}
}
