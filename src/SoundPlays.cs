/*
 * Plays clips from an inspector-filled array by index through the object's AudioSource, which
 * Start fetches first.
 */
using UnityEngine;

public class SoundPlays : MonoBehaviour
{
    public AudioClip[] m_sounds;
    private AudioSource m_audio;

    public void PlaySound(int index)
    {
        m_audio.PlayOneShot(m_sounds[index]);
    }

    public void StopSound()
    {
        m_audio.Stop();
    }

    private void Start()
    {
        m_audio = audio;
    }
}
