/*
 * Shows one buff row: its text, its icon and, while the buff is active, a countdown label and
 * progress bar refreshed once a second by a repeating invoke. UpdateContent draws the row from the
 * config set through bufferPropsConfig. The setter calls UpdateContent only after Start, which
 * also wires the operate button. OnDisable cancels the countdown, and re-enabling does not restart
 * it until UpdateContent runs again.
 */
using UnityEngine;

#region user buffer item ui
public class UserBufferItemUI : MonoBehaviour
{
    public UISprite m_bufferIcon;
    public UILabel m_bufferLabel;
    public UIButton m_operateButton;
    public GameObject m_remainTime;
    public UILabel m_timeLabel;
    public UIProgressBar m_timeProgress;

    /// <summary>
    /// Raised with this row's GameObject, not the button's, when the operate button is clicked.
    /// </summary>
    public GameObjDelegate onOperateClick;

    private BufferPropsConfigInfo mBufferPropsConfig;
    private BufferInfo mBufferInfo;

    private bool mStarted;

    void Start()
    {
        if (!mStarted)
        {
            UIEventListener.Get(m_operateButton.gameObject).onClick = OnOperateButtonClick;

            UpdateContent();
            mStarted = true;
        }
    }

    void OnDisable()
    {
        if (IsInvoking("RefreshTime"))
        {
            CancelInvoke("RefreshTime");
        }
    }

    /// <summary>
    /// Sets the buffer config.
    /// </summary>
    /// <value>The buffer config.</value>
    public BufferPropsConfigInfo bufferPropsConfig
    {
        get { return mBufferPropsConfig; }
        set
        {
            mBufferPropsConfig = value;
            if (mStarted)
            {
                UpdateContent();
            }
        }
    }

    /// <summary>
    /// Updates the content.
    /// </summary>
    public void UpdateContent()
    {
        if (mBufferPropsConfig != null)
        {
            // buffertext serves as the format string, with initVaule filling its placeholder.
            m_bufferLabel.text = string.Format(mBufferPropsConfig.buffertext, mBufferPropsConfig.initVaule);
            m_bufferIcon.spriteName = mBufferPropsConfig.bufferIcon.ToString();
            BufferInfo bufferInfo = mBufferPropsConfig.bufferInfo;
            mBufferInfo = bufferInfo;
            // The countdown runs only when buff info exists and its endTime is still ahead of the
            // server time.
            if (bufferInfo != null && bufferInfo.endTime > ServerTimeUtil.GetInstance().GetServerTime())
            {
                m_remainTime.SetActive(true);
                m_timeLabel.text = Util.ConvertIntToHMSString((int)(bufferInfo.endTime - ServerTimeUtil.GetInstance().GetServerTime()));
                // The bar shows the elapsed fraction, since the buff started at endTime - time:
                // with time 3600 and 900 left, (3600 - 900) / 3600 = 0.75.
                m_timeProgress.value = (float)(ServerTimeUtil.GetInstance().GetServerTime() + bufferInfo.time - bufferInfo.endTime) / (float)bufferInfo.time;
                // The first repeat comes one second later, since this call has already drawn the
                // current values.
                InvokeRepeating("RefreshTime", 1.0f, 1.0f);
                return;
            }
        }
        // A missing config, missing buff info or expired buff all end here, hiding the countdown
        // and stopping any refresh.
        m_remainTime.SetActive(false);
        if (IsInvoking("RefreshTime"))
        {
            CancelInvoke("RefreshTime");
        }
    }

    private void RefreshTime()
    {
        // Once endTime has passed, the countdown stops and the remaining-time row is hidden.
        if (mBufferInfo != null)
        {
            if (mBufferInfo.endTime <= ServerTimeUtil.GetInstance().GetServerTime())
            {
                m_remainTime.SetActive(false);
                CancelInvoke("RefreshTime");
                return;
            }
            // Recomputes the same remaining-time text and elapsed fraction as UpdateContent from
            // the cached mBufferInfo.
            m_timeLabel.text = Util.ConvertIntToHMSString((int)(mBufferInfo.endTime - ServerTimeUtil.GetInstance().GetServerTime()));
            m_timeProgress.value = (float)(ServerTimeUtil.GetInstance().GetServerTime() + mBufferInfo.time - mBufferInfo.endTime) / (float)mBufferInfo.time;
        }
    }

    private void OnOperateButtonClick(GameObject obj)
    {
        if (onOperateClick != null)
        {
            onOperateClick(gameObject);
        }
    }
}
#endregion
