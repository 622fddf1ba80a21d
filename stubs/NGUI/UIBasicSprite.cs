// Stand-in of NGUI's UIBasicSprite: the common base of UISprite and UITexture, with the fill
// settings of a "Filled" sprite.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [SerializeField] protected float mFillAmount = 1f;
    [SerializeField] protected bool mInvert = false;

    /// <summary>How the sprite is drawn.</summary>
    public virtual Type type
    {
        get { return mType; }
    }

    /// <summary>Direction a filled sprite fills in.</summary>
    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set { mFillDirection = value; }
    }

    /// <summary>Filled part of a filled sprite, 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
    }

    /// <summary>Whether a filled sprite fills from the other end.</summary>
    public bool invert
    {
        get { return mInvert; }
        set { mInvert = value; }
    }
}
