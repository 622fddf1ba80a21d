/*
 * Builds a scrolling list of prop rows for one buffer config and keeps it in step with that
 * config. Setting bufferPropsConfigInfo before Start only stores it. Start caches the content
 * transform and builds the list once, and any later set rebuilds it at once. UpdateContent looks
 * the config up again by Id, reuses or creates one row per prop id, and removes leftover rows.
 * Using a prop in any row calls back into OnUsePropsFinish, which refreshes the header item.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddBufferUI : MonoBehaviour 
{
    public UserBufferItemUI m_bufferItem;
     public UIScrollView m_scrollView;
    public GameObject m_bufferPropsContent;
    public GameObject m_bufferPropsFab;

    /// <summary>
    /// Vertical gap for newly created rows: row i sits at y = -i * 120, so row 3 is placed at -360.
    /// </summary>
    private const float KYSpacing = 120f;

    private Transform mContentTransform;
    private BufferPropsConfigInfo mBufferPropsConfigInfo;

    private bool mStarted;
    void Start()
    {
        if (!mStarted)
        {
            mContentTransform = m_bufferPropsContent.transform;
            UpdateContent();
            mStarted = true;
        }
    }

    void Update()
    {
    }

    public BufferPropsConfigInfo bufferPropsConfigInfo
    {
        get { return mBufferPropsConfigInfo; }

        set
        {
            mBufferPropsConfigInfo = value;
            if (mStarted)
                UpdateContent();
        }
    }

    private void UpdateContent()
    {
        m_bufferItem.bufferPropsConfig=mBufferPropsConfigInfo;

        // Number of rows to keep. With a null config it stays at the current child count, so no
        // row is removed and old rows keep showing.
        int count = mContentTransform.childCount;

        if (mBufferPropsConfigInfo != null)
        {

            BufferPropsConfigInfo resPropsConfig = BufferPropsConfig.Instance.GetBufferPropsConfigById(mBufferPropsConfigInfo.Id);

            if (resPropsConfig != null && resPropsConfig.propsIds != null)
            {
                for (int i = 0; i < resPropsConfig.propsIds.Count; i++)
                {
                    Transform child = null;
                    // Row i reuses the existing child at index i. Only missing rows are
                    // instantiated, and reused rows keep the position they already have.
                    if (i < mContentTransform.childCount)
                        child = mContentTransform.GetChild(i);

                    if (child == null)
                    {
                        child = NGUITools.AddChild(m_bufferPropsContent, m_bufferPropsFab).transform;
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
                    child.GetComponent<ResPropsUI>().onUseProps = OnUsePropsFinish;
                    child.GetComponent<UIDragScrollView>().scrollView = m_scrollView;
                }
                count = resPropsConfig.propsIds.Count;
            }
            else
            {
                count = 0;
            }
        }

        // Leftover rows are collected first, because reparenting inside the index loop would shift
        // the child indices being read.
        List<Transform> destroyList = new List<Transform>();
        for (int i = count; i < mContentTransform.childCount; i++)
        {
            destroyList.Add(mContentTransform.GetChild(i));
        }
        // Destroy only takes effect at the end of the frame, so the leftovers are first moved
        // under a temporary root. That makes childCount drop at once, and destroying the root
        // removes them all together.
        GameObject root = new GameObject();
        for (int i = 0; i < destroyList.Count; i++)
        {
            destroyList[i].parent = root.transform;
        }
        Destroy(root);
    }

    private void OnUsePropsFinish()
    {
        m_bufferItem.UpdateContent();
    }
}
