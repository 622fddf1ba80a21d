/*
 * Holds the device-wide sound and music on/off states and volumes, stored as text under global
 * config keys through FileManager. Init sets the defaults (states 0, volumes 1.0) and then calls
 * LoadSetting, so any stored values replace those defaults. SaveSetting writes the values back.
 */
using UnityEngine;

public class ConfigSettingData {
	public  int m_soundState;
	public  int m_musicState;
	public  int m_langage;
	public float m_musicVolume;
	public float m_soundVolume;

	public void Init(){
		m_soundState = 0;
		m_musicState = 0;
		m_langage = 0;
		m_musicVolume = 1.0f;
		m_soundVolume = 1.0f;

		LoadSetting();
	}

	public void SaveSetting(){
		FileManager.SetGlobalConfig("" +  m_soundState,"SoundOnOff");
		FileManager.SetGlobalConfig("" +  m_musicState,"MusicOnOff");
		FileManager.SetGlobalConfig("" +  m_musicVolume,"MusicVolume");
		FileManager.SetGlobalConfig("" +  m_soundVolume,"SoundVolume");
	}

	public void LoadSetting(){
		string soundOnOff = FileManager.GetGlobalConfig("SoundOnOff");
		// The "SoundOnOff" key alone decides whether anything loads. Once it exists, the other
		// three keys must also hold numbers that int.Parse and float.Parse accept, or those calls
		// throw.
		if(soundOnOff != null)
		{
			string musicOnOff = FileManager.GetGlobalConfig("MusicOnOff");
			string musicVolume = FileManager.GetGlobalConfig("MusicVolume");
			string soundVolume = FileManager.GetGlobalConfig("SoundVolume");

			m_soundState = int.Parse(soundOnOff);
			m_musicState = int.Parse(musicOnOff);

			m_musicVolume = float.Parse(musicVolume);
			m_soundVolume = float.Parse(soundVolume);
		}
	}
}
