using UnityEngine;

/// <summary>
/// Network tip.(网络提示)
/// </summary>
public class NetworkTip : BaseTip
{
	#region Private Static Fields
	
	/// <summary>
	/// The button x offset.
	/// </summary>
	private const float ButtonOffset = 100f;
	#endregion

	#region Public Fields
	
	/// <summary>
	/// The m_message label.
	/// </summary>
	public UILabel mMessageLabel;

	/// <summary>
	/// The m_title label.
	/// </summary>
	public UILabel mTitleLabel;
	
	/// <summary>
	/// The m_confirm button.
	/// </summary>
	public UIButton mConfirmButton;
	
	/// <summary>
	/// The m_cancel button.
	/// </summary>
	public UIButton mCancelButton;
		
	/// <summary>
	/// The m_button label.
	/// </summary>
	public UILabel m_ButtonLabel;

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
	/// The button text.
	/// </summary>
	private string mButtonText;

	/// <summary>
	/// The m_title.
	/// </summary>
	private string mTitle;
	
	/// <summary>
	/// The m_message.
	/// </summary>
	private string mMessage;
	
	/// <summary>
	/// The m_hide cancelable.
	/// </summary>
	private bool mHideCancelButton;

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
		// Before Start, the labels are not touched by the property setters. This copies the values
		// stored by any earlier Show call into the labels.
		if (!mStarted)
		{
			mTitleLabel.text = mTitle;
			mMessageLabel.text = mMessage;

			if(string.IsNullOrEmpty(mButtonText))
			{
				m_ButtonLabel.text = ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM);
			}
			else
			{
				m_ButtonLabel.text = mButtonText;
			}
			

			UIEventListener.Get(mConfirmButton.gameObject).onClick = OnConfirmButtonClick;
			UIEventListener.Get(mCancelButton.gameObject).onClick = OnCancelButtonClick;
			
			// Here the confirm button shifts left by ButtonOffset when cancel is shown, the
			// opposite side from MessageTip.
			if (mHideCancelButton)
			{
				mCancelButton.gameObject.SetActive(false);
				mConfirmButton.transform.localPosition = new Vector3(0, 0, 0);
			}
			else
			{
				mCancelButton.gameObject.SetActive(true);
				mCancelButton.GetComponentInChildren<UILabel>().text = ResStrData.GetString(ResStr_Index.ST_BUTTON_CANCEL);
				mConfirmButton.transform.localPosition = new Vector3(-ButtonOffset, 0, 0);
			}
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
		
		if(mCloseOnConfirm)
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
		// Before Start, the label text is applied by Start itself.
		if (mStarted)
		{
			if(string.IsNullOrEmpty(mButtonText))
			{
				m_ButtonLabel.text = ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM);
			}
			else
			{
				m_ButtonLabel.text = mButtonText;
			}
			
		}
		
		mCloseOnConfirm = true;
		ShowBase();
	}
	
	/// <summary>
	/// Show the specified titleStr and messageStr.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	public void Show (string titleStr, string messageStr)
	{
		// The fourth argument here is hideCancel, so this overload hides the cancel button. The
		// three-string overload shows it.
		Show(titleStr, messageStr, ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM), true);		
	}
	
	/// <summary>
	/// Show the specified titleStr, messageStr and hideCancel.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	/// <param name="hideCancel">If set to <c>true</c> hide cancel.</param>
	public void Show (string titleStr, string messageStr, bool hideCancel)
	{
		Show(titleStr, messageStr, ResStrData.GetString(ResStr_Index.ST_BUTTON_CONFIRM), hideCancel);		
	}
	
	/// <summary>
	/// Show the specified titleStr, messageStr and buttonTextStr.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	/// <param name="buttonTextStr">Button text string.</param>
	public void Show (string titleStr, string messageStr, string buttonTextStr)
	{
		Show(titleStr, messageStr, buttonTextStr, false);
	}
	

	/// <summary>
	/// Show the specified titleStr, messageStr, buttonTextStr and hideCancel.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	/// <param name="buttonTextStr">Button text string.</param>
	/// <param name="hideCancel">If set to <c>true</c> hide cancel.</param>
	public void Show (string titleStr, string messageStr, string buttonTextStr, bool hideCancel)
	{
		Show(titleStr, messageStr, buttonTextStr, hideCancel, true);
	}
	

	/// <summary>
	/// Show the specified titleStr, messageStr, buttonTextStr, hideCancel and closeOnConfirm.
	/// </summary>
	/// <param name="titleStr">Title string.</param>
	/// <param name="messageStr">Message string.</param>
	/// <param name="buttonTextStr">Button text string.</param>
	/// <param name="hideCancel">If set to <c>true</c> hide cancel.</param>
	/// <param name="closeOnConfirm">If set to <c>true</c> close on confirm.</param>
	public void Show (string titleStr, string messageStr, string buttonTextStr, bool hideCancel, bool closeOnConfirm)
	{
		// These go through the properties, which update the labels only after Start has run.
		title = titleStr;
		message = messageStr;
		buttonText = buttonTextStr;
		hideCancelButton = hideCancel;
		mCloseOnConfirm = closeOnConfirm;		
		
		ShowBase();
	}
	
	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close()
	{
		CloseBase();
		onCancel = null;
		onConfirm = null;
		
		// Clearing through buttonText leaves the label empty until the next Show. The
		// parameterless Show then substitutes ST_BUTTON_CONFIRM.
		title = string.Empty;
		message = string.Empty;
		buttonText = string.Empty;
	}
	#endregion

	#region Properties
	
	/// <summary>
	/// Gets or sets the title.
	/// </summary>
	/// <value>The title.</value>
	public string title
	{
		set
		{
			mTitle = value;
			
			// Only this setter also checks the label for null. The others assume the labels are
			// assigned once started.
			if (mStarted && null != mTitleLabel)
			{
				mTitleLabel.text = mTitle;
			}
		}
		
		get
		{
			return mTitle;
		}
	}
	
	/// <summary>
	/// Gets or sets the message.
	/// </summary>
	/// <value>The message.</value>
	public string message
	{
		set
		{
			mMessage = value;
			if (mStarted)
			{
				mMessageLabel.text = mMessage;
			}
		}
		
		get
		{
			return mMessage;
		}
	}

	/// <summary>
	/// Gets or sets the button text.
	/// </summary>
	/// <value>The button text.</value>
	public string buttonText
	{
		set
		{
			mButtonText = value;
			if (mStarted)
			{
				m_ButtonLabel.text = mButtonText;
			}
		}
		
		get
		{
			return mButtonText;
		}
	}
	
	/// <summary>
	/// Sets a value indicating whether this <see cref="NetworkTip"/> hide cancel button.
	/// </summary>
	/// <value><c>true</c> if hide cancel button; otherwise, <c>false</c>.</value>
	public bool hideCancelButton
	{
		set
		{
			mHideCancelButton = value;
			if (mStarted)
			{
				if (mHideCancelButton)
				{
					mCancelButton.gameObject.SetActive(false);
					mConfirmButton.transform.localPosition = new Vector3(0, 0, 0);
				}
				else
				{
					mCancelButton.gameObject.SetActive(true);
					mConfirmButton.transform.localPosition = new Vector3(-ButtonOffset, 0, 0);
				}
			}
		}
	}
	#endregion
}
