// Stand-in of NGUI's UIToggle: a check box or, with a group number, one of a set of radio
// buttons. Its checkmark widget is shown while it is on; a click (the OnClick message) flips it.
// A change of state runs onChange, with `current` naming the toggle (UIToggledObjects listens so);
// so does Start, with the state the toggle starts in, as NGUI's Start sets it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    // Enabled toggles in active objects: the ones a radio group turns off.
    static readonly List<UIToggle> mAll = new List<UIToggle>();

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    /// <summary>Run when the state changes.</summary>
    public List<EventDelegate> onChange = new List<EventDelegate>();

    // The current state (set in a view's data as the state it starts in).
    [SerializeField] bool startsActive = false;
    // Toggles sharing a group number above 0 are radio buttons: one on at a time.
    [SerializeField] int group = 0;
    // Whether a radio group may have none on (a click on the one that is on then turns it off).
    [SerializeField] bool optionCanBeNone = false;
    // The checkmark, shown while on.
    [SerializeField] UIWidget activeSprite;

    /// <summary>Whether the toggle is on. Same as Set.</summary>
    public bool value
    {
        get { return startsActive; }
        set { Set(value); }
    }

    /// <summary>Whether the toggle is on (NGUI's old name of value).</summary>
    [System.Obsolete("Use 'value' instead")]
    public bool isChecked
    {
        get { return startsActive; }
    }

    /// <summary>Turns the toggle on or off; turning one of a group on turns the others of the group off.</summary>
    public void Set(bool state)
    {
        bool changed = startsActive != state;
        startsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        if (state && group > 0)
        {
            UIToggle[] all = mAll.ToArray();
            for (int i = 0; i < all.Length; i++)
            {
                UIToggle other = all[i];
                if (other != this && other != null && other.group == group && other.startsActive)
                    other.Set(false);
            }
        }
        if (changed) Notify();
    }

    void Notify()
    {
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }

    protected void OnEnable()
    {
        if (!mAll.Contains(this)) mAll.Add(this);
    }

    protected void OnDisable()
    {
        mAll.Remove(this);
    }

    protected void Start()
    {
        if (activeSprite != null) activeSprite.alpha = startsActive ? 1f : 0f;
        Notify();
    }

    protected void OnClick()
    {
        if (!enabled) return;
        if (startsActive && group > 0 && !optionCanBeNone) return;
        Set(!startsActive);
    }
}
