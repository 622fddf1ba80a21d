// Stand-in of NGUI's UIGrid: lays its children out in fixed cells, in child order, one after
// another along a row (Horizontal) or down a column (Vertical), wrapping after maxPerLine when
// that is above 0. Inactive children take no cell.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    [SerializeField] Arrangement arrangement = Arrangement.Horizontal;
    [SerializeField] int maxPerLine = 0;
    [SerializeField] float cellWidth = 200f;
    [SerializeField] bool hideInactive = true;

    /// <summary>Height of a cell.</summary>
    public float cellHeight = 200f;

    protected void Start()
    {
        Reposition();
    }

    /// <summary>Places the children in their cells now.</summary>
    public virtual void Reposition()
    {
        List<Transform> children = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (hideInactive && !child.gameObject.activeSelf) continue;
            children.Add(child);
        }

        int x = 0;
        int y = 0;
        for (int i = 0; i < children.Count; i++)
        {
            Transform child = children[i];
            float z = child.localPosition.z;
            if (arrangement == Arrangement.Horizontal)
                child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
            else
                child.localPosition = new Vector3(cellWidth * y, -cellHeight * x, z);

            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    /// <summary>Makes a transform a child of the grid and lays the grid out again.</summary>
    public void AddChild(Transform trans, bool sort)
    {
        if (trans == null) return;
        if (trans.parent != transform) trans.parent = transform;
        Reposition();
    }
}
