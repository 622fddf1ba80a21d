/*
 * The main options panel, wiring clicks for the server list, account change, game settings, gift
 * and close. Changing account, or picking a server, tears down the network through
 * CommonNetwork.DestorySelf and loads the Start scene. Game settings and close switch panels
 * through SettingControl.
 */
using UnityEngine;

public class SettingUI : MonoBehaviour
{
	public UILabel m_titleLabel;
	public UIButton m_closeButton;

	public GameObject m_serverListObj;
	public GameObject m_changeAccountObj;
	public GameObject m_gameSettingObj;
	public GameObject m_giftObj;

	// Use this for initialization
	void Start ()
	{
		m_titleLabel.text = "选项";
		UIEventListener.Get (m_closeButton.gameObject).onClick = OnCloseButtonClick;
		UIEventListener.Get (m_serverListObj).onClick = OnServerListClick;
		UIEventListener.Get (m_changeAccountObj).onClick = OnChangeAccountClick;
		UIEventListener.Get (m_gameSettingObj).onClick = OnGameSettingClick;
		UIEventListener.Get (m_giftObj).onClick = OnGiftClick;
	}

	void OnServerListClick (GameObject obj)
	{
		ServerUI serversUI = MenuUIControl.Instance.ShowServer (null);
		// The server panel calls OnSelectServerFinish when done, passing the chosen row or null.
		serversUI.OnFinished = OnSelectServerFinish;
	}

	void OnChangeAccountClick (GameObject obj)
	{
		AccountExit ();
		Application.LoadLevel ("Start");
	}

	void OnGameSettingClick (GameObject obj)
	{
		SettingControl.Instance.SetControlState (SettingControl.ControlState.GameSetting);
	}

	void OnGiftClick (GameObject obj)
	{

	}

	void OnCloseButtonClick (GameObject obj)
	{
		SettingControl.Instance.SetControlState (SettingControl.ControlState.Exit);
	}

	void OnSelectServerFinish (GameObject obj)
	{
		// Null means no server was picked, so the account and scene stay as they are.
		if (obj != null) {
			AccountExit ();
			
			// The chosen row's ServerItemUI supplies the server, which is stored on ServerManager
			// before the scene load.
			ServerManager.Instance.m_selectedServerInfo = obj.GetComponent <ServerItemUI> ().serverInfo;
			Application.LoadLevel ("Start");
		}
	}

	void AccountExit ()
	{
		CommonNetwork.GetInstance ().DestorySelf ();
	}
}
