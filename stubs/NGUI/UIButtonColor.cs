// Stand-in of NGUI's UIButtonColor: keeps a button's visual state (normal, hover, pressed,
// disabled).
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    protected State mState = State.Normal;

    /// <summary>Puts the button in a state (immediately or not: there is no colour fade here).</summary>
    public virtual void SetState(State state, bool instant)
    {
        mState = state;
    }
}
