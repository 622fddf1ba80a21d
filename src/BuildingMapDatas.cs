/*
 * Lazily created singleton that loads the 17 per-type BuildingMapData prefabs on the first
 * GetInstance call and looks them up by type.
 */
using UnityEngine;

public class BuildingMapDatas : MonoBehaviour 
{
    public const int BUILD_TYPE_NUMBER = 17;

    public BuildingMapData[] m_datas;

    private static BuildingMapDatas s_instance;

    public static BuildingMapDatas GetInstance()
    {
        if (s_instance == null)
        {
            GameObject obj = new GameObject();
            s_instance = obj.AddComponent<BuildingMapDatas>();
            obj.name = "BuildingMapDatas";
            s_instance.LoadData();
        }
        return s_instance;
    }

    public BuildingMapData GetData(BUILDING_TYPE type)
    {
        // BUILDING_TYPE values start at 1: value 1 reads m_datas[0] and value 17 the last entry.
        int index = (int)type - 1;
        return m_datas[index];
    }

    private void LoadData()
    {
        m_datas = new BuildingMapData[BUILD_TYPE_NUMBER];
        for (int i = 1; i <= BUILD_TYPE_NUMBER; i++)
        {
            int j = i - 1;
            m_datas[j] = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CITY, RES_TYPE.DATA, string.Format("BuildingMapData/BuildMapData_{0}", i)).GetComponent<BuildingMapData>();
        }
    }

    void OnDestroy()
    {
        // Clearing the static lets the next GetInstance create and load a fresh instance.
        s_instance = null;
    }
}
