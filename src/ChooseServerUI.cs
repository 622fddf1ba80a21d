/*
 * Shows the chosen server in a server item and routes clicks to the login controller. Clicking the
 * item opens the server list state, and the enter button starts passport login. A server assigned
 * before Start is held in the field and pushed to the item when Start runs. Later assignments are
 * pushed to the item right away.
 */
using UnityEngine;

public class ChooseServerUI : MonoBehaviour 
{
    public UIButton m_enterGameButton;
    public ServerItemUI m_serverItem;

    private ServerInfo mSelectedServerInfo;
    private bool mStarted = false;
	// Use this for initialization
	void Start() 
	{
        if (!mStarted)
        {
		    UIEventListener.Get(m_enterGameButton.gameObject).onClick =  OnEnterGameButtonClick;
            UIEventListener.Get(m_serverItem.gameObject).onClick = OnChooseServerButtonClick;
            if(mSelectedServerInfo!=null)
                m_serverItem.serverInfo = mSelectedServerInfo;
            mStarted = true;
        }
	}

    public ServerInfo selectedServerInfo
    {
        get { return mSelectedServerInfo; }
        set 
        {
            mSelectedServerInfo = value;
            // The server URL is set on every assignment, even before Start, and the value is
            // passed on even when null. Only the item display waits until Start has run.
            NetworkUtil.SetServerUrl(ServerManager.Instance.GetServerURl(mSelectedServerInfo));

            if (mStarted&&mSelectedServerInfo!=null)
            {
                m_serverItem.serverInfo = mSelectedServerInfo;
            }
        }
    }

    public void OnEnterGameButtonClick(GameObject button)
    {	
        LoginControl.currentControl.PassportLogin();
    }
	public void OnChooseServerButtonClick(GameObject button)
	{	
        LoginControl.currentControl.SetState(LoginControl.LoginState.ServerList);
    }
}
