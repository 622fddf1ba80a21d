/*
 * Applies the saved music setting to this object's AudioSource once, in Awake: state 0 uses the
 * stored volume and any other state mutes it. Later changes to the setting are not applied here.
 */
using UnityEngine;

public class MusicVolumeControl : MonoBehaviour
{
    void Awake()
    {
        if (User.s_settingData != null && this.audio != null)
        {
            if (User.s_settingData.m_musicState == 0)
            {
                this.audio.volume = User.s_settingData.m_musicVolume;
            }
            else
            {
                this.audio.volume = 0;
            }
        }
    }
}
