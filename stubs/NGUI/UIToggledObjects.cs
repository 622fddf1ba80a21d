// Stand-in of NGUI's UIToggledObjects: shows the `activate` objects and hides the `deactivate`
// ones while the toggle on the same object is on, and the other way round while it is off (a tab
// showing its page).
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) toggle.onChange.Add(new EventDelegate(Toggle));
    }

    public void Toggle()
    {
        bool val = UIToggle.current.value;
        for (int i = 0; i < activate.Count; i++) Set(activate[i], val);
        for (int i = 0; i < deactivate.Count; i++) Set(deactivate[i], !val);
    }

    void Set(GameObject go, bool state)
    {
        if (go != null) NGUITools.SetActive(go, state);
    }
}
