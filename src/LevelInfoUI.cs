/*
 * Shows the detail popup for one battle level. It covers the star rating, the enemy tanks in six
 * positions with their summed fight power, exp and prestige rewards, and a grid of possible drops.
 * Show stores the level and stars, activates the panel and redraws if Start has already run;
 * otherwise Start does the first draw after wiring the raid, attack and background-close handlers.
 * Raids need three stars, while attack hides the panel, flags the level and opens the PVE attack
 * screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfoUI : MonoBehaviour {
    /// <summary>
    /// Column and row spacing of the drop grid built by RefreshDropList.
    /// </summary>
    private const float LXSpacing = 165f;
    private const float LYSpacing = 100f;

    public GameObject m_collider;
    public UILabel m_titleLabel;
    public BattleStarUI m_battleStar;
    public GameObject m_backgroundObj;
    public UIScrollView m_scrollView;
    public GameObject m_scrollContent;
    public UILabel m_troopsLabel;
    public UILabel m_troopsPowerLabel;
    public TaskArmyInfoItem m_position1Tank;
    public TaskArmyInfoItem m_position2Tank;
    public TaskArmyInfoItem m_position3Tank;
    public TaskArmyInfoItem m_position4Tank;
    public TaskArmyInfoItem m_position5Tank;
    public TaskArmyInfoItem m_position6Tank;
    public UILabel m_rewardLabel;
    public RewardPropsUI m_rewardExp;
    public RewardPropsUI m_rewardPrestige;
    public GameObject m_dropObj;
    public UILabel m_dropLabel;
    public GameObject m_dropList;
    public GameObject m_dropPropsFab;
    public UIButton m_raidsButton;
    public UIButton m_attackButton;

    private BattleLevelInfo mBattleLevelInfo;
    private Transform mDropTransform;
    private int mStar;
    private bool mStarted;

    void Awake()
    {
        // Cached in Awake for the child lookups in RefreshDropList.
        mDropTransform = m_dropList.transform;
    }

	// Use this for initialization
	void Start ()
    {
        if (!mStarted)
        {
            m_titleLabel.text = "关卡详情";
            m_troopsLabel.text = string.Format("[{0}]兵力信息[-]", "40CEFE");
            //  关卡奖励
            m_rewardLabel.text = string.Format("[{0}]关卡奖励[-]", "40CEFE");
            //掉落
            m_dropLabel.text = string.Format("[{0}]随机掉落[-]", "40CEFE");

            UIEventListener.Get(m_raidsButton.gameObject).onClick = OnRaidsButtonClick;
            UIEventListener.Get(m_attackButton.gameObject).onClick = OnAttackButtonClick;
            UIEventListener.Get(m_backgroundObj).onClick = OnCloseButtonClick;

            UpdateContent();

            mStarted = true;
        }
	}
	
    private void UpdateContent()
    {
        m_battleStar.star = mStar;

        // Each slot adds its tanks' fight power, or 0 when its id has no LevelTankInfo. The sum is
        // passed through Util.ConvertIntToKMGString for the label.
        int troopsPower = 0;

        troopsPower += RefreshPositionTank(m_position1Tank, mBattleLevelInfo.position1TankId, mBattleLevelInfo.position1TankNum);
        troopsPower += RefreshPositionTank(m_position2Tank, mBattleLevelInfo.position2TankId, mBattleLevelInfo.position2TankNum);
        troopsPower += RefreshPositionTank(m_position3Tank, mBattleLevelInfo.position3TankId, mBattleLevelInfo.position3TankNum);
        troopsPower += RefreshPositionTank(m_position4Tank, mBattleLevelInfo.position4TankId, mBattleLevelInfo.position4TankNum);
        troopsPower += RefreshPositionTank(m_position5Tank, mBattleLevelInfo.position5TankId, mBattleLevelInfo.position5TankNum);
        troopsPower += RefreshPositionTank(m_position6Tank, mBattleLevelInfo.position6TankId, mBattleLevelInfo.position6TankNum);

        // 敌军战力
        m_troopsPowerLabel.text = string.Format("[{0}]敌军战力：{1}[-]", "FDC50A", Util.ConvertIntToKMGString(troopsPower));

        // Each redraw gives both reward widgets new PropsInfo objects holding only a category and
        // an amount.
        PropsInfo firstExpPropsInfo = new PropsInfo();
        firstExpPropsInfo.category = PropsCategory.Exp;
        firstExpPropsInfo.propsNum = mBattleLevelInfo.rewardExp;
        m_rewardExp.propsInfo = firstExpPropsInfo;

        PropsInfo firstPrestigePropsInfo = new PropsInfo();
        firstPrestigePropsInfo.category = PropsCategory.Prestige;
        firstPrestigePropsInfo.propsNum = mBattleLevelInfo.rewardPrestige;
        m_rewardPrestige.propsInfo = firstPrestigePropsInfo;

        // 关卡道具掉落
        List<PropsInfo> propsInfoList = new List<PropsInfo>();

        // Each drop id becomes a PropsInfo, and only those whose propsTemplate is non-null after
        // setting propsTemplateId are listed, so unmatched ids are skipped. With no drop package
        // the list stays empty and the drop section is hidden.
        LevelDropInfo dropInfo = LevelDropConfig.Instance.GetDropInfoById(mBattleLevelInfo.dropPackageId);
        if (dropInfo != null)
        {
            PropsInfo drop1PropsInfo = CreatePropsInfo(dropInfo.drop1PropsId);
            if (drop1PropsInfo.propsTemplate != null)
            {
                propsInfoList.Add(drop1PropsInfo);
            }

            PropsInfo drop2PropsInfo = CreatePropsInfo(dropInfo.drop2PropsId);
            if (drop2PropsInfo.propsTemplate != null)
            {
                propsInfoList.Add(drop2PropsInfo);
            }

            PropsInfo drop3PropsInfo = CreatePropsInfo(dropInfo.drop3PropsId);
            if (drop3PropsInfo.propsTemplate != null)
            {
                propsInfoList.Add(drop3PropsInfo);
            }

            PropsInfo drop4PropsInfo = CreatePropsInfo(dropInfo.drop4PropsId);
            if (drop4PropsInfo.propsTemplate != null)
            {
                propsInfoList.Add(drop4PropsInfo);
            }

            PropsInfo drop5PropsInfo = CreatePropsInfo(dropInfo.drop5PropsId);
            if (drop5PropsInfo.propsTemplate != null)
            {
                propsInfoList.Add(drop5PropsInfo);
            }

            PropsInfo drop6PropsInfo = CreatePropsInfo(dropInfo.drop6PropsId);
            if (drop6PropsInfo.propsTemplate != null)
            {
                propsInfoList.Add(drop6PropsInfo);
            }
        }

        if (propsInfoList != null && propsInfoList.Count > 0)
        {
            m_dropObj.SetActive(true);
            RefreshDropList(propsInfoList);
        }
        else
        {
            m_dropObj.SetActive(false);
        }

        // Refits the scroll content's collider after the drop section may have been shown, hidden
        // or resized.
        NGUITools.AddWidgetCollider(m_scrollContent, true);
    }

    private PropsInfo CreatePropsInfo(int propsTemplateId)
    {
        PropsInfo propsInfo = new PropsInfo();
        propsInfo.propsTemplateId = propsTemplateId;

        return propsInfo;
    }

    /// <summary>
    /// Returns the slot's fight power, read from tankData after InitData and truncated to int. A
    /// missing LevelTankInfo clears the item through InitData(null) and contributes 0.
    /// </summary>
    private int RefreshPositionTank(TaskArmyInfoItem tankItem, int tankId, int tankCount)
    {
        LevelTankInfo levelTankInfo = LevelTankConfig.Instance.GetLevelTank(tankId);
        if (levelTankInfo != null)
        {
            TankFormationData tankData = new TankFormationData();
            tankData.TankId = levelTankInfo.tankTemplateId;
            tankData.Count = tankCount;
            tankItem.InitData(tankData);
            return (int)tankData.m_FightPower;
        }
        else
        {
            tankItem.InitData(null);
        }

        return 0;
    }

    /// <summary>
    /// Lays items out in rows of four at x = (i % 4) * 165 and y = (i / 4) * 100, so i = 5 lands at
    /// (165, 100). Reused children keep the position they got when created, which matches because
    /// index i always maps to the same cell.
    /// </summary>
    private void RefreshDropList(List<PropsInfo> propsList)
    {
        float x = 0f;
        float y = 0f;
        for (int i = 0; i < propsList.Count; i++)
        {
            x = (i % 4) * LXSpacing;
            y = (i / 4) * LYSpacing;

            Transform dropTransform = null;
            if (i < mDropTransform.childCount)
            {
                dropTransform = mDropTransform.GetChild(i);
            }
            
            if (dropTransform == null)
            {
                dropTransform = NGUITools.AddChild(m_dropList, m_dropPropsFab).transform;
                dropTransform.localPosition = new Vector3(x, y, 0f);
            }

            dropTransform.GetComponent<RewardPropsUI>().propsInfo = propsList[i];
        }

        // Surplus children are collected first, because reparenting inside the loop would shift
        // GetChild indices. They are then moved under a temporary object that is destroyed. Since
        // Destroy takes effect at frame end, reparenting removes them from m_dropList at once, so
        // childCount matches the list on the next call.
        if (mDropTransform.childCount > propsList.Count)
        {
            List<Transform> deleteChildTransformList = new List<Transform>();
            for (int i = propsList.Count; i < mDropTransform.childCount; i++)
            {
                deleteChildTransformList.Add(mDropTransform.GetChild(i));
            }

            GameObject tempObj = new GameObject();
            for (int i = 0; i < deleteChildTransformList.Count; i++)
            {
                deleteChildTransformList[i].parent = tempObj.transform;
            }

            Destroy(tempObj);
        }
    }

    public void Show(BattleLevelInfo levelInfo, int star)
    {
        mBattleLevelInfo = levelInfo;
        mStar = star;
        gameObject.SetActive(true);

        // Before Start, the values are only stored and Start draws them.
        if (mStarted)
        {
            UpdateContent();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void OnRaidsButtonClick(GameObject obj)
    {
        // Below three stars, a message tip is shown and the panel stays open.
        if (mStar >= 3)
        {
            Close();
            BattleLevelControl.Instance.StartRaidsLevel(mBattleLevelInfo);
        }
        else
        {
            CommonUIManager.Instance.m_messageTip.Show("提示", "获得本关三星评价可进行关卡扫荡");
        }
    }

    private void OnAttackButtonClick(GameObject obj)
    {
        gameObject.SetActive(false);
        // The level flag is set before the attack UI opens with the same level id.
        User.m_battleLevel.SetBattleLevelFlag(true, mBattleLevelInfo.levelId);
        MenuUIControl.Instance.ShowArmyAttackPVEUI(mBattleLevelInfo.levelId);
    }

    private void OnCloseButtonClick(GameObject obj)
    {
        Close();
    }
}
