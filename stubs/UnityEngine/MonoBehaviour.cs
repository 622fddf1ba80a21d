// Stand-in of Unity 4's MonoBehaviour with its coroutines and Invoke timers, and the yield
// instructions the scripts use (WaitForSeconds, Coroutine, AsyncOperation). The player loop that
// runs them is in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by the player loop.
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutineByName(methodName, null, false);

        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutineByName(methodName, value, true);

        Coroutine StartCoroutineByName(string methodName, object value, bool hasValue)
        {
            if (!Engine.CanRunCoroutine(this)) return null;
            MethodInfo m = Messages.FindForSend(GetType(), methodName, value, hasValue);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            IEnumerator routine = Messages.Invoke(this, m, args) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);

        public void StopAllCoroutines() => Engine.StopCoroutines(this, null);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => Engine.CancelInvokes(this, null);

        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);

        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
    }

    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it waits until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal string m_methodName;
        // Nested enumerators (a yielded IEnumerator runs inside its parent); the last one runs.
        internal readonly List<IEnumerator> m_stack = new List<IEnumerator>();
        internal object m_waitFor;
        internal double m_resumeAt;
        internal int m_stepFrame;
        internal bool m_done;
        // Coroutines waiting for this one; they go on as soon as it ends.
        internal List<Coroutine> m_waiters;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    /// <summary>The progress of Application.LoadLevelAsync.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string m_levelName;
        internal float m_progress;
        internal bool m_isDone;
        internal bool m_loadQueued;
        bool m_allowSceneActivation = true;

        internal AsyncOperation() { }

        public bool isDone => m_isDone;

        public float progress => m_progress;

        public bool allowSceneActivation
        {
            get => m_allowSceneActivation;
            set => m_allowSceneActivation = value;
        }
    }
}
