// Helpers for the scene builders: an object with a component under a parent, and a view's plain
// widgets (labels, sprites, buttons with a "Label" child, toggles, inputs, grids, objects) made as
// children named after the public fields that hold them, where the builder left them unset (a
// GameObject field named ...Fab is a prefab: the builder sets it).
using System;
using System.Reflection;
using UnityEngine;

static class SceneKit
{
    public static GameObject Child(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    public static T Widgets<T>(T view) where T : Component
    {
        foreach (FieldInfo f in view.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(view) as UnityEngine.Object != null)
                continue;
            if (t == typeof(GameObject) && !f.Name.EndsWith("Fab", StringComparison.OrdinalIgnoreCase))
                f.SetValue(view, Child(view.transform, f.Name));
            else if (typeof(UIWidget).IsAssignableFrom(t) || typeof(UIWidgetContainer).IsAssignableFrom(t)
                     || t == typeof(UIInput) || t == typeof(UIScrollView))
            {
                Component w = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t)
                    .Invoke(Child(view.transform, f.Name), null);
                if (w is UIButton)
                    Add<UILabel>(w.transform, "Label");
                f.SetValue(view, w);
            }
        }
        return view;
    }

    /// <summary>Add, then Widgets.</summary>
    public static T View<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Widgets(Add<T>(parent, name, active));
    }
}
