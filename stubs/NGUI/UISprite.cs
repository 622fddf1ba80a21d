// Stand-in of NGUI's UISprite: a widget showing one named sprite of an atlas. Atlases hold no
// sprite sizes here, so MakePixelPerfect (from UIWidget) keeps the size and snaps the position.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";

    /// <summary>Name of the sprite shown.</summary>
    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }

    /// <summary>Atlas the sprite comes from.</summary>
    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }
}
