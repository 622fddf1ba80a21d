/*
 * Lazily loaded singleton that holds commander upgrade rows, one CommandUpgrade per level, loaded
 * the same way as the other config prefabs and kept through DonotDesotyObjs. Both lookups treat
 * levels as starting at 1 and map level n to list index n - 1. Out-of-range levels give null or 0
 * rather than throwing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandUpgradeConfig : MonoBehaviour
{
    public List<CommandUpgrade> m_commandUpgradeList;

    /// <summary>
    /// The s_instance.
    /// </summary>
    private static CommandUpgradeConfig s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        // Clearing the field lets the next Instance access reload the prefab.
        s_instance = null;
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static CommandUpgradeConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.USER, RES_TYPE.DATA, "config/CommandUpgradeConfig");
                if (prefab != null)
                {
                    GameObject obj = Instantiate(prefab) as GameObject;
                    s_instance = obj.GetComponent<CommandUpgradeConfig>();
                    obj.name = "CommandUpgradeConfig";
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
            // The destruction is deferred, and OnDestroy later clears s_instance.
            Destroy(s_instance.gameObject);
        }
    }

    public CommandUpgrade GetCommandUpgrade(int level)
    {
        // Levels are 1-based. With 10 rows, level 1 reads index 0 and level 10 reads index 9,
        // while level 0 or 11 returns null.
        if (m_commandUpgradeList != null && level > 0 && level <= m_commandUpgradeList.Count)
        {
            CommandUpgrade data = m_commandUpgradeList[level - 1];

            return data;
        }

        return null;
    }

    public int GetCommandTroopsNum(int level)
    {
        // Uses the same 1-based range as GetCommandUpgrade, and returns 0 troops when the list is
        // null or the level falls outside it.
        if (m_commandUpgradeList != null && level > 0 && level <= m_commandUpgradeList.Count)
        {
            CommandUpgrade data = m_commandUpgradeList[level - 1];
            return data.troopsNum;
        }
        return 0;
    }
}

[System.Serializable]
public class CommandUpgrade
{
    public int commandlevel;//指挥官等级
    public int userLevel;//角色等级
    public int troopsNum;//可带兵力
    public int initialProbability;//初始概率
    public int addProbability;//递增概率
}
