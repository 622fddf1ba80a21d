/*
 * Displays one resource row with its name, icon, hourly output and a bar showing the current
 * amount against the maximum. Clicks on the row or its button are forwarded through onOperateClick
 * with the row's own GameObject, so a listener can tell rows apart. resourceInfo may be set before
 * or after Start; after Start, each assignment redraws the row.
 */
using UnityEngine;

/// <summary>
/// 资源条目
/// </summary>
public class ResItemUI : MonoBehaviour
{
    public UILabel m_nameLabel;                       //名称
    public UISprite m_resIcon;                        //资源图标
    public UILabel m_outputLabel;                     //产量
    public UIProgressBar m_progress;                  //进度
    public UILabel m_progressLabel;                   //进度描述
    public UIButton m_operateButton;                  //操作按钮

    public GameObjDelegate onOperateClick;            //点击操作按钮委托

    private bool mStarted = false;                    //是否已经初始化
    private ResourceInfo mResourceInfo;               //需控制的资源数据

    #region Unity回调
    void Start()
    {
        if (mStarted == false)
        {
            // The row itself and its operate button share one handler.
            UIEventListener.Get(gameObject).onClick = OnOperateButtonClick; ;
            UIEventListener.Get(m_operateButton.gameObject).onClick = OnOperateButtonClick;

            UpdateContent();

            mStarted = true;
        }
    }
    #endregion

    #region 属性
    /// <summary>
    /// 资源数据
    /// </summary>
    public ResourceInfo resourceInfo
    {
        get { return mResourceInfo; }
        set
        {
            mResourceInfo = value;
            if (mStarted)
            {
                UpdateContent();
            }
        }
    }
    #endregion

    #region 私有方法
    private void UpdateContent()
    {
        // Nothing is drawn until resource data is assigned.
        if (mResourceInfo != null)
        {
            m_nameLabel.text = TGConfig.GetResNameByType((int)mResourceInfo.type);
            m_resIcon.spriteName = TGConfig.GetResNameByType((int)mResourceInfo.type, 3); ;
            m_outputLabel.text = string.Format("产量：{0}/小时", mResourceInfo.output);
            // The float cast avoids integer division: 500 of 2000 gives a fill of 0.25.
            m_progress.value = (float)mResourceInfo.currentValue / mResourceInfo.maxVaule;
            // Both the current and the maximum values go through Util.ConvertIntToKMGString.
            m_progressLabel.text = string.Format("{0}/{1}", Util.ConvertIntToKMGString(mResourceInfo.currentValue), Util.ConvertIntToKMGString(mResourceInfo.maxVaule));
        }
    }
    #endregion

    #region 回调函数
    private void OnOperateButtonClick(GameObject obj)
    {
        if (onOperateClick != null)
        {
            // Passes this row rather than the object that was clicked.
            onOperateClick(gameObject);
        }
    }
    #endregion
}
