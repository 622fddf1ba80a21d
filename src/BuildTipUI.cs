/*
 * Popup listing what a building upgrade needs next to what the player has: a command post level
 * and three resource amounts. Show stores the building data, activates the popup and fills the
 * rows. A click on the background collider hides the popup again.
 */
using UnityEngine;

public class BuildTipUI : MonoBehaviour 
{
    public GameObject m_collider;
    public UILabel m_typeTitleLabel;
    public UILabel m_needTitleLabel;
    public UILabel m_ownTitleLabel;
    public NeedItem m_commandItem;
    public NeedItem m_ironItem;
    public NeedItem m_oilItem;
    public NeedItem m_leadItem;
   




    private BuildingData mBuildingData;

    private bool mStarted;
    void Start()
    {
        if (!mStarted)
        {
            m_typeTitleLabel.text = "类别";
            m_needTitleLabel.text = "需求";
            m_ownTitleLabel.text = "当前拥有";
            UIEventListener.Get(m_collider).onClick = OnBackgroundClick;
            // UpdateContent dereferences mBuildingData, so Start must not run before Show has set
            // it.
            UpdateContent();
            mStarted = true;
        }
    }


    private void UpdateContent()
    {
        Building buildingCommand = City.s_instance.GetBuilding(BUILDING_TYPE.COMMAND_POST);
        // The command row requires the building's next level, compared with the command post's
        // current level. For example, upgrading a level-3 building needs a level-4 command post.
        m_commandItem.Init(NeedItemType.Build,"2001", "指挥中心", mBuildingData.m_level + 1, buildingCommand.m_data.m_level);
        // Each resource row pairs the amount the upgrade needs with the player's current stock of
        // that resource.
        m_ironItem.Init(NeedItemType.Resouce, UITools.GetSpriteNameFromRescourceType(ResourceType.Iron), "铝矿", mBuildingData.m_upLevelIronNumber,User.m_resource.iron.currentValue);
        m_oilItem.Init(NeedItemType.Resouce,UITools.GetSpriteNameFromRescourceType(ResourceType.Oil), "钛矿", mBuildingData.m_upLevelOilNumber,User.m_resource.oil.currentValue);
        m_leadItem.Init(NeedItemType.Resouce,UITools.GetSpriteNameFromRescourceType(ResourceType.Lead), "铀矿", mBuildingData.m_upLevelLeadNumber,User.m_resource.lead.currentValue);
    }

    public void Show(BuildingData buildingData)
    {
        mBuildingData = buildingData;
        gameObject.SetActive(true);
        UpdateContent();
    }

    private void OnBackgroundClick(GameObject obj)
    {
        gameObject.SetActive(false);
    }


}
