/*
 * Fills its explanation text once in Start, becomes visible through Show, and hides itself again
 * when the player clicks its collider area.
 */
using UnityEngine;

/// <summary>
/// 声望界面的声望说明面板
/// </summary>
public class PrestigeTip : MonoBehaviour
{
    public GameObject m_collider;                  //触碰区域
    public UILabel m_remarkLabel;                  //说明文本

    #region Unity回调
    void Start()
    {
        m_remarkLabel.text = "声望等级越高，可提升的科技等级也越高\n每日登录可获得声望\n参加活动也可获得声望";
        UIEventListener.Get(m_collider).onClick = OnBackgroundClick;
    }
    #endregion

    #region 公共方法
    public void Show()
    {
        gameObject.SetActive(true);
    }
    #endregion

    #region 回调函数
    private void OnBackgroundClick(GameObject obj)
    {
        gameObject.SetActive(false);
    }
    #endregion
}
