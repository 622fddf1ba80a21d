using UnityEngine;

public class MessageTip : BaseTip
{
	#region Private Static Fields

	/// <summary>
	/// The K x offset.
	/// </summary>
	private const float KXOffset = 160f;
	#endregion

	#region Public Fields

	/// <summary>
	/// The message label.
	/// </summary>
	public UILabel m_messageLabel;
	
	/// <summary>
	/// The title label.
	/// </summary>
	public UILabel m_titleLabel;
	
	/// <summary>
	/// The confirm button.
	/// </summary>
	public UIButton m_confirmButton;
	
	/// <summary>
	/// The confirm label.
	/// </summary>
	public UILabel m_confirmLabel;
	
	/// <summary>
	/// The cancel button.
	/// </summary>
	public UIButton m_cancelButton;
	
	/// <summary>
	/// The cancel label.
	/// </summary>
	public UILabel m_cancelLabel;
	
	/// <summary>
	/// The on cancel.
	/// </summary>
	public VoidDelegate onCancel;
	
	/// <summary>
	/// The on confirm.
	/// </summary>
	public VoidDelegate onConfirm;
	
	/// <summary>
	/// The data.
	/// </summary>
	public object data;
	#endregion

	#region Private fields

	/// <summary>
	/// The m_title.
	/// </summary>
	private string mTitle;
	
	/// <summary>
	/// The m_message.
	/// </summary>
	private string mMessage;
	
	/// <summary>
	/// The m_confirm text.
	/// </summary>
	private string mConfirmText;
	
	/// <summary>
	/// The m_cancel text.
	/// </summary>
	private string mCancelText;
	
	/// <summary>
	/// The m_started.
	/// </summary>
	private bool mStarted;
	
	
	/// <summary>
	/// The m_close on confirm.
	/// </summary>
	private bool mCloseOnConfirm;
	#endregion

	#region Public methods

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		// Button hooks are set once. Show calls made before Start are applied through
		// UpdateContent and need no further work here.
		if (!mStarted)
		{					
			UIEventListener.Get(m_confirmButton.gameObject).onClick = OnConfirmButtonClick;
			UIEventListener.Get(m_cancelButton.gameObject).onClick = OnCancelButtonClick;
			gameObject.GetComponent<UIPanel>().Refresh();

			mStarted = true;
		}
	}

	/// <summary>
	/// Raises the confirm button click event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnConfirmButtonClick (GameObject button)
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

	/// <summary>
	/// Raises the cancel button click event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnCancelButtonClick (GameObject button)
	{
		if (onCancel != null)
		{
			onCancel();
		}
		
		Close();
	}

	/// <summary>
	/// Show this instance.
	/// </summary>
	public void Show ()
	{
		// Shows with the previous content but resets close-on-confirm to true.
		mCloseOnConfirm = true;
		UpdateContent();
		ShowBase();
	}

	/// <summary>
	/// Updates the content.
	/// </summary>
	private void UpdateContent ()
	{
		m_titleLabel.text = mTitle;
		m_messageLabel.text = mMessage;
		m_confirmLabel.text = mConfirmText;

		// With no cancel text, the cancel button is hidden and confirm is centred. Otherwise
		// confirm is shifted right by KXOffset to make room for cancel.
		if (string.IsNullOrEmpty(mCancelText))
		{
			m_confirmButton.transform.localPosition = new Vector3(0, 0, 0);
			m_cancelButton.gameObject.SetActive(false);
		}
		else
		{
			m_confirmButton.transform.localPosition = new Vector3(KXOffset, 0, 0);
			m_cancelButton.gameObject.SetActive(true);
			m_cancelLabel.text = mCancelText;
		}
	}

	/// <summary>
	/// Show the specified titleStr and messageStr.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	public void Show (string titleStr, string messageStr)
	{
		Show(titleStr, messageStr, ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM), true);
	}

	/// <summary>
	/// Show the specified titleStr, messageStr and buttonTextStr.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	/// <param name="buttonTextStr">Button text string.</param>
	public void Show (string titleStr, string messageStr, string buttonTextStr)
	{
		// An empty cancel text hides the cancel button.
		Show(titleStr, messageStr, buttonTextStr, string.Empty, true);
	}

	/// <summary>
	/// Show the specified titleStr, messageStr, buttonTextStr and closeOnConfirm.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	/// <param name="buttonTextStr">Button text string.</param>
	/// <param name="closeOnConfirm">If set to <c>true</c> close on confirm.</param>
	public void Show (string titleStr, string messageStr, string buttonTextStr, bool closeOnConfirm)
	{
		Show(titleStr, messageStr, buttonTextStr, string.Empty, closeOnConfirm);
	}

	/// <summary>
	/// Show the specified titleStr, messageStr, confirmStr, cancelStr and closeOnConfirm.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	/// <param name="confirmStr">Button text string.</param>
	/// <param name="cancelStr">Cancel text string.</param>
	/// <param name="closeOnConfirm">If set to <c>true</c> close on confirm.</param>
	public void Show (string titleStr, string messageStr, string confirmStr, string cancelStr, bool closeOnConfirm)
	{
		mTitle = titleStr;
		mMessage = messageStr;
		mConfirmText = confirmStr;
		mCancelText = cancelStr;
		mCloseOnConfirm = closeOnConfirm;

		UpdateContent();

		// Raised before activation so the popup draws above other panels.
		TGConfig.SetPanelTop(this.GetComponent<UIPanel>());

		ShowBase();
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close()
	{
		// Callbacks are cleared on every close, so callers must set onConfirm and onCancel again
		// before each Show.
		CloseBase();
		onCancel = null;
		onConfirm = null;
		
		m_titleLabel.text = string.Empty;
		m_messageLabel.text = string.Empty;
		m_confirmLabel.text = string.Empty;
	}
	#endregion
}
