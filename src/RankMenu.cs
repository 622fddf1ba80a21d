/*
 * Switches between the power, level and honor boards, keeping one open at a time. CloseUI clears
 * all three first, which resets their counts so each board fetches again the next time it opens.
 */
using UnityEngine;

public class RankMenu : MonoBehaviour {

	public RankListUI m_powerList;
	public RankListUI m_levelList;
	public RankListUI m_rongyvList;
	public RankNet m_net;
	public RankNet m_rankNet;
	
	public void ShowPowerList()
	{
		m_levelList.CloseUI();
		m_rongyvList.CloseUI();
		m_powerList.OpenUI();
	}

	public void ShowLevelList()
	{
		m_levelList.OpenUI();
		m_rongyvList.CloseUI();
		m_powerList.CloseUI();
	}

	public void ShowRongyvList()
	{
		m_levelList.CloseUI();
		m_rongyvList.OpenUI();
		m_powerList.CloseUI();
	}

	public void OpenUI()
	{
		gameObject.SetActive(true);
		// Opening always starts on the power board.
		ShowPowerList();
	}
	
	public void CloseUI()
	{
		m_levelList.ClearData();
		m_rongyvList.ClearData();
		m_powerList.ClearData();
		m_levelList.CloseUI();
		m_rongyvList.CloseUI();
		m_powerList.CloseUI();


		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
