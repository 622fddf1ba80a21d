/*
 * Hosts the arena tabs: the battle list, the power ranking and the reward panel. Awake publishes
 * the instance through s_instace so child panels can reach the shared m_net. ShowSetArmy forces
 * the first toggle on and makes sure the battle list is open, then opens the defence setup from
 * MenuUIControl on top of it.
 */
using UnityEngine;

public class ArnaMenu : MonoBehaviour {
	
	public ArnaBattleUI m_battleUI;
	
	public RankListUI m_powerList;
	
	public ArnaRewardUI m_rewardUI;
	
	public ArnaNet m_net;
	
	public UIToggle m_toggle1;
	public UIToggle m_toggle2;
	public UIToggle m_toggle3;
	public UIToggle m_toggle4;
	public static ArnaMenu s_instace = null;

    public static bool IS_CLOSE_NETWORK = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void ShowBattleList(){
		this.m_toggle1.value = true;
		this.m_toggle2.value = false;
		this.m_toggle3.value = false;
		this.m_toggle4.value = false;
		this.m_battleUI.OpenUI();
		this.m_powerList.CloseUI();
		this.m_rewardUI.CloseUI();
	}
	
	public void ShowSetArmy()
	{
		this.m_toggle1.value = true;
		this.m_toggle2.value = false;
		this.m_toggle3.value = false;
		this.m_toggle4.value = false;

		this.m_powerList.CloseUI();
		this.m_rewardUI.CloseUI();

		if (!m_battleUI.gameObject.activeSelf)
		{
			this.ShowBattleList();
		}
		MenuUIControl.Instance.ShowPVPFieldDefendUI(TabType.Tab1);
	}
	
	public void ShowRankList(){
		this.m_battleUI.CloseUI();
		this.m_powerList.OpenUI();
		this.m_rewardUI.CloseUI();
	}
	
	public void ShowRewardUI(){
		this.m_battleUI.CloseUI();
		this.m_powerList.CloseUI();
		this.m_rewardUI.OpenUI();
	}
	
	public void OpenUI(){
		this.gameObject.SetActive(true);
		// Child 0 holds the visible content. CloseUI hides only that child and leaves this object
		// active, clearing the ranking data as it goes.
		this.transform.GetChild(0).gameObject.SetActive(true);
		this.ShowBattleList();
	}
	
	public void CloseUI(){
		m_battleUI.CloseUI();
		this.m_powerList.ClearData();
		m_powerList.CloseUI();
		this.transform.GetChild(0).gameObject.SetActive(false);
	}
	private bool m_isFirst;
	void Awake(){
		s_instace = this;
		this.m_isFirst = true;
	}
	private void Destroy(){
		s_instace = null;
	}
}
