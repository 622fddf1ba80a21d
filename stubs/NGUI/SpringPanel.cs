// Stand-in of NGUI's SpringPanel: springs a panel (a scroll view) to a target local position in
// game time, then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    /// <summary>Called once the panel has reached the target.</summary>
    public OnFinished onFinished;

    Vector3 mTarget = Vector3.zero;
    float mStrength = 10f;

    /// <summary>Starts (or retargets) the spring of a panel's object toward a local position.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.mTarget = pos;
        sp.mStrength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    protected void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        // The gap closes by the same share each second of game time: 1 - e^(-strength * dt).
        float step = 1f - (float)System.Math.Exp(-mStrength * Time.deltaTime);
        Vector3 after = Vector3.Lerp(before, mTarget, step);
        bool done = Vector3.SqrMagnitude(after - mTarget) < 0.01f;
        if (done) after = mTarget;
        Vector3 offset = after - before;
        offset.z = 0f;
        after = before + offset;

        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.Scroll(offset);
        else t.localPosition = after;

        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }
}
