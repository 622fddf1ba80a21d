using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// User level config.
/// </summary>
public class UserLevelConfig : MonoBehaviour {

    /// <summary>
    /// user level config list.
    /// </summary>
    public List<LevelConfig> m_levelConfigList;

    /// <summary>
    /// manager instance.
    /// </summary>
    private static UserLevelConfig s_instance = null;

	void Awake () {
        s_instance = this;

	}

    void OnDestroy()
    {
        // Cleared so Instance reloads after Destroy.
        s_instance = null;
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static UserLevelConfig Instance
    {
        get
        {
            // Same lazy load as the other configs; returns null if the asset is missing.
            if (s_instance == null)
            {
                GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.USER, RES_TYPE.DATA, "config/UserLevelConfig");
                if (obj != null)
                {
                    GameObject clone = (GameObject)GameObject.Instantiate(obj);
                    s_instance = clone.GetComponent<UserLevelConfig>();
                    clone.name = "UserLevelConfig";
                    DonotDesotyObjs.GetInstance().AddObj(clone);
                }
            }
            return s_instance;
        }
    }


    /// <summary>
    /// Destroy gameObject.
    /// </summary>
    public static void Destroy()
    {
        if (s_instance != null)
        {
            GameObject.Destroy(s_instance.gameObject);
        }
    }


    /// <summary>
    /// Gets the level troops number.
    /// </summary>
    /// <returns>The level troops number.</returns>
    /// <param name="level">Level.</param>
    public int GetLevelTroopsNum(int level)
    {
        int troopsNum = 0;
        if (m_levelConfigList != null)
        {
            // Level is one-based here: level 1 reads entry 0. Levels at or past Count read the
            // last entry, so with 30 entries levels 30 and 45 both read entry 29.
            if (level < m_levelConfigList.Count)
            {
                troopsNum = m_levelConfigList[level - 1].troopsNum;
            }
            else
            {
                troopsNum = m_levelConfigList[m_levelConfigList.Count - 1].troopsNum;
            }     
        }
        return troopsNum;
    }

    /// <summary>
    /// Gets the level exp.
    /// </summary>
    /// <returns>The level exp.</returns>
    /// <param name="level">Level.</param>
    public int GetLevelExp(int level)
    {
        int exp = 0;
        if (m_levelConfigList != null)
        {
            // Same one-based lookup and clamp to the last entry as GetLevelTroopsNum.
            if (level < m_levelConfigList.Count)
            {
                exp = m_levelConfigList[level - 1].exp;
            }
            else
            {
                exp = m_levelConfigList[m_levelConfigList.Count - 1].exp;
            }
        }
        return exp;
    }

}
