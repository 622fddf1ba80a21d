/*
 * Stores the level drop tables as a serialized list on a prefab, loaded lazily through a static
 * Instance. It follows the same load, register and reset pattern as the other level configs. A
 * drop entry is looked up by its id.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelDropConfig : MonoBehaviour {
    public List<LevelDropInfo> m_levelDropList;

    private static LevelDropConfig s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    public static LevelDropConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject tempRes = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLELEVEL, RES_TYPE.DATA, "LevelDropConfig");
                if (tempRes != null)
                {
                    GameObject modelObj = GameObject.Instantiate(tempRes) as GameObject;
                    s_instance = modelObj.GetComponent<LevelDropConfig>();
                    modelObj.name = "LevelDropConfig";

                    DonotDesotyObjs.GetInstance().AddObj(modelObj);
                }
            }
            return s_instance;
        }
    }

    public LevelDropInfo GetDropInfoById(int dropId)
    {
        if (m_levelDropList != null)
        {
            // Returns the first entry whose dropId matches. Null comes back when nothing matches
            // or when the list is null.
            return m_levelDropList.Find(s => s.dropId == dropId);
        }
        return null;
    }
    public static void Destroy()
    {
        if (s_instance != null)
        {
            GameObject.Destroy(s_instance.gameObject);
        }
    }
}

/// <summary>
/// A drop table: a no-drop value plus six pairs, each holding a prop id and its probability value.
/// </summary>
[System.Serializable]
public class LevelDropInfo
{
    public int dropId;
    public int noDropProbability;
    public int drop1PropsId;
    public int drop1Probability;
    public int drop2PropsId;
    public int drop2Probability;
    public int drop3PropsId;
    public int drop3Probability;
    public int drop4PropsId;
    public int drop4Probability;
    public int drop5PropsId;
    public int drop5Probability;
    public int drop6PropsId;
    public int drop6Probability;
}
