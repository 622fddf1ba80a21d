/*
 * Server selection window with two tabs, all servers and recently used, each backed by a
 * ServerListUI. Start fills the all tab from the server manager and the recent tab with just the
 * last login server when it is found, and routes both lists' selections to OnServerSelectFinished.
 * ShowAll and ShowRecent mark the given server in both lists, switch tab and show the window.
 * Picking a server or closing reports through OnFinished and hides the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerUI : MonoBehaviour 
{
	/// <summary>
	/// 头文字标签
	/// </summary>
	public UILabel m_titleLabel;
		
	/// <summary>
	/// 关闭按钮
	/// </summary>
	public UIButton m_closeButton;
		
	/// <summary>
	/// 区服按钮
	/// </summary>
	public UIButton m_allButton;
	
	/// <summary>
	/// 区服列表
	/// </summary>
	public ServerListUI m_allListUI;

	/// <summary>
	/// 最近登陆按钮
	/// </summary>
	public UIButton m_recentButton;

	/// <summary>
	/// 最近登陆列表
	/// </summary>
	public ServerListUI m_recentListUI;
	
	/// <summary>
	/// 完成回调
	/// </summary>
	public GameObjDelegate OnFinished;
	
	/// <summary>
	/// 初始化
	/// </summary>
	void Start () 
	{
		m_titleLabel.text = "服务器列表";
		UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
		UIEventListener.Get(m_allButton.gameObject).onClick = OnAllButtonClick;
		UIEventListener.Get(m_recentButton.gameObject).onClick = OnRecentButtonClick;
		
		m_allListUI.serverList = ServerManager.Instance.serverList;
		m_allListUI.OnSelectFinished = OnServerSelectFinished;
		
		// The recent list holds at most one entry, and it stays empty when the last login server
		// isn't found.
		List<ServerInfo> recentListData = new List<ServerInfo>();        
        ServerInfo serverInfo = ServerManager.Instance.GetServerInfo(ServerManager.Instance.lastLoginServer);       
		
        if (serverInfo != null)
        {        	
        	recentListData.Add(serverInfo);     
        }   
        	     
		m_recentListUI.serverList = recentListData;
		m_recentListUI.OnSelectFinished = OnServerSelectFinished;
	}
	
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update () 
	{
	}
	
	/// <summary>
	/// 关闭按钮事件
	/// </summary>
	/// <param name="obj"></param>
	private void OnCloseButtonClick(GameObject obj)
	{
		// Close reports null instead of a server button, and the window hides only when a callback
		// is attached.
		if (OnFinished != null) 
		{ 
			OnFinished(null);
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 所有服务器事件
	/// </summary>
	/// <param name="obj"></param>
	private void OnAllButtonClick(GameObject obj)
	{
		// The tabs are exclusive: one list is shown and the other hidden.
		SetButtonState(m_allButton, true);
		SetButtonState(m_recentButton, false);
		m_allListUI.gameObject.SetActive(true);
		m_recentListUI.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 最近登陆服务器事件
	/// </summary>
	/// <param name="obj"></param>
	private void OnRecentButtonClick(GameObject obj)
	{
		SetButtonState(m_allButton, false);
		SetButtonState(m_recentButton, true);
		m_allListUI.gameObject.SetActive(false);
		m_recentListUI.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 标签改变状态
	/// </summary>
	/// <param name="isFoucs"></param>
	private void SetButtonState(UIButton button, bool isFoucs)
	{		
		if (isFoucs)
		{
            button.normalSprite = "UI_common_label-xuanzhong";
            button.hoverSprite = "UI_common_label-xuanzhong";
            button.pressedSprite = "UI_common_label-xuanzhong";
            button.disabledSprite = "UI_common_label-xuanzhong";
			// The label colour changes only when the button is active in the hierarchy; otherwise
			// only the sprites change. The selected colour is (36, 196, 254) out of 255.
			if (button.gameObject.activeInHierarchy)
			{
				button.GetComponentInChildren<UILabel>().color = new Color(36f/255, 196f/255, 254f/255, 255f/255);
			}
		}
		else
		{
            button.normalSprite = "UI_common_label-weixuanzhong";
            button.hoverSprite = "UI_common_label-weixuanzhong";
            button.pressedSprite = "UI_common_label-weixuanzhong";
            button.disabledSprite = "UI_common_label-weixuanzhong";		
			
			if (button.gameObject.activeInHierarchy)
			{
				// The unselected colour is (201, 255, 255) out of 255.
				button.GetComponentInChildren<UILabel>().color = new Color(201f/255, 1.0f, 1.0f, 1.0f);
			}
		}
	}
	
	/// <summary>
	/// 显示最近服务器窗口
	/// </summary>
	/// <param name="serverInfo"></param>
	public void ShowRecent(ServerInfo serverInfo)
	{
		// Both lists get the selection so either tab shows it; the tab switch runs before the
		// window itself is activated.
		m_allListUI.selectedServerInfo = serverInfo;
		m_recentListUI.selectedServerInfo = serverInfo;
		OnRecentButtonClick(null);
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 显示所有服务器窗口
	/// </summary>
	/// <param name="serverInfo"></param>
	public void ShowAll(ServerInfo serverInfo)
	{
		m_allListUI.selectedServerInfo = serverInfo;
		m_recentListUI.selectedServerInfo = serverInfo;
		OnAllButtonClick(null);
		
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 选择服务器完成
	/// </summary>
	/// <param name="obj"></param>
	private void OnServerSelectFinished(GameObject obj)
	{
		// Without a callback a pick neither reports nor closes the window.
		if (OnFinished != null) 
		{ 
			OnFinished(obj);
			gameObject.SetActive(false);
		}
	}
}
