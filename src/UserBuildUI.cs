using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Built-buildings screen; reuses existing row objects on refresh and creates rows only past the
/// current child count.
/// </summary>
public class UserBuildUI : MonoBehaviour {
	private const float KYSpacing=120f;
	public UIScrollView m_scrollView;
	public GameObject m_scrollContent;
	public GameObject m_BuildItemFab;

	private Transform mScrollTransform ; 
	public BuildTipUI m_buildTip;

	bool mStarted;
	void Awake()
	{
		mScrollTransform = m_scrollContent.transform ;
	}
	
	void OnEnable()
	{
		if (mStarted) {
			this.RefreshList();
		}
	}

	void Start()
	{
		if (!mStarted) {
			this.RefreshList();
			mStarted=true;
		}
	}

	/// <summary>
	/// Device factories are skipped, and child index follows the count of shown buildings, so
	/// rows stay packed without unused or stale positions.
	/// </summary>
	public void RefreshList()
	{
		IList<Building> buildList = City.s_instance.GetAllExistBuilding ();
		float localY = 0f;
		int shown = 0;
		for (int i = 0; i < buildList.Count; i++)
		{
			if(buildList[i].m_data.m_type==BUILDING_TYPE.DEVICE_FACTORY)
			{
				continue;
			}

			if(shown<mScrollTransform.childCount)
			{
				Transform build = mScrollTransform.GetChild(shown);
				build.GetComponent<BuildItemUI>().building = buildList[i];
			}
			else
			{
				GameObject buildObj = NGUITools.AddChild(m_scrollContent,m_BuildItemFab);
				buildObj.transform.localPosition = new Vector3(0f, localY, 0f);
				buildObj.GetComponent<UIDragScrollView>().scrollView = m_scrollView ;
				BuildItemUI buildItemUI = buildObj.GetComponent<BuildItemUI>();
				buildItemUI.building = buildList[i];
				buildItemUI.onBuildingInfoClick=OnBuildingInfoClick;
			}
			// Spacing advances only for shown buildings, so new rows pack without gaps from
			// skipped entries.
			localY -= KYSpacing;
			shown++;
		}
		// Extra rows beyond the shown building count are destroyed from the end so earlier child indices
		// stay valid during removal.
		if(shown<mScrollTransform.childCount)
		{
			for(int i=mScrollTransform.childCount-1;i>=shown;i--)
			{
				DestroyImmediate(mScrollTransform.GetChild(i).gameObject);
			}
		}
	}

	void OnBuildingInfoClick(GameObject obj)
	{
		m_buildTip.Show(obj.GetComponent<BuildItemUI>().building.m_data);
	}
}
