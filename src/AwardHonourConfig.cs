/*
 * Lazily loaded singleton that holds the honour award table as AwardHonourInfo rows set on the
 * prefab. On first access, Instance loads the config/AwardHonourConfig prefab, clones it and
 * registers the clone with DonotDesotyObjs. Awake on the clone already sets s_instance, and the
 * GetComponent result assigns the same component. If the prefab fails to load, Instance returns
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardHonourConfig : MonoBehaviour
{
    public List<AwardHonourInfo> m_awardHonoursList;

    /// <summary>
    /// The s_instance.
    /// </summary>
    private static AwardHonourConfig s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        // Clearing the field lets the next Instance access load a fresh copy.
        s_instance = null;
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static AwardHonourConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.USER, RES_TYPE.DATA, "config/AwardHonourConfig");
                if (prefab != null)
                {
                    GameObject obj = Instantiate(prefab) as GameObject;
                    s_instance = obj.GetComponent<AwardHonourConfig>();
                    obj.name = "AwardHonoursConfig";
                    DonotDesotyObjs.GetInstance().AddObj(obj);
                }
            }
            return s_instance;
        }
    }

    public static void Destroy()
    {
        if (s_instance != null)
        {
            // Unity defers the destruction, so s_instance stays set until OnDestroy clears it.
            Destroy(s_instance.gameObject);
        }
    }


}

[System.Serializable]
public class AwardHonourInfo
{
    public int index;
    public int iconId; //icon 序列号

    /// <summary>
    /// 消耗类型 0为资源 1为金币
    /// </summary>
    public int consumeType;
    public int consumeNum; //消耗数量

    public int rewardPrestige; //所得军功
    public string title; 
    public string remark; 
}
