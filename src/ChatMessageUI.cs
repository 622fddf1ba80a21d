/*
 * Renders one chat line in the chat list. InitData colours the text by channel, chooses one of two
 * text labels by width, builds the name with a VIP suffix and loads the head texture. A click
 * hands the stored message back to the owning scroll view, which opens the player detail popup.
 */
using UnityEngine;

/// <summary>
/// 聊天信息的UI显示
/// </summary>
public class ChatMessageUI : MonoBehaviour
{
    /// <summary>
    /// Colour tags picked by channel in InitData: index 1 for world, 3 for private and 4 for
    /// legion; indexes 0 and 2 are not picked here.
    /// </summary>
    public static string[] S_CHATCOLOR ={ "[FFFF00]", "[FFFFFF]", "[FFFF00]", "[DB70DB]", "[40CEFF]" };
    /// <summary>
    /// VIP信息的颜色配置
    /// </summary>
    public Color m_vipColor = Color.yellow;
    /// <summary>
    /// 玩家等级头像
    /// </summary>
    public UITexture m_headSprite;
    /// <summary>
    /// 玩家姓名标签
    /// </summary>
    public UILabel m_name;
    /// <summary>
    /// 整体的信息标签
    /// </summary>
    public UILabel m_text;
    /// <summary>
    /// 滚动条的信息标签
    /// </summary>
    public UILabel m_textMuml;
    /// <summary>
    /// 聊天信息
    /// </summary>
    private ChatMessage m_message;
    /// <summary>
    /// 滚动容器
    /// </summary>
    private ChatScorllView m_scrollView;
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="message"></param>
    /// <param name="scroll"></param>
    public void InitData(ChatMessage message, ChatScorllView scroll)
    {
        m_scrollView = scroll;
        m_message = message;
        string color = string.Empty;
        // Any other channel leaves the colour empty, so the text keeps the label's own colour.
        switch (message.m_channel)
        {
            case CHAT_CHANNEL.WORLD:
                color = S_CHATCOLOR[1];
                break;
            case CHAT_CHANNEL.SILIAO:
                color = S_CHATCOLOR[3];
                break;
            case CHAT_CHANNEL.JUNTUN:
                color = S_CHATCOLOR[4];
                break;
        }
        m_text.text = color + m_message.m_text;
        m_textMuml.text = color + m_message.m_text;
        // Both labels get the same text first so their widths can be compared; when m_text comes
        // out wider than m_textMuml, only m_textMuml is shown, otherwise only m_text.
        if (m_text.width > m_textMuml.width)
        {
            m_text.gameObject.SetActive(false);
            m_textMuml.gameObject.SetActive(true);
        }
        else
        {
            m_text.gameObject.SetActive(true);
            m_textMuml.gameObject.SetActive(false);
        }
        string vipColorHex = Util.ColorToHxString(m_vipColor);
        // Channel colour and name, then the VIP part in m_vipColor; for a world message from "A"
        // at VIP 3 this gives "[FFFFFF]A[" plus the hex colour plus "] VIP 3".
        m_name.text = color + m_message.m_name + "[" + vipColorHex + "] VIP " + m_message.m_vipLevel;

        //这里头像信息的显示
        m_headSprite.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER, RES_TYPE.TEXTURE, "player/head/" + message.m_headUrl);
    }
    /// <summary>
    /// 点击事件 ，打开信息界面
    /// </summary>
    public void OnClick()
    {
        // InitData must have run first, since it sets both m_scrollView and m_message.
        m_scrollView.OpenInforUI(m_message);
    }
    /// <summary>
    /// 头像
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    private string GetHeadUrl(string url)
    {
        string path = url;
        return path;
    }
}
