// Stand-in of NGUI's UIPlayTween: plays the tweens of a target object (its own object unless the
// view's data names another; with includeChildren, those below it too) and runs onFinished once
// all of them have finished. A click (the OnClick message) plays it when its trigger is OnClick,
// NGUI's default.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    [SerializeField] GameObject tweenTarget;
    [SerializeField] bool includeChildren = false;
    [SerializeField] Trigger trigger = Trigger.OnClick;
    [SerializeField] Direction playDirection = Direction.Forward;
    [SerializeField] bool resetOnPlay = false;
    [SerializeField] EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    [SerializeField] DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

    /// <summary>Run when every tween started by Play has finished.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    readonly List<UITweener> mPlaying = new List<UITweener>();
    GameObject mTarget;

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) Play(true);
    }

    /// <summary>Plays the target's tweens in the set direction (forward = false plays the opposite one).</summary>
    public void Play(bool forward)
    {
        mTarget = tweenTarget != null ? tweenTarget : gameObject;
        if (!NGUITools.GetActive(mTarget))
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            NGUITools.SetActive(mTarget, true);
        }

        Direction dir = forward ? playDirection : (Direction)(-(int)playDirection);
        foreach (UITweener tw in mPlaying) if (tw != null) tw.finishedHook -= OnTweenFinished;
        mPlaying.Clear();

        UITweener[] tweens = mTarget.GetComponentsInChildren<UITweener>(true);
        for (int i = 0; i < tweens.Length; i++)
        {
            UITweener tw = tweens[i];
            if (!includeChildren && tw.gameObject != mTarget) continue;
            if (!tw.gameObject.activeInHierarchy) continue;
            tw.finishedHook -= OnTweenFinished;
            tw.finishedHook += OnTweenFinished;
            mPlaying.Add(tw);
        }
        if (mPlaying.Count == 0)
        {
            Finish(dir != Direction.Reverse);
            return;
        }

        // All are listed before any plays: one already at its end finishes as it is played.
        foreach (UITweener tw in mPlaying.ToArray())
        {
            if (dir == Direction.Toggle)
            {
                tw.Toggle();
                continue;
            }
            if (resetOnPlay)
            {
                tw.SetDirection(dir == Direction.Forward);
                tw.ResetToBeginning();
            }
            tw.Play(dir == Direction.Forward);
        }
    }

    void OnTweenFinished(UITweener tw)
    {
        tw.finishedHook -= OnTweenFinished;
        if (!mPlaying.Remove(tw)) return;
        if (mPlaying.Count == 0) Finish(tw.isForward);
    }

    void Finish(bool forward)
    {
        if (mTarget != null &&
            ((forward && disableWhenFinished == DisableCondition.DisableAfterForward) ||
             (!forward && disableWhenFinished == DisableCondition.DisableAfterReverse)))
            NGUITools.SetActive(mTarget, false);
        EventDelegate.Execute(onFinished);
    }
}
