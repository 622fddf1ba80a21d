// Stand-in of NGUI's TweenColor: tweens the colour of the widget on its object between two
// colours set in the view's data.
using UnityEngine;

public class TweenColor : UITweener
{
    [SerializeField] Color from = Color.white;
    [SerializeField] Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w == null) return;
        float k = 1f - factor;
        w.color = new Color(from.r * k + to.r * factor, from.g * k + to.g * factor,
            from.b * k + to.b * factor, from.a * k + to.a * factor);
    }
}
