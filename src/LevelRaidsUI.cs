/*
 * Shows the raid results as stacked RaidsItemUI entries, with the player's gem count, a stop
 * button and a countdown sprite. UpdateRaidsList stores the latest list and rebuilds the view
 * after Start, and Start draws any list given before it ran. Closing stops the raid, removes every
 * entry and scrolls back before hiding the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelRaidsUI : MonoBehaviour
{
    private const string KCountdownSpriteNamePrefix = "UI_battle_daojishi_";

    public GameObject m_backgroundObj;
    public UILabel m_titleLabel;
    public UIScrollView m_scrollView;
    public GameObject m_scrollContent;
    public GameObject m_raidsItemFab;
    public UIButton m_stopRaidsButton;
    public UILabel m_crystalLabel;
    public GameObject m_countdownTip;
    public UISprite m_countdownSprite;

    private List<RaidsResultInfo> m_raidsResultList;
    private Transform mScrollTransform;
    private bool mStarted;

    // Use this for initialization
    void Start()
    {
        if (!mStarted)
        {
            m_titleLabel.text = "扫荡结果";
            mScrollTransform = m_scrollContent.transform;

            UIEventListener.Get(m_backgroundObj).onClick = OnCloseButtonClick;
            UIEventListener.Get(m_stopRaidsButton.gameObject).onClick = OnStopRaidsButtonClick;

            // Moving by minus the local y brings the scroll view's local y back to 0.
            m_scrollView.MoveRelative(new Vector3(0f, -m_scrollView.transform.localPosition.y, 0f));

            UpdateContent();

            mStarted = true;
        }
    }

    private void UpdateContent()
    {
        if (m_raidsResultList != null)
        {
            RefreshContent(m_raidsResultList);
        }
    }

    private void OnCloseButtonClick(GameObject obj)
    {
        BattleLevelControl.Instance.StopRaids();
        ClearContent();
        m_scrollView.MoveRelative(new Vector3(0f, -m_scrollView.transform.localPosition.y, 0f));
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Entries are looked up among direct children by the name "RaidsItem_i", so each result keeps
    /// its item across refreshes. A new item is placed at the running total and sized by SetData.
    /// An existing item keeps its position and stored height, calling SetData only while that
    /// height is still 0. For heights 120, 80 and 90, totalHeight ends at 290 and height at 200,
    /// the total before the last entry.
    /// </summary>
    private void RefreshContent(List<RaidsResultInfo> raidsResultList)
    {
        m_crystalLabel.text = string.Format("[{0}]当前宝石：{1}[-]", "70FF0A",Util.ConvertIntToKMGString(User.m_resource.gold.currentValue));

        float totalHeight = 0f;
        float height = 0f;

        for (int i = 0; i < raidsResultList.Count; i++)
        {
            Transform raidsTransform = mScrollTransform.Find("RaidsItem_" + i);
            if (raidsTransform == null)
            {
                raidsTransform = NGUITools.AddChild(m_scrollContent, m_raidsItemFab).transform;
                raidsTransform.name = "RaidsItem_" + i;
                raidsTransform.localPosition = new Vector3(0f, totalHeight, 0f);
                float raidsItemHeight = raidsTransform.GetComponent<RaidsItemUI>().SetData(raidsResultList[i]);
                totalHeight += raidsItemHeight;
            }
            else
            {
                float raidsItemHeight = raidsTransform.GetComponent<RaidsItemUI>().height;
                if (raidsItemHeight == 0f)
                {
                    totalHeight += raidsTransform.GetComponent<RaidsItemUI>().SetData(raidsResultList[i]);
                }
                else
                {
                    totalHeight += raidsItemHeight;
                }
            }

            if (i != raidsResultList.Count - 1)
            {
                height = totalHeight;
            }
        }

        // Surplus entries are reparented to a temporary object that is then destroyed, so they
        // leave the content immediately and childCount matches the list.
        if (mScrollTransform.childCount > raidsResultList.Count)
        {
            List<Transform> deleteChildTransformList = new List<Transform>();
            for (int i = raidsResultList.Count; i < mScrollTransform.childCount; i++)
            {
                deleteChildTransformList.Add(mScrollTransform.GetChild(i));
            }

            GameObject tempObj = new GameObject();
            for (int i = 0; i < deleteChildTransformList.Count; i++)
            {
                deleteChildTransformList[i].parent = tempObj.transform;
            }

            Destroy(tempObj);
        }

        NGUITools.AddWidgetCollider(m_scrollContent, true);
        // Leaves the scroll view's local y at -height, for example -200 in the trace above.
        m_scrollView.MoveRelative(new Vector3(0f, -(m_scrollView.transform.localPosition.y + height), 0f));
    }

    /// <summary>
    /// The stop button is re-enabled on every Show, before the panel itself is activated.
    /// </summary>
    public void Show()
    {
        //设置扫荡中
        m_stopRaidsButton.gameObject.SetActive(true);

        gameObject.SetActive(true);
    }

    public void UpdateRaidsList(List<RaidsResultInfo> raidsResultList)
    {
        m_raidsResultList = raidsResultList;
        if (mStarted)
        {
            UpdateContent();
        }
    }

    private void ClearContent()
    {
        // All children are gathered before any reparenting, since detaching them mid-loop would
        // shift GetChild indices.
        int len = mScrollTransform.childCount;
        if (len > 0)
        {
            List<Transform> waitDeleteList = new List<Transform>();
            for (int i = 0; i < len; i++)
            {
                waitDeleteList.Add(mScrollTransform.GetChild(i));
            }

            GameObject tempObj = new GameObject();
            for (int i = 0; i < waitDeleteList.Count; i++)
            {
                waitDeleteList[i].parent = tempObj.transform;
            }

            Destroy(tempObj);
        }
    }

    private void OnStopRaidsButtonClick(GameObject obj)
    {
        BattleLevelControl.Instance.StopRaidsLevel();
    }

    /// <summary>
    /// A positive value picks a two-digit sprite, so 3 gives "UI_battle_daojishi_03". Zero or below
    /// hides the tip.
    /// </summary>
    public void SetCountdown(int num)
    {
        if (num > 0)
        {
            m_countdownSprite.spriteName = string.Format("{0}{1:D2}", KCountdownSpriteNamePrefix, num);
            m_countdownTip.SetActive(true);
        }
        else
        {
            m_countdownTip.SetActive(false);
        }
    }
}
