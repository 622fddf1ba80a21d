// Stand-in of NGUI's TweenTransform: tweens an object's position, rotation and scale from those
// of one transform to those of another. The `from` pose (this object's own when `from` is not
// set) is read when the tween starts, so `from` may be the tweened object itself.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    bool mCached;
    Vector3 mPos;
    Vector3 mEuler;
    Vector3 mScale;

    internal override void OnPlay()
    {
        mCached = false;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        Transform t = transform;
        if (!mCached)
        {
            Transform start = from != null ? from : t;
            mPos = start.position;
            mEuler = start.eulerAngles;
            mScale = start.localScale;
            mCached = true;
        }
        float k = 1f - factor;
        t.position = mPos * k + to.position * factor;
        Vector3 e = to.eulerAngles;
        t.eulerAngles = new Vector3(LerpAngle(mEuler.x, e.x, factor), LerpAngle(mEuler.y, e.y, factor), LerpAngle(mEuler.z, e.z, factor));
        t.localScale = mScale * k + to.localScale * factor;
    }

    // The shorter way round from one angle to another.
    static float LerpAngle(float a, float b, float f)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return a + d * f;
    }
}
