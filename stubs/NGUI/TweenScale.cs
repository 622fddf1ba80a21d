// Stand-in of NGUI's TweenScale: tweens an object's local scale between two values set in the
// view's data.
using UnityEngine;

public class TweenScale : UITweener
{
    [SerializeField] Vector3 from = Vector3.one;
    [SerializeField] Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}
