/*
 * Waits the given time, plays the clip once on this object's audio source, and destroys the object
 * once the clip's length has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelaySound : MonoBehaviour {

    AudioClip m_audioClip;
    bool m_isPlay;

    public void PlaySound(AudioClip ad, float time) {
        m_audioClip = ad;
        StartCoroutine("StartPlay", time);
    }

	void Start () {
	
	}
	

	void Update () {
	
	}

    IEnumerator StartPlay(float time) {
        yield return new WaitForSeconds(time);
        PlaySound();
    }

    void PlaySound() {
        audio.PlayOneShot(m_audioClip);
        Destroy(gameObject, m_audioClip.length);
    }
}
