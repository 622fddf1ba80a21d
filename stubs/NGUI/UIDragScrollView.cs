// Stand-in of NGUI's UIDragScrollView: marks an object whose drags scroll a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    /// <summary>Scroll view that drags on this object move.</summary>
    public UIScrollView scrollView;
}
