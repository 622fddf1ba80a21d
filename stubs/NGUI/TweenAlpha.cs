// Stand-in of NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    [SerializeField] float from = 1f;
    [SerializeField] float to = 1f;

    UIRect mRect;

    float alphaValue
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            return mRect != null ? mRect.alpha : 1f;
        }
        set
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            if (mRect != null) mRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alphaValue = from * (1f - factor) + to * factor;
    }

    /// <summary>Fades an object's widget or panel from its current alpha to another over some seconds.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alphaValue;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
