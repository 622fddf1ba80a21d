using UnityEngine;

public class SoundVolumeControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
	{
        if (audio != null && User.s_settingData != null)
		{
			// Applied once at Start; state 0 plays at the saved volume, and any other state mutes.
			if (User.s_settingData.m_soundState == 0)
			{
            	audio.volume = User.s_settingData.m_soundVolume;
			}
			else
			{
            	audio.volume = 0;
			}
        }
    }

    // Update is called once per frame
    void Update()
	{
    }
}
