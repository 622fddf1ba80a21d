/*
 * Builds a fixed 4 by 4 grid of level items once, then fills it with the 16 levels of whichever
 * chapter SetData supplies. It also shows the chapter's star total against 48 and the three star
 * reward widgets. The mStarted flag lets SetData run before Start: the data is stored and drawn in
 * Start, and later calls redraw right away. Closing goes back to the chapter view through
 * BattleLevelControl.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLevelUI : MonoBehaviour {
    private const float KXSpacing = 170f;
    private const float KYSpacing = 115f;
    private const int KColumn = 4;
    private const int KRow = 4;
    
    public UILabel m_titleLabel;
    public UIButton m_closeButton;
    public UITexture m_chapterSprite;
    public UILabel m_chapterLabel;
    public UILabel m_starLabel;
    public UILabel m_rewardLabel;
    public BattleLevelRewardUI m_star16RewardUI;
    public BattleLevelRewardUI m_star32RewardUI;
    public BattleLevelRewardUI m_star48RewardUI;

    public GameObject m_ListContent;
    public GameObject m_levelItemFab;
    public GameObject m_currentFlag;
    public UILabel m_energyLabel;

    private Transform mListTransform;
    private LevelChapterInfo mLevelChapterInfo;
    private int mStar;
    private bool mStarted = false;

    void Start()
    {
        if (!mStarted)
        {
            mListTransform = m_ListContent.transform;
            // The hex value inside brackets is an NGUI color tag, and [-] ends it.
            m_titleLabel.text = string.Format("[{0}]主线剧情[-]", "FDC50A");
            m_rewardLabel.text = string.Format("[{0}]关卡奖励[-]", "40CEFE");
            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;
            CreateLevelList();
            UpdateContent();
            mStarted = true;
            // Guide step 9 points at the first grid item, which exists only because
            // CreateLevelList has already run.
            if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 9)
            {
                GuideCity.Instance.ShowStep9(mListTransform.GetChild(0).gameObject);
                GuideDataUtil.Instance.StepOver();
            }
        }
    }

    private void UpdateContent()
    {
        RefreshList(BattleLevelConfig.Instance.GetChapterLevelList(mLevelChapterInfo.chapterId));
        m_chapterLabel.text = mLevelChapterInfo.chapterName;
        // Below 48, the count and the "48" get different color tags. At 48 or more, the whole text
        // uses a single tag.
        if (mStar >= 48)
        {
            m_starLabel.text = string.Format("[{0}]{1}/48[-]", "70FF0A", mStar);
        }
        else
        {
            m_starLabel.text = string.Format("[{0}]{1}[-]/[{2}]48[-]", "FE0000", mStar, "70FF0A");
        }

        m_star16RewardUI.InitData(mLevelChapterInfo.star16RewardId, mLevelChapterInfo.star16RewardNum, 16);
        m_star32RewardUI.InitData(mLevelChapterInfo.star32RewardId, mLevelChapterInfo.star32RewardNum, 32);
        m_star48RewardUI.InitData(mLevelChapterInfo.star48RewardId, mLevelChapterInfo.star48RewardNum, 48);
    }

    private void CreateLevelList()
    {
        float xPosition = 0;
        float yPosition = 0;

        for (int j = 0; j < KRow; j++)
        {
            for (int i = 0; i < KColumn; i++)
            {
                GameObject item = NGUITools.AddChild(m_ListContent, m_levelItemFab);
                item.transform.localPosition = new Vector3(xPosition, yPosition, 0);
                // Because KRow equals KColumn, names run from level0 to level15. Row 1, column 2
                // becomes level6 at position (340, -115).
                item.name = string.Format("level{0}", j * KRow + i);
                xPosition += KXSpacing;
            }
            xPosition = 0;
            yPosition -= KYSpacing;
        }
    }

    private void RefreshList(List<BattleLevelInfo> battleLevelList)
    {
        m_currentFlag.SetActive(false);
        // The player's current level is looked up by 1-based id. The flag moves onto its grid cell
        // only when that level belongs to this chapter.
        BattleLevelInfo battleInfo = BattleLevelConfig.Instance.m_battleLevelList[User.m_battleLevel.currentLevelId - 1];
        for (int i = 0; i < mListTransform.childCount; i++)
        {
            LevelItemUI levelItemUI = mListTransform.GetChild(i).GetComponent<LevelItemUI>();
            // Grid child i shows the level whose chapterLevelIndex is i + 1, which is the same
            // order in which GetChapterLevelList returns them.
            int levelIndex = i + 1;
            bool isSelected = false;
            if (battleInfo.chapterLevelIndex == levelIndex && battleInfo.chapterId == mLevelChapterInfo.chapterId)
            {
                m_currentFlag.SetActive(true);
                m_currentFlag.transform.localPosition = levelItemUI.transform.localPosition;
                isSelected = true;
            }

            if (i < battleLevelList.Count)
            {
                levelItemUI.SetData(battleLevelList[i], User.m_battleLevel.GetLevelStar(mLevelChapterInfo.chapterId, levelIndex), User.m_battleLevel.CheckLevelLock(mLevelChapterInfo.chapterId, levelIndex), isSelected);
            }
            else
            {
                // Slots with no level record are cleared and shown locked.
                levelItemUI.SetData(null, 0, true, false);
            }
        }
    }

    public void SetData(LevelChapterInfo chapterInfo, int star)
    {
        mLevelChapterInfo = chapterInfo;
        mStar = star;
        if (mStarted)
        {
            UpdateContent();
        }
    }

    private void OnCloseButtonClick(GameObject obj)
    {
        BattleLevelControl.Instance.SetControlState(BattleLevelControl.ControlState.Chapter);
    }




}
