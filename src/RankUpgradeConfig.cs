/*
 * Lazily loaded singleton, built like the other config prefabs, that holds rank rows ordered by
 * ascending medalsLimit. Both lookups walk the rows, keep the last one whose limit the medal count
 * reaches, and stop at the first limit above it. They differ below the first limit: GetRankUpgrade
 * falls back to the first row, while GetRankTroopsNum returns 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankUpgradeConfig : MonoBehaviour
{
    public List<RankUpgrade> m_rankUpgradeList;

    /// <summary>
    /// The s_instance.
    /// </summary>
    private static RankUpgradeConfig s_instance;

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
    public static RankUpgradeConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.USER, RES_TYPE.DATA, "config/RankUpgradeConfig");
                if (prefab != null)
                {
                    GameObject obj = Instantiate(prefab) as GameObject;
                    s_instance = obj.GetComponent<RankUpgradeConfig>();
                    obj.name = "RankUpgradeConfig";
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

    public RankUpgrade GetRankUpgrade(int medals)
    {
        RankUpgrade  data = new RankUpgrade();
        if (m_rankUpgradeList != null)
        {
            // Starting from row 0 means that a count below every limit still gets the first rank.
            // A null list returns a new default RankUpgrade.
            data = m_rankUpgradeList[0];
            for (int i = 0; i < m_rankUpgradeList.Count; ++i)
            {
                // With limits {0, 50, 200} and 120 medals, rows 0 and 1 qualify and row 2 ends the
                // walk, so row 1 is returned.
                if (medals >= m_rankUpgradeList[i].medalsLimit)
                {
                    data = m_rankUpgradeList[i];
                }
                else
                {
                    return data;
                }
            }
        }
        return data;
    }

    public int GetRankTroopsNum(int medals)
    {
        // Starting from null is what makes a count below the first limit return 0 troops.
        RankUpgrade data = null;
        if (m_rankUpgradeList != null)
        {
            for (int i = 0; i < m_rankUpgradeList.Count; ++i)
            {
                if (medals >= m_rankUpgradeList[i].medalsLimit)
                {
                    data = m_rankUpgradeList[i];
                }
                else
                {
                    // Setting i to Count ends the loop at the first limit above the medal count.
                    i = m_rankUpgradeList.Count;
                }
            }
        }

        if(data!=null)
        {
            return data.troopsNum;
        }

        return 0;
    }
}

[System.Serializable]
public class RankUpgrade
{
    public string rankName;
    public int medalsLimit;//勋章数量限制
    public int levelLimit;//等级限制
    public int peopleLimit;//总人数限制
    public int troopsNum;//可带兵数量
    public int tankAttackAddition;//坦克攻击力加成
    public int tankLifeAddition;//坦克生命加成
    public int dailyPrestige;//日常勋章发放
    public int iconId;//icon图标
}
