// Stand-in of NGUI's UITweener: the base of the tweens. An enabled tween moves its factor from
// 0 to 1 (forward) or 1 to 0 (reverse) over `duration` seconds of game time, one Update at a
// time (Time.deltaTime), linearly. Played once, it switches itself off at the end and runs
// onFinished; it may also loop or ping-pong. Play does not rewind: ResetToBeginning does.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    [SerializeField] Style style = Style.Once;
    [SerializeField] float delay = 0f;

    /// <summary>Seconds from one end to the other.</summary>
    public float duration = 1f;

    /// <summary>Whether the tween runs in real time rather than scaled game time.</summary>
    public bool ignoreTimeScale = true;

    /// <summary>Run each time a tween played once reaches its end.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // For UIPlayTween: told after onFinished has run.
    internal System.Action<UITweener> finishedHook;

    float mFactor = 0f;
    bool mForward = true;
    bool mStarted = false;
    float mDelayLeft = 0f;

    internal bool isForward
    {
        get { return mForward; }
    }

    float amountPerDelta
    {
        get { return duration > 0f ? 1f / duration : 1000f; }
    }

    protected void Update()
    {
        Advance();
    }

    // One step of game time: moves the factor, shows it, and ends a tween played once.
    void Advance()
    {
        float delta = Time.deltaTime;
        if (ignoreTimeScale && Time.timeScale > 0f) delta = delta / Time.timeScale;

        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += (mForward ? amountPerDelta : -amountPerDelta) * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.FloorToInt(mFactor);
            else if (mFactor < 0f) mFactor -= Mathf.FloorToInt(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 2f - mFactor;
                mForward = false;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mForward = true;
            }
        }

        bool ended = style == Style.Once && (duration <= 0f || mFactor >= 1f && mForward || mFactor <= 0f && !mForward);
        if (ended)
        {
            mFactor = Mathf.Clamp(mFactor, 0f, 1f);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (finishedHook != null) finishedHook(this);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>Plays forward.</summary>
    public void Play()
    {
        Play(true);
    }

    /// <summary>
    /// Plays forward or in reverse from where the tween is, taking its first step at once (as NGUI
    /// does). A tween already at the end it is played toward finishes on that step.
    /// </summary>
    public void Play(bool forward)
    {
        mForward = forward;
        OnPlay();
        enabled = true;
        Advance();
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    internal void SetDirection(bool forward)
    {
        mForward = forward;
    }

    internal void Toggle()
    {
        Play(!mForward);
    }

    /// <summary>Goes back to the start of the current direction (factor 0 forward, 1 reverse) and shows it.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mForward ? 0f : 1f;
        OnPlay();
        Sample(mFactor, false);
    }

    /// <summary>Sets the factor and shows it.</summary>
    internal void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp(factor, 0f, 1f), isFinished);
    }

    /// <summary>Readies the tween for a new run (a tween that reads its start values reads them again).</summary>
    internal virtual void OnPlay()
    {
    }

    /// <summary>Applies the tween at a factor from 0 (from) to 1 (to).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Sets a tween on an object (added if missing) to play once forward from its start.</summary>
    internal static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mForward = true;
        comp.style = Style.Once;
        comp.duration = duration;
        comp.OnPlay();
        comp.enabled = true;
        return comp;
    }
}
