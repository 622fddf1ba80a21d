/*
 * Builds one entry in a list of raid results and reports where it ends, so the caller can stack
 * entries. SetData either shows an in-progress label or, once the raid is finished, fills a reward
 * grid (experience, prestige, then dropped items) and a lost-tank grid through RefreshPropsList
 * and RefreshTankList. Both grid methods reuse existing cells, create missing ones from a prefab
 * and remove surplus ones. They then move a split line under the last cell and return its y in
 * this item's local space, which SetData turns into the returned height. Start caches the grid
 * transforms, so it must run before SetData handles a finished raid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Raids Item UI.
/// </summary>
public class RaidsItemUI : MonoBehaviour
{
    /// <summary>
    /// Grid cells sit four per row: cell i goes to x = (i % 4) * 165, y = -(i / 4) * 120, so cell 5
    /// lands at (165, -120).
    /// </summary>
    private const float KXSpacing = 165f;
    private const float KYSpacing = 120f;

    public UILabel m_titleLabel;
    public UILabel m_raidsingLabel;
    public GameObject m_raidsResultObj;

    public UILabel m_rewardTitleLabel;
    public GameObject m_rewardObj;
    public GameObject m_rewardList;
    public GameObject m_rewardPropsFab;
    public GameObject m_rewardSplitObj;

    public GameObject m_consumeObj;
    public GameObject m_consumeResObj;

    public UILabel m_consumeResTitleLabel;
    public UILabel m_consumeResContentLabel;

    public GameObject m_consumeTankObj;
    public UILabel m_consumeTankLabel;
    public GameObject m_consumeTankList;
    public GameObject m_tankFab;
    public GameObject m_tankSplitObj;

    private RaidsResultInfo mRaidsResultInfo;
    private Transform mConsumeTankTransform;
    private Transform mRewardTransform;

    /// <summary>
    /// Height from the last finished-raid SetData; the in-progress branch returns a value without
    /// storing it here.
    /// </summary>
    private float m_height;
    private bool mStarted;

    #region UI method
    void Start()
    {
        if (!mStarted)
        {
            m_height = 0.0f;
            // The titles are wrapped in NGUI color markup, where [RRGGBB] starts a color and [-]
            // ends it.
            m_rewardTitleLabel.text = string.Format("[{0}]获得物品[-]", "40CEFE");
            m_consumeResTitleLabel.text = string.Format("[{0}]修理消耗水晶[-]", "40CEFE");
            m_consumeTankLabel.text = string.Format("[{0}]损耗扣除坦克[-]", "40CEFE");
            mConsumeTankTransform = m_consumeTankList.transform;
            mRewardTransform = m_rewardList.transform;
            mStarted = true;
        }
    }
    #endregion

    #region public method
    public float height
    {
        get { return m_height; }
    }

    /// <summary>
    /// Returns the y, in this item's local space, where this entry's content ends, so the caller
    /// can place the next entry from it.
    /// </summary>
    public float SetData(RaidsResultInfo raidsResultInfo)
    {
        mRaidsResultInfo = raidsResultInfo;
        m_titleLabel.text = string.Format("[{0}]第{1}次扫荡[-]", "40CEFE", mRaidsResultInfo.index);
        if (raidsResultInfo.state != RaidsState.RaidsFinish)
        {
            m_raidsResultObj.SetActive(false);
            m_raidsingLabel.gameObject.SetActive(true);
            m_raidsingLabel.text = string.Format("[{0}]正在进行第{1}次扫荡...[-]", "40CEFE", mRaidsResultInfo.index);
            // An in-progress entry ends 30 units below the label's position converted into this
            // item's space.
            Vector3 raidsingPos = transform.InverseTransformPoint(m_raidsingLabel.transform.position);
            return raidsingPos.y - 30f;
        }
        else
        {
            m_height = 0.0f;
            m_raidsingLabel.gameObject.SetActive(false);
            m_raidsResultObj.SetActive(true);
            // Experience and prestige always fill the first two cells, even with zero amounts,
            // followed by any dropped items.
            List<PropsInfo> rewardContentList = new List<PropsInfo>();
            PropsInfo expInfo = new PropsInfo();
            expInfo.category = PropsCategory.Exp;
            expInfo.propsNum = mRaidsResultInfo.rewardExp;
            rewardContentList.Add(expInfo);
            PropsInfo prestigeInfo = new PropsInfo();
            prestigeInfo.category = PropsCategory.Prestige;
            prestigeInfo.propsNum = mRaidsResultInfo.rewardPrestige;
            rewardContentList.Add(prestigeInfo);
            if (mRaidsResultInfo.dropPropsList != null && mRaidsResultInfo.dropPropsList.Count > 0)
            {
                rewardContentList.AddRange(mRaidsResultInfo.dropPropsList);
            }
            if (rewardContentList != null && rewardContentList.Count > 0)
            {
                m_rewardObj.SetActive(true);
                // The consume section goes 40 below the reward split line: with the split at y =
                // -200 and the consume resource child at local y = 0, m_consumeObj moves to y =
                // -240.
                float rewardYPos = RefreshPropsList(rewardContentList) - 40f;
                m_consumeObj.transform.localPosition = new Vector3(0f, m_consumeResObj.transform.localPosition.y + rewardYPos);
            }
            else
            {
                m_rewardObj.SetActive(false);
                m_consumeObj.transform.localPosition = new Vector3(0f, m_consumeResObj.transform.localPosition.y - 35f);
            }
            // The crystal cost is shortened by Util.ConvertIntToKMGString and shown inside the
            // same color markup.
            m_consumeResContentLabel.text = string.Format("[{0}]{1}[-]", "FE0000", Util.ConvertIntToKMGString(mRaidsResultInfo.consumeCrystal));
            // With lost tanks, the height is the tank split line's y minus 50; otherwise it is the
            // crystal row's y minus 70, both in this item's space.
            if (mRaidsResultInfo.lostTankList != null && mRaidsResultInfo.lostTankList.Count > 0)
            {
                m_consumeTankLabel.gameObject.SetActive(true);
                m_consumeTankList.gameObject.SetActive(true);
                m_height = RefreshTankList(mRaidsResultInfo.lostTankList) - 50f;
            }
            else
            {
                m_consumeTankLabel.gameObject.SetActive(false);
                m_consumeTankList.gameObject.SetActive(false);
                Vector3 consumeResPos = transform.InverseTransformPoint(m_consumeResObj.transform.position);
                m_height = consumeResPos.y - 70f;
            }
            return m_height;
        }
    }
    #endregion

    #region private method
    /// <summary>
    /// Fills the lost-tank grid by child index. A child already at index i is reused with its
    /// current position, and only newly created cells are placed on the grid.
    /// </summary>
    private float RefreshTankList(IList<TankFormationData> tankList)
    {
        for (int i = 0; i < tankList.Count; i++)
        {
            Transform tankItem = null;
            if (i < mConsumeTankTransform.childCount)
            {
                tankItem = mConsumeTankTransform.GetChild(i);
            }
            if (tankItem == null)
            {
                tankItem = NGUITools.AddChild(m_consumeTankList, m_tankFab).transform;
                tankItem.localPosition = new Vector3((float)(i % 4 * KXSpacing), -(i / 4) * KYSpacing, 0f);
            }
            // Every cell, reused or new, is repopulated from the matching list entry.
            tankItem.GetComponent<RaidsTankItemUI>().InitData(tankList[i]);
        }
        if (mConsumeTankTransform.childCount > tankList.Count)
        {
            List<Transform> transList = new List<Transform>();
            for (int i = tankList.Count; i < mConsumeTankTransform.childCount; i++)
            {
                transList.Add(mConsumeTankTransform.GetChild(i));
            }
            // Surplus cells are moved under a temporary parent that is then destroyed. Destroy
            // only takes effect at the end of the frame, but the reparenting takes them out of the
            // grid at once, so the childCount checks below count only live cells.
            GameObject destroyP = new GameObject();
            for (int i = 0; i < transList.Count; i++)
            {
                transList[i].parent = destroyP.transform;
            }
            UnityEngine.Object.Destroy(destroyP);
        }
        if (mConsumeTankTransform.childCount > 0)
        {
            Transform lastTransform = mConsumeTankTransform.GetChild(mConsumeTankTransform.childCount - 1);
            Vector3 lastTransformPos = m_consumeTankObj.transform.InverseTransformPoint(lastTransform.position);
            // The split line goes 80 below the last cell in m_consumeTankObj's space, and its
            // position converted into this item's space is returned.
            m_tankSplitObj.transform.localPosition = new Vector3(0f, lastTransformPos.y - 60f - 20f, 0f);
            Vector3 externalPropsPos = transform.InverseTransformPoint(m_tankSplitObj.transform.position);
            return externalPropsPos.y;
        }
        else
        {
            // An empty list leaves no cells, so 0 is returned and the split line stays where it
            // was.
            return 0f;
        }
    }

    /// <summary>
    /// Follows the same reuse, create, trim and split-line steps as RefreshTankList, but matches
    /// cells by the name "props_i" rather than by index. A cell is reused only when a child with
    /// that exact name exists.
    /// </summary>
    private float RefreshPropsList(List<PropsInfo> propsList)
    {
        for (int i = 0; i < propsList.Count; i++)
        {
            Transform rewardPorps = null;
            string propsName = string.Format("props_{0}", i);
            if (i < mRewardTransform.childCount)
            {
                rewardPorps = mRewardTransform.Find(propsName);
            }
            if (rewardPorps == null)
            {
                rewardPorps = NGUITools.AddChild(m_rewardList, m_rewardPropsFab).transform;
                rewardPorps.name = propsName;
                rewardPorps.localPosition = new Vector3((float)(i % 4 * KXSpacing), -(i / 4) * KYSpacing, 0f);
            }
            // Assigning propsInfo redraws the cell at once if it has started, otherwise its Start
            // draws it.
            rewardPorps.GetComponent<RewardPropsUI>().propsInfo = propsList[i];
        }
        if (mRewardTransform.childCount > propsList.Count)
        {
            List<Transform> transList = new List<Transform>();
            for (int i = propsList.Count; i < mRewardTransform.childCount; i++)
            {
                string name = string.Format("props_{0}", i);
                // Surplus cells are looked up by name for indices from the list length up to the
                // current child count.
                transList.Add(mRewardTransform.Find(name));
            }
            GameObject destroyP = new GameObject();
            for (int i = 0; i < transList.Count; i++)
            {
                transList[i].parent = destroyP.transform;
            }
            UnityEngine.Object.Destroy(destroyP);
        }
        if (mRewardTransform.childCount > 0)
        {
            // The last child in sibling order is taken as the bottom of the grid.
            Transform lastTransform = mRewardTransform.GetChild(mRewardTransform.childCount - 1);
            Vector3 lastTransformPos = m_rewardSplitObj.transform.parent.InverseTransformPoint(lastTransform.position);
            // The split line goes 10 below the last reward cell, measured in the split line's parent space.
            m_rewardSplitObj.transform.localPosition = new Vector3(0f, lastTransformPos.y - 10f, 0f);
            Vector3 externalPropsPos = transform.InverseTransformPoint(m_rewardSplitObj.transform.position);
            return externalPropsPos.y;
        }
        else
        {
            return 0f;
        }
    }

    #endregion
}
