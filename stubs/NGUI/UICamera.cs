// Stand-in of NGUI's UICamera: marks a camera that sends interface events. Enabled ones are kept
// in `list`, highest camera depth first. `current` and `lastWorldPosition` describe the event
// being sent; a host that sends one sets them.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Enabled event cameras, highest depth first.</summary>
    public static BetterList<UICamera> list = new BetterList<UICamera>();

    /// <summary>The camera sending the current event.</summary>
    public static UICamera current;

    /// <summary>World position the last event hit.</summary>
    public static Vector3 lastWorldPosition = Vector3.zero;

    /// <summary>Camera of the first event camera, or null without one.</summary>
    public static Camera mainCamera
    {
        get { return list.size > 0 && list[0] != null ? list[0].GetComponent<Camera>() : null; }
    }

    protected void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
        list.Sort(CompareDepth);
    }

    protected void OnDisable()
    {
        list.Remove(this);
    }

    static int CompareDepth(UICamera a, UICamera b)
    {
        float da = Depth(a);
        float db = Depth(b);
        if (da > db) return -1;
        if (da < db) return 1;
        return 0;
    }

    static float Depth(UICamera c)
    {
        Camera cam = c != null ? c.GetComponent<Camera>() : null;
        return cam != null ? cam.depth : 0f;
    }
}
