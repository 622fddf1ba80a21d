/*
 * Drives the registration form, which works like the login form with an added confirm-password
 * field. Start localizes the labels and wires close, confirm and cancel, where close and cancel
 * both return to the welcome state. Each enable empties all three inputs and disables confirm.
 * Confirm checks that the two passwords match before asking the controller to register, and
 * ResetWindowInput clears fields by result code.
 */
using UnityEngine;

public class RegisterUI : MonoBehaviour {
    public UILabel mTitleLabel;
	public UIButton m_closeButton;
	
	public UILabel mContentLabel;
    public UILabel mUserNameLabel;
    public UILabel mPasswordLabel;
    public UILabel mConfirmPasswordLabel;
    public UIInput mUserNameInput;
    public UIInput mPasswordInput;
    public UIInput mConfirmPasswordInput;
    public UIButton mConfirmButton;
    public UIButton mCancelButton;
    
	// Use this for initialization
	void Start () 
    {
        mTitleLabel.text = ResStrData.GetString(ResStrData.Key.STR_7);
        mContentLabel.text = ResStrData.GetString(ResStrData.Key.STR_8);
        mUserNameLabel.text = ResStrData.GetString(ResStrData.Key.STR_9);
        mPasswordLabel.text = ResStrData.GetString(ResStrData.Key.STR_10);
        mConfirmPasswordLabel.text = ResStrData.GetString(ResStrData.Key.STR_11);
		UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
        UIEventListener.Get(mConfirmButton.gameObject).onClick = OnConfirmButtonClick;
        UIEventListener.Get(mCancelButton.gameObject).onClick = OnCancelButtonClick;
        mUserNameInput.defaultText = " ";
	}

    void OnEnable()
    {
        mUserNameInput.value = string.Empty;
        mPasswordInput.value = string.Empty;
        mConfirmPasswordInput.value = string.Empty;
        mConfirmButton.isEnabled = false;
    }

    public void ChenkInput()
    {
        // All three fields must hold text. Whether the two passwords match is checked only on
        // confirm.
        if (!string.IsNullOrEmpty(mUserNameInput.value) && !string.IsNullOrEmpty(mPasswordInput.value) && !string.IsNullOrEmpty(mConfirmPasswordInput.value))
        {
            mConfirmButton.isEnabled = true; 
        }
        else
        {
            mConfirmButton.isEnabled = false;
        }
    }

    void OnConfirmButtonClick(GameObject button)
    {

        // This is an ordinal string compare. For example, "abc" against "abd" empties both
        // password fields, shows a tip built from two localized strings and never reaches
        // RegisterUser. The username is kept.
        if (mPasswordInput.value != mConfirmPasswordInput.value)
        {
            mPasswordInput.value = string.Empty;
            mConfirmPasswordInput.value = string.Empty;
            LoginControl.currentControl.ShowMessageTip(ResStrData.GetString(ResStrData.Key.STR_30), ResStrData.GetString(ResStrData.Key.STR_31));
            return;
        }
        LoginControl.currentControl.RegisterUser(mUserNameInput.value,mPasswordInput.value);
    }

    void OnCancelButtonClick(GameObject button)
    {
        LoginControl.currentControl.SetState(LoginControl.LoginState.Welcome);
    }

    public void ResetWindowInput(int rescode)
    {
        // Codes 1 to 3 empty all three fields, while 4 and 5 empty only the two password fields.
        // Other codes keep all text. In every case confirm is disabled until ChenkInput runs
        // again.
        if (rescode == 1 ||
            rescode == 2 || rescode == 3)
        {

            mUserNameInput.value = string.Empty;
            mPasswordInput.value = string.Empty;
            mConfirmPasswordInput.value = string.Empty;
       
        }
        else if (rescode == 4 || rescode == 5)
        {
            mPasswordInput.value = string.Empty;
            mConfirmPasswordInput.value = string.Empty;
            
        }
        mConfirmButton.isEnabled = false;
    }

    void OnCloseButtonClick(GameObject obj)
    {
        LoginControl.currentControl.SetState(LoginControl.LoginState.Welcome);
    }
}
