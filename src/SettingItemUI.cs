/*
 * One settings row with a title and a slider switch. When the switch changes, Sound and Music rows
 * update User.s_settingData, apply it to the audio in the scene and save it; other types do
 * nothing.
 */
using UnityEngine;

public class SettingItemUI : MonoBehaviour
{
	public SettingType m_type;
	public UILabel m_titleLabel;
	public UISlider m_switch;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnVauleChange ()
	{
		if (m_type == SettingType.Sound) {
			// The state is the inverse of the switch truncated to int: switch 1 gives state 0,
			// switch 0 gives state 1, and 0.5 truncates to 0, giving state 1.
			User.s_settingData.m_soundState = 1 - (int)m_switch.value;
			
			User.s_settingData.m_soundVolume = 1;

			AudioListener audioObj = FindObjectOfType (typeof(AudioListener)) as AudioListener;
			
			if (audioObj != null) {
				Debug.Log ("AudioListener  obj name : " + audioObj.name + "SWITCH VALUE : "+ m_switch.value);
				// State 1 mutes the listener's audio and records volume 0; otherwise the audio
				// plays at the stored volume, which was just set to 1.
				if (User.s_settingData.m_soundState == 1) {
					Debug.Log ("AudioListener  CLOSE");
					audioObj.audio.volume = 0;
					User.s_settingData.m_soundVolume = 0;
				} else {
					Debug.Log ("AudioListener  OPEN");
					audioObj.audio.volume = User.s_settingData.m_soundVolume;
				}
			}
			
			User.s_settingData.SaveSetting ();
		} else if (m_type == SettingType.Music) {
			User.s_settingData.m_musicState = 1 - (int)m_switch.value;
			
			User.s_settingData.m_musicVolume = 1;

			// Background music is found by tag; state 1 stops it, and otherwise it is played.
			GameObject bgSoundObj = GameObject.FindWithTag ("BgSoundPlay");
			
			if (bgSoundObj != null) {
				if (User.s_settingData.m_musicState == 1) {
					bgSoundObj.audio.Stop ();
				} else {
					bgSoundObj.audio.Play ();
				}
			}
			
			User.s_settingData.SaveSetting ();
		}
	}
}
