// Stand-in of NGUI's UIRect: the common base of widgets and panels.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // Every enabled rect in an active object, for NGUITools.FindActive.
    internal static readonly List<UIRect> activeList = new List<UIRect>();

    Transform mTrans;

    /// <summary>The object's transform, looked up once.</summary>
    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }

    /// <summary>Opacity of the rect, 0 to 1.</summary>
    public abstract float alpha { get; set; }

    protected void OnEnable()
    {
        if (!activeList.Contains(this)) activeList.Add(this);
    }

    protected void OnDisable()
    {
        activeList.Remove(this);
    }
}
