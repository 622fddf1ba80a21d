// Stand-in of NGUI's EventDelegate: a callback kept in a List<EventDelegate> (a tween's or a
// UIPlayTween's onFinished) and run when that event happens. As in NGUI, a callback that is a
// method of a script is also kept as that script and the method's name, which is what a copy
// of the object (Instantiate) or a view's data carries.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    // The delegate made in code, when there is one.
    [System.NonSerialized] Callback mCallback;

    EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        if (call != null && call.Target is MonoBehaviour mb && !call.Method.Name.Contains("<"))
        {
            mTarget = mb;
            mMethodName = call.Method.Name;
        }
    }

    internal void Execute()
    {
        if (mCallback != null)
        {
            // A method of a script that has been destroyed is not called, as in NGUI.
            if (mCallback.Target is Object owner && owner == null) return;
            mCallback();
            return;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                null, System.Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(mTarget, null);
                return;
            }
        }
    }

    /// <summary>Runs every delegate of the list, in order. Delegates added while it runs are run too.</summary>
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }
}
