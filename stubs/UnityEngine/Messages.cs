// Stand-in of Unity's by-name method calls: finds a MonoBehaviour's method by name (any access,
// base classes included) for the engine's messages, SendMessage, Invoke and
// StartCoroutine(string), and calls it, logging any exception instead of passing it on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Methods of that name with 0 or 1 parameter, most derived first.</summary>
        internal static MethodInfo[] FindAll(Type type, string name)
        {
            if (name == null) return Array.Empty<MethodInfo>();
            lock (s_cache)
            {
                if (s_cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
                var list = new List<MethodInfo>();
                var seen = new HashSet<MethodInfo>();
                for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
                {
                    foreach (MethodInfo m in k.GetMethods(Flags))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.IsAbstract) continue;
                        if (m.GetParameters().Length > 1) continue;
                        if (!seen.Add(m.GetBaseDefinition())) continue; // an override already taken
                        list.Add(m);
                    }
                }
                found = list.ToArray();
                s_cache[(type, name)] = found;
                return found;
            }
        }

        /// <summary>The parameterless method of that name (engine messages, Invoke).</summary>
        internal static MethodInfo Find0(Type type, string name)
        {
            foreach (MethodInfo m in FindAll(type, name))
                if (m.GetParameters().Length == 0) return m;
            return null;
        }

        /// <summary>
        /// The method SendMessage/StartCoroutine(string) would call: with a value, a one-parameter
        /// method that accepts it, else a parameterless one; without, a parameterless one, else a
        /// one-parameter one (which the caller reports as an error).
        /// </summary>
        internal static MethodInfo FindForSend(Type type, string name, object value, bool hasValue)
        {
            MethodInfo[] all = FindAll(type, name);
            if (hasValue)
            {
                foreach (MethodInfo m in all)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != 1) continue;
                    Type pt = ps[0].ParameterType;
                    if (value == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(value))
                        return m;
                }
            }
            foreach (MethodInfo m in all)
                if (m.GetParameters().Length == 0) return m;
            if (!hasValue)
                foreach (MethodInfo m in all)
                    return m;
            return null;
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                return null;
            }
        }

        /// <summary>Sends an engine message (Awake, OnEnable, ...); false if there is no such method.</summary>
        internal static bool Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find0(mb.GetType(), name);
            if (m == null) return false;
            Invoke(mb, m, null);
            return true;
        }
    }
}
