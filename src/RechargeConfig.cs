/*
 * Holds the recharge pack list as a component on a config object, reached through a lazily created
 * static instance. On first use, Instance loads the RechargeConfig prefab through ResManager,
 * instantiates it and registers it with DonotDesotyObjs. Awake and OnDestroy keep s_instance
 * pointing at the live component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RechargeConfig : MonoBehaviour
{
    public List<RechargeInfo> m_rechargeList;

    static RechargeConfig s_instance;

    void Awake()
    {
        s_instance = this;
    }

    void OnDestroy()
    {
        s_instance = null;
    }

    public static RechargeConfig Instance
    {
        get
        {
            // If the prefab does not load, Instance returns null.
            if (s_instance == null)
            {
                GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CONFIG, RES_TYPE.DATA, "RechargeConfig");
                if (prefab != null)
                {
                    GameObject gameObj = GameObject.Instantiate(prefab) as GameObject;
                    s_instance = gameObj.GetComponent<RechargeConfig>();
                    gameObj.name = "RechargeConfig";
                    //加入到不死物体列表
                    DonotDesotyObjs.GetInstance().AddObj(gameObj);
                }
            }

            return s_instance;
        }
    }

    /// <summary>
    /// Only destroys the GameObject; s_instance is cleared later by OnDestroy.
    /// </summary>
    public static void Destroy()
    {
        if (s_instance != null)
        {
            GameObject.Destroy(s_instance.gameObject);
        }
    }
}

/// <summary>
/// Serializable so Unity can show and save the list on the prefab.
/// </summary>
[Serializable]
public class RechargeInfo
{
    public int index;
    public int glod;
    public int needRmb;
    public int rebate;
    public int status;
}
