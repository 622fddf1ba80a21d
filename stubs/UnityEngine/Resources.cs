// Stand-in of Unity 4's Resources: reads assets from files under Engine.ResourcesRoot (default:
// "Resources" beside the assemblies). Paths are matched without regard to case. Each asset is
// loaded once and cached by file.
//   <path>.txt / .bytes / .json / .xml / .csv  -> TextAsset (its text)
//   <path>.png / .jpg                          -> Texture2D (size from the image header)
//   <path>.mat                                 -> Material (a view's material; the file's text is not read)
//   <path>.prefab                              -> a prefab GameObject (the JSON format below)
// A missing path asked for as Texture/Texture2D, or a missing path under "texture/", gives a
// blank 1x1 placeholder Texture2D; any other missing path gives null.
//
// PREFAB FORMAT. A prefab file is UTF-8 JSON (comments and trailing commas allowed) describing
// one object:
//   {
//     "name": "Root",            optional; the root defaults to the file's name
//     "active": true,            optional activeSelf, default true
//     "tag": "Untagged",         optional
//     "position": [0, 0, 0],     optional localPosition
//     "rotation": [0, 0, 0],     optional localEulerAngles
//     "scale": [1, 1, 1],        optional localScale
//     "components": [            optional; the Transform is always there
//       { "type": "ClassName",   class name, simple (or full) in any loaded assembly
//         "enabled": true,       optional Behaviour.enabled
//         "fields": { "fieldName": value, ... } }
//     ],
//     "children": [ { ...an object of the same shape... } ]
//   }
// A field name is any instance field of the class or its bases (any access); failing that, a
// settable property. A value is written by the field's type:
//   numbers, strings, booleans; an enum as "Name" (or "A, B") or its number;
//   Vector2/3/4 as [x, y(, z(, w))] or {"x":..}; Color as [r, g, b(, a)] or {"r":..};
//   Rect as [x, y, width, height]; Quaternion as [x, y, z, w] or as euler angles [x, y, z];
//   arrays and List<T> as JSON arrays; a plain (serializable) class as a JSON object of its
//   fields; null.
//   An object inside this prefab: {"ref": "Child/Grandchild"} (a path from the root; "" is the
//   root itself), giving the GameObject, its Transform or its component, as the field's type
//   asks; add "type": "ClassName" to pick the component for a field of a base type.
//   Another resource: {"resource": "UI/Common/Item"}: Resources.Load of that path (a prefab, a
//   text, a texture...); for a component-typed field, that component of the prefab's root
//   ("type" as above).
// After loading, serialized string/list/array/plain-class fields left null are made empty, as
// in Unity. A prefab is an asset: it is not in the scene, gets no messages and is not found by
// GameObject.Find; GetComponent works on it, and Instantiate makes a scene copy.
// Example (a list row with a label, a button child and an icon texture):
//   { "name": "ItemRow",
//     "components": [ { "type": "ItemRowUI", "fields": {
//         "m_count": 3,
//         "m_button": { "ref": "Button" },
//         "m_icon": { "resource": "texture/icon/gold" } } } ],
//     "children": [ { "name": "Button", "position": [120, 0, 0],
//                     "components": [ { "type": "BoxCollider2D", "fields": { "m_size": [80, 40] } } ] } ] }
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class Resources
    {
        internal static string s_root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>(StringComparer.Ordinal);

        static readonly string[] PrefabExt = { ".prefab" };
        static readonly string[] TextExt = { ".txt", ".bytes", ".json", ".xml", ".csv" };
        static readonly string[] ImageExt = { ".png", ".jpg" };
        static readonly string[] MaterialExt = { ".mat" };

        internal static void ClearCache() => s_cache.Clear();

        public static Object Load(string path) => LoadCore(path, null);

        public static Object Load(string path, Type systemTypeInstance) => LoadCore(path, systemTypeInstance);

        /// <summary>Every asset in the folder and its subfolders (ordered by path), or the one asset at path.</summary>
        public static Object[] LoadAll(string path)
        {
            string rel = Normalize(path);
            string dir = Resolve(rel, true);
            if (dir == null)
            {
                Object one = LoadCore(rel, null);
                return one == null ? new Object[0] : new[] { one };
            }
            var result = new List<Object>();
            var seen = new HashSet<Object>(ReferenceEqualityComparer.Instance);
            string rootFull = Path.GetFullPath(s_root);
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (!PrefabExt.Contains(ext) && !TextExt.Contains(ext) && !ImageExt.Contains(ext)) continue;
                string relFile = Path.GetRelativePath(rootFull, Path.GetFullPath(file)).Replace('\\', '/');
                Object o = LoadCore(relFile.Substring(0, relFile.Length - ext.Length), null);
                if (o != null && seen.Add(o)) result.Add(o);
            }
            return result.ToArray();
        }

        static string Normalize(string path) => (path ?? string.Empty).Replace('\\', '/').Trim().Trim('/');

        internal static Object LoadCore(string path, Type type)
        {
            if (path == null) return null;
            string rel = Normalize(path);
            Object obj = null;
            foreach (string[] exts in ExtensionsFor(type))
            {
                string file = null;
                foreach (string ext in exts)
                    if ((file = Resolve(rel + ext, false)) != null) break;
                if (file == null) continue;
                obj = LoadFile(file, rel);
                if (obj != null) break;
            }
            if (obj == null && WantsPlaceholder(type, rel))
            {
                string key = "placeholder:" + rel.ToLowerInvariant();
                if (!s_cache.TryGetValue(key, out obj))
                {
                    obj = new Texture2D(1, 1) { m_name = rel.Substring(rel.LastIndexOf('/') + 1), m_isAssetObject = true };
                    s_cache[key] = obj;
                }
            }
            if (obj == null || type == null) return obj;
            if (typeof(Component).IsAssignableFrom(type) && obj is GameObject go) return go.GetComponentOfType(type);
            return type.IsInstanceOfType(obj) ? obj : null;
        }

        static IEnumerable<string[]> ExtensionsFor(Type type)
        {
            if (type == null || type == typeof(Object))
                return new[] { PrefabExt, TextExt, ImageExt };
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return new[] { PrefabExt };
            if (typeof(TextAsset).IsAssignableFrom(type)) return new[] { TextExt };
            if (typeof(Texture).IsAssignableFrom(type)) return new[] { ImageExt };
            if (typeof(Material).IsAssignableFrom(type)) return new[] { MaterialExt };
            return new string[0][];
        }

        static bool WantsPlaceholder(Type type, string rel)
        {
            if (type == typeof(Texture) || type == typeof(Texture2D)) return true;
            return (type == null || type == typeof(Object)) && rel.StartsWith("texture/", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The file (or folder) at the path under the root, matching names without regard to case.</summary>
        static string Resolve(string rel, bool directory)
        {
            string exact = Path.Combine(s_root, rel);
            if (directory ? Directory.Exists(exact) : File.Exists(exact)) return exact;
            if (!Directory.Exists(s_root) || rel.Length == 0) return null;
            string current = s_root;
            string[] parts = rel.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                IEnumerable<string> entries = last && !directory ? Directory.EnumerateFiles(current) : Directory.EnumerateDirectories(current);
                current = entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
                if (current == null) return null;
            }
            return current;
        }

        static Object LoadFile(string file, string rel)
        {
            if (s_cache.TryGetValue(file, out Object cached)) return cached;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            Object obj;
            try
            {
                if (ext == ".prefab")
                    return PrefabReader.Read(file, name, root => s_cache[file] = root);
                if (TextExt.Contains(ext))
                {
                    obj = new TextAsset(File.ReadAllText(file));
                }
                else if (ext == ".mat")
                {
                    obj = new Material();
                }
                else
                {
                    var tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(file));
                    obj = tex;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Resources.Load(\"" + rel + "\"): " + file + ": " + e.Message);
                s_cache.Remove(file);
                return null;
            }
            obj.m_name = name;
            obj.m_isAssetObject = true;
            s_cache[file] = obj;
            return obj;
        }
    }

    /// <summary>Builds a prefab GameObject from the JSON format documented in Resources.cs.</summary>
    internal sealed class PrefabReader
    {
        const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        readonly string m_file;
        GameObject m_root;
        readonly List<(Component component, JsonElement fields, string where)> m_pending = new List<(Component, JsonElement, string)>();
        readonly HashSet<Component> m_claimed = new HashSet<Component>(ReferenceEqualityComparer.Instance);

        PrefabReader(string file) { m_file = file; }

        internal static GameObject Read(string file, string defaultName, Action<GameObject> cache)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), Options);
            var reader = new PrefabReader(file);
            reader.m_root = reader.BuildObject(doc.RootElement, null, defaultName, defaultName);
            cache(reader.m_root); // before the fields, so references back to this prefab resolve
            foreach (var (component, fields, where) in reader.m_pending)
            {
                if (fields.ValueKind == JsonValueKind.Object)
                    foreach (JsonProperty p in fields.EnumerateObject())
                        reader.SetMember(component, p.Name, p.Value, where + "." + p.Name);
                else if (fields.ValueKind != JsonValueKind.Undefined)
                    reader.Error(where + ": \"fields\" must be an object");
                Cloner.FillNulls(component);
            }
            return reader.m_root;
        }

        void Error(string message) => Debug.LogError("Prefab " + m_file + ": " + message);

        GameObject BuildObject(JsonElement e, Transform parent, string defaultName, string where)
        {
            var go = new GameObject(defaultName, true);
            if (parent != null)
            {
                go.m_transform.m_parent = parent;
                parent.m_children.Add(go.m_transform);
            }
            if (e.ValueKind != JsonValueKind.Object)
            {
                Error(where + ": an object must be a JSON object");
                return go;
            }
            JsonElement components = default, children = default;
            foreach (JsonProperty p in e.EnumerateObject())
            {
                switch (p.Name)
                {
                    case "name": go.m_name = p.Value.GetString(); break;
                    case "active": go.m_activeSelf = p.Value.GetBoolean(); break;
                    case "tag": go.m_tag = p.Value.GetString(); break;
                    case "position": go.m_transform.m_localPosition = (Vector3)Convert(p.Value, typeof(Vector3), where); break;
                    case "rotation": go.m_transform.localEulerAngles = (Vector3)Convert(p.Value, typeof(Vector3), where); break;
                    case "scale": go.m_transform.m_localScale = (Vector3)Convert(p.Value, typeof(Vector3), where); break;
                    case "components": components = p.Value; break;
                    case "children": children = p.Value; break;
                    default: Error(where + ": unknown key \"" + p.Name + "\""); break;
                }
            }
            where = parent == null ? go.m_name : where;
            if (components.ValueKind == JsonValueKind.Array)
                foreach (JsonElement c in components.EnumerateArray()) AddComponent(go, c, where);
            if (children.ValueKind == JsonValueKind.Array)
                foreach (JsonElement c in children.EnumerateArray())
                {
                    string childName = c.ValueKind == JsonValueKind.Object && c.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject";
                    BuildObject(c, go.m_transform, childName, where + "/" + childName);
                }
            return go;
        }

        void AddComponent(GameObject go, JsonElement e, string where)
        {
            string typeName = e.ValueKind == JsonValueKind.Object && e.TryGetProperty("type", out JsonElement t) ? t.GetString() : null;
            Type type = typeName == null ? null : TypeFinder.Find(typeName, typeof(Component));
            if (type == null || type == typeof(Transform))
            {
                Error(where + ": no component class \"" + typeName + "\"");
                return;
            }
            // Reuse a component that a [RequireComponent] already added and nobody listed yet.
            Component comp = go.m_components.FirstOrDefault(c => c.GetType() == type && !m_claimed.Contains(c)) ?? go.AddComponentOfType(type);
            if (comp == null) return;
            m_claimed.Add(comp);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type") continue;
                if (p.Name == "enabled" && comp is Behaviour b) b.m_enabled = p.Value.GetBoolean();
                else if (p.Name == "fields") m_pending.Add((comp, p.Value, where + ":" + type.Name));
                else Error(where + ":" + type.Name + ": unknown key \"" + p.Name + "\"");
            }
        }

        void SetMember(object target, string name, JsonElement value, string where)
        {
            try
            {
                for (Type k = target.GetType(); k != null && k != typeof(object); k = k.BaseType)
                {
                    FieldInfo f = k.GetField(name, MemberFlags);
                    if (f != null && !f.IsStatic && !f.IsLiteral)
                    {
                        f.SetValue(target, Convert(value, f.FieldType, where));
                        return;
                    }
                }
                for (Type k = target.GetType(); k != null && k != typeof(object); k = k.BaseType)
                {
                    PropertyInfo p = k.GetProperty(name, MemberFlags);
                    if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                    {
                        p.SetValue(target, Convert(value, p.PropertyType, where));
                        return;
                    }
                }
                Error(where + ": " + target.GetType().Name + " has no field \"" + name + "\"");
            }
            catch (Exception e)
            {
                Error(where + ": " + e.Message);
            }
        }

        object Convert(JsonElement v, Type t, string where)
        {
            if (v.ValueKind == JsonValueKind.Null)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            Type underlying = Nullable.GetUnderlyingType(t);
            if (underlying != null) t = underlying;
            if (typeof(Object).IsAssignableFrom(t)) return Reference(v, t, where);
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool))
                return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (t.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(char)) return v.GetString()[0];
            if (t.IsPrimitive || t == typeof(decimal))
            {
                string text = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
                if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
                    return System.Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                return System.Convert.ChangeType(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(Vector2)) { float[] f = Floats(v, "x", "y"); return new Vector2(f[0], f[1]); }
            if (t == typeof(Vector3)) { float[] f = Floats(v, "x", "y", "z"); return new Vector3(f[0], f[1], f[2]); }
            if (t == typeof(Vector4)) { float[] f = Floats(v, "x", "y", "z", "w"); return new Vector4(f[0], f[1], f[2], f[3]); }
            if (t == typeof(Color)) { float[] f = Floats(v, "r", "g", "b", "a"); return new Color(f[0], f[1], f[2], Count(v) == 3 || (v.ValueKind == JsonValueKind.Object && !v.TryGetProperty("a", out _)) ? 1f : f[3]); }
            if (t == typeof(Rect)) { float[] f = Floats(v, "x", "y", "width", "height"); return new Rect(f[0], f[1], f[2], f[3]); }
            if (t == typeof(Quaternion))
            {
                float[] f = Floats(v, "x", "y", "z", "w");
                bool euler = Count(v) == 3 || (v.ValueKind == JsonValueKind.Object && !v.TryGetProperty("w", out _));
                return euler ? Quaternion.Euler(new Vector3(f[0], f[1], f[2])) : new Quaternion(f[0], f[1], f[2], f[3]);
            }
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                var items = v.EnumerateArray().Select((x, i) => Convert(x, et, where + "[" + i + "]")).ToArray();
                Array a = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            if (Cloner.IsList(t))
            {
                Type et = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                int i = 0;
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, et, where + "[" + i++ + "]"));
                return list;
            }
            if (v.ValueKind == JsonValueKind.Object && (t.IsClass || t.IsValueType) && !t.IsAbstract && !t.IsInterface)
            {
                object o = Cloner.NewPlain(t);
                foreach (JsonProperty p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, where + "." + p.Name);
                return o;
            }
            throw new FormatException("cannot make a " + t.Name + " from " + v.ValueKind);
        }

        static int Count(JsonElement v) => v.ValueKind == JsonValueKind.Array ? v.GetArrayLength() : -1;

        static float[] Floats(JsonElement v, params string[] keys)
        {
            var f = new float[keys.Length];
            if (v.ValueKind == JsonValueKind.Array)
            {
                int i = 0;
                foreach (JsonElement x in v.EnumerateArray())
                    if (i < f.Length) f[i++] = x.GetSingle();
            }
            else if (v.ValueKind == JsonValueKind.Object)
            {
                for (int i = 0; i < keys.Length; i++)
                    if (v.TryGetProperty(keys[i], out JsonElement x)) f[i] = x.GetSingle();
            }
            else throw new FormatException("expected an array or an object of numbers");
            return f;
        }

        Object Reference(JsonElement v, Type fieldType, string where)
        {
            if (v.ValueKind != JsonValueKind.Object)
                throw new FormatException("a reference must be {\"ref\": path} or {\"resource\": path}");
            Type want = fieldType;
            if (v.TryGetProperty("type", out JsonElement typeName))
            {
                want = TypeFinder.Find(typeName.GetString(), typeof(Object));
                if (want == null) throw new FormatException("no class \"" + typeName.GetString() + "\"");
            }
            Object result;
            if (v.TryGetProperty("ref", out JsonElement refPath))
            {
                string path = refPath.GetString().Trim('/');
                Transform t = path.Length == 0 ? m_root.m_transform : m_root.m_transform.Find(path);
                if (t == null) throw new FormatException("no object \"" + path + "\" in this prefab");
                result = Pick(t.m_gameObject, want);
            }
            else if (v.TryGetProperty("resource", out JsonElement resPath))
            {
                bool component = typeof(Component).IsAssignableFrom(want);
                Type loadType = component ? typeof(GameObject) : want == typeof(Object) ? null : want;
                Object loaded = Resources.LoadCore(resPath.GetString(), loadType);
                if (loaded == null) throw new FormatException("no resource \"" + resPath.GetString() + "\"");
                result = component && loaded is GameObject go ? Pick(go, want) : loaded;
            }
            else throw new FormatException("a reference needs \"ref\" or \"resource\"");
            if (!fieldType.IsInstanceOfType(result))
                throw new FormatException("a " + result.GetType().Name + " does not fit a field of type " + fieldType.Name);
            return result;
        }

        static Object Pick(GameObject go, Type want)
        {
            if (want.IsAssignableFrom(typeof(GameObject))) return go;
            Component c = go.GetComponentOfType(want);
            if (c == null) throw new FormatException("\"" + go.m_name + "\" has no " + want.Name);
            return c;
        }
    }

    /// <summary>Finds a class by simple or full name in the loaded assemblies (global namespace first, then UnityEngine).</summary>
    internal static class TypeFinder
    {
        static readonly Dictionary<(string, Type), Type> s_found = new Dictionary<(string, Type), Type>();
        static bool s_loadedReferences;

        internal static Type Find(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (s_found)
            {
                if (s_found.TryGetValue((name, baseType), out Type t)) return t;
                t = Search(name, baseType);
                if (t == null && !s_loadedReferences)
                {
                    s_loadedReferences = true;
                    LoadReferencedAssemblies();
                    t = Search(name, baseType);
                }
                if (t != null) s_found[(name, baseType)] = t;
                return t;
            }
        }

        static Type Search(string name, Type baseType)
        {
            var matches = new List<Type>();
            foreach (Assembly asm in Loaded())
            {
                if (asm.IsDynamic) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                foreach (Type t in types)
                    if ((t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t)) matches.Add(t);
            }
            return matches.OrderBy(t => t.FullName == name ? 0 : t.Namespace == null ? 1 : t.Namespace == "UnityEngine" ? 2 : 3).FirstOrDefault();
        }

        /// <summary>The assemblies loaded beside this one (its load context, when a host runs several).</summary>
        static IEnumerable<Assembly> Loaded() =>
            System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly).Assemblies;

        static void LoadReferencedAssemblies()
        {
            var seen = new HashSet<string>(Loaded().Select(a => a.GetName().Name));
            var queue = new Queue<Assembly>(Loaded());
            while (queue.Count > 0)
            {
                foreach (AssemblyName n in queue.Dequeue().GetReferencedAssemblies())
                {
                    if (!seen.Add(n.Name)) continue;
                    try { queue.Enqueue(Assembly.Load(n)); } catch { }
                }
            }
        }
    }
}
