// Stand-in of NGUI's UIScrollView: moves its panel (and the content under it) while the clip
// region stays in place. Drags come from no input here; code moves it with MoveRelative,
// ResetPosition and SpringPanel.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    [SerializeField] Movement movement = Movement.Horizontal;

    /// <summary>How far momentum carries (NGUI's default 35).</summary>
    public float momentumAmount = 35f;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onStoppedMoving;

    Vector3 mMomentum = Vector3.zero;
    UIPanel mPanel;

    /// <summary>The panel on the same object.</summary>
    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    /// <summary>Momentum left over from the last drag.</summary>
    public Vector3 currentMomentum
    {
        get { return mMomentum; }
        set { mMomentum = value; }
    }

    internal bool canMoveHorizontally
    {
        get { return movement != Movement.Vertical; }
    }

    internal bool canMoveVertically
    {
        get { return movement != Movement.Horizontal; }
    }

    /// <summary>Moves the content by a local offset.</summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        UIPanel p = panel;
        if (p != null)
        {
            p.Scroll(relative);
        }
        else
        {
            transform.localPosition = transform.localPosition + relative;
        }
    }

    /// <summary>
    /// Scrolls back to the start: the top-left of the content to the top-left of the clip region,
    /// along the directions the view moves in. Momentum stops.
    /// </summary>
    public void ResetPosition()
    {
        mMomentum = Vector3.zero;
        UIPanel p = panel;
        if (p == null || !p.clips) return;
        NGUIBounds b = NGUIBounds.Calculate(transform, transform, false);
        if (!b.valid) return;
        Vector4 clip = p.finalClipRegion;
        float clipLeft = clip.x - clip.z * 0.5f;
        float clipTop = clip.y + clip.w * 0.5f;
        float dx = canMoveHorizontally ? clipLeft - b.xMin : 0f;
        float dy = canMoveVertically ? clipTop - b.yMax : 0f;
        if (dx != 0f || dy != 0f) MoveRelative(new Vector3(dx, dy, 0f));
    }
}
