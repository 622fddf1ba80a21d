/*
 * Fills a scroll view with PropsItemUI rows for one item type taken from User.m_props. Existing
 * child rows are reused by index, missing ones are created from the prefab, and extra ones are
 * removed. Content refreshes on first Start, on each re-enable, and on RefreshContent once
 * started.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PropsListUI : MonoBehaviour
{
	const float KYSpacing = 120f;
	public UIScrollView m_scrollView;
	public GameObject m_scrollContent;
	public GameObject m_propsItemFab;
	public PropsType m_propsType;

	Transform m_contentTransform;
	bool mStarted = false;

	// Use this for initialization
	void Start ()
	{
		if (!mStarted) {
			m_contentTransform = m_scrollContent.transform;
			UpdateContent ();
			mStarted = true;
		}
	}

	void OnEnable ()
	{
		if (mStarted) {
			UpdateContent ();
		}
	}

	void UpdateContent ()
	{
		List<PropsInfo> propsInfoList = User.m_props.GetPropsLisyByType (m_propsType);
		if (propsInfoList != null) {
			RefreshList (propsInfoList);
		}
	}

	public void RefreshList (List<PropsInfo> propsList)
	{
		// Scrolls back to the top by moving the view by minus its current y offset.
		m_scrollView.MoveRelative (new Vector3 (0, -m_scrollView.transform.localPosition.y, 0));
		for (int i = 0; i < propsList.Count; i ++) {
			Transform propsItemTrs = null;
			if (i < m_contentTransform.childCount) {
				propsItemTrs = m_contentTransform.GetChild (i);
			}

			if (propsItemTrs == null) {
				propsItemTrs = NGUITools.AddChild (m_scrollContent, m_propsItemFab).transform;
				// Only new rows get a position, at y = -i*120; e.g. the third row (i = 2) sits at
				// -240. Reused rows keep where they are.
				propsItemTrs.localPosition = new Vector3 (0, -i * KYSpacing, 0);
			}

			propsItemTrs.GetComponent<PropsItemUI> ().propsInfo = propsList [i];
			propsItemTrs.GetComponent<UIDragScrollView> ().scrollView = m_scrollView;
		}

		// Surplus rows are collected first, because reparenting inside an index loop would shift
		// the indices still to be read.
		if (m_contentTransform.childCount > propsList.Count) {
			List<Transform> delList = new List<Transform> ();
			for (int i = propsList.Count; i < m_contentTransform.childCount; i++) {
				delList.Add (m_contentTransform.GetChild (i));
			}

			// The extras are moved under a temporary object that is then destroyed. Reparenting
			// takes them out of the content at once, while Destroy only takes effect at the end of
			// the frame.
			GameObject cacheObj = new GameObject ();
			for (int i = 0; i < delList.Count; i ++) {
				delList [i].parent = cacheObj.transform;
			}

			GameObject.Destroy (cacheObj);
		}
	}

	public void RefreshContent ()
	{
		if (mStarted) {
			UpdateContent ();
		}
	}
}
