using UnityEngine;

/// <summary>
/// One cell in the server grid. Values set before Start are stored and only drawn when Start runs.
/// </summary>
public class ServerItemUI : MonoBehaviour 
{
	/// <summary>
	/// 绿色
	/// </summary>
	public const string KDotGreen = "UI_login_icon_liuchang";
	
	/// <summary>
	/// 蓝色
	/// </summary>
	public const string KDotBlue = "UI_login_icon_liuchang";
	
	/// <summary>
	/// 橙色
	/// </summary>
	public const string KDotOrange = "UI_login_icon_fangmang";
			
	/// <summary>
	/// 红色
	/// </summary>
	public const string KDotRed = "UI_login_icon_fangmang";
	
    /// <summary>
    /// 新
    /// </summary>
    public const string KDotNew = "UI_login_icon_new";

	/// <summary>
	/// 状态
	/// </summary>
	public UISprite m_stateSprite;
	
	/// <summary>
	/// 名称
	/// </summary>
	public UILabel m_nameLabel;
	
	/// <summary>
	/// 服务器数据
	/// </summary>
	private ServerInfo mServerInfo;
	
	/// <summary>
	/// 选中图片
	/// </summary>
	public GameObject mSelectImage;
	
	/// <summary>
	/// 是否被选中
	/// </summary>
	private bool mSelected;
	
	/// <summary>
	/// 是否开始
	/// </summary>
	private bool mStarted;

	/// <summary>
	/// 初始化
	/// </summary>
	private void Start()
	{
		// The guard lets a property setter know whether widgets can be touched yet. Setters before
		// Start only store the value.
		if (!mStarted)
		{		
			UpdateContent();
			mStarted = true;
		}
	}
	
	/// <summary>
	/// 设置服务器信息
	/// </summary>
	public ServerInfo serverInfo
	{
		get{return mServerInfo;}
		set
		{
			mServerInfo = value;
			if (mStarted)
			{
				UpdateContent();
			}
		}
	}
	
	/// <summary>
	/// 设置服务器是否被选中
	/// </summary>
	public bool selected
	{
		get{return mSelected;}
		set
		{
			mSelected = value;
			if (mStarted)
			{
				mSelectImage.SetActive(mSelected);
			}
		}
	}
	
	/// <summary>
	/// 更新内容
	/// </summary>
	private void UpdateContent()
	{
		if (mServerInfo != null)
		{
			m_nameLabel.text = mServerInfo.serverName;
			mSelectImage.SetActive(mSelected);
			
			if (mServerInfo.state == ServerState.Filled)
			{
				m_stateSprite.spriteName = KDotRed;
			}
			else if (mServerInfo.state == ServerState.Crowded)
			{
				m_stateSprite.spriteName = KDotOrange;
			}
			else if (mServerInfo.state == ServerState.General)
			{
				m_stateSprite.spriteName = KDotBlue;
			}
			else if (mServerInfo.state == ServerState.Fine)
			{
				m_stateSprite.spriteName = KDotGreen;
			}
            else if (mServerInfo.state == ServerState.New)
            {
                m_stateSprite.spriteName = KDotNew;
            }
		}
	}
}
