/*
 * Lays out server entries as a grid of buttons on a scroll background and tracks which one is
 * highlighted. Start caches the background and builds the grid once. Before Start the serverList
 * and selectedServerInfo setters only store their value; after it, they rebuild the grid or
 * reselect. Clicking an entry moves the highlight and reports the button through OnSelectFinished,
 * while pressing only moves the highlight.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerListUI : MonoBehaviour 
{	
	/// <summary>
	/// 行和行的间隔
	/// </summary>
	private const int KYSpacing = 130;
	
	/// <summary>
	/// 列和列的间隔
	/// </summary>
	private const int KXSpacing = 185;
		
	/// <summary>
	/// 服务器储存对象
	/// </summary>
	public GameObject m_serverItemFab;
	
	/// <summary>
	/// 滚动背景图
	/// </summary>
	public GameObject m_scrollBackground;
	
	/// <summary>
	/// 服务器列表视图
	/// </summary>
	public UIScrollView mServerListView;

	/// <summary>
	/// 选择完毕回调
	/// </summary>
	public GameObjDelegate OnSelectFinished;
	
	/// <summary>
	/// 选中的服务器
	/// </summary>
	private GameObject mSelectServer;
	
	/// <summary>
	/// 最后登陆的服务器
	/// </summary>
	private ServerInfo mSelectedServerInfo;
	
	/// <summary>
	/// 服务器页面容器
	/// </summary>
	private Transform mScrollTransform;
	
	/// <summary>
	/// 服务器列表数据
	/// </summary>
	private List<ServerInfo> mServerList;
	
	/// <summary>
	/// 是否开始
	/// </summary>
	private bool mStarted;

	/// <summary>
	/// 初始化
	/// </summary>
	void Start () 
	{
		// The guard keeps the grid from being built a second time by Start.
		if (!mStarted)
		{
			mScrollTransform = m_scrollBackground.transform;
			CreateServerList();
			mStarted = true;
		}
	}
	
	/// <summary>
	/// 获取/设置选中区服信息
	/// </summary>
	public ServerInfo selectedServerInfo
	{
		get{return mSelectedServerInfo;}
		set
		{
			mSelectedServerInfo = value;
			// Before Start the value is only stored; CreateServerList applies it while building
			// the grid.
			if (mStarted)
			{
				ChangeSelectedServerInfo();
			}
		}
	}
	
	/// <summary>
	/// 获取/设置服务器列表
	/// </summary>
	public List<ServerInfo> serverList
	{
		set
		{
			mServerList = value;
			if (mStarted)
			{
				CreateServerList();
			}
		}
	}
	
	/// <summary>
	/// 服务器选择按钮单击事件
	/// </summary>
	/// <param name="button"></param>
	private void OnServerButtonClick(GameObject button)
	{
		// Only one entry stays highlighted: the previous one is cleared before the new one is set.
		if (mSelectServer != null)
		{
			mSelectServer.GetComponent<ServerItemUI>().selected = false;
		}

		ServerItemUI  server = button.GetComponent<ServerItemUI>();
		server.selected = true;
		mSelectServer = button;
		// The callback is optional; the highlight moves either way.
		if (OnSelectFinished != null) 
		{ 
			OnSelectFinished(button);
		}
	}
	
	/// <summary>
	/// 服务器按钮按下事件
	/// </summary>
	/// <param name="button"></param>
	/// <param name="state"></param>
	private void OnServerButtonPress(GameObject button, bool state)
	{
		// The state argument is ignored, so both the press and the release of a touch move the
		// highlight.
		if (mSelectServer != null)
		{
			mSelectServer.GetComponent<ServerItemUI>().selected = false;
		}

		ServerItemUI server = button.GetComponent<ServerItemUI>();
		server.selected = true;
		mSelectServer = button;
	}
	
	/// <summary>
	/// 创建服务器列表
	/// </summary>
	private void CreateServerList()
	{
		if (mServerList != null) 
		{
			float xPos = 0;
			float yPos = 0;
			for (int i = 0; i < mServerList.Count; ++i)
			{
				// Four entries per row: indexes 0 to 3 sit at x 0, 185, 370 and 555 with y 0, and
				// index 4 starts a new row at x 0, y -130.
				if (i != 0 && i % 4 == 0)
				{
					xPos = 0;
					yPos -= KYSpacing;
				}
			
				GameObject serverButton = NGUITools.AddChild(m_scrollBackground, m_serverItemFab);
				serverButton.transform.localPosition = new Vector3(xPos, yPos, 0);
				// Each entry gets this scroll view in its UIDragScrollView so that dragging an
				// entry scrolls the list.
				serverButton.GetComponent<UIDragScrollView>().scrollView = mServerListView;
				
				ServerItemUI itemUI = serverButton.GetComponent<ServerItemUI>();
				itemUI.serverInfo = mServerList[i];
				// With no selected server set, entries keep their default highlight state.
				if (mSelectedServerInfo != null)
				{
					if (itemUI.serverInfo.serverId == mSelectedServerInfo.serverId)
					{
						// The matching entry is highlighted through the press handler, so
						// OnSelectFinished is not raised while the grid is built.
						OnServerButtonPress(serverButton, true);
					}
					else
					{
						itemUI.selected = false;
					}
				}

				UIEventListener.Get(serverButton).onClick = OnServerButtonClick;
				UIEventListener.Get(serverButton).onPress = OnServerButtonPress;
				xPos += KXSpacing;
			}
		}
	}
	
	/// <summary>
	/// 设置最后登陆的服务器
	/// </summary>
	private void ChangeSelectedServerInfo()
	{
		// Every child of the background must carry a ServerItemUI with server info; only the
		// matching entry is highlighted here, and OnServerButtonPress clears the previous one.
		for (int i = 0; i < mScrollTransform.childCount; ++i)
		{
			GameObject obj =  mScrollTransform.GetChild(i).gameObject;
			ServerItemUI server = obj.GetComponent<ServerItemUI>();
			if (mSelectedServerInfo != null && server.serverInfo.serverId == mSelectedServerInfo.serverId)
			{
				OnServerButtonPress(obj, true);
			}
		}
	}
}
