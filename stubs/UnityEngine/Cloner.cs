// Stand-in of Unity's Object.Instantiate and of its serialization rules: a GameObject tree is
// copied (new objects, new component instances whose field initializers run), then the fields
// Unity serializes are copied: public or [SerializeField], not static/readonly/[NonSerialized],
// of a serializable type (primitives, strings, enums, Unity structs, Object references,
// [Serializable] plain classes, and 1-D arrays / List<T> of these). Plain classes, arrays and
// lists are deep-copied; references to objects inside the copied tree point to the copies;
// references to assets or outside objects are kept. As in Unity, a copied field is never a null
// string, list, array or plain class. Awake/OnEnable then run on the active copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// Nesting stops at this depth: a plain class reached 7 levels below a component's field,
        /// where each array or list also counts as a level, is copied as null, and FillNulls leaves
        /// it unfilled. Unity's own serialization instead stops at a depth of 10.
        /// </summary>
        const int MaxDepth = 7;

        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.m_gameObject;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.m_name = original.name + "(Clone)";
                copy.m_isAssetObject = false;
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CopyTree(source, null, map, pairs);
            root.m_name = source.m_name + "(Clone)";
            // The copy is a root object: it takes the given place, else the original's world place.
            Transform rt = root.m_transform;
            if (placed || source.m_transform.m_parent != null)
            {
                rt.m_localPosition = placed ? position : source.m_transform.position;
                rt.localRotation = placed ? rotation : source.m_transform.rotation;
            }
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            Engine.SyncTree(root);
            return original is Component ? map[original] : root;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var to = new GameObject(from.m_name, false);
            to.m_activeSelf = from.m_activeSelf;
            to.m_tag = from.m_tag;
            map[from] = to;
            Transform ft = from.m_transform, tt = to.m_transform;
            map[ft] = tt;
            tt.m_localPosition = ft.m_localPosition;
            tt.m_localRotation = ft.m_localRotation;
            tt.m_localScale = ft.m_localScale;
            tt.m_hasEulerHint = ft.m_hasEulerHint;
            tt.m_eulerHint = ft.m_eulerHint;
            if (parent != null)
            {
                tt.m_parent = parent;
                parent.m_children.Add(tt);
            }
            foreach (Component c in from.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = to;
                to.m_components.Add(copy);
                if (copy is MonoBehaviour mb) Engine.RegisterBehaviour(mb);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in ft.m_children)
                if (!child.m_gameObject.m_destroyed) CopyTree(child.m_gameObject, tt, map, pairs);
            return to;
        }

        /// <summary>The fields Unity serializes, from the type down to its bases.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out FieldInfo[] found)) return found;
                var list = new List<FieldInfo>();
                for (Type k = type; k != null && k != typeof(object); k = k.BaseType)
                {
                    foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                        if (!IsSerializable(f.FieldType)) continue;
                        list.Add(f);
                    }
                }
                found = list.ToArray();
                s_fields[type] = found;
                return found;
            }
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (IsList(t)) return IsElement(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType || t.IsPointer) return false;
            if (t.Assembly == typeof(Object).Assembly) return t.IsValueType;
            bool system = t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.", StringComparison.Ordinal));
            return !system && !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsElement(Type e) => !e.IsArray && !IsList(e) && IsSerializable(e);

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>A plain serializable class, which Unity stores inline (never null).</summary>
        internal static bool IsPlainClass(Type t) =>
            t.IsClass && t != typeof(string) && !t.IsArray && !IsList(t) && !typeof(Object).IsAssignableFrom(t);

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                var o = value as Object;
                if ((object)o == null) return null;
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (type == typeof(string)) return value ?? string.Empty;
            if (type.IsValueType) return value;
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                var src = value as Array;
                if (src == null) return Array.CreateInstance(et, 0);
                Array dst = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), et, map, depth + 1), i);
                return dst;
            }
            if (IsList(type))
            {
                Type et = type.GetGenericArguments()[0];
                var dst = (IList)Activator.CreateInstance(type);
                if (value is IList src)
                    foreach (object item in src) dst.Add(CopyValue(item, et, map, depth + 1));
                return dst;
            }
            if (depth >= MaxDepth) return null;
            object copy = NewPlain(type);
            foreach (FieldInfo f in SerializedFields(type))
                f.SetValue(copy, CopyValue(value == null ? null : f.GetValue(value), f.FieldType, map, depth + 1));
            return copy;
        }

        internal static object NewPlain(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>Replaces null strings, lists, arrays and plain classes in serialized fields with empty ones, as Unity's loaded data has them.</summary>
        internal static void FillNulls(object target, int depth = 0)
        {
            if (target == null || depth >= MaxDepth) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (v == null)
                {
                    if (t == typeof(string)) f.SetValue(target, string.Empty);
                    else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                    else if (IsList(t)) f.SetValue(target, Activator.CreateInstance(t));
                    else if (IsPlainClass(t)) { v = NewPlain(t); FillNulls(v, depth + 1); f.SetValue(target, v); }
                }
                else if (IsPlainClass(t))
                {
                    FillNulls(v, depth + 1);
                }
                else if (v is IList items && IsPlainClassElement(t))
                {
                    foreach (object item in items) FillNulls(item, depth + 1);
                }
            }
        }

        static bool IsPlainClassElement(Type t)
        {
            Type e = t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
            return e != null && IsPlainClass(e);
        }
    }
}
