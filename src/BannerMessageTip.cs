/*
 * Shows a one-line banner message that closes on a click or, when waitTime is positive, after a
 * timer. The onClosed callback fires once at close and is then dropped.
 */
using UnityEngine;

/// <summary>
/// 顶部Banner提示框
/// </summary>
public class BannerMessageTip : MonoBehaviour
{
    public UILabel m_messageLabel;
    public VoidDelegate m_onClosed;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnBackgroundClick;
    }

    public void ShowMessage(string message, float waitTime, VoidDelegate onClosed)
    {
        // Cancels the pending close from an earlier call, so an old timer cannot hide the new
        // message early.
        if (IsInvoking("CloseMessageTip"))
        {
            CancelInvoke("CloseMessageTip");
        }
        m_onClosed = onClosed;

        m_messageLabel.text = message;
        // A waitTime of zero or less schedules no timer, so the banner stays until it is clicked.
        if (waitTime > 0)
        {
            Invoke("CloseMessageTip", waitTime);
        }
        gameObject.SetActive(true);
        TGConfig.SetPanelTop(gameObject.GetComponent<UIPanel>());   // 特殊处理Banner的深度问题
    }

    private void OnBackgroundClick(GameObject obj)
    {
        CloseMessageTip();
    }

    public void CloseMessageTip()
    {
        m_messageLabel.text = string.Empty;
        gameObject.SetActive(false);

        if (null != m_onClosed)
        {
            m_onClosed();
            // Cleared after the call, so a second close does not fire the callback again.
            m_onClosed = null;
        }
    }

    public void ShowMessage(string message)
    {
        this.ShowMessage(message, 3f, null);
    }

    public void ShowMessage(string message, float waitTime)
    {
        this.ShowMessage(message, waitTime, null);
    }
}
