/*
 * Shows the prop rows that can add to one resource type, keyed by (int)resourceInfo.type. Rows are
 * reused by index, created from the prefab when missing, and trimmed when surplus. An assignment
 * before Start is only stored; Start caches the content transform and builds once, and later
 * assignments rebuild at once. When the guide is active on step id 32, Start also skips the
 * opening tweens and hands the second row's use button to the guide.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddResourceUI : MonoBehaviour 
{
    
    public ResItemUI m_resItem;
    public UIScrollView m_scrollView;
    public GameObject m_resPropsContent;
    public GameObject m_resPropsFab;

    private const float KYSpacing = 120f;

    private Transform mContentTransform;
    private ResourceInfo mResourceInfo;

    private bool mStarted;
    void Start()
    {
        if (!mStarted)
        {
            mContentTransform = m_resPropsContent.transform;
            UpdateContent();
            mStarted = true;
            
            // This must run after UpdateContent so the rows exist, and it needs at least two rows,
            // since GetChild(1) is read. Disabling the tweens alone would leave scale and alpha
            // wherever they were, so both are also set to their full values by hand.
            if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 32)
            {
                gameObject.GetComponent<TweenAlpha>().enabled = false;
                gameObject.GetComponent<TweenScale>().enabled = false;
                transform.localScale = Vector3.one;
                GetComponent<UIWidget>().alpha = 1f;
                GuideCity.Instance.ShowStep32(m_resPropsContent.transform.GetChild(1).GetComponent<ResPropsUI>().m_useButton.gameObject);
            }
        }
    }


    public ResourceInfo resourceInfo
    {
        get { return mResourceInfo; }

        set 
        {
            mResourceInfo = value;
            if(mStarted)
                UpdateContent();
        }
    }

    private void UpdateContent()
    {
        // A null resourceInfo leaves both the header item and the rows untouched.
        if (mResourceInfo != null)
        {
            m_resItem.resourceInfo=resourceInfo;

            ResPropsConfigInfo resPropsConfig = ResPropsConfig.Instance.GetResPropsConfigById((int)resourceInfo.type);

            // Number of rows to keep after the fill loop. It becomes the prop id count, or zero
            // when the type has no config or no id list, in which case every row is removed.
            int count = mContentTransform.childCount;

            if (resPropsConfig != null && resPropsConfig.propsIds != null)
            {
                for (int i = 0; i < resPropsConfig.propsIds.Count; i++)
                {
                    // Row i reuses the child at index i. A new row is placed at y = -i * 120, so
                    // row 2 lands at -240, and reused rows keep their place.
                    Transform child = null;
                    if (i < mContentTransform.childCount)
                        child = mContentTransform.GetChild(i);

                    if (child == null)
                    {
                        child = NGUITools.AddChild(m_resPropsContent, m_resPropsFab).transform;
                        child.localPosition = new Vector3(0f, -i * KYSpacing, 0f);
                    }

                    // Props the player does not own still get a row, filled from a new info that
                    // holds the template id and a count of zero.
                    PropsInfo info = User.m_props.GetPropsInfoByTemplateId(resPropsConfig.propsIds[i]);
                    if (info == null)
                    {
                        info = new PropsInfo();
                        info.propsTemplateId = resPropsConfig.propsIds[i];
                        info.propsNum = 0;
                    }
                    child.GetComponent<ResPropsUI>().propsInfo = info;
                    child.GetComponent<UIDragScrollView>().scrollView = m_scrollView;
                }
                count = resPropsConfig.propsIds.Count;
            }
            else
            {
                count = 0;
            }

            // Leftovers are collected before reparenting, since moving a child while indexing
            // would shift the indices still to be read.
            List<Transform> destroyList = new List<Transform>();
            for (int i = count; i < mContentTransform.childCount; i++)
            {
                destroyList.Add(mContentTransform.GetChild(i));
            }
            // Reparenting to a temporary root takes the rows out of the content at once, while
            // Destroy on the root only takes effect at frame end.
            GameObject root = new GameObject();
            for (int i = 0; i < destroyList.Count; i++)
            {
                destroyList[i].parent = root.transform;
            }
            Destroy(root);
        }
    }
}
