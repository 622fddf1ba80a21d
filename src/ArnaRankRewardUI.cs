/*
 * Shows or hides the arena rank-reward panel by switching its own GameObject on or off.
 */
using UnityEngine;

public class ArnaRankRewardUI : MonoBehaviour {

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
