/*
 * Per-type limits on how many buildings of a type the command-center level allows, from an
 * ascending list of required levels.
 */
using UnityEngine;

public class BuildingMapData : MonoBehaviour {

    public BUILDING_TYPE m_buildType;
    public string m_name;
    public int[] m_buildingCmdLevelList;
    public int m_dataId;
    public int m_maxLevel;

    public bool IsCanUnlock(int cmdLevel)
    {
        bool result = true;
        if (cmdLevel < m_buildingCmdLevelList[0])
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Counts leading entries the level meets and stops at the first it misses: with {1, 5, 10},
    /// level 7 gives 2 and level 0 gives 0.
    /// </summary>
    public int GetBuildBumber(int cmdLevel)
    {
        int buildNumber = 0;
        for (int i = 0; i < m_buildingCmdLevelList.Length; i++)
        {
            if (cmdLevel >= m_buildingCmdLevelList[i])
            {
                buildNumber++;
            }
            else
            {
                break;
            }
        }
        return buildNumber;
    }
}
