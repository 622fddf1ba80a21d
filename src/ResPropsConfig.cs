/*
 * Keeps a list of resource config entries on a component that is loaded as a singleton from the
 * "ResPropsConfig" data prefab. The pattern is the same as the buffer config: lazy instantiation
 * in Instance, registration with DonotDesotyObjs, and Awake and OnDestroy tracking the live
 * object. Lookup by id logs a warning when the list itself is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResPropsConfig : MonoBehaviour {

    public List<ResPropsConfigInfo> m_resPropsConfigList;

    static ResPropsConfig s_instance;

    void Awake()
    {
        s_instance = this;
    }

    void OnDestroy()
    {
        s_instance = null;
    }

    static public ResPropsConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject tmp = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CONFIG, RES_TYPE.DATA, "ResPropsConfig");
                if (tmp != null)
                {
                    GameObject retObj = Instantiate(tmp) as GameObject;
                    s_instance = retObj.GetComponent<ResPropsConfig>();
                    retObj.name = "ResPropsConfig";
                    DonotDesotyObjs.GetInstance().AddObj(retObj);
                }
            }
            return s_instance;
        }
    }

    static public void Destroy()
    {
        if (s_instance != null)
        {
            // OnDestroy clears s_instance once Unity finishes the destroy, so a later Instance
            // read reloads the prefab.
            Destroy(s_instance.gameObject);
        }
    }

    public ResPropsConfigInfo GetResPropsConfigById(int id)
    {
        if (m_resPropsConfigList != null)
        {
            // This returns the first entry with a matching Id, or null when no entry matches; a
            // missing entry logs nothing.
            return m_resPropsConfigList.Find(s => s.Id == id); ;
        }
        else {
            Debug.LogWarning("GetResPropsConfigById null id = " + id);
        }
        return null;
    }
}

[System.Serializable]
public class ResPropsConfigInfo
{
    public int Id;
    public int order;
    public int resIcon;
    public string resText;
    public List<int> propsIds;
}
