/*
 * Sends chat messages to the server and polls it for incoming ones, handing the results to the
 * chat UI. Awake registers the two response handlers by method name and publishes s_self. Start
 * runs a coroutine that waits m_time seconds and sends one check request, and RequestCheckMessage
 * turns the reply's entries into ChatMessage objects. A send keeps its text so that
 * RequestSendMessage can, on a successful private message, add it locally as the player's own
 * line.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// 聊天通信控制
/// </summary>
public class ChatNet : MonoBehaviour
{
    public static ChatNet s_self;
    public ChatUI m_cheatUI;

    public bool m_isStart;
    /// <summary>
    /// Seconds the polling coroutine waits before its check request; Start passes it in.
    /// </summary>
    private float m_time = 5;
    private string m_sendText;
    /// <summary>
    /// 通信发送消息
    /// </summary>
    /// <param name="message">消息</param>
    /// <param name="name">对象名</param>
    public void StartSendServerMessage(CHAT_CHANNEL channel, string message, string name)
    {
        NetCmd_SendChat obj;
        obj = new NetCmd_SendChat();
        obj.type = (int)channel;
        obj.text = message;
        obj.name = name;
        // Kept for RequestSendMessage; a second send before the first reply overwrites it, so the
        // local copy then shows the later text.
        m_sendText = message;
        NetworkUtil.SendHideData(NCD_TALK.SEND_CHAT, obj);
    }
    /// <summary>
    /// 发送消息返回
    /// </summary>
    /// <param name="data">返回的消息</param>
    public void RequestSendMessage(JsonData data)
    {
        // Code 0 is success and 129 shows the missing-recipient banner; any other code is ignored
        // with no message.
        int code = NetworkUtil.GetResCode(data);
        if (code == 0)
        {
            int type = JsonUtil.GetKeyToInt(data, "type");
            // Only type 1 replies add a local copy, built by GetSelfMessage as a SILIAO message
            // from the player's profile.
            if (type == 1)//私聊信息
            {
                ChatMessage message = GetSelfMessage(m_sendText);
                m_cheatUI.AddMessage(message, true);
            }
            // Called for every successful send, whatever its type.
            m_cheatUI.AddMessageOK();
        }
        else if (code == 129)
        {
            CommonUIManager.Instance.m_bannerTip.ShowMessage("您聊天的对象不存在，请重输私聊名字");
        }
    }
    /// <summary>
    /// 检查信息内容
    /// </summary>
    /// <returns></returns>
    public IEnumerator StartCheckMessage(float time)
    {
        if (!m_isStart)
        {
            m_isStart = true;
        }
        // The coroutine runs once: after the wait it sends a single check request and ends.
        yield return new WaitForSeconds(time);
        StartCheckTalkData();
    }
    /// <summary>
    /// 开启检查聊天数据
    /// </summary>
    public void StartCheckTalkData()
    {
        // No payload; the reply comes back through RequestCheckMessage, registered in Awake.
        NetworkUtil.SendHideData(NCD_TALK.CHECK_CHAT, null);
    }
    /// <summary>
    /// 检查聊天消息
    /// </summary>
    /// <param name="data"></param>
    public void RequestCheckMessage(JsonData data)
    {
        int code = NetworkUtil.GetResCode(data);
        if (code == 0)
        {
            JsonData talkDatas = JsonUtil.GetKeyToJsondata(data, "talk");
            // A missing "talk" key adds nothing.
            if (talkDatas != null)
            {
                for (int i = 0; i < talkDatas.Count; i++)
                {
                    JsonData talk = talkDatas[i];
                    ChatMessage message = new ChatMessage();
                    message.m_type = CHAT_TYPE.CHAT;
                    message.m_channel = (CHAT_CHANNEL)JsonUtil.GetKeyToInt(talk, "type");
                    message.m_text = JsonUtil.GetKeyToString(talk, "text");
                    // The numeric server time is stored as text.
                    message.m_time = "" + JsonUtil.GetKeyToLong(talk, "time");
                    message.m_name = JsonUtil.GetKeyToString(talk, "name");
                    message.m_vipLevel = JsonUtil.GetKeyToInt(talk, "vip");
                    message.m_military = JsonUtil.GetKeyToInt(talk, "military");
                    message.m_headUrl = JsonUtil.GetKeyToString(talk, "face_url");
                    message.m_level = JsonUtil.GetKeyToInt(talk, "level");
                    // The flag is true only for the last entry; with three entries the calls get
                    // false, false, true.
                    m_cheatUI.AddMessage(message, i == (talkDatas.Count-1));
                }
            }
        }
    }
    /// <summary>
    /// 发送消息获取自己的聊天信息
    /// </summary>
    /// <param name="text">输入的字符串</param>
    /// <returns></returns>
    private ChatMessage GetSelfMessage(string text)
    {
        ChatMessage message = new ChatMessage();
        message.m_type = CHAT_TYPE.CHAT;
        message.m_channel = CHAT_CHANNEL.SILIAO;
        message.m_text = text;
        message.m_time = string.Empty;
        message.m_name = User.m_playerInfo.playerName;
        message.m_vipLevel = User.m_playerInfo.vip;
        // Rank is fixed at 1 for locally added own messages.
        message.m_military = 1;
        message.m_headUrl = User.m_playerInfo.userPic;
        message.m_level = User.m_playerInfo.level;
        return message;
    }
    #region 委托
    private void Awake()
    {
        // Handlers are bound by their method name strings, so renaming RequestSendMessage or
        // RequestCheckMessage breaks the binding.
        NetworkUtil.RegisterResponseMethod(NCD_TALK.SEND_CHAT_RESPONSE, this, "RequestSendMessage");
        NetworkUtil.RegisterResponseMethod(NCD_TALK.CHECK_CHAT_RESPONSE, this, "RequestCheckMessage");
        s_self = this;
    }
    private void Start()
    {
        // Also started by name; the float argument becomes the coroutine's wait time.
        StartCoroutine("StartCheckMessage", m_time);
    }
    #endregion
    #region OnDestroy 销毁
    private void OnDestroy()
    {
        // Clears the static reference so s_self doesn't keep pointing at a destroyed component.
        s_self = null;
    }
    #endregion
}
