/*
 * Draws one chapter tile: its sprite, a "stars/48" label and a lock marker. A click on the sprite
 * opens that chapter's levels unless the chapter is locked. SetData stores the values and redraws
 * only after Start, which registers the click handler and does the first draw.
 */
using UnityEngine;

public class ChapterItemUI : MonoBehaviour
{
    private const string KChapterSpriteNamePrefix = "ui_battle";
    private const string KChapterSpriteNameX = "UI_battle_weikaiqi";

    public UISprite m_chapterSprite;
    public UILabel m_starLabel;
    public GameObject m_lockFlag;

    private LevelChapterInfo mLevelChapterInfo;
    private int mStar;
    private bool mLockFlag;
    private bool mStarted;

	// Use this for initialization
    void Start()
    {
        if (!mStarted)
        {
            UIEventListener.Get(m_chapterSprite.gameObject).onClick = OnBattleChapterClick;

            UpdateContent();

            mStarted = true;
        }
    }

    private void UpdateContent()
    {
        // A locked tile uses the fixed KChapterSpriteNameX sprite and never reads
        // mLevelChapterInfo. An unlocked tile needs it to build the sprite name, for example
        // chapterId 3 gives "ui_battle03". The whole label takes the 70FF0A color only at 48 stars
        // or more.
        if (mLockFlag)
        {
            m_starLabel.text = string.Format("[{0}]{1}[-]/[{2}]48[-]", "FE0000", mStar, "FFFFFF");
            m_chapterSprite.spriteName = KChapterSpriteNameX;
        }
        else
        {
            if (mStar >= 48)
            {
                m_starLabel.text = string.Format("[{0}]{1}/48[-]", "70FF0A", mStar);
            }
            else
            {
                m_starLabel.text = string.Format("[{0}]{1}[-]/[{2}]48[-]", "FE0000", mStar, "70FF0A");
            }

            m_chapterSprite.spriteName = string.Format("{0}{1:D2}", KChapterSpriteNamePrefix, mLevelChapterInfo.chapterId);
        }

        m_lockFlag.SetActive(mLockFlag);
    }

    private void OnBattleChapterClick(GameObject obj)
    {
        // Locked chapters ignore clicks.
        if (mLockFlag)
        {
            return;
        }

        BattleLevelControl.Instance.ShowBattleLevel(mLevelChapterInfo, mStar);
    }

    public void SetData(LevelChapterInfo chapterInfo, int star, bool lockFlag)
    {
        mLevelChapterInfo = chapterInfo;
        mStar = star;
        mLockFlag = lockFlag;

        if (mStarted)
        {
            UpdateContent();
        }
    }
}
