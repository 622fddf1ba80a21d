/*
 * Shows one VIP level's name, with a button that reports clicks through a GameObjDelegate. SetData
 * may be called before or after Start: before it, Start applies the data; after it, the name
 * refreshes at once. A click passes this item's GameObject to the callback, or does nothing if no
 * callback was set.
 */
using UnityEngine;

public class VipItemUI : MonoBehaviour
{

    public UILabel m_nameLabel;

    public UIButton m_operateButton;

    GameObjDelegate m_clickCallBack;

    public VipInfo m_vipInfo;

    bool mStarted = false;

    void Start()
    {
        if (!mStarted)
        {
            UIEventListener.Get(m_operateButton.gameObject).onClick = OnOperateButtonClick;
            UpdateContent();
            mStarted = true;
        }
    }

    void UpdateContent()
    {
        if (m_vipInfo != null)
        {
            m_nameLabel.text = m_vipInfo.vipName;
        }
    }

    public void SetData(VipInfo vipInfo, GameObjDelegate callBack)
    {
        m_vipInfo = vipInfo;
        m_clickCallBack = callBack;
        if (mStarted)
        {
            UpdateContent();
        }
    }

    void OnOperateButtonClick(GameObject obj)
    {
        if (m_clickCallBack != null)
        {
            m_clickCallBack.Invoke(this.gameObject);
        }
    }
}
