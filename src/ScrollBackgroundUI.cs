/*
 * Tiles the background of a scrolling map with copies of m_item on a KBgWidth by KBgHeight grid.
 * Each copy is named after its position, so a spot holds at most one tile. Start sizes the grid
 * from the panel's clip region, asks PVPMapControl to refresh the map, and fills the first view.
 * Tiles are only updated while mInDraging is set: it turns on at drag start and off when the
 * scroll view stops moving. During that time LateUpdate takes the view's top-left corner, clamps
 * it to the map bounds, snaps it to the existing tile grid, creates missing tiles, removes tiles
 * far outside the view, and resizes the content collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollBackgroundUI : MonoBehaviour
{
    /// <summary>
    /// Each block of the background size
    /// </summary>
    private const float KBgWidth = 235;

    /// <summary>
    /// Height of one background tile; the width is the constant above.
    /// </summary>
    private const float KBgHeight = 209;

    public UIScrollView m_scrollView;

    public GameObject m_scrollContent;

    public GameObject m_item;

    private Transform mTransform;

    /// <summary>
    /// Bounds of the current tiles, extended by RefreshRect one tile left and one tile up;
    /// LateUpdate snaps new positions to these.
    /// </summary>
    private float m_minX, m_maxX, m_minY, m_maxY;

    private int m_row;

    private int m_column;

    private bool mInDraging;

    void Start()
    {
        mTransform = transform;
        // For a clip region 1000 wide and 600 high, rows = ceil(600/209)+1 = 4 and columns =
        // ceil(1000/235)+1 = 6. The extra row and column cover the partial tiles at the edges of a
        // scrolled view.
        m_row = Mathf.CeilToInt(m_scrollView.panel.finalClipRegion.w / KBgHeight) + 1;
        m_column = Mathf.CeilToInt(m_scrollView.panel.finalClipRegion.z / KBgWidth) + 1;

        PVPMapControl.Instance.RefreshMap();
        // This starts at the top-left corner of the clip region, taking the clip centre as the
        // origin.
        CreateView(-m_scrollView.panel.finalClipRegion.z / 2, m_scrollView.panel.finalClipRegion.w / 2);
        RefreshRect();

    }

    private void CreateView(float startX, float startY)
    {
        float tPosX = startX;
        float tPosY = startY;
        PVPMapControl tPVPMapControl = PVPMapControl.Instance;
        for (int i = 0; i < m_row; i++)
        {
            for (int j = 0; j < m_column; tPosX += KBgWidth, j++)
            {
                // Tiles are placed only inside the map's coordinate range plus a one-tile margin
                // on each side; positions outside it are skipped.
                if (tPosX >= (tPVPMapControl.minCoordinate.x - KBgWidth) && tPosX <= (tPVPMapControl.maxCoordinate.x + KBgWidth)
                    && tPosY >= (tPVPMapControl.minCoordinate.y - KBgHeight) && tPosY <= (tPVPMapControl.maxCoordinate.y + KBgHeight))
                {
                    string tName = string.Format("obj_{0}_{1}", tPosX, tPosY);
                    // Because the name encodes the position, repeated CreateView calls over the
                    // same area find the existing tile instead of adding a second one.
                    Transform tChild = mTransform.FindChild(tName);
                    if (tChild == null)
                    {
                        GameObject tTemp = NGUITools.AddChild(gameObject, m_item);
                        tTemp.transform.localPosition = new Vector3(tPosX, tPosY, 0);
                        tTemp.name = tName;
                        
                    }

                }
                else 
                {
                    Debug.LogWarning("location");
                }



            }
            // After each row, x returns to the row start and y steps down one tile height.
            tPosX = startX;
            tPosY -= KBgHeight;
        }
    }

    /// <summary>
    /// Work runs only while the view is dragged or still moving, after the scroll view has moved
    /// the panel this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (mInDraging)
        {
            RefreshRect();
            // tX is the left edge and tY is the top edge of the region currently shown.
            float tX = m_scrollView.panel.finalClipRegion.x - m_scrollView.panel.finalClipRegion.z / 2;
            float tY = m_scrollView.panel.finalClipRegion.y + m_scrollView.panel.finalClipRegion.w / 2;
            PVPMapControl tPVPMapControl = PVPMapControl.Instance;
            // The clamp keeps the grid inside the map bounds: the left edge stays at or above the
            // minimum x, and the left edge stays far enough from the maximum x to fit every
            // column.
            if (tX < tPVPMapControl.minCoordinate.x)
            {
                tX = tPVPMapControl.minCoordinate.x;
            }
            else if (tX > (tPVPMapControl.maxCoordinate.x - m_column * KBgWidth))
            {
                tX = tPVPMapControl.maxCoordinate.x - m_column * KBgWidth;
            }

            if (tY > tPVPMapControl.maxCoordinate.y)
            {
                tY = tPVPMapControl.maxCoordinate.y;
            }
            else if (tY < (tPVPMapControl.minCoordinate.y + m_row * KBgHeight))
            {
                tY = tPVPMapControl.minCoordinate.y + m_row * KBgHeight;
            }

            // The new top snaps to whole tile heights from m_maxY so new tiles line up with
            // existing ones. For example, m_maxY 418 and tY 900 give floor(482/209) = 2, so tNewY
            // = 836.
            float tNewY = m_maxY;
            if (tY > m_maxY)
            {
                int tMul = Mathf.FloorToInt((tY - m_maxY) / KBgHeight);
                tNewY = m_maxY + tMul * KBgHeight;
            }
            else if (tY < m_maxY)
            {
                int tMul = Mathf.FloorToInt((m_maxY - tY) / KBgHeight);
                tNewY = m_maxY - tMul * KBgHeight;
            }


            // The left edge snaps the same way, by whole tile widths from m_minX.
            float tNewX = m_minX;

            if (tX < m_minX)
            {
                int tMul = Mathf.FloorToInt((m_minX - tX )/ KBgWidth);
                tNewX = m_minX - tMul * KBgWidth;
            }
            else if (tX > m_minX)
            {
                int tMul = Mathf.FloorToInt((tX - m_minX) / KBgWidth);
                tNewX = m_minX  + tMul * KBgWidth;
            }

            CreateView(tNewX, tNewY);



            // Clearing runs after creation, so tiles inside the view are kept and only tiles
            // outside the margin go.
            ClearContent();


            // The collider follows the visible area so that drags anywhere in view hit the scroll
            // content.
            BoxCollider2D tBox = m_scrollContent.GetComponent<BoxCollider2D>();
            tBox.size = m_scrollView.panel.GetViewSize();
            tBox.center = new Vector2(m_scrollView.panel.finalClipRegion.x, m_scrollView.panel.finalClipRegion.y);
        }
    }

    private void RefreshRect()
    {

        // With no children the loop sets nothing, and the earlier bounds are kept and still
        // shifted by one tile below.
        for (int i = 0; i < mTransform.childCount; i++)
        {
            Transform tTemp = mTransform.GetChild(i);
            // The first child seeds all four bounds before the comparisons.
            if (i == 0)
            {
                m_minX = tTemp.localPosition.x;
                m_maxX = tTemp.localPosition.x;
                m_minY = tTemp.localPosition.y;
                m_maxY = tTemp.localPosition.y;
            }
            if (m_minX > tTemp.localPosition.x)
            {
                m_minX = tTemp.localPosition.x;
            }
            if (m_maxX < tTemp.localPosition.x)
            {
                m_maxX = tTemp.localPosition.x;
            }
            if (m_minY > tTemp.localPosition.y)
            {
                m_minY = tTemp.localPosition.y;
            }
            if (m_maxY < tTemp.localPosition.y)
            {
                m_maxY = tTemp.localPosition.y;
            }
        }

        m_minX -= KBgWidth;
        m_maxY += KBgHeight;
    }

    private void ClearContent()
    {
        // The kept area is the clip region widened by one tile on every side.
        float tMinX = m_scrollView.panel.finalClipRegion.x - m_scrollView.panel.finalClipRegion.z / 2 - KBgWidth;
        float tMaxX = m_scrollView.panel.finalClipRegion.x + m_scrollView.panel.finalClipRegion.z / 2 + KBgWidth;
        float tMaxY = m_scrollView.panel.finalClipRegion.y + m_scrollView.panel.finalClipRegion.w / 2 + KBgHeight;
        float tMinY = m_scrollView.panel.finalClipRegion.y - m_scrollView.panel.finalClipRegion.w / 2 - KBgHeight;
        List<GameObject> tRemove = new List<GameObject>();
        for (int i = 0; i < mTransform.childCount; i++)
        {
            Transform tTemp = mTransform.GetChild(i);
            if (tTemp.localPosition.x < tMinX || tTemp.localPosition.x > tMaxX || tTemp.localPosition.y < tMinY
                || tTemp.localPosition.y > tMaxY)
            {
                tRemove.Add(tTemp.gameObject);
            }

        }

        // Doomed tiles are first collected, because moving them away inside the counting loop
        // would shift the child indices. They are then reparented under one temporary object, so a
        // single DestroyImmediate removes them all before the next frame's RefreshRect.
        GameObject tTemp2 = NGUITools.AddChild(gameObject);
        tTemp2.name = "remove";
        for (int i = 0; i < tRemove.Count; i++)
        {
            GameObject tTemp3 = tRemove[i];
            tTemp3.transform.parent = tTemp2.transform;
        }

        DestroyImmediate(tTemp2);
    }

    /// <summary>
    /// The event to start drag
    /// </summary>
    public void OnScrollDragStarted()
    {

        // From now on LateUpdate rebuilds tiles every frame.
        mInDraging = true;

    }


    /// <summary>
    /// The event to stop the drag. The view may still move on by its momentum, so tiles keep
    /// following it until it stops moving.
    /// </summary>
    public void OnScrollDragFinish()
    {
    }

    public void OnScrollStoppedMoving()
    {
        // Per-frame tile work ends here, and the collider is fitted to the final view one last
        // time.
        mInDraging = false;
        BoxCollider2D tBox2D = m_scrollContent.GetComponent<BoxCollider2D>();
        tBox2D.size = m_scrollView.panel.GetViewSize();
        tBox2D.center = new Vector2(m_scrollView.panel.finalClipRegion.x, m_scrollView.panel.finalClipRegion.y);
    }

}
