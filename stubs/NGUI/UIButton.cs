// Stand-in of NGUI's UIButton: a button that can be switched off (its collider then takes no
// clicks, as NGUI does it) and shows a sprite per state on the UISprite of its own object.
using UnityEngine;

public class UIButton : UIButtonColor
{
    [SerializeField] string mNormalSprite = "";

    /// <summary>Sprite shown while hovered.</summary>
    public string hoverSprite = "";
    /// <summary>Sprite shown while pressed.</summary>
    public string pressedSprite = "";
    /// <summary>Sprite shown while switched off.</summary>
    public string disabledSprite = "";

    /// <summary>Sprite shown in the normal state; shown at once if the button is in that state.</summary>
    public string normalSprite
    {
        get
        {
            TakeInitialSprite();
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value ?? "";
            if (mState == State.Normal) ShowSprite(mNormalSprite);
        }
    }

    /// <summary>
    /// Whether the button takes clicks. Setting it switches the button's collider (or, without one,
    /// the component) and shows the normal or the disabled state.
    /// </summary>
    public virtual bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider2D c2 = GetComponent<Collider2D>();
            if (c2 != null) return c2.enabled;
            Collider c = GetComponent<Collider>();
            if (c != null) return c.enabled;
            return true;
        }
        set
        {
            Collider2D c2 = GetComponent<Collider2D>();
            Collider c = GetComponent<Collider>();
            if (c2 != null) c2.enabled = value;
            else if (c != null) c.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public override void SetState(State state, bool instant)
    {
        TakeInitialSprite();
        base.SetState(state, instant);
        switch (state)
        {
            case State.Normal: ShowSprite(mNormalSprite); break;
            case State.Hover: ShowSprite(hoverSprite); break;
            case State.Pressed: ShowSprite(pressedSprite); break;
            case State.Disabled: ShowSprite(disabledSprite); break;
        }
    }

    // Without a normal sprite set, the sprite the object shows is the normal one.
    void TakeInitialSprite()
    {
        if (!string.IsNullOrEmpty(mNormalSprite)) return;
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null) mNormalSprite = sprite.spriteName;
    }

    void ShowSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return;
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null) sprite.spriteName = name;
    }
}
