/*
 * Fills one honor entry with its icon, title, prestige reward and remark, and forwards clicks on
 * its button to the owner. The button's enabled state is set apart from the content, by
 * UpdateOperateState, which Start does not call.
 */
using UnityEngine;

public class HonorItemUI : MonoBehaviour 
{
    
    public UISprite m_icon;
    public UILabel m_nameLabel;
    public UILabel m_consumeLabel;
    public UIButton m_operateButton;


    public GameObjDelegate onItemClick;

    private AwardHonourInfo mAwardHonourInfo;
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

    public AwardHonourInfo awardHonourInfo
    {
        get { return mAwardHonourInfo; }

        set { 
            mAwardHonourInfo = value;
            if(mStarted)
                UpdateContent();
        }
    }

    private void UpdateContent()
    {
        m_icon.spriteName = mAwardHonourInfo.iconId.ToString();
        // NGUI color markup shows the title in one color and the prestige reward in a second.
        m_nameLabel.text = string.Format("[{0}]{1}[-][{2}]（{3}声望）[-]","FFFFFF",mAwardHonourInfo.title,"70FF0A",mAwardHonourInfo.rewardPrestige);
        m_consumeLabel.text = mAwardHonourInfo.remark;
    }


    public void UpdateOperateState()
    {
        // A drawrepute value of 1 disables the button, and any other value enables it.
        if(User.m_playerInfo.drawrepute==1)
        {
            m_operateButton.isEnabled = false;
        }
        else
            m_operateButton.isEnabled = true;
    }

    private void OnOperateButtonClick(GameObject obj)
    {
        // The owner receives this item's GameObject, not the button's, so it can tell which entry
        // was clicked.
        if (onItemClick != null)
            onItemClick(gameObject);
    }

}
