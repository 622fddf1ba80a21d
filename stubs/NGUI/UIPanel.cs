// Stand-in of NGUI's UIPanel: the container that draws its widgets, with a depth, an alpha and
// an optional clip region (centre x/y and size z/w in the panel's local space, shifted by the
// clip offset that scrolling changes).
using UnityEngine;

public class UIPanel : UIRect
{
    enum Clipping
    {
        None,
        TextureMask,
        SoftClip,
        ConstrainButDontClip,
    }

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] Clipping mClipping = Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    /// <summary>Opacity of everything the panel draws.</summary>
    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp(value, 0f, 1f); }
    }

    /// <summary>Draw order among panels.</summary>
    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    internal bool clips
    {
        get { return mClipping != Clipping.None; }
    }

    /// <summary>Shift of the clip region; scrolling moves the panel one way and this the other.</summary>
    internal Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>The visible region: centre x/y in local space, size z/w.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = GetViewSize();
            if (mClipping != Clipping.None)
                return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
            return new Vector4(0f, 0f, size.x, size.y);
        }
    }

    /// <summary>Size of the clip region, or of the screen when the panel does not clip.</summary>
    public Vector2 GetViewSize()
    {
        if (mClipping != Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>
    /// NGUI rebuilds the panel's draw calls at once. Nothing is drawn here, and widgets keep their
    /// state as they are set, so there is nothing to rebuild.
    /// </summary>
    public void Refresh()
    {
    }

    /// <summary>Moves the panel by a local offset, keeping the clip region where it is on screen.</summary>
    internal void Scroll(Vector3 relative)
    {
        Transform t = cachedTransform;
        t.localPosition = t.localPosition + relative;
        mClipOffset = new Vector2(mClipOffset.x - relative.x, mClipOffset.y - relative.y);
    }
}
