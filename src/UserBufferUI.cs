/*
 * Drives the buffer panel, which holds a scroll list of buffer items from BufferPropsConfig and an
 * add-buffer view. Start builds the list once and wires the callbacks, and later enables only
 * return to the list view without rebuilding it. Clicking a row's operate button gives that row's
 * config to m_addBuffer and hides the list. The add view's operate button restores the list. Show
 * and the close button activate or deactivate this panel's object.
 */
using UnityEngine;
public class UserBufferUI : MonoBehaviour
{
    /// <summary>
    /// Vertical distance between rows: the first row sits at y 0, the second at -120, the third at
    /// -240.
    /// </summary>
    private const float KYSpacing = 120f;
    
    public UILabel m_titleLabel;
    public UIButton m_closeButton;
    public UIScrollView m_scrollView;
    public GameObject m_scrollContent;
    public GameObject m_bufferItemFab;
    public GameObject m_normalContent;
    public AddBufferUI m_addBuffer;
    public GameObject m_playCloseList;
    public GameObject m_PlayCloseAddContent;
    
    Transform mContentTransform;
    bool mStarted = false;
    void Start()
    {
        if (!mStarted)
        {
            mContentTransform = m_scrollContent.transform;
            m_titleLabel.text = "增益信息";
            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
			m_addBuffer.m_bufferItem.onOperateClick = OnCloseAddContentClick;
            // Rows are created only here, so later changes to the config list are not reflected.
            CreateBufferList();
            mStarted = true ;
        }
    }
	
	void OnEnable()
	{
		if (mStarted)
		{
			// The list is not rebuilt here, only switched back into view.
			CloseAddContent ();
		}
	}

    private void CreateBufferList()
    {
        // A null config list leaves the scroll content empty.
        if (BufferPropsConfig.Instance.m_bufferPropsConfigList != null) 
        {
            float localY = 0f;
            for (int i = 0; i < BufferPropsConfig.Instance.m_bufferPropsConfigList.Count; i++)
            {
                GameObject bufferObj = NGUITools.AddChild(m_scrollContent,m_bufferItemFab);
                bufferObj.transform.localPosition = new Vector3(0f, localY, 0f);
                // Linking each row's drag script to the scroll view lets dragging on a row scroll
                // the list.
                bufferObj.GetComponent<UIDragScrollView>().scrollView = m_scrollView ;
                UserBufferItemUI UserBufferItem = bufferObj.GetComponent<UserBufferItemUI>();
                UserBufferItem.bufferPropsConfig = BufferPropsConfig.Instance.m_bufferPropsConfigList[i];
				UserBufferItem.onOperateClick = OnOperateClick ;
                localY -= KYSpacing;
            }
        }
    }
    
    private void OnCloseButtonClick(GameObject obj)
    {
        // Hides this panel. Show reactivates it, and OnEnable then returns to the list view.
        gameObject.SetActive(false);
    }

	private void OnOperateClick(GameObject Obj)
	{
        // The clicked object must carry the UserBufferItemUI holding the chosen config.
        UserBufferItemUI resourceItem = Obj.GetComponent<UserBufferItemUI>();
		m_addBuffer.bufferPropsConfigInfo = resourceItem.bufferPropsConfig ;
        CloseList ();
	}

	public void CloseList()
	{
		m_normalContent.SetActive (false);
		m_playCloseList.SendMessage ("OnClick",this);
	}

	public void CloseAddContent()
	{
		m_normalContent.SetActive (true);
		m_PlayCloseAddContent.SendMessage ("OnClick",this);
	}

	private void OnCloseAddContentClick(GameObject obj)
	{
		CloseAddContent ();
	}
    
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
