// Stand-in of NGUI's UIEventListener: turns the interface messages an object receives (OnClick,
// OnPress) into delegate calls, so code can listen to an object without a script of its own.
// go.SendMessage("OnClick") reaches it like any other script's OnClick.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    /// <summary>Any value the listener's owner wants to keep with the object.</summary>
    public object parameter;

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    /// <summary>The listener of an object, added if it has none yet.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
