// The chat job: ChatNet in City Base (CityBaseScene) polls the talk (1096, its
// first poll 5 s in; replies/1096.json brings a world and a legion message) into ChatUI and its
// window, whose send goes out as 1098.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs inside Sandbox.Run with a fresh TestGame, which the using statement disposes when
/// the lambda ends, so no chat state carries from one test to the next.
/// </summary>
public class ChatTests
{
    [Fact]
    public void ThePollShowsTheMessagesInTheirChannelsAndSendingClearsTheInput() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        ChatUI chat = CityBaseScene.Enter().Chat;

        // The 10 s limit leaves room beyond the first poll. Reaching a count of two means that
        // poll's reply has been parsed into ChatUI, so the last-message label can be read right
        // after.
        Assert.True(Engine.RunUntil(() => chat.m_messages.Count == 2, 10f));
        Assert.Equal("[40CEFF]eve：军团集合", chat.m_lastMessageLabel.text);
        // The click opens the window. The frame that follows lets the window fill its per-channel
        // rows before Names reads them.
        CityBaseScene.Click(chat.m_openButton.gameObject);
        Engine.RunFrame();
        ChatWindow window = chat.m_chatWindow;
        Assert.Equal(new[] { "[FFFFFF]bob[FFEB04FF] VIP 1" }, Names(window, CHAT_CHANNEL.WORLD));
        // The object that a channel switch shows or hides sits two levels above the channel's
        // scroll view, so visibility is checked on that grandparent.
        Assert.False(window.m_scrollViews[(int)CHAT_CHANNEL.JUNTUN].transform.parent.parent.gameObject.activeSelf);

        window.m_input.value = "收到";
        CityBaseScene.Click(window.m_sendButton.gameObject);
        // The input is emptied only once the send has gone through, so the test waits for it
        // instead of checking at once.
        Assert.True(Engine.RunUntil(() => window.m_input.value == "", 5f));

        LitJson.JsonData sent = game.Server.Requests.Last(r => (int)r["cmd"] == 1098)["body"];
        // The send is made from the default channel here, and its body carries type 0 and an empty
        // name.
        Assert.Equal((0, "收到", ""), ((int)sent["type"], (string)sent["text"], (string)sent["name"]));
        CityBaseScene.Click(window.m_channelButtons[(int)CHAT_CHANNEL.JUNTUN].gameObject);
        Assert.Equal(new[] { "[40CEFF]eve[FFEB04FF] VIP 0" }, Names(window, CHAT_CHANNEL.JUNTUN));
        Assert.False(window.m_scrollViews[(int)CHAT_CHANNEL.WORLD].transform.parent.parent.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    });

    [Fact]
    public void APrivateMessageToNobodyShowsTheBannerOneDeliveredShowsHereAndAnEmptyInputSendsNothing() => Sandbox.Run(() =>
    {
        using TestGame game = new TestGame();
        Assert.True(game.SignIn());
        ChatWindow window = CityBaseScene.Enter().Chat.m_chatWindow;
        window.OpenUI();
        Engine.RunFrame();
        CityBaseScene.Click(window.m_channelButtons[(int)CHAT_CHANNEL.SILIAO].gameObject);
        // This press comes while the input is still empty. The single 1098 counted further down
        // shows that it sent nothing.
        CityBaseScene.Click(window.m_sendButton.gameObject);
        window.m_scrollViews[(int)CHAT_CHANNEL.SILIAO].m_toChatNameLabel.text = "nobody";
        window.m_input.value = "在吗";
        // From now on each 1098 gets res_code 129, which the window turns into the banner instead
        // of a new row.
        game.Server.SetReply(1098, "{\"res_code\":129}");

        CityBaseScene.Click(window.m_sendButton.gameObject);
        BannerMessageTip banner = CommonUIManager.Instance.m_bannerTip;
        Assert.True(Engine.RunUntil(() => banner.gameObject.activeSelf, 5f));

        Assert.Equal("您聊天的对象不存在，请重输私聊名字", banner.m_messageLabel.text);
        // A refused send leaves the typed text in place, unlike the successful send in the other
        // test.
        Assert.Equal("在吗", window.m_input.value);
        Assert.Single(game.Server.Commands, 1098);
        Assert.Equal("nobody", (string)game.Server.Requests.Last(r => (int)r["cmd"] == 1098)["body"]["name"]);
        // With res_code 0 and type 1 the same send is accepted, and its message appears under the
        // private channel.
        game.Server.SetReply(1098, "{\"res_code\":0,\"type\":1}");
        CityBaseScene.Click(window.m_sendButton.gameObject);
        Assert.True(Engine.RunUntil(() => Names(window, CHAT_CHANNEL.SILIAO).Length == 1, 5f));
        Assert.Equal("[DB70DB]指挥官[FFEB04FF] VIP 0", Names(window, CHAT_CHANNEL.SILIAO)[0]);
    });

    /// <summary>
    /// Collects the name label of every ChatMessageUI under one channel's scroll view. Without the
    /// includeInactive flag, rows on inactive objects are left out.
    /// </summary>
    static string[] Names(ChatWindow window, CHAT_CHANNEL channel)
    {
        return window.m_scrollViews[(int)channel].gameObject.GetComponentsInChildren<ChatMessageUI>().Select(m => m.m_name.text).ToArray();
    }
}
