/*
 * Drives an endless horizontal carousel of RankItemUI cards under m_centerOnChild. The player can
 * drag it or use the left and right buttons to step through the ranks in RankUpgradeConfig. Only
 * cards near the visible region exist: while mInDraging is set, LateUpdate adds a card at
 * whichever end comes into view and destroys the card at the other end once it leaves. Rank
 * indexes wrap around the list. Button moves find or create the neighbouring card and spring the
 * panel to it. Centering ends in OnCenterOnChildFinished, which updates the selection, the name
 * label and onMoveFinished.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankScrollList : MonoBehaviour
{
    public UILabel m_rankNameLabel;                   //当前选中的军衔
    public UIButton m_leftButton;                     //左切军衔
    public UIButton m_rightButton;                    //右切军衔

    public UIScrollView m_scrollView;                 //滑动框
    public GameObject m_rankItemFab;                  //军衔文本项
    public UICenterOnChild m_centerOnChild;           //中心点数组

    /// <summary>
    /// Cards are placed 600 apart and treated as 550 wide, which leaves a gap of 50 between them.
    /// </summary>
    private const int KXSpacing = 600;               //X轴间隔
    private const int KRankWeight = 550;             //军衔宽度

    private List<RankUpgrade> mRankUpgradeList;       //军衔升级列表
    /// <summary>
    /// Kept ordered by x ascending, so index 0 is always the leftmost card and the last entry the
    /// rightmost.
    /// </summary>
    private List<GameObject> mRankObjList;            //军衔列表

    private GameObject mCenteredObject;               //当前被停止到中央的对象
    private GameObject mMoveItem;                     //当前被点击移动的对象

    /// <summary>
    /// Set by a drag or a button move and cleared when centering or the move finishes; it gates
    /// LateUpdate and blocks new button moves.
    /// </summary>
    private bool mInDraging;
    private bool mStarted = false;                    //是否已经被初始化

    public VoidDelegate onMoveFinished;               //军衔项切换完成后回调

    #region Unity回调
    void Awake()
    {
        // Created in Awake so the list exists before Start or any button call uses it.
        mRankObjList = new List<GameObject>();
    }

    void Start()
    {
        if (mStarted == false)
        {
            UIEventListener.Get(m_leftButton.gameObject).onClick = OnRankLeftButtonClick;
            UIEventListener.Get(m_rightButton.gameObject).onClick = OnRankRightButtonClick;

            m_scrollView.onDragStarted = OnPanelDragStarted;

            m_centerOnChild.onFinished = OnCenterOnChildFinished;

            mRankUpgradeList = RankUpgradeConfig.Instance.m_rankUpgradeList;

            CreateRankList();

            mStarted = true;
        }
    }

    void LateUpdate()
    {
        if (mInDraging)
        {
            // Keeps mCenteredObject and the rank name label current while the panel moves.
            ResetTransForm();

            if (mRankObjList.Count > 0)
            {
                bool createPreObj = false;
                bool createNextObj = false;

                // finalClipRegion holds the center in x and the width in z, so these are the
                // visible edges; with x 0 and width 1000 they are -500 and 500.
                float leftX = m_scrollView.panel.finalClipRegion.x - m_scrollView.panel.finalClipRegion.z / 2;
                float rightX = m_scrollView.panel.finalClipRegion.x + m_scrollView.panel.finalClipRegion.z / 2;

                // objLeftX is the right edge of a card one slot left of the first card. With the
                // first card at 0 it is 0 - 600 + 275 = -325, which lies inside -500, so a card is
                // created at -600. On the next frame -600 - 600 + 275 = -925 is outside, so
                // nothing more is added.
                float objLeftX = mRankObjList[0].transform.localPosition.x - KXSpacing + KRankWeight * 0.5f;
                float objRightX = mRankObjList[mRankObjList.Count - 1].transform.localPosition.x + KXSpacing - KRankWeight * 0.5f;

                if (objLeftX > leftX)
                {
                    createPreObj = true;
                    CreatePreObj();
                }

                if (objRightX < rightX)
                {
                    createNextObj = true;
                    CreateNextObj();
                }

                // After adding on the left, the rightmost card is destroyed once its left edge
                // passes the right clip edge; each frame adds and removes at most one card per
                // side.
                if (createPreObj)
                {
                    GameObject obj = mRankObjList[mRankObjList.Count - 1];
                    if ((obj.transform.localPosition.x - KRankWeight * 0.5f) > rightX)
                    {
                        mRankObjList.Remove(obj);
                        Object.Destroy(obj);
                    }
                }

                if (createNextObj)
                {
                    GameObject obj = mRankObjList[0];
                    if ((obj.transform.localPosition.x + KRankWeight * 0.5f) < leftX)
                    {
                        mRankObjList.Remove(obj);
                        Object.Destroy(obj);
                    }
                }
            }

            BoxCollider2D boxCollider = m_centerOnChild.GetComponent<BoxCollider2D>();
            // Keeps the centering collider under the visible center as the panel scrolls.
            boxCollider.center = new Vector2(m_scrollView.panel.finalClipRegion.x, 0);
        }
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// 当前选中军衔
    /// </summary>
    public string selectedRank
    {
        get
        {
            string rankName = string.Empty;
            // Returns an empty string when no card is centered.
            if (mCenteredObject != null)
            {
                rankName = mCenteredObject.GetComponent<RankItemUI>().rankUpgrade.rankName;
            }
            return rankName;
        }
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 创建军衔条目
    /// </summary>
    private void CreateRankList()
    {
        // Only a single card at x 0 is made here, keeping the default index 0; its neighbours
        // appear later while dragging or through MoveRank.
        GameObject rankObj = NGUITools.AddChild(m_centerOnChild.gameObject, m_rankItemFab);
        rankObj.transform.localPosition = new Vector3(0, 0, 0);
        rankObj.GetComponent<UIDragScrollView>().scrollView = m_scrollView;
        mRankObjList.Add(rankObj);

        Transform centerObj = FindClosestObj();
        mCenteredObject = centerObj.gameObject;

        mStarted = true;
    }

    /// <summary>
    /// 创建复制对象
    /// </summary>
    /// <returns></returns>
    private GameObject CreatePreObj()
    {
        RankItemUI rankItem = mRankObjList[0].GetComponent<RankItemUI>();
        GameObject item = NGUITools.AddChild(m_centerOnChild.gameObject, m_rankItemFab);
        item.transform.localPosition = new Vector3(mRankObjList[0].transform.localPosition.x - KXSpacing, 0, 0);
        RankItemUI ri = item.GetComponent<RankItemUI>();
        ri.rankIndex = GetPreRankIndex(rankItem.rankIndex);
        // Inserting at the front keeps the list ordered left to right.
        mRankObjList.Insert(0, item);

        return item;
    }

    /// <summary>
    /// 创建下一个对象
    /// </summary>
    /// <returns></returns>
    private GameObject CreateNextObj()
    {
        RankItemUI rankItem = mRankObjList[mRankObjList.Count - 1].GetComponent<RankItemUI>();
        GameObject item = NGUITools.AddChild(m_centerOnChild.gameObject, m_rankItemFab);
        item.transform.localPosition = new Vector3(mRankObjList[mRankObjList.Count - 1].transform.localPosition.x + KXSpacing, 0, 0);
        RankItemUI ri = item.GetComponent<RankItemUI>();
        ri.rankIndex = GetNextRankIndex(rankItem.rankIndex);
        mRankObjList.Insert(mRankObjList.Count, item);

        return item;
    }

    /// <summary>
    /// 获取下一个军衔编号
    /// </summary>
    /// <param name="rankIndex"></param>
    /// <returns></returns>
    private int GetNextRankIndex(int rankIndex)
    {
        int nextIndex = 0;
        // Wraps past the last rank to 0: with 5 ranks, index 4 gives 0. Without a list the result
        // is 0.
        if (mRankUpgradeList != null)
        {
            nextIndex = rankIndex + 1;
            if (nextIndex >= mRankUpgradeList.Count)
            {
                nextIndex = 0;
            }
        }
        return nextIndex;
    }

    /// <summary>
    /// 获取前一个军衔编号
    /// </summary>
    /// <param name="rankIndex"></param>
    /// <returns></returns>
    private int GetPreRankIndex(int rankIndex)
    {
        int preIndex = 0;
        if (mRankUpgradeList != null)
        {
            // Wraps before the first rank to the last: with 5 ranks, index 0 gives 4.
            preIndex = rankIndex - 1;
            if (preIndex < 0)
            {
                preIndex = mRankUpgradeList.Count - 1;
            }
        }
        return preIndex;
    }

    /// <summary>
    /// 修正位置
    /// </summary>
    private void ResetTransForm()
    {
        Transform centerObj = FindClosestObj();

        mCenteredObject = centerObj.gameObject;
        m_rankNameLabel.text = selectedRank;

        // When a button move's target card becomes the closest card, the move is finished here
        // without waiting for the spring to settle.
        if (mMoveItem != null && mCenteredObject == mMoveItem)
        {
            OnRoleMoveFinished();
        }
    }

    /// <summary>
    /// 获取当前最靠近中间的物体
    /// </summary>
    /// <returns></returns>
    private Transform FindClosestObj()
    {
        Vector4 clipRegion = m_scrollView.panel.finalClipRegion;
        Transform cachedTransform = m_scrollView.panel.cachedTransform;
        Vector3 panelCenter = cachedTransform.localPosition;
        panelCenter.x += clipRegion.x;
        panelCenter.y += clipRegion.y;
        panelCenter = cachedTransform.parent.TransformPoint(panelCenter);
        // This is the panel center in world space, shifted against the current momentum, so the
        // pick favours the card the panel is heading toward.
        Vector3 pickingPoint = panelCenter - m_scrollView.currentMomentum * (m_scrollView.momentumAmount * 0.1f);
        // Momentum is zeroed as a side effect, so coasting stops after each call, including every
        // LateUpdate while dragging.
        m_scrollView.currentMomentum = Vector3.zero;

        // Compares squared distances over every child of m_centerOnChild; returns null when it has
        // no children.
        float min = float.MaxValue;
        Transform closestObj = null;
        Transform trans = m_centerOnChild.transform;
        for (int i = 0, n = trans.childCount; i < n; ++i)
        {
            Transform child = trans.GetChild(i);
            float mag = Vector3.SqrMagnitude(child.position - pickingPoint);

            if (mag < min)
            {
                min = mag;
                closestObj = child;
            }
        }

        return closestObj;
    }

    /// <summary>
    /// 移动到某个军衔项
    /// </summary>
    /// <param name="rankItem"></param>
    private void MoveToRankItem(GameObject rankItem)
    {
        if (mInDraging == false)
        {
            mMoveItem = rankItem;
            // Springing the panel to the negated card position brings that card to the panel
            // origin.
            SpringPanel sp = SpringPanel.Begin(m_scrollView.gameObject, -rankItem.transform.localPosition, 13f);
            sp.onFinished = OnRoleMoveFinished;
            // The flag makes LateUpdate add and remove cards during the spring, and it makes
            // further button clicks be ignored until the move ends.
            mInDraging = true;
        }
    }

    /// <summary>
    /// 角色移动完成
    /// </summary>
    private void OnRoleMoveFinished()
    {
        // Recenter hands control to UICenterOnChild, whose finish callback updates the selection.
        // This method can be reached both from ResetTransForm and from the spring's onFinished.
        m_centerOnChild.Recenter();
        mMoveItem = null;
        mInDraging = false;
    }

    /// <summary>
    /// 根据军衔编号获取军衔对象
    /// </summary>
    /// <param name="rankIndex"></param>
    /// <returns></returns>
    private GameObject GetGameObjByRankIndex(int rankIndex)
    {
        // Returns the leftmost card with the index; with few ranks the same index can appear on
        // more than one card.
        for (int i = 0; i < mRankObjList.Count; i++)
        {
            GameObject rankItem = mRankObjList[i];
            if (rankItem.GetComponent<RankItemUI>().rankIndex == rankIndex)
            {
                return rankItem;
            }
        }

        return null;
    }

    /// <summary>
    /// 移动军衔
    /// </summary>
    /// <param name="dir"></param>
    private void MoveRank(MoveDirection dir)
    {
        // The centered card must still be in the list, since cards can be destroyed when they
        // scroll out of view.
        if (mRankObjList != null && mRankObjList.Count > 0 && mCenteredObject != null && mRankObjList.Contains(mCenteredObject))
        {
            int centeredRankIndex = mCenteredObject.GetComponent<RankItemUI>().rankIndex;

            //如果是得回复上一个军衔
            if (dir == MoveDirection.Left)
            {
                int rankIndex = GetPreRankIndex(centeredRankIndex);
                GameObject rankObj = GetGameObjByRankIndex(rankIndex);
                // A missing neighbour card is created on the matching side before the move.
                if (rankObj == null)
                {
                    rankObj = CreatePreObj();
                }
                MoveToRankItem(rankObj);
            }
            else //回复下一个军衔
            {
                int rankIndex = GetNextRankIndex(centeredRankIndex);
                GameObject rankObj = GetGameObjByRankIndex(rankIndex);
                if (rankObj == null)
                {
                    rankObj = CreateNextObj();
                }
                MoveToRankItem(rankObj);
            }
        }
    }
    #endregion

    #region 回调函数
    private void OnPanelDragStarted()
    {
        mInDraging = true;
    }

    private void OnCenterOnChildFinished()
    {
        mInDraging = false;
        // Listeners are notified only after the centered object and the label have been updated.
        mCenteredObject = m_centerOnChild.centeredObject;
        m_rankNameLabel.text = selectedRank;
        if (onMoveFinished != null)
        {
            onMoveFinished();
        }
    }

    private void OnRankLeftButtonClick(GameObject obj)
    {
        MoveRank(MoveDirection.Left);
    }

    private void OnRankRightButtonClick(GameObject obj)
    {
        MoveRank(MoveDirection.Right);
    }
    #endregion
}
