using UnityEngine;

/// <summary>
/// 主界面右侧的功能按钮：标题（数量或剩余时间）和角标（可用数量）
/// </summary>
public class FuncButtonUI : MonoBehaviour
{
    //标题
    public UILabel m_titleLabel;

    //角标数字
    public UILabel m_tipLabel;

    //角标
    public GameObject m_tipObj;
}
