/*
 * Holds the chat lines of one channel inside an NGUI scroll view. AddMessage instantiates the line
 * prefab under the grid, which is this object's first child, numbers it, initialises it with a
 * back reference to this view and scrolls once more than four lines exist. Clicks on lines come
 * back through OpenInforUI to the shared detail popup. OpenUI and CloseUI toggle the object two
 * levels up, and the private chat target name is written to both a field and a label.
 */
using UnityEngine;

/// <summary>
/// 聊天主界面中的聊天信息容器
/// </summary>
public class ChatScorllView : MonoBehaviour
{
    /// <summary>
    /// 聊天信息
    /// </summary>
    public GameObject m_chatMessageFab;
    /// <summary>
    /// 聊天条数
    /// </summary>
    public int m_number;
    public int m_maxNumber;
    public int m_decCellNumber;
    /// <summary>
    /// 聊天频道
    /// </summary>
    public CHAT_CHANNEL m_channel;
    /// <summary>
    /// 聊天的值
    /// </summary>
    public ChatInforUI m_chatInforUI;
    public UILabel m_toChatNameLabel;
    /// <summary>
    /// 转换
    /// </summary>
    private Transform m_thisTransform;
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private Transform m_gridTransform;

    /// <summary>
    /// 聊天对象名字
    /// </summary>
    private string m_toChatName;

    /// <summary>
    /// 添加聊天信息
    /// </summary>
    /// <param name="message">聊天内容</param>
    public void AddMessage(ChatMessage message)
    {
        // Cached lazily because AddMessage can run before OpenUI; the grid must be child 0 and
        // this object must carry the UIScrollView.
        if (m_thisTransform == null)
        {
            m_thisTransform = this.transform;
        }
        if (m_grid == null)
        {
            m_grid = m_thisTransform.GetChild(0).GetComponent<UIGrid>();

            m_scrollView = this.GetComponent<UIScrollView>();
            m_gridTransform = m_grid.transform;
        }
		GameObject item = Object.Instantiate(m_chatMessageFab, m_gridTransform.position, m_gridTransform.rotation)as GameObject;
		ChatMessageUI chatMessageUI = item.GetComponent<ChatMessageUI>();
        item.transform.parent = m_gridTransform;
        item.transform.localScale = Vector3.one;
        // The counter only grows; it names items "Chat_1", "Chat_2" and so on and decides when to
        // scroll.
        m_number++;
        item.name = "Chat_" + m_number;
        chatMessageUI.InitData(message, this);
        m_grid.AddChild(item.transform,true);
        float yValue = m_grid.cellHeight;
        // The first four lines need no scroll; from the fifth on each new line moves the content
        // by one cellHeight, so with a cellHeight of 60 the view shifts by (0, 60, 0).
        if (m_number > 4)
        {
            int xValue = 0;
            Vector3 vPos = new Vector3(xValue, yValue, 0);
            m_scrollView.MoveRelative(vPos);
        }
    }
    /// <summary>
    /// 清除聊天信息
    /// </summary>
    public void Clear()
    {
    }
    /// <summary>
    /// 打开聊天
    /// </summary>
    public void OpenUI()
    {
        if (m_thisTransform == null)
        {
            m_thisTransform = this.transform;
        }
        // The visible window is the grandparent, so this view must sit at least two levels below
        // it.
        m_thisTransform.parent.parent.gameObject.SetActive(true);
        if (m_grid == null)
        {
            m_grid = m_thisTransform.GetChild(0).GetComponent<UIGrid>();

            m_scrollView = this.GetComponent<UIScrollView>();
            m_gridTransform = m_grid.transform;
        }
        // Lays out the grid's items again once the window is shown.
        m_grid.Reposition();
    }
    
    /// <summary>
    /// 关闭聊天窗口
    /// </summary>
    public void CloseUI()
    {
        if (m_thisTransform == null)
        {
            m_thisTransform = this.transform;
        }
        m_thisTransform.parent.parent.gameObject.SetActive(false);
    }
    public void OpenInforUI(ChatMessage message)
    {
        m_chatInforUI.OpenUI(message);
    }
    /// <summary>
    /// 设置聊天对象名字
    /// </summary>
    /// <param name="name"></param>
	public void SetToChatMessage(string name)
	{
        m_toChatName = name;
		m_toChatNameLabel.text = name;
	}
    /// <summary>
    /// 获取聊天对象名字
    /// </summary>
    /// <returns></returns>
    public string GetToChatName()
    {
        // Reads the label, not m_toChatName; the two match as long as only SetToChatMessage writes
        // them.
        return m_toChatNameLabel.text;
    }
}
