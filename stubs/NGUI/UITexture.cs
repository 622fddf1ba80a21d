// Stand-in of NGUI's UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;

    /// <summary>Texture shown.</summary>
    public virtual Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    /// <summary>Material the texture is drawn with (set in the view's data).</summary>
    public virtual Material material
    {
        get { return mMat; }
    }

    /// <summary>Sizes the widget to its texture and snaps its position to whole pixels.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null)
        {
            width = mTexture.width;
            height = mTexture.height;
        }
    }
}
