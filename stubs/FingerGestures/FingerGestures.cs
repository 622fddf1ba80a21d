// Stand-in of the FingerGestures plug-in's FingerGestures class (as the game's copy had it, with
// the added m_nguiCamera list): the gesture events scripts listen to and the running instance.
// The concrete gesture reader that sets Instance and raises the events derives from it; nothing
// here reads touches, so no gesture arrives.
using System.Collections.Generic;
using UnityEngine;

public abstract class FingerGestures : MonoBehaviour
{
    public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);
    public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
    public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
    public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);
    public delegate void TwoFingerDragMoveEventHandler(Vector2 fingerPos, Vector2 delta);

    public static event FingerTapEventHandler OnFingerTap;
    public static event FingerDragBeginEventHandler OnFingerDragBegin;
    public static event FingerDragMoveEventHandler OnFingerDragMove;
    public static event FingerDragEndEventHandler OnFingerDragEnd;
    public static event PinchMoveEventHandler OnPinchMove;
    public static event TwoFingerDragMoveEventHandler OnTwoFingerDragMove;

    static FingerGestures mInstance;

    /// <summary>The running gesture reader, or null when there is none.</summary>
    public static FingerGestures Instance
    {
        get { return mInstance; }
    }

    /// <summary>Interface cameras whose touches the gestures leave to the interface.</summary>
    public List<Camera> m_nguiCamera = new List<Camera>();

    protected virtual void Awake()
    {
        if (mInstance == null) mInstance = this;
    }

    protected virtual void OnDestroy()
    {
        if (mInstance == this) mInstance = null;
    }
}
