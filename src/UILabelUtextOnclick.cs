/*
 * On an NGUI click, finds the URL under the click point on the label (the label is cached on first
 * use). It passes a non-empty URL to the callback set through SetOnTextCallBack.
 */
using UnityEngine;

/// <summary>
///  根据UText论坛的方法开放出来的相同类
/// </summary>
public class UILabelUtextOnclick : MonoBehaviour
{

    private StringDelegate m_callBack;
    public void SetOnTextCallBack(StringDelegate callBack)
    {
        m_callBack = callBack;
    }
    void OnClick()
    {
        if (m_label == null)
        {
            m_label = GetComponent<UILabel>();
        }
        string url = m_label.GetUrlAtPosition(UICamera.lastWorldPosition);

        if (!string.IsNullOrEmpty(url))
        {
            m_callBack(url);
        }

    }

    private UILabel m_label;
}
