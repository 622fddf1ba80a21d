/*
 * Shows one reward: its name, count and icon. UITools.GetRewardInfo resolves the reward into a
 * display type and, for tanks and props, a data object whose type follows the display type. The
 * icon comes from the tank or prop data, or from the resource sprite for normal rewards.
 */
using UnityEngine;

public class RewardItem : MonoBehaviour {


    public GameObject m_IconParent;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UILabel m_LabelCount;


	// Use this for initialization
	void Start () {
	
	}

    private RewardBaseData _reward;

    public void InitData(RewardBaseData reward)
    {
        _reward = reward;
        Init();
        
    }

    void Init()
    {
        //奖励物品
        string name;
        int count;
        // This initial value is overwritten by the out parameter.
        RewardUIType uiType = RewardUIType.Normal;
        System.Object tempData = null;
        UITools.GetRewardInfo(_reward, out name, out count, out uiType, out tempData);
        //显示数量
        m_LabelCount.text = count.ToString();
        m_LabelName.text = name;
        //显示物品图片
        switch (uiType)
        {
            case RewardUIType.Tank:
                // tempData is cast to the type that matches uiType. A null result leaves the icon
                // parent and the sprite as they were.
                TankPropertyInfo tankPropertyInfo = (TankPropertyInfo)tempData;
                if (tankPropertyInfo != null)
                {
                    NGUITools.SetActive(m_IconParent.gameObject, true);
                    NGUIAltasManager.Instance.SetSprite(ref m_SpriteIcon, NGUIAltasManager.IconType.Tank, tankPropertyInfo.m_IconId);
                }
                break;
            case RewardUIType.Prop:
                PropsTemplate propInfo = (PropsTemplate)tempData;
                if (propInfo != null)
                {
                    NGUITools.SetActive(m_IconParent.gameObject, true);
                    // Prop icon ids are numbers, so ToString turns them into sprite names.
                    NGUIAltasManager.Instance.SetSprite(ref m_SpriteIcon, NGUIAltasManager.IconType.Prop, propInfo.iconId.ToString());
                }
                break;
            case RewardUIType.Normal:
                // Normal rewards take their sprite from the reward's own rewardType.
                string resIconAtlasStr = UITools.GetNguiAtlasResourecsSpriteName(_reward.rewardType);
                NGUITools.SetActive(m_IconParent.gameObject, true);
                NGUIAltasManager.Instance.SetSprite(ref m_SpriteIcon, NGUIAltasManager.IconType.Resources, resIconAtlasStr);
                break;
        }
    }
}
