/*
 * Fills a player detail popup from a clicked chat message and offers actions on that player.
 * OpenUI copies the message's fields into the labels, hides the action buttons when the message is
 * the local player's own, shows the popup and keeps the message. SendChat and SendEmail read the
 * name from that kept message, so OpenUI must have run first. SendChat reuses the linked chat
 * window when there is one; otherwise it closes m_ui and opens the shared chat UI instead.
 */
using UnityEngine;

/// <summary>
/// 聊天的时候所显示的界面
/// </summary>
public class ChatInforUI : MonoBehaviour
{
    /// <summary>
    /// 玩家姓名
    /// </summary>
    public UILabel m_name;
    /// <summary>
    /// 玩家等级
    /// </summary>
    public UILabel m_level;
    /// <summary>
    /// 玩家战力值
    /// </summary>
    public UILabel m_power;
    /// <summary>
    /// 玩家坐标
    /// </summary>
    public UILabel m_position;
    /// <summary>
    /// 玩家军团
    /// </summary>
    public UILabel m_juntuan;
    /// <summary>
    /// 玩家VIP等级
    /// </summary>
    public UILabel m_vipLabel;
    /// <summary>
    /// 信息头像
    /// </summary>
    public UITexture m_headUrl;
    /// <summary>
    /// 军衔等级
    /// </summary>
    public UILabel m_militaryLebel;
    /// <summary>
    /// 军衔级别
    /// </summary>
    public UISprite m_militarySprite;
    /// <summary>
    /// 聊天窗口
    /// </summary>
    public ChatWindow m_chatWindow;
    /// <summary>
    /// 按钮
    /// </summary>
    public GameObject m_buttons;
    /// <summary>
    /// 头像
    /// </summary>
    public UITexture m_headImage;
	public ArmyGroupUI m_ui;
    /// <summary>
    /// 点击的聊天消息
    /// </summary>
    private ChatMessage m_message;

    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="message">打开的聊天内容信息</param>
    public void OpenUI(ChatMessage message)
    {
        // Fallback texts, used when the message carries no position or no legion value.
        string position = "未知";
        string juntuan = "无";
		
		m_name.text = string.Empty + message.m_name;
        string levelStr = "等级：";
        m_level.text = levelStr + message.m_level;
        string powerStr = "战力：";
        m_power.text = powerStr + Util.ConvertIntToKMGString(message.m_power);
		string pos = "坐标：";
		m_vipLabel.text = "VIP " + message.m_vipLevel;
        // A null position shows the fallback text; an empty string is not null, so it leaves the
        // value after the prefix blank.
        if (message.m_position != null)
        {
            m_position.text = pos + message.m_position;
        }
        else
        {
            m_position.text = pos + position;
        }
        string _juntuan = "军团：";
        if (message.m_juntuan != null)
        {
            m_juntuan.text = _juntuan + message.m_juntuan;
        }
        else
        {
            m_juntuan.text = _juntuan + juntuan;
        }
		m_headImage.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER, RES_TYPE.TEXTURE, "player/head/" + message.m_headUrl);
        string name = string.Empty;
		// In offline mode the local player's name is the fixed demo name, so messages sent under
		// that name count as the player's own.
		if(CONFIG.CLOSE_NET_WORK){
			name = "demo_player";
		}else
		{
			name = User.m_playerInfo.playerName;
		}
        // Buttons are hidden for the player's own messages and shown for anyone else's.
        if (name.Equals(message.m_name))
        {
            m_buttons.SetActive(false);
        }
        else
        {
            m_buttons.SetActive(true);
        }
        gameObject.SetActive(true);
        // Stored last; SendChat and SendEmail take the target name from this field.
        m_message = message;
    }
    /// <summary>
    /// 进行与该玩家的私聊
    /// </summary>
    public void SendChat()
    {
		
        // With no chat window linked, the current m_ui panel is closed and the shared ChatUI is
        // opened before it switches to the private chat with this player.
        if (m_chatWindow == null)
        {
			m_ui.CloseUI();
            ChatUI.s_self.OpenUI();
            ChatUI.s_self.m_chatWindow.GotoSomeOneChat(m_message.m_name);
        }
        else
        {
            m_chatWindow.GotoSomeOneChat(m_message.m_name);
        }
        // The popup closes on both paths, after the chat window has switched.
        CloseUI();
    }
    /// <summary>
    /// 进行邮件
    /// </summary>
	public void SendEmail()
	{
		// The popup closes before the mail form opens, addressed to the name kept by OpenUI.
		CloseUI();
		MessageControl.Instance.ShowMailSendUI(0, m_message.m_name);
	}
    /// <summary>
    /// 添加好友
    /// </summary>
    public void AddFirend()
    {
		CommonUIManager.Instance.m_messageTip.Show("提示","此功能暂未开启,敬请期待!");
    }
    /// <summary>
    /// 拉黑
    /// </summary>
    public void Pingbi()
    {
		CommonUIManager.Instance.m_messageTip.Show("提示","此功能暂未开启,敬请期待!");
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
	public void CloseUI ()
	{
		gameObject.SetActive(false);
	}
    void Start()
    {

    }

    void Update()
    {

    }

}
