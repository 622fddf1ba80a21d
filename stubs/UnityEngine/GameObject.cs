// Stand-in of Unity 4's GameObject: components, activation (SetActive, activeSelf,
// activeInHierarchy, the Unity 4 `active` and SetActiveRecursively), tag, Find/FindWithTag over
// the active scene objects, SendMessage by method name, and the Unity 4 typed shortcuts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal readonly Transform m_transform;
        internal bool m_activeSelf = true;
        internal string m_tag = "Untagged";
        /// <summary>A loaded prefab (or a part of one): not in the scene, gets no messages.</summary>
        internal bool m_isAsset;
        internal bool m_dontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            m_name = name ?? string.Empty;
            m_isAsset = asset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!asset) Engine.RegisterObject(this);
        }

        public Transform transform => m_transform;

        public GameObject gameObject => this;

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }

        /// <summary>Unity 4's obsolete getter: whether the object is active in the hierarchy.</summary>
        public bool active => activeInHierarchy;

        /// <summary>True for a live scene object that is active in the hierarchy.</summary>
        internal bool IsLiveActive => !m_isAsset && !m_destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Engine.SyncTree(this);
        }

        public void SetActiveRecursively(bool state)
        {
            SetSelfRecursively(m_transform, state);
            Engine.SyncTree(this);
        }

        static void SetSelfRecursively(Transform t, bool state)
        {
            t.m_gameObject.m_activeSelf = state;
            foreach (Transform c in t.m_children.ToArray()) SetSelfRecursively(c, state);
        }

        public string tag
        {
            get => m_tag;
            // Any string is stored as the tag, and null becomes "Untagged". Unity instead rejects
            // a tag that is not defined in its tag list with an error.
            set => m_tag = value ?? "Untagged";
        }

        public T AddComponent<T>() where T : Component => (T)AddComponentOfType(typeof(T));

        internal Component AddComponentOfType(Type type)
        {
            if (type == typeof(Transform))
            {
                Debug.LogError("Can't add component 'Transform' to " + m_name + " because it already has one.");
                return null;
            }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: '" + type.Name + "' is not a component type that can be added.");
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_type != null && GetComponentOfType(req.m_type) == null) AddComponentOfType(req.m_type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb && !m_isAsset)
            {
                Engine.RegisterBehaviour(mb);
                Engine.SyncBehaviour(mb);
            }
            return c;
        }

        internal Component GetComponentOfType(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            Component c = GetComponentOfType(typeof(T));
            return c == null ? default : (T)(object)c;
        }

        public T GetComponentInChildren<T>()
        {
            Component c = FindInChildren(m_transform, typeof(T));
            return c == null ? default : (T)(object)c;
        }

        static Component FindInChildren(Transform t, Type type)
        {
            if (!t.m_gameObject.activeInHierarchy) return null;
            Component c = t.m_gameObject.GetComponentOfType(type);
            if (c != null) return c;
            foreach (Transform child in t.m_children)
            {
                c = FindInChildren(child, type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(m_transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            GameObject go = t.m_gameObject;
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
                if (!c.m_destroyed && c is T item) list.Add(item);
            foreach (Transform child in t.m_children) Collect(child, includeInactive, list);
        }

        public void SendMessage(string methodName) =>
            SendMessageCore(methodName, null, false, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) =>
            SendMessageCore(methodName, value, true, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) =>
            SendMessageCore(methodName, null, false, options);

        /// <summary>
        /// Calls the method of that name (any access, 0 or 1 parameter) on every MonoBehaviour of
        /// the object, enabled or not. Inactive objects get nothing. An exception in a receiver is
        /// logged and the next receiver still gets the message.
        /// </summary>
        internal void SendMessageCore(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            if (!IsLiveActive) return;
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c.m_destroyed || !(c is MonoBehaviour mb)) continue;
                MethodInfo m = Messages.FindForSend(mb.GetType(), methodName, value, hasValue);
                if (m == null) continue;
                received = true;
                if (m.GetParameters().Length == 1 && !hasValue)
                {
                    Debug.LogError("Failed to call function " + methodName + " of class " + mb.GetType().Name +
                                   "\nCalling function " + methodName + " with no parameters but the function requires 1.");
                    continue;
                }
                Messages.Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The first active scene object with that name; "a/b" follows a path of children and a
        /// leading "/" starts at a root object.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.m_name == name && go.activeInHierarchy) return go;
                return null;
            }
            bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.m_name != parts[0] || !go.activeInHierarchy) continue;
                if (fromRoot && go.m_transform.m_parent != null) continue;
                Transform t = go.m_transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    Transform next = null;
                    foreach (Transform c in t.m_children)
                        if (c.m_gameObject.m_name == parts[i] && c.m_gameObject.activeInHierarchy) { next = c; break; }
                    t = next;
                }
                if (t != null) return t.m_gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined just gives null in this stub. Unity throws an exception for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.m_tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public Animation animation => GetComponent<Animation>();
        public Camera camera => GetComponent<Camera>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
    }
}
