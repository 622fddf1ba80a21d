/*
 * Every message passed to AddMessage is added to m_messages and forwarded to the chat window's
 * channel containers, and a message flagged as last of its batch is also shown on the main-screen
 * label with its channel color. s_self is a static handle set in Awake and cleared in OnDestroy,
 * so other scripts reach the live instance through it. The open button opens the window, and
 * AddMessageOK clears the window's input after a send succeeds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 聊天界面：主界面上显示最新一条信息，点开是聊天窗口。ChatNet收到的信息都放在这里。
/// </summary>
public class ChatUI : MonoBehaviour
{
    public static ChatUI s_self;
    /// <summary>
    /// 聊天窗口
    /// </summary>
    public ChatWindow m_chatWindow;
    /// <summary>
    /// 主界面上的最新信息
    /// </summary>
    public UILabel m_lastMessageLabel;
    /// <summary>
    /// 主界面上打开聊天窗口的按钮
    /// </summary>
    public UIButton m_openButton;
    /// <summary>
    /// 收到的聊天信息
    /// </summary>
    public List<ChatMessage> m_messages = new List<ChatMessage>();

    void Awake()
    {
        // Set in Awake, so the handle exists before any Start runs.
        s_self = this;
    }

    void Start()
    {
        UIEventListener.Get(m_openButton.gameObject).onClick = OnOpenButtonClick;
    }

    void OnDestroy()
    {
        // Cleared here so s_self never refers to a destroyed component.
        s_self = null;
    }

    /// <summary>
    /// 打开聊天窗口
    /// </summary>
    public void OpenUI()
    {
        m_chatWindow.OpenUI();
    }

    public void CloseUI()
    {
        m_chatWindow.CloseUI();
    }

    /// <summary>
    /// 添加一条聊天信息
    /// </summary>
    /// <param name="message">聊天信息</param>
    /// <param name="isLast">是否这一批的最后一条，是的话在主界面显示它</param>
    public void AddMessage(ChatMessage message, bool isLast)
    {
        m_messages.Add(message);
        m_chatWindow.AddMessage(message);
        // Only the message flagged last reaches the label, so a batch of several messages updates
        // the label once, with its final entry.
        if (isLast)
        {
            ShowLastMessage(message);
        }
    }

    /// <summary>
    /// 发送成功
    /// </summary>
    public void AddMessageOK()
    {
        m_chatWindow.ClearInput();
    }

    /// <summary>
    /// 主界面显示：频道颜色 + 名字：内容
    /// </summary>
    void ShowLastMessage(ChatMessage message)
    {
        string color = string.Empty;
        // Any channel not listed leaves color empty, and the label then shows name and text with
        // no color prefix.
        switch (message.m_channel)
        {
            case CHAT_CHANNEL.WORLD:
                color = ChatMessageUI.S_CHATCOLOR[1];
                break;
            case CHAT_CHANNEL.SILIAO:
                color = ChatMessageUI.S_CHATCOLOR[3];
                break;
            case CHAT_CHANNEL.JUNTUN:
                color = ChatMessageUI.S_CHATCOLOR[4];
                break;
        }
        m_lastMessageLabel.text = color + message.m_name + "：" + message.m_text;
    }

    void OnOpenButtonClick(GameObject gobj)
    {
        OpenUI();
    }
}
