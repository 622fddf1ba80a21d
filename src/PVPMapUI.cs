/*
 * Map screen controls. They forward scroll drag events to the ore map and the scrolling
 * background, keep the coordinate inputs showing the view center, and move the map to typed
 * coordinates or to the player's base. Enabling or disabling this screen shows or hides the scroll
 * view and background along with it.
 */
using UnityEngine;

public class PVPMapUI : MonoBehaviour
{
	public UIButton m_locationButton;
	public UIButton m_collectButton;
	public UIButton m_exploreButton;
	public UIButton m_searchButton;

	public UIInput m_coordinateX;
	public UIInput m_coordinateY;

	public UIScrollView m_scrollView;

	public ScrollBackgroundUI m_backgroundUI;
	public OreMapUI m_oreMapUI;
	
	void Start () 
	{
		// The scroll view callbacks drive OreMapUI's center tracking and data requests through the
		// handlers below.
		m_scrollView.onDragStarted = OnScrollDragStarted;
		m_scrollView.onDragFinished = OnScrollDragFinish;
		m_scrollView.onStoppedMoving = OnScrollStoppedMoving;
		
		// The inputs start at the base, matching OreMapUI's starting center.
		m_coordinateX.value = User.m_map.baseX.ToString();
		m_coordinateY.value = User.m_map.baseY.ToString();
		
		UIEventListener.Get(m_locationButton.gameObject).onClick = OnLocationButtonClick;
		UIEventListener.Get(m_collectButton.gameObject).onClick = OnCollectButtonClick;
		UIEventListener.Get(m_searchButton.gameObject).onClick = OnSearchButtonClick;
	}

	void OnEnable()
	{
		m_scrollView.gameObject.SetActive(true);

        m_backgroundUI.gameObject.SetActive(true);
	}

	void OnDisable()
	{
		m_scrollView.gameObject.SetActive(false);

        m_backgroundUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// Empty inputs fall back to the base coordinates before parsing.
	/// </summary>
	public void ChenkInput()
	{
		if (string.IsNullOrEmpty(m_coordinateX.value))
		{
			m_coordinateX.value = User.m_map.baseX.ToString();
		}

		if (string.IsNullOrEmpty(m_coordinateY.value))
		{
			m_coordinateY.value = User.m_map.baseY.ToString();
		}
	}

	void OnScrollDragStarted()
	{
		// Drag start reaches both the ore map, which begins following the center, and the
		// background.
		m_oreMapUI.OnScrollDragStarted ();

        m_backgroundUI.OnScrollDragStarted();
	}

	void OnScrollDragFinish()
	{
        m_backgroundUI.OnScrollDragFinish();

		m_oreMapUI.OnScrollDragFinish ();
	}

	void OnScrollStoppedMoving()
	{
        m_backgroundUI.OnScrollStoppedMoving();

		m_oreMapUI.OnScrollStoppedMoving ();
	}

	public void SetCoordinate(float x, float y)
	{
		m_coordinateX.value = x.ToString();
		m_coordinateY.value = y.ToString();
	}

	/// <summary>
	/// ChenkInput refills empty fields; float text shown while dragging is rounded to whole coordinates.
	/// </summary>
	private void OnSearchButtonClick(GameObject obj)
	{
		ChenkInput ();
		int x = Mathf.RoundToInt (float.Parse (m_coordinateX.value));
		int y = Mathf.RoundToInt (float.Parse (m_coordinateY.value));

		LocationMap (x, y);
	}

	private void OnCollectButtonClick(GameObject obj)
	{
        CommonUIManager.Instance.m_messageTip.Show("提示", "此功能暂未开启,敬请期待!");
	}

	private void OnLocationButtonClick(GameObject obj)
	{
		LocationMap (User.m_map.baseX, User.m_map.baseY);
	}

	/// <summary>
	/// LocationMap moves the view without any drag events, so the background's stop handler is
	/// called directly after the move.
	/// </summary>
	private void LocationMap(int x, int y)
	{
		m_oreMapUI.LocationMap (x, y);

		m_backgroundUI.OnScrollStoppedMoving();
	}
}
