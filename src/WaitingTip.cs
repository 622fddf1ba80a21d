/*
 * A waiting overlay shown through BaseTip whose content appears after m_waitSeconds, or at once
 * when that value is zero or less.
 */
using UnityEngine;
using System.Collections;

public class WaitingTip : BaseTip 
{
    public GameObject m_lockCollider;
    public GameObject m_waitingContent;
    public float m_waitSeconds;

    private string mWaitingText;
	private bool mStarted;

	// Use this for initialization
	void Start () 
	{
		if(!mStarted)
		{

			mStarted = true;
		}
	}
	public string waitingText
	{
		get
		{
			return mWaitingText;
		}
		set
		{
			mWaitingText = value;
		}
	}

	public void Show()
	{
		ShowBase();
		if (m_waitSeconds > 0)
		{
            m_waitingContent.SetActive(false);
            // Started by name so that Close can stop it by the same name.
            StartCoroutine("WaitShowContent", m_waitSeconds);
		}
		else
		{
            m_waitingContent.SetActive(true);
		}
	}

	private IEnumerator WaitShowContent(float time)
	{
		yield return new WaitForSeconds(time);
        m_waitingContent.SetActive(true);
	}

	public void Show(string text)
	{
		waitingText = text;
		Show ();
	}

	public void Close()
	{
		// Stops a pending reveal so the content does not appear after the tip has closed.
		StopCoroutine("WaitShowContent");
		CloseBase();
	}

}
