/*
 * Stores the chapter records as a serialized list on a prefab and exposes them through a lazily
 * loaded static Instance. The prefab is instantiated and registered with DonotDesotyObjs on first
 * use, and Destroy together with OnDestroy resets the field so the next access loads it again.
 * Callers index the list by chapterId minus one.
 */
using UnityEngine;
using System.Collections.Generic; 
public class LevelChapterConfig : MonoBehaviour 
{
    public List<LevelChapterInfo> m_levelChapterList;

    private static LevelChapterConfig s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    public static LevelChapterConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject tempRes = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BATTLELEVEL, RES_TYPE.DATA, "LevelChapterConfig");
                if (tempRes != null)
                {
                    GameObject modelObj = GameObject.Instantiate(tempRes) as GameObject;
                    s_instance = modelObj.GetComponent<LevelChapterConfig>();
                    modelObj.name = "LevelChapterConfig";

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

}

/// <summary>
/// One chapter record: a name, the chapter that unlocks it, and a prop id plus amount for each of
/// the 16, 32 and 48 star rewards.
/// </summary>
[System.Serializable]
public class LevelChapterInfo
{
    public int chapterId;
    public string chapterName;
    public int unlockChapterId;
    public int star16RewardId;
    public int star16RewardNum;

    public int star32RewardId;
    public int star32RewardNum;

    public int star48RewardId;
    public int star48RewardNum;
}
