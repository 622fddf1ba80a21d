/*
 * One join-request row. ShowData fills the labels and keeps the request. Permit and Reject send it
 * through the group screen's StartEditMember, and the shared callback removes the request from
 * User.s_armyGroupData.m_addDatas and rebuilds the list.
 */
using UnityEngine;

public class ApplyForItemUI : MonoBehaviour
{
	public UILabel m_name;
	public UILabel m_level;
	public UILabel m_battlePower;
	
	private ArmyGroupAddEnterData m_data;
	private AGAplyForListUI m_listUI;
	
	private string m_id;
	private bool m_isPermit;
	private int m_index;
	
	public void ShowData(ArmyGroupAddEnterData data ,AGAplyForListUI ui)
	{
		//此括号里面的内容为显示赋值
		m_name.text  = data.m_name;
		m_battlePower.text  = Util.ConvertIntToKMGString(data.m_battlepower);
		m_level.text = ""+data.m_rank;
		
		//此括号里面为停止引用
		m_data = data;
		m_listUI = ui;
		m_id = m_data.m_id;
	}
	
	public void Reject()
	{
		m_isPermit = false;
		// Sends operation code 5 with the applicant's id, with no capacity check.
		m_listUI.m_armyGroupUI.m_net.StartEditMember(m_data.m_id, 5, NetCallBack);
	}
	
	public void Permit()
	{
		// Accepting is allowed only while the group is below its member cap, for example 19 of 20;
		// at 20 of 20 only a notice is shown and nothing is sent.
		if(User.s_armyGroupData.m_number < User.s_armyGroupData.m_maxNumber)
		{
			m_isPermit = true;
			m_listUI.m_armyGroupUI.m_net.StartEditMember(m_data.m_id, 4, NetCallBack);
		}
		else {
			CommonUIManager.Instance.m_messageTip.Show("提示", "军团人物己满,请提示军团等级增加更多人数.");
		}
	}
	
	public void NetCallBack()
	{
		//向属性集合中删除 结构体
		User.s_armyGroupData.m_addDatas.Remove(m_data);
		
		// Destroys this component, which Unity defers to the end of the frame, then clears and
		// reopens the owning list.
		Destroy (this);
		m_listUI.ClearData();
		m_listUI.OpenUI();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
