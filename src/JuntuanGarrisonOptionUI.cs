/*
 * Lets the player pick one of three automatic garrison settings, numbered 1 to 3, and sends the
 * choice to the server. Init copies the stored setting from User.m_userTaskExecuteData into the
 * toggles. Each toggle click sends its number, and the server's reply triggers RefreshUI. That
 * reads the stored setting again, so the toggles end up matching what was saved.
 */
using UnityEngine;
using LitJson;

public class JuntuanGarrisonOptionUI : MonoBehaviour 
{	
	public CommonBgUI m_CommonBgUI;
	
	public UIToggle m_ToggleItem1;
	public UIToggle m_ToggleItem2;
	public UIToggle m_ToggleItem3;
	
	public UILabel m_LabelItem1;
	public UILabel m_LabelItem2;
	public UILabel m_LabelItem3;
	
	public UILabel m_LabelInfomation;
	
	private bool _isStart;
	/// <summary>
	/// Starts at 1, but Init always overwrites it with the stored setting.
	/// </summary>
	private int _garrisonOption = 1;
	
	public void InitData()
	{
		ShowUI();
		Init();
		_isStart = true;
		
		UIEventListener.Get(this.m_CommonBgUI.m_CloseObj).onClick = OnCloseButtonClick;
		UIEventListener listenerItem1 = UIEventListener.Get(m_ToggleItem1.gameObject);
		listenerItem1.onClick = OnToggleClick;
		// The parameter carries the option number, which OnToggleClick reads back from the clicked
		// object's listener.
		listenerItem1.parameter = 1;
		
		UIEventListener listenerItem2 = UIEventListener.Get(m_ToggleItem2.gameObject);
		listenerItem2.onClick = OnToggleClick;
		listenerItem2.parameter = 2;
		
		UIEventListener listenerItem3 = UIEventListener.Get(m_ToggleItem3.gameObject);
		listenerItem3.onClick = OnToggleClick;
		listenerItem3.parameter = 3;
	}
	
	public void RefreshUI()
	{
		if(_isStart && this.gameObject.activeSelf)
		{
			Init();
		}
	}

	private void Init()
	{		
		_garrisonOption=User.m_userTaskExecuteData.m_GarrisonSetting;
		SetToggleItemStatus(_garrisonOption);
		
		m_LabelItem1.text = "不自动接受驻防部队";
		m_LabelItem2.text = "接受最新驻防部队";
		m_LabelItem3.text = "战力高部队优先驻防";
		m_LabelInfomation.text = "说明：\n您可以选择一种当前的驻防状态。\n未登录游戏时，此设定依然生效。";
	}
	
	private void SetToggleItemStatus(int index)
	{
		// A setting outside 1 to 3 leaves all three toggles off.
		m_ToggleItem1.Set(index == 1);
		m_ToggleItem2.Set(index == 2);
		m_ToggleItem3.Set(index == 3);
	}
	
	private void OnToggleClick(GameObject gobj)
	{
		UIEventListener listener = UIEventListener.Get(gobj);
		SendGarrisonOption((int)listener.parameter);
	}
	
	private void OnCloseButtonClick(GameObject gobj)
	{
		CloseUI();
	}
	
	public void ShowUI()
	{
		NGUITools.SetActive(gameObject,true);
	}
	
	public void CloseUI()
	{
		NGUITools.SetActive(gameObject,false);
	}
	
	#region send message
	
	void SendGarrisonOption(int type)
	{
		// Assigned rather than added, so only the latest handler is kept on the shared
		// TaskArmyNet.
		NetManager.Instance.TaskArmyNet.onGarrisonOption = OnSendGarrisonCallBack;
		NetManager.Instance.TaskArmyNet.RequestGarrionOption(type);
	}
	
	void OnSendGarrisonCallBack()
	{
		RefreshUI();
	}
	
	#endregion
	
}
