/*
 * Tiled map layer that spawns a cell for each known map object near the view center and removes
 * cells far from it. Loaded objects live in m_mapDic keyed "x-y", while spawned cells are named
 * "obj_x_y" and found by that name, so both schemes must stay in step. While dragging, LateUpdate
 * turns the panel's clip offset into a center cell and shows it. Once scrolling stops, RequestMap
 * rebuilds from the cache after 0.5 s and asks PVPMapControl for data. The reply arrives in
 * RefreshMap(list), which merges it, rebuilds, prunes and places the location flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class OreMapUI : MonoBehaviour 
{
	public UIScrollView m_scrollView;

	public GameObject m_parent;

	public GameObject m_oreItem;
	
	public GameObject m_locationFab;

	private Transform mTransform;

	/// <summary>
	/// Cache of every object received, keyed by CreateKey; an entry is replaced when newer data
	/// comes for the same cell, and nothing here removes entries.
	/// </summary>
	private Dictionary<string, MapObjInfo> m_mapDic;
	
	private bool mInDraging;

	/// <summary>
	/// Current view center in map cells, kept within PVPMapControl's minCenter..maxCenter by
	/// CheckCenter.
	/// </summary>
	private float m_centerX;
	private float m_centerY;

	/// <summary>
	/// Set by LocationMap so that the next data reply marks cell (m_needLocationX, m_needLocationY)
	/// with the flag; these hold the unclamped target.
	/// </summary>
	private bool m_needLocation;
	private int m_needLocationX;
	private int m_needLocationY;

	private GameObject m_locationFlag;
	
    private bool mStarted;

	void Start ()
    {
        if (!mStarted)
        {
            mTransform = transform;
            m_mapDic = new Dictionary<string, MapObjInfo>();

            // The view starts centered on the player's base, and CheckCenter pulls it in when the
            // base lies too near a map edge.
            m_centerX = User.m_map.baseX;
            m_centerY = User.m_map.baseY;

            CheckCenter ();

            RequestMap();

            mStarted = true;
        }
	}

    /// <summary>
    /// Walks a window three screens wide and three screens high that starts one screen up and left
    /// of the center. For each cell it spawns, updates or destroys the child named obj_x_y to match
    /// m_mapDic. Example: center (50, 40) with screenColumn 6 and screenRow 5 gives startX 44,
    /// startY 35, and cells x 44..61, y 35..49. With initCenter (50, 40), the first cell sits at
    /// (-6*160+80, 5*145+72) = (-880, 797).
    /// </summary>
    public void CreateView(float centetX, float centerY)
    {
        // Nothing is built before Start has created the cache.
        if (m_mapDic != null)
        {		
			int startX = (int)centetX - PVPMapControl.Instance.screenColumn;
			int startY = (int)centerY - PVPMapControl.Instance.screenRow;

			if(startX < User.m_map.minX)
			{
				startX = User.m_map.minX;
			}

			if(startY < User.m_map.minY)
			{
				startY = User.m_map.minY;
			}

			// Positions are measured from initCenter, the cell at the panel origin; x grows
			// rightward and map y grows downward on screen.
			float positionX = (startX - PVPMapControl.Instance.initCenter.x) * PVPMapControl.KCellWidth + 80.0f;
			float positionY = (PVPMapControl.Instance.initCenter.y - startY) * PVPMapControl.KCellHeight + 72.0f;

			for (int y = startY; y < startY + PVPMapControl.Instance.screenRow * 3; y++)
			{
				for (int x = startX; x < startX + PVPMapControl.Instance.screenColumn * 3; x++)
				{
					string itemName = string.Format("obj_{0}_{1}", x, y);
					string key = CreateKey(x, y);
					// Existing cells are looked up by name, which is how repeated passes reuse
					// them instead of stacking duplicates.
					Transform item = mTransform.FindChild(itemName);
					
					if (item == null)
					{
						if (m_mapDic.ContainsKey(key))
						{
							// Each spawned cell gets the scroll view, so dragging on a cell
							// scrolls the map, and a click handler that opens the target tip.
							GameObject obj = NGUITools.AddChild(gameObject, m_oreItem);
							obj.transform.localPosition = new Vector3(positionX, positionY, 0.0f);
							obj.name = itemName;

							UIDragScrollView dragScrollView = obj.GetComponent<UIDragScrollView> ();
							dragScrollView.scrollView = m_scrollView;

							MapItemUI mapItem = obj.GetComponent<MapItemUI>();
							mapItem.mapObjInfo = m_mapDic[key];

							UIEventListener.Get(obj).onClick = OnMapItemClick;
						}
					}
					else
					{
						if (m_mapDic.ContainsKey(key))
						{
							MapItemUI mapItem = item.GetComponent<MapItemUI>();
							mapItem.mapObjInfo = m_mapDic[key];
						}
						else
						{
							// DestroyImmediate removes the cell now rather than at frame end, so
							// ShowLocationFlag later in the same reply cannot find it.
							DestroyImmediate(item.gameObject);
						}
					}

					positionX += PVPMapControl.KCellWidth;
				}

				// Resets x to the first column for the next row, one cell height lower.
				positionX = (startX - PVPMapControl.Instance.initCenter.x) * PVPMapControl.KCellWidth + 80.0f;
				positionY -= PVPMapControl.KCellHeight;
			}

			// The center is stored only after the view is built; callers that pass m_centerX leave
			// it unchanged.
			m_centerX = centetX;
			m_centerY = centerY;
		}
	}

	void LateUpdate () 
	{
		// While a drag is in progress the center follows the panel every frame.
		if (mInDraging)
        {
            RefreshCenter();
        }
	}

	/// <summary>
	/// Converts the panel's clip offset into whole cells from initCenter. x rounds toward zero:
	/// clip x 500 gives 3.125, floored to 3, and -500 gives -3. y rounds away from zero: clip y 300
	/// gives 2.07, raised to 3, so the center becomes initCenter.y - 3. The clamped center is then
	/// written into the coordinate inputs.
	/// </summary>
	private void RefreshCenter()
	{
		int ix = 0;
		
		if (m_scrollView.panel.finalClipRegion.x > 0.0f)
		{
			ix = Mathf.FloorToInt(m_scrollView.panel.finalClipRegion.x / PVPMapControl.KCellWidth);
		}
		else
		{
			ix = Mathf.CeilToInt(m_scrollView.panel.finalClipRegion.x / PVPMapControl.KCellWidth);
		}
		
		int iy = 0;
		if (m_scrollView.panel.finalClipRegion.y > 0.0f)
		{
			iy = Mathf.CeilToInt(m_scrollView.panel.finalClipRegion.y / PVPMapControl.KCellHeight);
            Debug.Log("kkkkkkkkk 1111 = " + iy);
		}
		else
		{
			iy = Mathf.FloorToInt(m_scrollView.panel.finalClipRegion.y / PVPMapControl.KCellHeight);
            Debug.Log("kkkkkkkkk 222222 = " + iy);
		}

		m_centerX = (int)PVPMapControl.Instance.initCenter.x + ix;
		// Panel y grows upward while map y grows downward, hence the subtraction.
		m_centerY = (int)PVPMapControl.Instance.initCenter.y - iy;

        Debug.Log("m_centerX = " + m_centerX + "m_centerY = " + m_centerY);
        CheckCenter();

		PVPMapControl.Instance.m_mapUI.SetCoordinate(m_centerX, m_centerY);
	}

    /// <summary>
    /// Keeps the center within the limits PVPMapControl derives from the screen size, so that a
    /// full screen of cells fits inside the map.
    /// </summary>
    private void CheckCenter()
    {
        if (m_centerX < PVPMapControl.Instance.minCenter.x)
        {
            m_centerX = PVPMapControl.Instance.minCenter.x;
        }

        if (m_centerX > PVPMapControl.Instance.maxCenter.x)
        {
            m_centerX = PVPMapControl.Instance.maxCenter.x;
        }

        if (m_centerY < PVPMapControl.Instance.minCenter.y)
        {
            m_centerY = PVPMapControl.Instance.minCenter.y;
        }

        if (m_centerY > PVPMapControl.Instance.maxCenter.y)
        {
            m_centerY = PVPMapControl.Instance.maxCenter.y;
        }
    }

	/// <summary>
	/// Builds from cached data first, so the view is filled before the reply, then asks for data
	/// around the center.
	/// </summary>
	private void RequestMap()
	{
		CreateView(m_centerX, m_centerY);

		PVPMapControl.Instance.RequestMap((int)m_centerX, (int)m_centerY);
	}

	/// <summary>
	/// The order matters: recompute the center from the panel, build cells around it, then drop
	/// those left far outside the view.
	/// </summary>
	private void RefreshMap()
	{
		RefreshCenter ();
		CreateView(m_centerX, m_centerY);
		ClearContent ();
	}

    /// <summary>
    /// Keeps the children within two clip widths and two clip heights of the clip center; clip (0,
    /// 0, 1000, 700) keeps x from -2000 to 2000 and y from -1400 to 1400. Children are collected
    /// first, then moved under a temporary "remove" object that is destroyed. This removes them all
    /// in one call without changing the child list while it is being walked.
    /// </summary>
    private void ClearContent()
    {
		float minPositionX = m_scrollView.panel.finalClipRegion.x - m_scrollView.panel.finalClipRegion.z * 2;
		float maxPositionX = m_scrollView.panel.finalClipRegion.x + m_scrollView.panel.finalClipRegion.z * 2;
		float minPositionY = m_scrollView.panel.finalClipRegion.y - m_scrollView.panel.finalClipRegion.w * 2;
		float maxPositionY = m_scrollView.panel.finalClipRegion.y + m_scrollView.panel.finalClipRegion.w * 2;
		
		List<GameObject> removeChild = new List<GameObject>();
		
		for (int i = 0; i < mTransform.childCount; i++)
		{
			Transform child = mTransform.GetChild(i);

			if (child.localPosition.x < minPositionX || child.localPosition.x > maxPositionX ||
				child.localPosition.y < minPositionY || child.localPosition.y > maxPositionY)
			{
				removeChild.Add(child.gameObject);
			}
		}

		GameObject remove = NGUITools.AddChild(gameObject);
		remove.name = "remove";
		
		for (int i = 0; i < removeChild.Count; i++)
		{
			GameObject child = removeChild[i];
			child.transform.parent = remove.transform;
		}

		DestroyImmediate (remove);
    }

	public void OnScrollDragStarted()
	{
		mInDraging = true;

		// Cancels a RequestMap still pending from the last stop, so that a new drag does not
		// trigger a request mid-drag.
		if (IsInvoking ("RequestMap"))
		{
			CancelInvoke("RequestMap");
		}
	}

	/// <summary>
	/// The view may still move on by its momentum, so the center keeps following it until it
	/// stops moving.
	/// </summary>
	public void OnScrollDragFinish()
	{
	}

	public void OnScrollStoppedMoving()
	{
		mInDraging = false;
		// Waits half a second before requesting, and a drag that starts within that time cancels
		// it. Invoke and CancelInvoke find the method by its name string, so renaming RequestMap
		// means updating both strings.
		Invoke ("RequestMap", 0.5f);
	}

	/// <summary>
	/// Merges the reply into the cache, overwriting entries at the same coordinates, then rebuilds
	/// the view; a null list still rebuilds from the cache. The flag is placed after the rebuild
	/// because it needs the target cell to exist, and only once per LocationMap call.
	/// </summary>
	public void RefreshMap(List<MapObjInfo> mapObjList)
	{
		if (mapObjList != null)
		{
			for (int i = 0; i < mapObjList.Count; i++)
			{
				MapObjInfo mapObjInfo = mapObjList[i];
				
				string key = CreateKey(mapObjInfo.x, mapObjInfo.y);
				
				if (m_mapDic.ContainsKey(key))
				{
					m_mapDic[key] = mapObjInfo;
				}
				else
				{
					m_mapDic.Add(key, mapObjInfo);
				}
			}
		}	

		RefreshMap ();

		if (m_needLocation)
		{
			ShowLocationFlag ();

			m_needLocation = false;
		}
	}

	private string CreateKey(int x, int y)
	{
		return string.Format("{0}-{1}", x, y);
	}

	private void OnMapItemClick(GameObject obj)
	{
		MapItemUI mapItem = obj.GetComponent<MapItemUI> ();

		PVPMapControl.Instance.ShowTargetTip (mapItem.mapObjInfo);
	}

	public void ShowLocationFlag()
	{
		// If no cell exists at the target, nothing changes and any old flag stays. The flag is
		// parented to the cell, so removing that cell removes the flag too.
		string itemName = string.Format("obj_{0}_{1}", m_needLocationX, m_needLocationY);
		Transform tf = mTransform.FindChild(itemName);

		if (tf != null)
		{
			if (m_locationFlag != null)
			{
				Destroy(m_locationFlag);
			}

			GameObject flag = Object.Instantiate(m_locationFab) as GameObject;
			flag.transform.parent = tf;
			flag.transform.position = tf.position;
			m_locationFlag = flag;
		}
	}

	/// <summary>
	/// Scrolls by the cell distance between the current center and the clamped target. Example:
	/// center x 50 and target x 53 give detaX 480, and the content moves by -480 so that the view
	/// shifts right; y is not negated because map y grows downward. The flag keeps the unclamped
	/// target, then the center is re-read from the panel and data is requested.
	/// </summary>
	public void LocationMap(int x, int y)
	{
		float newX = x;

		if (newX < PVPMapControl.Instance.minCenter.x)
		{
			newX = PVPMapControl.Instance.minCenter.x;
		}
		
		if (newX > PVPMapControl.Instance.maxCenter.x)
		{
			newX = PVPMapControl.Instance.maxCenter.x;
		}
		
		float newY = y;
		
		if (newY < PVPMapControl.Instance.minCenter.y)
		{
			newY = PVPMapControl.Instance.minCenter.y;
		}
		
		if (newY > PVPMapControl.Instance.maxCenter.y)
		{
			newY = PVPMapControl.Instance.maxCenter.y;
		}

		float detaX = (newX - m_centerX) * PVPMapControl.KCellWidth;
		float detaY = (newY - m_centerY) * PVPMapControl.KCellHeight;

		m_scrollView.MoveRelative (new Vector3(-detaX, detaY, 0.0f));
		m_needLocation = true;
		m_needLocationX = x;
		m_needLocationY = y;

		RefreshCenter ();

		RequestMap ();
	}
}
