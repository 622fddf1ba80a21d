/*
 * Draws one level node: its star count, an icon from the tank in the level's fifth position, a
 * glowing background for the current level, and a lock marker. SetData redraws at once after
 * Start, which registers the click handler and does the first draw. Clicks open the level detail
 * only when the level is unlocked.
 */
using UnityEngine;

public class LevelItemUI : MonoBehaviour {
    public UISprite m_levelIcon;
    public UISprite m_tankBgSprite;
    public BattleStarUI m_star;
    public GameObject m_lockFlag;

    private BattleLevelInfo mLeveInfo;
    private int mStar;
    private bool mLockFlag;
    private bool mIsCurrent;
    private bool mStarted;

	// Use this for initialization
	void Start ()
    {
        if (!mStarted)
        {
            UIEventListener.Get(gameObject).onClick = OnLevelItemClick;

            UpdateContent();

            mStarted = true;
        }
	}

    private void UpdateContent()
    {
        m_star.star = mStar;

        LevelTankInfo levelTankInfo = LevelTankConfig.Instance.GetLevelTank(mLeveInfo.position5TankId);
        // If either the tank lookup or its property lookup fails, the icon keeps whatever sprite
        // name it already had.
        if (levelTankInfo != null)
        {
            TankPropertyInfo tankPropertyInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(levelTankInfo.tankTemplateId);
            if (tankPropertyInfo != null)
            {
                m_levelIcon.spriteName = tankPropertyInfo.m_IconId.ToString();
            }
        }

        // Only the current level gets the "_faguang" background sprite.
        if (mIsCurrent)
        {
            m_tankBgSprite.spriteName = "UI_common_tanke_bj_faguang";
        }
        else
        {
            m_tankBgSprite.spriteName = "UI_common_tanke_bj";
        }

        m_lockFlag.SetActive(mLockFlag);
    }

    public void SetData(BattleLevelInfo levelInfo, int star, bool lockFlag, bool isCurrent)
    {
        mLeveInfo = levelInfo;
        mStar = star;
        mLockFlag = lockFlag;
        mIsCurrent = isCurrent;

        if (mStarted)
        {
            UpdateContent();
        }
    }

    private void OnLevelItemClick(GameObject obj)
    {
        if (!mLockFlag)
        {
            BattleLevelControl.Instance.ShowBattleLevelInfo(mLeveInfo, mStar);
        }
    }
}
