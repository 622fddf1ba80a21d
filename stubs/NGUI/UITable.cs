// Stand-in of NGUI's UITable: lays its children out in rows and columns sized to the widgets each
// child holds, in child order, top to bottom (or bottom to top), with `columns` children a row
// (all in one row when 0). Inactive children take no place. repositionNow asks for a layout in
// the next LateUpdate; every layout ends by calling onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();

    enum Direction
    {
        Down,
        Up,
    }

    [SerializeField] int columns = 0;
    [SerializeField] Direction direction = Direction.Down;
    [SerializeField] Vector2 padding = Vector2.zero;
    [SerializeField] bool hideInactive = true;

    /// <summary>Called after every layout.</summary>
    public OnReposition onReposition;

    bool mReposition = false;

    /// <summary>Setting it makes the table lay itself out in its next LateUpdate.</summary>
    public bool repositionNow
    {
        set
        {
            mReposition = value;
            if (value) enabled = true;
        }
    }

    protected void Start()
    {
        Reposition();
    }

    protected void LateUpdate()
    {
        if (mReposition) Reposition();
    }

    /// <summary>Lays the children out now, then calls onReposition.</summary>
    public virtual void Reposition()
    {
        mReposition = false;
        Transform t = transform;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (hideInactive && !child.gameObject.activeSelf) continue;
            children.Add(child);
        }

        int n = children.Count;
        NGUIBounds[] bounds = new NGUIBounds[n];
        int cols = columns > 0 ? columns : System.Math.Max(n, 1);
        int rows = (n + cols - 1) / cols;
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[System.Math.Max(rows, 1)];
        for (int i = 0; i < n; i++)
        {
            bounds[i] = NGUIBounds.Calculate(children[i], children[i], false);
            int c = i % cols;
            int r = i / cols;
            if (bounds[i].width > colWidth[c]) colWidth[c] = bounds[i].width;
            if (bounds[i].height > rowHeight[r]) rowHeight[r] = bounds[i].height;
        }

        float yOffset = 0f;
        for (int r = 0; r < rows; r++)
        {
            float xOffset = 0f;
            for (int c = 0; c < cols; c++)
            {
                int i = r * cols + c;
                if (i >= n) break;
                Transform child = children[i];
                NGUIBounds b = bounds[i];
                float left = xOffset + padding.x;
                float x = left - (b.valid ? b.xMin : 0f);
                float y;
                if (direction == Direction.Down)
                    y = -(yOffset + padding.y) - (b.valid ? b.yMax : 0f);
                else
                    y = yOffset + padding.y - (b.valid ? b.yMin : 0f);
                child.localPosition = new Vector3(x, y, child.localPosition.z);
                xOffset += colWidth[c] + padding.x * 2f;
            }
            yOffset += rowHeight[r] + padding.y * 2f;
        }

        if (onReposition != null) onReposition();
    }
}
