/*
 * A singleton switcher between the main options panel and the game settings panel. SetControlState
 * hides both and then shows the one the state names, while Exit leaves both hidden. The instance
 * is set in Awake, so Instance is null until this object's Awake has run.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour
{
	public enum ControlState
	{
		Setting,
		GameSetting,
		Exit
	}

	public SettingUI m_settingUI;
	public GameSettingUI m_gameSettingUI;
	
	private static SettingControl s_instance;


	// Use this for initialization
	void Awake ()
	{
		s_instance = this;
	}
	
	void Start ()
	{
	
	}

	public static SettingControl Instance {
		get{ return s_instance; }
	}

	public void SetControlState (ControlState state)
	{
		m_settingUI.gameObject.SetActive (false);
		m_gameSettingUI.gameObject.SetActive (false);
		switch (state) {
		case ControlState.Setting:
			m_settingUI.gameObject.SetActive (true);
			break;
		case ControlState.GameSetting:
			m_gameSettingUI.gameObject.SetActive (true);
			break;
		case ControlState.Exit:
			break;
		}
	}

	public void ShowSetting ()
	{
		SetControlState (ControlState.Setting);
	}
}
