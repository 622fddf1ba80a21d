/*
 * Tracks the state of a raid series that BattleLevelControl drives step by step. A plain singleton
 * holds the target level, a user-stop flag and a static list of per-battle results, capped at
 * RaidsNum. The control adds a pending entry with PreRaids, marks it running with StartRaids and
 * fills it with RaidsFinished. StopRaids drops a trailing pending entry, so only battles that
 * started remain in the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelRaidsUtil 
{
    public const int RaidsNum = 10;
    public BattleLevelInfo raidsLevelInfo;

    private static LevelRaidsUtil m_instance;
    private static List<RaidsResultInfo> m_raidResultList;
    private bool mUserStop = false;

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }

    public static LevelRaidsUtil Instance
    {
        get
        {
            // The instance and the static result list are created together, so the list exists
            // whenever Instance has been read.
            if (m_instance == null)
            {
                m_instance = new LevelRaidsUtil();
                m_raidResultList = new List<RaidsResultInfo>();

            }
            return m_instance;
        }
    }

    public List<RaidsResultInfo> raidsResultList
    {
        get
        {
            return m_raidResultList;
        }
    }

    public bool CheckRaidsEnable()
    {
        //扫荡用户没有停止，扫荡个数小于10
        if (!mUserStop && m_raidResultList.Count < RaidsNum)
        {
            return true;
        }
        return false;
    }

    public bool isUerStopRaids
    {
        get
        {
            return mUserStop;
        }
    }


    public void PreRaids()
    {
        // Every new step clears the stop flag, so a stop requested earlier does not carry into a
        // new series.
        mUserStop = false;
        RaidsResultInfo resultInfo = new RaidsResultInfo();
        // Index numbers are 1-based: with 3 entries present, the new one gets index 4.
        resultInfo.index = m_raidResultList.Count + 1;
        resultInfo.state = RaidsState.Raisding_prepare;
        m_raidResultList.Add(resultInfo);
    }

    public void StartRaids(int consumeCrystal)
    {
        mUserStop = false;
        // StartRaids and RaidsFinished update the last entry, so PreRaids must have added one
        // first.
        RaidsResultInfo resultInfo = m_raidResultList[m_raidResultList.Count - 1];
        resultInfo.consumeCrystal = consumeCrystal;
        resultInfo.state = RaidsState.Raidsing;

    }

    public void RaidsFinished(List<TankFormationData> lostTankList,BattleResultGiftData giftData )
    {
        RaidsResultInfo resultInfo = m_raidResultList[m_raidResultList.Count - 1];

        resultInfo.rewardExp = giftData.m_resultExp;
        resultInfo.rewardPrestige = giftData.m_resultP;
        resultInfo.lostTankList = lostTankList;
        // The three item arrays are read in parallel at the same index. With no items,
        // dropPropsList stays null.
        if (giftData.m_itemIds != null && giftData.m_itemIds.Length > 0)
        {
            List<PropsInfo> propsList = new List<PropsInfo>();
            for (int i = 0; i < giftData.m_itemIds.Length; i++)
            {
                PropsInfo props = new PropsInfo();
                props.propsTemplateId = giftData.m_itemIds[i];
                props.propsId = giftData.m_itemInstids[i];
                props.propsNum = giftData.m_itemNumbers[i];
                propsList.Add(props);
            }
            resultInfo.dropPropsList = propsList;
        }

        resultInfo.state = RaidsState.RaidsFinish;

        
    }

    public void StopRaids()
    {
        raidsLevelInfo =null;
        if (m_raidResultList.Count > 0)
        {
            RaidsResultInfo resultInfo = m_raidResultList[m_raidResultList.Count - 1];
            if (resultInfo.state == RaidsState.Raisding_prepare)
            {
                m_raidResultList.Remove(resultInfo);
            }
        }
    }

    public void UserStopRaids()
    {
        // This only sets the flag; BattleLevelControl checks it before the next step.
        mUserStop = true;
    }

    public void ClearRaids()
    {
        mUserStop = false;
        StopRaids();
        raidsLevelInfo = null;
        m_raidResultList.Clear();
    }

}

public class RaidsResultInfo
{
    public RaidsState state;
    public int index;
    public int rewardExp;
    public int rewardPrestige;
    public long consumeCrystal;
    public List<PropsInfo> dropPropsList;

    public List<TankFormationData> lostTankList;
}
