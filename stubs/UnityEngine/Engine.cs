// Stand-in of Unity's player loop, and the host's handle on it (not Unity API): a host runs
// frames (RunFrame, RunUntil, RunFor), hears about level loads, reads the log, sets the
// Resources folder, data folders and the Android sign-in user, and quits. Each frame: game time += 0.05 s * timeScale; Android callbacks; Start; Update; Invoke
// timers; wait for every in-flight WWW; coroutines; LateUpdate; OnGUI; then at the end of the
// frame the pending Destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game seconds of one frame (Time.deltaTime at timeScale 1).</summary>
        public const float FrameSeconds = 0.05f;
        const double Eps = 1e-6;

        static double s_time;
        static int s_frame;
        static bool s_inFrame;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double due)> s_pendingDestroys = new List<(Object, double)>();
        static readonly List<(string name, bool additive, AsyncOperation op)> s_pendingLoads = new List<(string, bool, AsyncOperation)>();
        static readonly List<AsyncOperation> s_asyncLoads = new List<AsyncOperation>();
        static readonly List<WWW> s_wwws = new List<WWW>();
        static readonly List<(int frame, string method, string arg)> s_deviceCallbacks = new List<(int, string, string)>();
        static readonly List<string> s_loadedLevels = new List<string>();
        static readonly List<LogEntry> s_logs = new List<LogEntry>();
        static readonly List<LogEntry> s_errors = new List<LogEntry>();
        static readonly List<Exception> s_exceptions = new List<Exception>();

        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Repeat; // < 0: once
            public bool Cancelled;
        }

        // ------------------------------------------------------------------ host API

        /// <summary>Raised at the end of the frame in which Application.LoadLevel(Additive/Async) asked for a level; the host creates that scene's objects.</summary>
        public static event Action<string> LevelLoaded;

        /// <summary>The last level loaded by LoadLevel/LoadLevelAsync (not additive).</summary>
        public static string LoadedLevel { get; private set; }

        /// <summary>Every level loaded, additive ones included, in order.</summary>
        public static IReadOnlyList<string> LoadedLevels => s_loadedLevels;

        /// <summary>Folder that Resources.Load reads; default: Resources beside the assemblies.</summary>
        public static string ResourcesRoot
        {
            get => Resources.s_root;
            set { Resources.s_root = value; Resources.ClearCache(); }
        }

        /// <summary>Application.persistentDataPath; default: "persistent" beside the assemblies.</summary>
        public static string PersistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");

        /// <summary>Application.dataPath; default: "Data" beside the assemblies.</summary>
        public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");

        /// <summary>The user the device's sign-in activity signs in; null: the sign-in never answers.</summary>
        public static string AndroidUserName { get; set; }

        /// <summary>Real seconds the loop waits for a WWW before failing it with "timeout".</summary>
        const float WwwTimeoutSeconds = 30f;

        /// <summary>Echo Debug.Log output and caught exceptions to the console.</summary>
        public static bool EchoLog { get; set; }

        public enum LogKind { Log, Warning, Error, Exception }

        public sealed class LogEntry
        {
            public LogKind Kind { get; }
            public string Message { get; }
            public string StackTrace { get; }
            public Exception Exception { get; }

            internal LogEntry(LogKind kind, string message, string stackTrace, Exception exception)
            {
                Kind = kind; Message = message; StackTrace = stackTrace; Exception = exception;
            }

            public override string ToString() =>
                Kind + ": " + Message + (string.IsNullOrEmpty(StackTrace) ? string.Empty : "\n" + StackTrace);
        }

        /// <summary>Everything logged (Debug.Log/LogWarning/LogError and caught exceptions).</summary>
        public static IReadOnlyList<LogEntry> Logs => s_logs;

        /// <summary>Debug.LogError calls and caught exceptions.</summary>
        public static IReadOnlyList<LogEntry> Errors => s_errors;

        /// <summary>Exceptions thrown by messages, coroutine steps, Invokes and SendMessage receivers.</summary>
        public static IReadOnlyList<Exception> Exceptions => s_exceptions;

        public static void RunFrame()
        {
            if (s_inFrame) throw new InvalidOperationException("Engine.RunFrame called from inside a frame.");
            s_inFrame = true;
            try
            {
                s_frame++;
                // Game time moves a fixed 0.05 s times timeScale per frame, where Unity measures
                // real elapsed time; no FixedUpdate step runs here, unlike Unity's physics loop.
                s_time += Time.deltaTime;
                DeliverDeviceCallbacks();
                RunStarts();
                RunMessage("Update");
                RunInvokes();
                CompleteWwws();
                RunCoroutines();
                RunMessage("LateUpdate");
                RunMessage("OnGUI");
                ProcessDestroys();
                ProcessLevelLoads();
            }
            finally
            {
                s_inFrame = false;
            }
        }

        /// <summary>Runs frames until the condition holds (checked before each frame and at the end) or maxGameSeconds of frames have run.</summary>
        public static bool RunUntil(Func<bool> condition, float maxGameSeconds)
        {
            int frames = FramesFor(maxGameSeconds);
            for (int i = 0; i < frames; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }

        public static void RunFor(float gameSeconds)
        {
            int frames = FramesFor(gameSeconds);
            for (int i = 0; i < frames; i++) RunFrame();
        }

        static int FramesFor(float seconds) => Math.Max(0, (int)Math.Ceiling(seconds / FrameSeconds - Eps));

        /// <summary>Sends OnApplicationQuit to every MonoBehaviour of the active scene objects.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_gameObject.IsLiveActive) Messages.Send(mb, "OnApplicationQuit");
        }

        // ------------------------------------------------------------------ logging

        internal static void AddLog(LogKind kind, string message)
        {
            string stack = kind == LogKind.Error ? new StackTrace(2, false).ToString() : null;
            var e = new LogEntry(kind, message, stack, null);
            s_logs.Add(e);
            if (kind == LogKind.Error) s_errors.Add(e);
            Echo(e);
        }

        internal static void LogException(Exception ex)
        {
            var e = new LogEntry(LogKind.Exception, ex.GetType().Name + ": " + ex.Message, ex.StackTrace, ex);
            s_logs.Add(e);
            s_errors.Add(e);
            s_exceptions.Add(ex);
            Echo(e);
        }

        static void Echo(LogEntry e)
        {
            if (!EchoLog) return;
            if (e.Kind == LogKind.Log) Console.WriteLine(e.Message);
            else Console.Error.WriteLine(e.Kind == LogKind.Warning ? "Warning: " + e.Message : e.ToString());
        }

        // ------------------------------------------------------------------ objects

        internal static void RegisterObject(GameObject go) => s_objects.Add(go);

        internal static void RegisterBehaviour(MonoBehaviour mb) => s_behaviours.Add(mb);

        /// <summary>Live scene objects in creation order.</summary>
        internal static IReadOnlyList<GameObject> SceneObjects() => s_objects;

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in s_objects)
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                Component c = go.GetComponentOfType(type);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>Brings the messages of every MonoBehaviour under go in line with its activation.</summary>
        internal static void SyncTree(GameObject go)
        {
            if (go == null || go.m_isAsset || go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb) SyncBehaviour(mb);
            foreach (Transform child in go.m_transform.m_children.ToArray())
                SyncTree(child.m_gameObject);
        }

        /// <summary>
        /// Awake the first time the object is active; OnEnable/OnDisable when "enabled and active"
        /// changes; coroutines stop when the object is inactive.
        /// </summary>
        internal static void SyncBehaviour(MonoBehaviour mb)
        {
            GameObject go = mb.m_gameObject;
            if (mb.m_destroyed || go == null || go.m_isAsset || go.m_destroyed) return;
            if (!mb.m_awoken && go.activeInHierarchy)
            {
                mb.m_awoken = true;
                Messages.Send(mb, "Awake");
            }
            bool want = mb.m_awoken && !mb.m_destroyed && mb.m_enabled && go.activeInHierarchy;
            if (want && !mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = true;
                Messages.Send(mb, "OnEnable");
            }
            else if (!want && mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = false;
                Messages.Send(mb, "OnDisable");
            }
            if (!go.activeInHierarchy) StopCoroutines(mb, null);
        }

        static bool IsAsset(Object obj) =>
            obj.m_isAssetObject || (obj as GameObject)?.m_isAsset == true || (obj as Component)?.m_gameObject?.m_isAsset == true;

        internal static void DestroyLater(Object obj, float delay)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            if (!CanDestroy(obj)) return;
            s_pendingDestroys.Add((obj, s_time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            if (!CanDestroy(obj)) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Component c: DestroyComponent(c); break;
                default: obj.m_destroyed = true; break;
            }
        }

        static bool CanDestroy(Object obj)
        {
            if (IsAsset(obj))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return false;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return false;
            }
            return true;
        }

        static void DestroyGameObject(GameObject root)
        {
            var nodes = new List<GameObject>();
            CollectTree(root, nodes);
            foreach (GameObject go in nodes)
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_onEnableCalled && !mb.m_destroyed)
                    {
                        mb.m_onEnableCalled = false;
                        Messages.Send(mb, "OnDisable");
                    }
            foreach (GameObject go in nodes)
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed)
                        Messages.Send(mb, "OnDestroy");
            foreach (GameObject go in nodes)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                    if (c is MonoBehaviour mb) ForgetBehaviour(mb);
                }
            }
            root.m_transform.m_parent?.m_children.Remove(root.m_transform);
            s_objects.RemoveAll(g => g.m_destroyed);
        }

        static void CollectTree(GameObject go, List<GameObject> nodes)
        {
            nodes.Add(go);
            foreach (Transform child in go.m_transform.m_children.ToArray()) CollectTree(child.m_gameObject, nodes);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_onEnableCalled)
                {
                    mb.m_onEnableCalled = false;
                    Messages.Send(mb, "OnDisable");
                }
                if (mb.m_awoken) Messages.Send(mb, "OnDestroy");
                ForgetBehaviour(mb);
            }
            c.m_destroyed = true;
            c.m_gameObject?.m_components.Remove(c);
        }

        static void ForgetBehaviour(MonoBehaviour mb)
        {
            StopCoroutines(mb, null);
            CancelInvokes(mb, null);
            s_behaviours.Remove(mb);
        }

        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 16 && s_pendingDestroys.Count > 0; pass++)
            {
                var due = s_pendingDestroys.FindAll(p => p.due <= s_time + Eps);
                if (due.Count == 0) return;
                s_pendingDestroys.RemoveAll(p => p.due <= s_time + Eps);
                foreach (var p in due) DestroyNow(p.obj);
            }
        }

        // ------------------------------------------------------------------ levels

        internal static void QueueLevelLoad(string name, bool additive, AsyncOperation op) =>
            s_pendingLoads.Add((name, additive, op));

        internal static AsyncOperation StartAsyncLoad(string name)
        {
            var op = new AsyncOperation { m_levelName = name };
            s_asyncLoads.Add(op);
            return op;
        }

        static void ProcessLevelLoads()
        {
            foreach (AsyncOperation op in s_asyncLoads.ToArray())
            {
                if (op.m_loadQueued) continue;
                // Progress is tied to no loading work: it rises 0.3 a frame up to 0.9, so a new
                // operation reads 0.3, 0.6 and 0.9 at the ends of its first three frames; if
                // allowSceneActivation is set, it is queued in that third frame and loaded by the
                // loop below in the same frame. Unity reports how far the scene has actually been
                // read.
                if (op.m_progress < 0.9f) op.m_progress = Math.Min(0.9f, op.m_progress + 0.3f);
                if (op.m_progress >= 0.9f - 1e-4f && op.allowSceneActivation)
                {
                    op.m_loadQueued = true;
                    s_pendingLoads.Add((op.m_levelName, false, op));
                }
            }
            s_asyncLoads.RemoveAll(op => op.m_loadQueued);
            for (int n = 0; n < 16 && s_pendingLoads.Count > 0; n++)
            {
                var (name, additive, op) = s_pendingLoads[0];
                s_pendingLoads.RemoveAt(0);
                if (!additive)
                {
                    foreach (GameObject go in s_objects.ToArray())
                        if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_dontDestroyOnLoad)
                            DestroyGameObject(go);
                    LoadedLevel = name;
                }
                s_loadedLevels.Add(name);
                if (op != null)
                {
                    op.m_progress = 1f;
                    op.m_isDone = true;
                }
                try
                {
                    // No scene file is read, so the new level has only the objects a LevelLoaded
                    // handler creates, while Unity builds them from the scene.
                    LevelLoaded?.Invoke(name);
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }
        }

        // ------------------------------------------------------------------ frame phases

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_started || mb.m_destroyed || !mb.m_awoken || !mb.m_enabled || !mb.m_gameObject.IsLiveActive) continue;
                mb.m_started = true;
                var m = Messages.Find0(mb.GetType(), "Start");
                if (m == null) continue;
                object result = Messages.Invoke(mb, m, null);
                if (result is IEnumerator routine) StartCoroutine(mb, routine, "Start");
            }
        }

        static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb.m_started || mb.m_destroyed || !mb.m_enabled || !mb.m_gameObject.IsLiveActive) continue;
                var m = Messages.Find0(mb.GetType(), message);
                if (m != null) Messages.Invoke(mb, m, null);
            }
        }

        // ------------------------------------------------------------------ Invoke timers

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            if (Messages.Find0(owner.GetType(), method) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = s_time + Math.Max(0f, delay), Repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes)
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) e.Cancelled = true;
            s_invokes.RemoveAll(e => e.Cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes)
                if (!e.Cancelled && ReferenceEquals(e.Owner, owner) && e.Method == method) return true;
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                for (int n = 0; n < 100 && !e.Cancelled && e.Due <= s_time + Eps; n++)
                {
                    if (e.Owner.m_destroyed) { e.Cancelled = true; break; }
                    if (e.Repeat < 0f) e.Cancelled = true;
                    else if (e.Repeat == 0f) e.Due = s_time + 2 * Eps; // a zero rate: once a frame
                    else e.Due += e.Repeat;
                    Messages.Send(e.Owner, e.Method);
                }
            }
            s_invokes.RemoveAll(e => e.Cancelled);
        }

        // ------------------------------------------------------------------ coroutines

        internal static bool CanRunCoroutine(MonoBehaviour owner)
        {
            GameObject go = owner.m_gameObject;
            if (owner.m_destroyed || go == null || !go.IsLiveActive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return false;
            }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null || !CanRunCoroutine(owner)) return null;
            var c = new Coroutine { m_owner = owner, m_methodName = methodName };
            c.m_stack.Add(routine);
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_coroutines)
                if (ReferenceEquals(c.m_owner, owner) && (methodName == null || c.m_methodName == methodName)) c.m_done = true;
        }

        static bool IsReady(Coroutine c)
        {
            switch (c.m_waitFor)
            {
                case WaitForSeconds _: return s_time + Eps >= c.m_resumeAt && s_frame > c.m_stepFrame;
                case WWW w: return w.isDone && s_frame > c.m_stepFrame; // never in the frame it was asked, as in Unity
                case AsyncOperation op: return op.isDone;
                case Coroutine child: return child.m_done;
                default: return s_frame > c.m_stepFrame;
            }
        }

        /// <summary>Runs the coroutine to its next yield.</summary>
        static void Step(Coroutine c)
        {
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack[c.m_stack.Count - 1];
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_done) return; // stopped while it ran
                if (!more)
                {
                    c.m_stack.RemoveAt(c.m_stack.Count - 1);
                    if (c.m_stack.Count == 0) Finish(c);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.m_stack.Add(nested);
                    continue;
                }
                c.m_waitFor = y;
                c.m_stepFrame = s_frame;
                if (y is WaitForSeconds wait) c.m_resumeAt = s_time + wait.m_seconds;
                if (y is Coroutine child && !child.m_done) (child.m_waiters ??= new List<Coroutine>()).Add(c);
                return;
            }
        }

        /// <summary>A coroutine that ran to its end: the ones waiting for it go on at once, as in Unity.</summary>
        static void Finish(Coroutine c)
        {
            c.m_done = true;
            if (c.m_waiters == null) return;
            foreach (Coroutine w in c.m_waiters)
                if (!w.m_done && ReferenceEquals(w.m_waitFor, c)) Step(w);
            c.m_waiters = null;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done && IsReady(c)) Step(c);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ------------------------------------------------------------------ WWW

        internal static void RegisterWww(WWW www) => s_wwws.Add(www);

        internal static void ForgetWww(WWW www) => s_wwws.Remove(www);

        /// <summary>Waits (real time) for every request in flight, so a WWW takes at most one frame of game time.</summary>
        static void CompleteWwws()
        {
            // Unity never stalls a frame on a download, but here the loop blocks in real time, up
            // to 30 s for each request.
            foreach (WWW w in s_wwws.ToArray()) w.WaitDone(WwwTimeoutSeconds);
            s_wwws.RemoveAll(w => w.isDone);
        }

        // ------------------------------------------------------------------ Android device

        internal static void QueueDeviceCallback(string method, string arg) =>
            s_deviceCallbacks.Add((s_frame, method, arg));

        /// <summary>UnitySendMessage from the device: delivered at the start of the next frame to the first active object with a receiver.</summary>
        static void DeliverDeviceCallbacks()
        {
            foreach (var cb in s_deviceCallbacks.ToArray())
            {
                if (cb.frame >= s_frame) continue;
                s_deviceCallbacks.Remove(cb);
                // No object name takes part: the message goes to the first live, active object, in
                // creation order, with a method of that name taking one string, while Unity's
                // UnitySendMessage names the GameObject that receives it.
                GameObject target = null;
                foreach (GameObject go in s_objects.ToArray())
                {
                    if (!go.IsLiveActive) continue;
                    foreach (Component c in go.m_components)
                    {
                        if (!(c is MonoBehaviour mb)) continue;
                        foreach (var m in Messages.FindAll(mb.GetType(), cb.method))
                        {
                            var ps = m.GetParameters();
                            if (ps.Length == 1 && ps[0].ParameterType == typeof(string)) { target = go; break; }
                        }
                        if (target != null) break;
                    }
                    if (target != null) break;
                }
                if (target == null)
                    Debug.LogWarning("Device message " + cb.method + "(" + cb.arg + "): no active object receives it.");
                else
                    target.SendMessage(cb.method, cb.arg);
            }
        }
    }
}
