/*
 * Drives the account login form. Start fills the labels with localized strings, wires three
 * buttons and prefills the account from stored config, while each enable empties both inputs and
 * disables confirm. ChenkInput enables confirm only when both fields hold text. Confirm hands the
 * credentials and the remember toggle to the login controller, and ResetWindowInput clears fields
 * according to the result code that comes back.
 */
using UnityEngine;

public class LoginUI : MonoBehaviour {
    public UILabel mTitleLabel;
	public UIButton m_closeButton;
	
	public UILabel mContentLabel;
    public UILabel mUserNameLabel;
    public UILabel mPasswordLabel;
    public UILabel mRememberPasswordLabel;
    public UIInput mUserNameInput;
    public UIInput mPasswordInput;
    public UIButton mConfirmButton;
    public UIButton mCancelButton;
    public UIToggle mRemenberPasswordToggle;
	// Use this for initialization
	void Start () 
    {
        mTitleLabel.text = ResStrData.GetString(ResStrData.Key.STR_17);
        mContentLabel.text= ResStrData.GetString(ResStrData.Key.STR_18);
        mUserNameLabel.text = ResStrData.GetString(ResStrData.Key.STR_9);
        mPasswordLabel.text = ResStrData.GetString(ResStrData.Key.STR_10);
        mRememberPasswordLabel.text = ResStrData.GetString(ResStrData.Key.STR_19);
		UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
        UIEventListener.Get(mConfirmButton.gameObject).onClick = OnConfirmButtonClick;
        UIEventListener.Get(mCancelButton.gameObject).onClick = OnCancelButtonClick;
        // Confirm starts disabled, and ChenkInput is the only code here that enables it.
        mConfirmButton.isEnabled = false;
        mUserNameInput.defaultText = " ";

		mUserNameInput.value = FileManager.GetDesGlobalConfig (CONFIG_KEY.ACCOUNT);
		
		gameObject.GetComponent<UIPanel> ().Refresh ();
	}

    void OnEnable()
    {
        // Unity calls OnEnable before Start on first activation, so the account prefilled in Start
        // survives the first showing. Every later re-enable empties it.
        mUserNameInput.value = string.Empty;
        mPasswordInput.value = string.Empty;
        mConfirmButton.isEnabled = false;
    }

    public void ChenkInput()
    {
        if (!string.IsNullOrEmpty(mUserNameInput.value) && !string.IsNullOrEmpty(mPasswordInput.value))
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
        LoginControl.currentControl.UserLogin(mUserNameInput.value, mPasswordInput.value,mRemenberPasswordToggle.value);
    }

    void OnCancelButtonClick(GameObject button)
    {
        LoginControl.currentControl.SetState(LoginControl.LoginState.Welcome);
    }

    void OnCloseButtonClick(GameObject button)
    {
        LoginControl.currentControl.SetState(LoginControl.LoginState.Welcome);
    }


    public void ResetWindowInput(int rescode)
    {
        // The first group of codes empties both fields and the second group only the password. For
        // example, 4 keeps the username and empties the password. Any other code keeps both
        // fields. In every case confirm is disabled afterwards until ChenkInput runs again.
        if (rescode == 92||
            rescode == 2||rescode == 3)// 用户名或密码不存在 2
        {

            mUserNameInput.value = string.Empty;
            mPasswordInput.value = string.Empty;
       
        }
        else if (rescode == 4 || 
            rescode == 5 ||
            rescode == 10)
        {
            //用户名存在密码不匹配 4
            //用户已存在 5
            mPasswordInput.value = string.Empty;
            
        }
        mConfirmButton.isEnabled = false;
    }
    /// <summary>
    /// 使用万能密码登陆
    /// </summary>
	public void login(string username){
	// Bypasses the form and its confirm gating, sending the given username with a fixed password
	// string and remember set to false.
	LoginControl.currentControl.UserLogin(username, "<SDK_LOGIN_PASSWORD>",false);
	}
}
