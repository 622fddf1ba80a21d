// Stand-in of Unity 4's UnityEngine.Object: name, Unity's "a destroyed object equals null"
// comparison, Instantiate, Destroy (at the end of the frame), DestroyImmediate,
// DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string m_name = string.Empty;
        internal bool m_destroyed;
        /// <summary>Loaded by Resources (a texture, a text...): Destroy refuses it, as Unity does.</summary>
        internal bool m_isAssetObject;

        /// <summary>
        /// In this stub the name can still be read and set after the object has been destroyed,
        /// unlike Unity, which throws when a destroyed object's name is accessed.
        /// </summary>
        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => m_name;
        internal virtual void SetName(string value) => m_name = value;

        static bool IsNull(Object o) => (object)o == null || o.m_destroyed;

        static bool Compare(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) => Compare(x, y);
        public static bool operator !=(Object x, Object y) => !Compare(x, y);
        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override bool Equals(object other)
        {
            if (other is Object o) return Compare(this, o);
            return other == null && m_destroyed;
        }

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => GetName() + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, false, default, default);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Cloner.Instantiate(original, true, position, rotation);

        public static void Destroy(Object obj) => Engine.DestroyLater(obj, 0f);

        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, t);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.m_dontDestroyOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) => Engine.FindObjectOfType(type);

        public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindObjectOfType(typeof(T));

        /// <summary>Copy of a non-GameObject asset (texture, text...) for Instantiate.</summary>
        internal virtual Object CloneAsset() => (Object)MemberwiseClone();
    }
}
