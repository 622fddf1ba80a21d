// Stand-in of NGUI's UIWidget: a rectangle of the interface with a colour, a size and a depth.
// Widgets are centred on their transform (NGUI's default pivot).
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected Vector4 mDrawRegion = new Vector4(0f, 0f, 1f, 1f);

    /// <summary>Tint of the widget.</summary>
    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /// <summary>Opacity: the alpha of <see cref="color"/>.</summary>
    public override float alpha
    {
        get { return mColor.a; }
        set { mColor = new Color(mColor.r, mColor.g, mColor.b, Mathf.Clamp(value, 0f, 1f)); }
    }

    /// <summary>Width in pixels (at least 2, as in NGUI).</summary>
    public int width
    {
        get { return mWidth; }
        set { mWidth = value < 2 ? 2 : value; }
    }

    /// <summary>Height in pixels (at least 2, as in NGUI).</summary>
    public int height
    {
        get { return mHeight; }
        set { mHeight = value < 2 ? 2 : value; }
    }

    /// <summary>Draw order within the panel.</summary>
    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Part of the widget that is drawn: x/y the lower left, z/w the upper right, 0 to 1.</summary>
    public Vector4 drawRegion
    {
        get { return mDrawRegion; }
        set { mDrawRegion = value; }
    }

    /// <summary>Border insets (left, bottom, right, top). Plain widgets have none.</summary>
    public virtual Vector4 border
    {
        get { return Vector4.zero; }
    }

    /// <summary>Corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
    public virtual Vector3[] localCorners
    {
        get
        {
            float x0 = -mWidth * 0.5f;
            float y0 = -mHeight * 0.5f;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[]
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }

    /// <summary>Snaps the widget's local position to whole pixels.</summary>
    public virtual void MakePixelPerfect()
    {
        Transform t = cachedTransform;
        Vector3 pos = t.localPosition;
        t.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
    }
}
