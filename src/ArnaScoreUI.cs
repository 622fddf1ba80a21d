/*
 * Arena score panel with a score label and a list of reward items; it only switches its own
 * visibility.
 */
using UnityEngine;

public class ArnaScoreUI : MonoBehaviour {

    public UILabel m_scoreLabel;
    public ArnaScoreItemUI[] m_list;
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OpenUI()
    {
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }
}
