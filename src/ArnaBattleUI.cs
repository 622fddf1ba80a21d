/*
 * Drives the arena challenge screen. Opening it chains a rank-data request and a report-data
 * request through ArnaMenu's shared network object, and ShowUI then fills the opponent rows and
 * counters from m_selfData and m_listData. While the cooldown label is visible, Update counts down
 * to m_cdTime and calls RemoveNetBack at zero. A paid speed-up reaches that same reset through a
 * confirm dialog and a network call.
 */
using UnityEngine;

public class ArnaBattleUI : MonoBehaviour {
	
	public RankListItemUI[] m_list;
	
	public RankMemberData m_selfData;
	public UILabel m_battleNumberLabel;
	public UILabel m_owinLabel;
	public UILabel m_lastRank;
	
	public RankMemberData[] m_listData;
	public BattleRecordUI m_recordUI;
	
	public UILabel m_timeLabel;
	public UILabel m_recordNumberLabel;
	
	public UIToggle m_toggle1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_timeLabel.gameObject.activeSelf) {
			// GetLengTime gives the time left until m_cdTime. Once it is zero or below, the
			// cooldown is cleared locally without any network call.
			long temp = ServerTimeUtil.GetInstance().GetLengTime(m_selfData.m_cdTime);
			this.m_timeLabel.text = Util.ConvertIntToHMSString((int)temp);
			if (temp <= 0) {
				RemoveNetBack();
			}
		}
	}
	
	public void OpenUI(){
		this.gameObject.SetActive(true);
		m_toggle1.value = false;
		if(ArnaMenu.IS_CLOSE_NETWORK == false){
			this.UpdateList();
		}
	}
	
	public void CloseUI(){
		
		m_recordUI.CloseUI();
		this.gameObject.SetActive(false);
	}
	public void UpdateList(){
		// The list data arrives first and its callback requests the report data. Only that second
		// callback draws the screen.
		ArnaMenu.s_instace.m_net.StartGetData(GetRecordData);
	}
	public void GetRecordData(){
		ArnaMenu.s_instace.m_net.StartGetReportData(ShowUI);
	}
	public void ShowUI(){
		// The daily challenge limit is 5, shown as left over limit.
		this.m_battleNumberLabel.text = m_selfData.m_daynum+"/5";
		this.m_owinLabel.text = m_selfData.m_onwin+"";
		this.m_lastRank.text = m_selfData.m_lastRank+"";
		
		for(int i=0;i<m_listData.Length;i++){
			m_list[i].ShowData(m_listData[i],RankListUI.RANK_TYPE.JJC_LIST);
			m_list[i].gameObject.SetActive(true);
		}
		
		if(User.m_userMailData.m_jjcRecordLogUnReadCount > 0){
			this.m_recordNumberLabel.text  = ""+User.m_userMailData.m_jjcRecordLogUnReadCount;
			this.m_recordNumberLabel.transform.parent.gameObject.SetActive(true);
		}
		
		// A positive m_cdTime means a cooldown is running, so the countdown label appears and
		// every row's battle button is disabled until it ends.
		if(m_selfData.m_cdTime > 0){
			long temp = ServerTimeUtil.GetInstance().GetLengTime(m_selfData.m_cdTime);
			this.m_timeLabel.text = Util.ConvertIntToHMSString((int)temp);
			this.m_timeLabel.gameObject.SetActive(true);
			for(int i=0;i<m_list.Length;i++){
				RankListItemUI item = m_list[i];
				item.SetBattleButton(false);
			}
		}else{
			for(int i=0;i<m_list.Length;i++){
				RankListItemUI item = m_list[i];
				item.SetBattleButton(true);
			}
		}
	}
	public void StartBattle(int index){
		// m_daynum counts the challenges left today.
		if (m_selfData.m_daynum > 0) {
			string uid = m_listData[index].m_uid;	
			BattleData.GetInstance().SetPvpBattle(uid);
			BattleData.GetInstance().StartBattle(StartBattleCallBack);
		} else {
			CommonUIManager.Instance.m_messageTip.Show("提示","您今日挑战次数己满.");
		}
	}
	
	public void StartBattleCallBack(int result){
		if(result == 0){
			// The local count drops only when the result is 0, so a failed start leaves the
			// remaining challenges unchanged.
			m_selfData.m_daynum -= 1;
			GameControl.GetInstance().SetState((int)GameControl.STATE.BATTLE);
		}
	}
	
	public void ShowBattleRecordUI(){
		this.gameObject.SetActive(false);
		this.m_recordUI.OpenUI();
	}
	
	public void RemoveCdTime(){
		// The speed-up price is fixed at 30. The confirm handler is set before Show so that
		// confirming goes to StartRemoveCdTime.
		int num = 30;
		if(User.m_resource.gold.currentValue >= num){
			string temp = "您将要花费{0}钻石加速吗?";
			temp = string.Format(temp,num+"");
			CommonUIManager.Instance.m_messageTip.onConfirm  = StartRemoveCdTime;
			
			CommonUIManager.Instance.m_messageTip.Show("提示",temp,"确定","取消",true);
		}else{
			CommonUIManager.Instance.m_messageTip.Show("提示","您的钻石不够.");
		}
	}
	
	public void StartRemoveCdTime(){
		ArnaMenu.s_instace.m_net.StartRemoveCd(RemoveNetBack);
	}
	
	public void RemoveNetBack(){
		m_selfData.m_cdTime = 0;
		m_timeLabel.gameObject.SetActive(false);
		for(int i=0;i<m_list.Length;i++){
			RankListItemUI item = m_list[i];
			item.SetBattleButton(true);
		}
	}
}
