// Stand-in of NGUI's UIProgressBar: a value from 0 to 1 shown by its foreground widget (the fill
// of a filled sprite, or the drawn region of another widget) and by the position of a thumb.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    protected enum FillDirection
    {
        LeftToRight,
        RightToLeft,
        BottomToTop,
        TopToBottom,
    }

    /// <summary>Object moved along the bar to the value's place.</summary>
    public Transform thumb;

    /// <summary>Above 1, the value snaps to this many evenly spaced steps.</summary>
    public int numberOfSteps = 0;

    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected float mValue = 1f;
    [SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

    // Set when the bar needs redrawing; the next Update calls ForceUpdate.
    protected bool mIsDirty = false;

    /// <summary>The value, 0 to 1 (snapped to the steps when numberOfSteps is above 1).</summary>
    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.RoundToInt(mValue * (numberOfSteps - 1)) / (float)(numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp(value, 0f, 1f);
            if (before != this.value) ForceUpdate();
        }
    }

    protected bool isHorizontal
    {
        get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; }
    }

    protected bool isInverted
    {
        get { return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom; }
    }

    protected void Start()
    {
        ForceUpdate();
    }

    protected void Update()
    {
        if (mIsDirty) ForceUpdate();
    }

    /// <summary>Shows the current value on the foreground widget and the thumb.</summary>
    public virtual void ForceUpdate()
    {
        mIsDirty = false;
        float v = value;
        if (mFG != null)
        {
            UIBasicSprite sprite = mFG as UIBasicSprite;
            if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
            {
                if (sprite.fillDirection == UIBasicSprite.FillDirection.Horizontal ||
                    sprite.fillDirection == UIBasicSprite.FillDirection.Vertical)
                {
                    sprite.fillDirection = isHorizontal ? UIBasicSprite.FillDirection.Horizontal : UIBasicSprite.FillDirection.Vertical;
                    sprite.invert = isInverted;
                }
                sprite.fillAmount = v;
            }
            else if (isHorizontal)
            {
                mFG.drawRegion = isInverted ? new Vector4(1f - v, 0f, 1f, 1f) : new Vector4(0f, 0f, v, 1f);
            }
            else
            {
                mFG.drawRegion = isInverted ? new Vector4(0f, 1f - v, 1f, 1f) : new Vector4(0f, 0f, 1f, v);
            }
        }

        if (thumb != null && (mFG != null || mBG != null))
        {
            UIWidget track = mFG != null ? mFG : mBG;
            Vector3[] c = track.localCorners;
            Transform t = track.cachedTransform;
            // From the middle of the start edge to the middle of the end edge.
            Vector3 start, end;
            if (isHorizontal)
            {
                start = Vector3.Lerp(c[0], c[1], 0.5f);
                end = Vector3.Lerp(c[2], c[3], 0.5f);
            }
            else
            {
                start = Vector3.Lerp(c[0], c[3], 0.5f);
                end = Vector3.Lerp(c[1], c[2], 0.5f);
            }
            Vector3 local = Vector3.Lerp(start, end, isInverted ? 1f - v : v);
            SetThumbPosition(t.TransformPoint(local));
        }
    }

    /// <summary>Puts the thumb at a world position.</summary>
    protected void SetThumbPosition(Vector3 worldPos)
    {
        if (thumb != null) thumb.position = worldPos;
    }
}
