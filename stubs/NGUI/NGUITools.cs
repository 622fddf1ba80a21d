// Stand-in of NGUI's NGUITools: helpers to show, hide, add and remove interface objects.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// Activates or deactivates an object. As in NGUI, activating an object none of whose children
    /// is active activates its children as well (and so on down).
    /// </summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        int count = t.childCount;
        for (int i = 0; i < count; i++)
            if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < count; i++)
            Activate(t.GetChild(i));
    }

    /// <summary>Whether an object exists and is active in the hierarchy.</summary>
    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    /// <summary>A new empty child of an object, at its origin with unit scale.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(go, parent);
        return go;
    }

    /// <summary>A copy of a prefab made a child of an object, at its origin with unit scale, keeping the prefab's name.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && prefab != null)
        {
            go.name = prefab.name;
            Attach(go, parent);
        }
        return go;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// Destroys an object. A GameObject leaves its parent at once, so the parent's child count
    /// drops now, before the destruction at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    /// <summary>Fits the object's 2D box collider (added if missing) around its active widgets.</summary>
    public static void AddWidgetCollider(GameObject go)
    {
        AddWidgetCollider(go, false);
    }

    /// <summary>Fits the object's 2D box collider (added if missing) around its widgets, inactive ones too if asked.</summary>
    public static void AddWidgetCollider(GameObject go, bool considerInactive)
    {
        if (go == null) return;
        BoxCollider2D box = go.GetComponent<BoxCollider2D>();
        if (box == null) box = go.AddComponent<BoxCollider2D>();
        NGUIBounds b = NGUIBounds.Calculate(go.transform, go.transform, considerInactive);
        box.center = new Vector2(b.centerX, b.centerY);
        box.size = new Vector2(b.width, b.height);
    }

    /// <summary>All enabled components of a type in active objects (panels and widgets are tracked).</summary>
    public static T[] FindActive<T>() where T : Component
    {
        List<T> found = new List<T>();
        for (int i = 0; i < UIRect.activeList.Count; i++)
        {
            UIRect r = UIRect.activeList[i];
            if (r == null || !r.enabled || !r.gameObject.activeInHierarchy) continue;
            T item = r as T;
            if (item != null) found.Add(item);
        }
        return found.ToArray();
    }
}
