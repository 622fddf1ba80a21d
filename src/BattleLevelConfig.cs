/*
 * Stores the battle level records as a serialized list on a prefab and returns them grouped by
 * chapter. The static Instance loads and instantiates that prefab on first use and registers the
 * clone with DonotDesotyObjs. It keeps the component in a static field until Destroy removes the
 * object; OnDestroy then clears the field, so the next Instance call loads it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLevelConfig : MonoBehaviour {
    public List<BattleLevelInfo> m_battleLevelList;

    private static BattleLevelConfig s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    public static BattleLevelConfig Instance
    {
        get
        {
            // Instance returns null if the prefab fails to load, so callers that dereference it
            // right away depend on the resource being present.
            if (s_instance == null)
            {
                GameObject tempRes = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLELEVEL, RES_TYPE.DATA, "BattleLevelConfig");
                if (tempRes != null)
                {
                    GameObject modelObj = GameObject.Instantiate(tempRes) as GameObject;
                    s_instance = modelObj.GetComponent<BattleLevelConfig>();
                    modelObj.name = "BattleLevelConfig";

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

    public List<BattleLevelInfo> GetChapterLevelList(int chapterId)
    {
        if(m_battleLevelList != null)
        {
            // Each chapter owns a fixed block of 16 consecutive entries, so chapterId 2 covers
            // indices 16 through 31. Indices at or past the list end are skipped, which makes a
            // partial last chapter return fewer items. A null list returns null rather than an
            // empty list.
            int startIndext = (chapterId - 1) * 16;
            int endIndex = chapterId * 16;
            List<BattleLevelInfo> chapterLevelList = new List<BattleLevelInfo>();

            for (int i = startIndext; i < endIndex; i++)
            {
                if (i < m_battleLevelList.Count)
                {
                    chapterLevelList.Add(m_battleLevelList[i]);
                }
            }
            return chapterLevelList;
        }

        return null;
    }
}


/// <summary>
/// A single level record. chapterLevelIndex is its 1-based slot within the chapter, which
/// BattleLevelUI matches against grid position i + 1, and each position pair holds a tank id and a
/// count.
/// </summary>
[System.Serializable]
public class BattleLevelInfo
{
    public int levelId;
    public int chapterId;
    public int chapterLevelIndex;
    public string levelDes;
    public int rewardExp;
    public int rewardPrestige;
    public int dropPackageId;

    public int position1TankId;
    public int position1TankNum;

    public int position2TankId;
    public int position2TankNum;

    public int position3TankId;
    public int position3TankNum;

    public int position4TankId;
    public int position4TankNum;

    public int position5TankId;
    public int position5TankNum;

    public int position6TankId;
    public int position6TankNum;
}
