// Part of the NGUI stand-in (internal, not NGUI API): the rectangle that the widgets under an
// object cover, measured in another transform's local space. Grids, tables, scroll views and
// NGUITools.AddWidgetCollider use it.
using UnityEngine;

internal struct NGUIBounds
{
    public bool valid;
    public float xMin, yMin, xMax, yMax;

    public float width { get { return valid ? xMax - xMin : 0f; } }
    public float height { get { return valid ? yMax - yMin : 0f; } }
    public float centerX { get { return valid ? (xMin + xMax) * 0.5f : 0f; } }
    public float centerY { get { return valid ? (yMin + yMax) * 0.5f : 0f; } }

    void Encapsulate(Vector3 p)
    {
        if (!valid)
        {
            valid = true;
            xMin = xMax = p.x;
            yMin = yMax = p.y;
            return;
        }
        if (p.x < xMin) xMin = p.x;
        if (p.x > xMax) xMax = p.x;
        if (p.y < yMin) yMin = p.y;
        if (p.y > yMax) yMax = p.y;
    }

    /// <summary>
    /// The widgets on <paramref name="content"/> and below it, in the local space of
    /// <paramref name="relativeTo"/>. Widgets that are switched off or inactive count only when
    /// <paramref name="considerInactive"/> is set.
    /// </summary>
    public static NGUIBounds Calculate(Transform relativeTo, Transform content, bool considerInactive)
    {
        NGUIBounds b = new NGUIBounds();
        if (relativeTo == null || content == null) return b;
        UIWidget[] widgets = content.gameObject.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++)
        {
            UIWidget w = widgets[i];
            if (!considerInactive && (!w.enabled || !w.gameObject.activeInHierarchy)) continue;
            Vector3[] corners = w.localCorners;
            Transform wt = w.cachedTransform;
            for (int c = 0; c < corners.Length; c++)
            {
                Vector3 world = wt.TransformPoint(corners[c]);
                b.Encapsulate(relativeTo.InverseTransformPoint(world));
            }
        }
        return b;
    }
}
