/*
 * Welcome screen that chooses which login buttons to show from saved credentials. Start reads the
 * saved account and password from global config, lays out the buttons for one of three states and
 * wires the click handlers. Quick enter logs in with the saved account, while login and register
 * call methods on the current Android activity. The public login method hands a user name to
 * LoginControl with the SDK string as the second argument, where quick enter passes the saved
 * password.
 */
using UnityEngine;

public class WelcomeUI : MonoBehaviour
{
    public enum AccountState
    {
        NoAccount,
        AccountNoPwd,
        AccountHasPwd,
    }
    
    public UIButton mQuickEnterButton;
    public UIButton mLoginButton;
    public UIButton mRegisterButton;
    public UILabel mAccountLabel;
    
	/// <summary>
	/// Button width used to space the welcome buttons.
	/// </summary>
	private const int ButtonWidth = 235;
	
	private const int BackgroundWidth = 960;

	private const string SDK = "jalsatro";
	
    private string mUserName;
    
    private string mPassword;
    
    private string mVersionStr;


    public AccountState mAccountState;

    

    private void Start()
    {
        InitWindow();
        
        UIEventListener.Get(mQuickEnterButton.gameObject).onClick = OnQuickEnterButtonClick;
        UIEventListener.Get(mLoginButton.gameObject).onClick = OnLoginButtonClick;
        UIEventListener.Get(mRegisterButton.gameObject).onClick = OnRegisterButtonClick;

        
        GetComponent<UIPanel>().Refresh();
    }
    
    /// <summary>
    /// The user name is checked first, so a missing name gives NoAccount even when a password is
    /// saved.
    /// </summary>
    private AccountState GetAccountState()
    {
        mUserName = FileManager.GetDesGlobalConfig(CONFIG_KEY.ACCOUNT);
        mPassword = FileManager.GetDesGlobalConfig(CONFIG_KEY.PASSWORD);
        
        if (string.IsNullOrEmpty(mUserName))
        {
            return AccountState.NoAccount;
        }
        
        if (string.IsNullOrEmpty(mPassword))
        {
            return AccountState.AccountNoPwd;
        }
        
        return AccountState.AccountHasPwd;
    }
    
    private void InitWindow()
    {
        mAccountState = GetAccountState();
        switch (mAccountState)
        {
            case AccountState.NoAccount:
                InitNoAccountWindow();
                break;
            case AccountState.AccountNoPwd:
                InitAccountNoPwdWindow();
                break;
            case AccountState.AccountHasPwd:
                InitAccountHasPwdWindow();
                break;
            default:
                break;
        }
    }
    
    private void InitNoAccountWindow()
    {
        mQuickEnterButton.gameObject.SetActive(false);
        
        float offsetX = 163;
        // Two buttons centred symmetrically: (163 + 235) / 2 = 199, so login sits at x -199 and
        // register at x 199.
        mLoginButton.transform.localPosition = new Vector3(-((offsetX + ButtonWidth) / 2), 0, 0);
        mRegisterButton.transform.localPosition = new Vector3((offsetX + ButtonWidth) / 2, 0, 0);
        mAccountLabel.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Same layout as the no account case: quick enter and the account label are hidden.
    /// </summary>
    private void InitAccountNoPwdWindow()
    {
        mQuickEnterButton.gameObject.SetActive(false);
        
        float offsetX = 163;
        mLoginButton.transform.localPosition = new Vector3(-((offsetX + ButtonWidth) / 2), 0, 0);
        mRegisterButton.transform.localPosition = new Vector3((offsetX + ButtonWidth) / 2, 0, 0);
        mAccountLabel.gameObject.SetActive(false);
    }
    
    private void InitAccountHasPwdWindow()
    {
        mQuickEnterButton.gameObject.SetActive(true);
        
        float offsetX = 63;
        // Three buttons: quick enter at -(63 + 235) = -298, login at 0 and register at 298.
        mQuickEnterButton.transform.localPosition = new Vector3(-(offsetX + ButtonWidth), 0, 0);
        mLoginButton.transform.localPosition = new Vector3(0, 0, 0);
        mRegisterButton.transform.localPosition = new Vector3(offsetX + ButtonWidth, 0, 0);
        mAccountLabel.gameObject.SetActive(true);
        // In this state the name is never empty, since GetAccountState checked it; the label then
        // shows the saved account.
        if (!string.IsNullOrEmpty(mUserName))
        {
            mAccountLabel.text = string.Format(ResStrData.GetString(ResStr_Index.ST_LOGIN_CURRENTACCOUNT), mUserName);
        }
    }

	private void OnQuickEnterButtonClick(GameObject button)
	{
        // The last argument is true for quick entry and false in login.
        LoginControl.currentControl.UserLogin(mUserName, mPassword, true);
	}

    private void OnLoginButtonClick(GameObject button)
    {
        // Works only on Android: it calls startLoginActivity on the current activity, and no
        // result comes back here.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("startLoginActivity");
    }
    
    private void OnRegisterButtonClick(GameObject button)
    {
		Debug.Log("点击注册！");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("startRegisterActivity");
    }
	
	public void login (string username)
	{
		Debug.Log("登录！");
        // The fixed SDK string takes the place quick enter gives to the saved password.
        LoginControl.currentControl.UserLogin(username, SDK, false);
	}
}
