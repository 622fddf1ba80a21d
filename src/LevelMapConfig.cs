/*
 * Stores a serialized list of level positions on a prefab, loaded lazily through a static Instance
 * with the same load, register and reset pattern as the other level configs. Awake guarantees that
 * the list is never null, so readers can use Count straight away.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMapConfig : MonoBehaviour 
{
    public List<Vector3> m_levelPositionList;
    private static LevelMapConfig s_instance;

	void Awake () 
	{
        s_instance = this;
        // A prefab saved without any entries may deserialize the list as null; this replaces it
        // with an empty list.
        if (m_levelPositionList == null)
        {
            m_levelPositionList = new List<Vector3>();
        }
	}
	
    void OnDestroy()
    {
        s_instance = null;
    }

    public static LevelMapConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject tempRes = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLELEVEL, RES_TYPE.DATA, "LevelMapConfig");
                if (tempRes != null)
                {
                    GameObject modelObj = GameObject.Instantiate(tempRes) as GameObject;
                    s_instance = modelObj.GetComponent<LevelMapConfig>();
                    modelObj.name = "LevelMapConfig";

                    DonotDesotyObjs.GetInstance().AddObj(modelObj);
                }
            }
            return s_instance;
        }
    }

    public static void Destroy()
    {
        if (s_instance != null)
        {
            GameObject.Destroy(s_instance.gameObject);
        }
    }

	void Start () 
    {
	    
	}
	

	void Update () 
    {
	    
	}
}
