/*
 * Drives the storage panel, which shows the protected amount and five resource rows from
 * User.m_resource and switches between that list and an add-resource view. Start wires the
 * callbacks and fills the content once. Each later enable returns to the list view and refreshes
 * the content. Clicking a row's operate button passes its resource info to m_addResource and hides
 * the list, and the add view's own operate button brings the list back. Each switch also sends
 * "OnClick" to a separate object, passing this component.
 */
using UnityEngine;
public class StorageUI : MonoBehaviour
{
    public UILabel m_titleLabel;
    public UIButton m_closeButton;
    public UILabel m_protectResLabel;
    public GameObject m_normalContent;
    public ResItemUI m_crystal;
    public ResItemUI m_iron;
    public ResItemUI m_lead;
    public ResItemUI m_oil;
    public ResItemUI m_titanium;
    public AddResourceUI m_addResource;
    public GameObject m_playCloseList;
    public GameObject m_PlayCloseAddContent;
    
    /// <summary>
    /// Guards the one-time setup in Start and keeps OnEnable from refreshing before that setup has
    /// run.
    /// </summary>
    bool mStarted = false;
    void Start()
    {
        if (!mStarted)
        {
            m_titleLabel.text = "仓库储备";
            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
            m_crystal.onOperateClick = OnOperateClick ;
            m_iron.onOperateClick = OnOperateClick ;
            m_lead.onOperateClick = OnOperateClick ;
            m_oil.onOperateClick = OnOperateClick ;
            m_titanium.onOperateClick = OnOperateClick ;
			m_addResource.m_resItem.onOperateClick = OnCloseAddContentClick;
            UpdateContent();
            mStarted = true ;
            // During the guide, step 31 is shown pointing at the crystal row.
            if(GuideDataUtil.m_IsGuide&&GuideDataUtil.Instance._monoData.m_Id==31)
            {
                GuideCity.Instance.ShowStep31(m_crystal.gameObject);
            }
        }
    }
    
    void OnEnable()
    {
        if (mStarted)
        {
			// Re-enabling returns to the list view first, so the panel never reopens on the add
			// view.
			CloseAddContent ();
            UpdateContent();
        }
    }
    
    void UpdateContent()
    {
        m_protectResLabel.text = string.Format("当前仓库保护每种资源{0}不被掠夺", User.m_resource.protectRes);
        m_crystal.resourceInfo = User.m_resource.crystal;
        m_iron.resourceInfo = User.m_resource.iron;
        m_lead.resourceInfo = User.m_resource.lead;
        m_oil.resourceInfo = User.m_resource.oil;
        m_titanium.resourceInfo = User.m_resource.titanium;
    }
    private void OnCloseButtonClick(GameObject obj)
    {
        UserInfoControl.Instance.Close();
    }
    
    private void OnOperateClick(GameObject Obj)
    {
        // The clicked object must carry the ResItemUI whose resource info is handed on.
        ResItemUI resourceItem = Obj.GetComponent<ResItemUI>();
        m_addResource.resourceInfo = resourceItem.resourceInfo ;
        CloseList ();
    }

    public void CloseList()
    {
        m_normalContent.SetActive (false);
        // SendMessage calls an OnClick method on the components of that object, with this panel as
        // the argument.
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
}
