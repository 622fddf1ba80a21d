/*
 * Plays the main camera's "shake" animation when the object starts, unless
 * CONFIG.IS_NOT_PAUSE_SKILL is set, and does not restart a clip already playing.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    private GameObject m_camera;

	// Use this for initialization
	void Start()
    {
        if (!CONFIG.IS_NOT_PAUSE_SKILL)
        {
            m_camera = Camera.main.gameObject;
            Shake();
        }
	}

    void Update()
    {

    }

    public void Shake()
    {
        if (!m_camera.animation.isPlaying)
        {
            m_camera.animation.Play("shake");
        }
    }
}
