/*
 * Keeps one scroll container per channel, indexed by the channel's integer value, and shows only
 * the current channel's container. Channel buttons map to channels by their position in
 * m_channelButtons, so both arrays must follow the CHAT_CHANNEL order. Sending reads the input,
 * adds the private-chat target's name when on that channel, and passes the message to ChatNet. The
 * input is cleared later, through ClearInput from ChatUI.AddMessageOK. m_channel is kept while the
 * window is closed, so reopening returns to the last channel.
 */
using UnityEngine;

/// <summary>
/// 聊天窗口：世界、私聊、军团三个频道，每个频道一个聊天信息容器，下方是输入框和发送按钮
/// </summary>
public class ChatWindow : MonoBehaviour
{
    /// <summary>
    /// 各频道的聊天信息容器，按CHAT_CHANNEL的顺序：世界、私聊、军团
    /// </summary>
    public ChatScorllView[] m_scrollViews;
    /// <summary>
    /// 频道按钮，和m_scrollViews一一对应
    /// </summary>
    public UIButton[] m_channelButtons;
    /// <summary>
    /// 输入框
    /// </summary>
    public UIInput m_input;
    /// <summary>
    /// 发送按钮
    /// </summary>
    public UIButton m_sendButton;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton m_closeButton;
    /// <summary>
    /// 当前频道
    /// </summary>
    private CHAT_CHANNEL m_channel = CHAT_CHANNEL.WORLD;

    void Start()
    {
        for (int i = 0; i < m_channelButtons.Length; i++)
        {
            UIEventListener.Get(m_channelButtons[i].gameObject).onClick = OnChannelButtonClick;
        }
        UIEventListener.Get(m_sendButton.gameObject).onClick = OnSendButtonClick;
        UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
    }

    /// <summary>
    /// 打开窗口，显示当前频道
    /// </summary>
    public void OpenUI()
    {
        gameObject.SetActive(true);
        // Reapplies the remembered channel, so after reopening only that channel's container is
        // visible.
        ChangeChannel(m_channel);
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 把信息放进它所在频道的容器
    /// </summary>
    public void AddMessage(ChatMessage message)
    {
        // A message goes to its own channel's container whether or not that container is visible;
        // a channel value at or past the array length throws.
        m_scrollViews[(int)message.m_channel].AddMessage(message);
    }

    /// <summary>
    /// 切换频道：只显示该频道的容器
    /// </summary>
    public void ChangeChannel(CHAT_CHANNEL channel)
    {
        m_channel = channel;
        // Every other container is closed and then the chosen one is opened, which leaves exactly
        // one visible.
        for (int i = 0; i < m_scrollViews.Length; i++)
        {
            if (i != (int)channel)
            {
                m_scrollViews[i].CloseUI();
            }
        }
        m_scrollViews[(int)channel].OpenUI();
    }

    /// <summary>
    /// 切换到私聊频道
    /// </summary>
    public void ChangeSomeChannel()
    {
        ChangeChannel(CHAT_CHANNEL.SILIAO);
    }

    /// <summary>
    /// 和某人私聊：切到私聊频道并设置聊天对象
    /// </summary>
    /// <param name="name">对象名</param>
    public void GotoSomeOneChat(string name)
    {
        ChangeSomeChannel();
        // The channel switch comes first, so the private-chat container is already open when its
        // target is set.
        m_scrollViews[(int)CHAT_CHANNEL.SILIAO].SetToChatMessage(name);
    }

    /// <summary>
    /// 发送成功后清空输入框
    /// </summary>
    public void ClearInput()
    {
        m_input.value = string.Empty;
    }

    void OnChannelButtonClick(GameObject gobj)
    {
        // The clicked button's index is cast to a channel, so index 2 gives the third CHAT_CHANNEL
        // value; an object that matches no button changes nothing.
        for (int i = 0; i < m_channelButtons.Length; i++)
        {
            if (m_channelButtons[i].gameObject == gobj)
            {
                ChangeChannel((CHAT_CHANNEL)i);
                break;
            }
        }
    }

    /// <summary>
    /// 发送当前频道的信息，私聊时带上聊天对象的名字
    /// </summary>
    void OnSendButtonClick(GameObject gobj)
    {
        string text = m_input.value;
        // Null or empty input sends nothing and leaves the input as it is.
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        // On every other channel the name sent is empty.
        string name = string.Empty;
        if (m_channel == CHAT_CHANNEL.SILIAO)
        {
            name = m_scrollViews[(int)CHAT_CHANNEL.SILIAO].GetToChatName();
        }
        // The input is not cleared here; it stays until the send-success path calls ClearInput.
        ChatNet.s_self.StartSendServerMessage(m_channel, text, name);
    }

    void OnCloseButtonClick(GameObject gobj)
    {
        CloseUI();
    }
}
