/*
 * Fills a scroll view with ShopItemUI rows for one shop category. It pulls the sorted list from
 * ShopUtil on first Start, on each later enable, and on RefreshContent. Existing rows are reused
 * in order, new ones are spawned from the prefab, and surplus rows are removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopListUI : MonoBehaviour {

    const float KYSpacing = 120f;
    
    public UIScrollView m_scrollView;
    public GameObject m_scrollContent;
    public GameObject m_shopItemFab;
    public ShopCategory m_shopCategory;
    
    private Transform m_contentTransform;
    private bool mStarted = false;

    void Start()
    {
        if (!mStarted)
        {            
            m_contentTransform = m_scrollContent.transform;
            UpdateContent();
            mStarted = true;
        }
    }

    void OnEnable()
    {
        if (mStarted)
        {
            UpdateContent();
        }
    }

    private void UpdateContent()
    {
        List<ShopPropsInfo> shopPropsDataList = ShopUtil.Instance.GetShopPropsLisyByCategory(m_shopCategory);
        if (null != shopPropsDataList)
        {
            RefreshList(shopPropsDataList);
        }        
    }

    private void RefreshList(List<ShopPropsInfo> shopPropsList)
    {
        // Moves the scroll view by the negative of its local y, which returns the content to the
        // top before the rows are rebound.
        m_scrollView.MoveRelative(new Vector3(0f, (-m_scrollView.transform.localPosition.y), 0f));

        for (int i = 0; i < shopPropsList.Count; i++)
        {
            Transform tsChild = null;
            if (i < m_contentTransform.childCount)
            {
                tsChild = m_contentTransform.GetChild(i);
            }
            if (null == tsChild)
            {
                tsChild = NGUITools.AddChild(m_scrollContent, m_shopItemFab).transform;
                // Only newly spawned rows are positioned, at 120 units per index, so row 3 sits at
                // y = -360. Reused rows keep their earlier position.
                tsChild.localPosition = new Vector3(0f, -i * KYSpacing, 0f);
            }
            tsChild.GetComponent<UIDragScrollView>().scrollView = m_scrollView;
            tsChild.GetComponent<ShopItemUI>().shopPropsInfo = shopPropsList[i];
        }

        if (m_contentTransform.childCount > shopPropsList.Count)
        {
            List<Transform> removeList = new List<Transform>();
            for (int i = shopPropsList.Count; i < m_contentTransform.childCount; i++)
            {
                removeList.Add(m_contentTransform.GetChild(i));
            }

            // Moving the surplus rows onto a temporary object removes them from the content's
            // child count at once, because Destroy only takes effect later in the frame.
            // Destroying that holder then removes them all.
            GameObject goTemp = new GameObject();
            for (int i = 0; i < removeList.Count; i++)
            {
                removeList[i].parent = goTemp.transform;
            }
            Destroy(goTemp);
        }
    }

    public void RefreshContent()
    {
        if (mStarted)
        {
            UpdateContent();
        }
    }
}
