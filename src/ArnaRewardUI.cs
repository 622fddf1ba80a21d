/*
 * Two-tab arena reward window that switches between a score panel and a rank panel. Opening it
 * always starts on the score tab.
 */
using UnityEngine;

public class ArnaRewardUI : MonoBehaviour {

    public ArnaRankRewardUI m_rankUI;
    public ArnaScoreUI m_scoreUI;
    public UIToggle m_toggle1;
    public UIToggle m_toggle2;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OpenUI()
    {
        ShowScoreUI();
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        // Both child panels are closed before the window hides, so neither is left active while
        // the window is reopened.
        m_rankUI.CloseUI();
        m_scoreUI.CloseUI();
        this.gameObject.SetActive(false);
    }

    public void ShowRankUI()
    {

        // The toggles are set by hand so the highlighted tab follows whichever panel is shown.
        m_toggle1.value = false;
        m_toggle2.value = true;
        m_rankUI.OpenUI();
        m_scoreUI.CloseUI();
    }

    public void ShowScoreUI()
    {
        m_toggle1.value = true;
        m_toggle2.value = false;
        m_scoreUI.OpenUI();
        m_rankUI.CloseUI();
    }
}
