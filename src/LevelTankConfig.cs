/*
 * Stores the stat records of level enemy tanks as a serialized list on a prefab, loaded lazily
 * through a static Instance with the same load, register and reset pattern as the other level
 * configs. GetLevelTank finds a record by id, and the record converts its stats into a
 * TankCountData.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelTankConfig : MonoBehaviour {
    public List<LevelTankInfo> m_LevelTankList;
    private static LevelTankConfig s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    public static LevelTankConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject tempRes = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLELEVEL, RES_TYPE.DATA, "LevelTankConfig");
                if (tempRes != null)
                {
                    GameObject modelObj = GameObject.Instantiate(tempRes) as GameObject;
                    s_instance = modelObj.GetComponent<LevelTankConfig>();
                    modelObj.name = "LevelTankConfig";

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

    public LevelTankInfo GetLevelTank(int tankId)
    {
        if (m_LevelTankList != null)
        {
            // A linear search that returns the first matching record, or null when the id is
            // missing or the list is null.
            for (int i = 0; i < m_LevelTankList.Count; i++)
            {
                LevelTankInfo tankInfo = m_LevelTankList[i];
                if (tankInfo.tankId == tankId)
                {
                    return tankInfo;
                }
            }
        }

        return null;
    }

}

/// <summary>
/// Stat bonuses for one level tank. tankId is what GetLevelTank searches for, while tankTemplateId
/// is what ends up in the generated TankCountData.
/// </summary>
[System.Serializable]
public class LevelTankInfo
{
    public int tankId;
    public int tankTemplateId;
    public int life;
    public int attack;
    public int precise;
    public int dodge;
    public int crit;
    public int armor;
    public int breakOut;
    public int protect;

    public TankCountData m_tankData;

    public TankCountData countDada
    {
        get
        {
            // Every read builds a new TankCountData and overwrites m_tankData, so edits to a
            // returned object never reach the next read.
            m_tankData = new TankCountData();
            m_tankData.TankId = tankTemplateId;
            m_tankData.Addition_Hp = life;
            m_tankData.Addition_Attack = attack;
            m_tankData.Addition_Precise = precise;
            m_tankData.Addition_Dodge = dodge;
            m_tankData.Addition_Critical = crit;
            m_tankData.Addition_Armor = armor;
            m_tankData.Addition_BreakOut = breakOut;
            m_tankData.Addition_protect = protect;
            return m_tankData;
        }
    }

}
