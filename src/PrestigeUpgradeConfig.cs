/*
 * Lazily loaded singleton, built like the other config prefabs, that holds a list of int
 * thresholds. GetLevelPrestige reads the entry at a given index. GetPrestigeLevel finds the index
 * for an amount and relies on the list ascending. Both return 0 when the list is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrestigeUpgradeConfig : MonoBehaviour
{
    public List<int> m_prestigeUpgradeList;

    /// <summary>
    /// The s_instance.
    /// </summary>
    private static PrestigeUpgradeConfig s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static PrestigeUpgradeConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.USER, RES_TYPE.DATA, "config/PrestigeUpgradeConfig");
                if (prefab != null)
                {
                    GameObject obj = Instantiate(prefab) as GameObject;
                    s_instance = obj.GetComponent<PrestigeUpgradeConfig>();
                    obj.name = "PrestigeUpgradeConfig";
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
            Destroy(s_instance.gameObject);
        }
    }

    //根据勋章数量获取等级
    public int GetLevelPrestige(int level)
    {
        // The level is used directly as a 0-based index, and an index past the end gives 0.
        if (m_prestigeUpgradeList != null && level < m_prestigeUpgradeList.Count)
        {
            return m_prestigeUpgradeList[level];
        }

        return 0;
    }

    //根据等级获取勋章
    public int GetPrestigeLevel(int prestige)
    {
        if(m_prestigeUpgradeList!=null)
        {
            // Returns the index of the first threshold strictly above prestige. With {0, 100, 300,
            // 600}, an amount of 250 returns 2, and an amount of 0 returns 1 because 0 is not
            // above 0.
            for(int i=0;i< m_prestigeUpgradeList.Count;++i)
            {
                int num = m_prestigeUpgradeList[i];
                if(num>prestige)
                {
                    return i;
                }
            }

            // Prestige at or above the last threshold is capped at the last index.
            if(prestige>= m_prestigeUpgradeList[m_prestigeUpgradeList.Count-1])
            {
                return m_prestigeUpgradeList.Count-1;
            }
        }

        // Reached when the list is null.
        return 0;
    }
}
