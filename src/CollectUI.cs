/*
 * Collect list screen that fills a scroll view with rows built from a prefab, and hands control
 * back to the map state when closed.
 */
using UnityEngine;

public class CollectUI : MonoBehaviour
{
	private const float KItemHeight = 100.0f;

	public UILabel m_titleLabel;
	public UIButton m_closeButton;

	public UIScrollView m_scrollView;
	public GameObject m_scrollContent;
	public GameObject m_collectItemFab;

	public UIButton m_allButton;

	public UIButton m_resButton;
	public UIButton m_enemyButton;
	public UIButton m_friendButton;

	private Transform mTransform;

	void Start ()
	{
		mTransform = m_scrollContent.transform;

		UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;

		RefreshCollectList ();
	}
	
	void Update ()
	{
	
	}

	private void RefreshCollectList()
	{
		float startPositionY = 0.0f;
		// Eight placeholder rows are stacked downward by KItemHeight at y = 0, -100, ..., -700.
		for (int i = 0; i < 8; i++)
		{
			GameObject collect = NGUITools.AddChild(m_scrollContent, m_collectItemFab);
			collect.transform.localPosition = new Vector3(0.0f, startPositionY, 0.0f);
			startPositionY -= KItemHeight;
		}

		// Adds a collider sized to the content's widgets, after every row exists so that it covers
		// them.
		NGUITools.AddWidgetCollider (m_scrollContent);
	}

	private void OnCloseButtonClick(GameObject obj)
	{
		PVPMapControl.Instance.SetControlState (PVPMapControl.ControlState.Map);
	}
}
