/****************************************
 * 资源管理器
 * **************************************/

using UnityEngine;
/************************************************************************************/
/*                      资源路径
 *     
 *     data
 *     material
 *     texture
 *     mode3d
 *     scenes
 *      
 ************************************************************************************/

public class ResManager : MonoBehaviour
{
    /// <summary>
    /// Appended both when a bundle is loaded and in GetPakgeScenePath, so both resolve to the same
    /// file name.
    /// </summary>
    public const string EXTRA_NAME = ".unity3d";

    /// <summary>
    /// When true, LoadAsset skips Resources.Load and goes straight to the bundle files under
    /// m_rootAssetResPath.
    /// </summary>
    private static bool LOAD_EDITOR_RES = false;                                                        //加载本地路径

    private const string EDITOR_ROOT_RES_ASSET_PATH = "/Editor/AssetBoundDatas/{0}/Resource_pakge/";    //过渡路径
    public const string ROOT_RES_ASSET_PATH = "/Resource_pakge/";

    public string m_rootResPath;            //可写资源路径
    public string m_rootAssetResPath;        //打包文件资源路径

    private Object m_curObj = null;         //当前读取对象
    
    private bool m_curLoadOk = false;       //当前加载状态

    private static bool LOAD_EDITOR_ASSET_BOUND = false;                                                 //加载打包文件

    private static ResManager s_instance = null;
    /// <summary>
    /// Lazily creates the single instance on a new GameObject named ResManager, fills
    /// m_rootAssetResPath before returning, and hands the object to DonotDesotyObjs; later calls
    /// return the same component.
    /// </summary>
    public static ResManager GetInstance()
    {
        if(s_instance == null)
        {
            GameObject obj = new GameObject();
            s_instance = obj.AddComponent<ResManager>();
            obj.name = "ResManager";
            s_instance.m_rootAssetResPath = s_instance.GetRootAssetPath();
            DonotDesotyObjs.GetInstance().AddObj(obj);
        }
        return s_instance;
    }

    //根据功能类型  资源类型，资源名称，加载
    public Object LoadResToObj(RES_FUNC_TYPE funcType,RES_TYPE resType,string resName)
    {
        //通过资源路径
        string rootPath = GetPathFormRes(resType);
        //通过功能类型
        string funcPath = GetPathFormFunction(funcType);
        // The relative path is resource folder, function folder, then name; for example TOOLS,
        // TEXT and "text_cn" give "data/tools/text_cn". No extension is added here, because
        // Resources.Load takes paths without one and the bundle fallback appends its own.
        string assetResName = rootPath + "/"+funcPath + "/" + resName;
        Object obj = LoadAsset(assetResName,resType);
        return obj;
    }

    public Object LoadResToObj(RES_TYPE resType, string resName)
    {
        string rootPath = GetPathFormRes(resType);

        // Same as the three-part overload but without the function folder, e.g. MODE_3D and "x"
        // give "mode3d/x".
        string assetResName = rootPath + "/" + resName;
        Object obj = LoadAsset(assetResName,resType);

        return obj;
    }

    public string GetPakgeScenePath(RES_FUNC_TYPE funcType, RES_TYPE resType, string resName)
    {
        //通过资源路径
        string rootPath = GetPathFormRes(resType);
        //通过功能类型
        string funcPath = GetPathFormFunction(funcType);
        //锁定文件
        string assetResName = rootPath + "/" + funcPath + "/" + resName;

        // Builds the same full file path the bundle loader would open, without loading it; e.g.
        // SCENES, BATTLE and "map1" give persistentDataPath +
        // "/Resource_pakge/scenes/battle/map1.unity3d".
        assetResName = m_rootAssetResPath + assetResName;
        assetResName = string.Format("{0}{1}", assetResName, EXTRA_NAME);
        return assetResName;
    }

    public GameObject LoadResToGameObj(RES_FUNC_TYPE funcType,RES_TYPE resType, string resName)
    {
        // The as cast yields null both when nothing was loaded and when the main asset is of
        // another type, so callers cannot tell the two apart.
        GameObject obj = LoadResToObj(funcType, resType, resName) as GameObject;
        return obj;
    }
    public Material LoadResToMa(RES_FUNC_TYPE funcType, RES_TYPE resType, string resName)
    {
        Material obj = LoadResToObj(funcType,resType,resName) as Material;
        
        return obj;
    }
    public Texture LoadResToTexture(RES_FUNC_TYPE funcType,RES_TYPE resType,string resName)
    {
        Texture obj = LoadResToObj(funcType,resType,resName) as Texture;
        return obj;
    }
    private string GetPathFormFunction(RES_FUNC_TYPE funcType)
    {
        // A function type with no case keeps the empty string, which puts two slashes in a row in
        // the path, such as "data//name".
        string ret = string.Empty;
        switch (funcType)
        {

            case RES_FUNC_TYPE.TANK_PART:
                ret = "tank_part";
                break;
            case RES_FUNC_TYPE.TANK_MODE:
                ret = "tank_mode";
                break;
            case RES_FUNC_TYPE.BATTLE:
                ret = "battle";
                break;
            case RES_FUNC_TYPE.BUFF:
                ret = "buff";
                break;
            case RES_FUNC_TYPE.SKILL:
                ret = "skill";
                break;
            case RES_FUNC_TYPE.CITY:
                ret = "city";
                break;
            case RES_FUNC_TYPE.FORMATION:
                ret = "formation";
                break;
            case RES_FUNC_TYPE.PROPS:
                ret = "props";
                break;
            case RES_FUNC_TYPE.ATHLETICS:
                ret = "athletics";
                break;
            case RES_FUNC_TYPE.CONFIG:
                ret = "config";
                break;
            case RES_FUNC_TYPE.LOAD:
                ret = "loading";
                break;
            case RES_FUNC_TYPE.USER:
                ret = "user";
                break;
            case RES_FUNC_TYPE.BATTLELEVEL:
                ret = "battlelevel";
                break;
            case RES_FUNC_TYPE.REWARD:
                ret = "reward";
                break;
            case RES_FUNC_TYPE.MONSTER:
                ret = "monster";
                break;
            case RES_FUNC_TYPE.STORY:
                ret = "drama";
                break;
            case RES_FUNC_TYPE.TASK:
                ret = "task";
                break;
            case RES_FUNC_TYPE.GUIDE:
                ret = "NewbieGuide";
                break;
            case RES_FUNC_TYPE.TOOLS:
                ret = "tools";
                break;
            case RES_FUNC_TYPE.TANKPROPERTY:
                ret = "tank";
                break;
            case RES_FUNC_TYPE.BUILDINGBASE:
                ret = "buildbase";
                break;
            case RES_FUNC_TYPE.ARMYGROUP:
                ret = "armygroup";
                break;
        }
        return ret;
    }
    private string GetPathFormRes(RES_TYPE resType)
    {
        // TEXT and DATA share the "data" folder, so text tables and data files resolve under the
        // same root.
        string ret = string.Empty;
        switch(resType)
        {
            case RES_TYPE.DATA:
                ret = "data";
                break;
            case RES_TYPE.MATRAIL:
                ret = "material";
                break;
            case RES_TYPE.TEXTURE:
                ret = "texture";
                break;
            case RES_TYPE.MODE_3D:
                ret = "mode3d";
                break;
            case RES_TYPE.TEXT:
                ret = "data";
                break;
            case RES_TYPE.SCENES:
                ret = "scenes";
                break;
        }
        return ret;
    }

    private Object LoadAsset(string path, RES_TYPE type)
    {
        // Resources.Load is tried first unless LOAD_EDITOR_RES is set; the bundle file is only
        // consulted when that returns null, so an asset packed into Resources wins over a bundle
        // with the same path.
        Debug.Log("LOAD ASSET RES : " +path);
        Object obj = null;
        if(!LOAD_EDITOR_RES)
        {
            obj = Resources.Load(path);
            if (obj != null)
            {
                Debug.Log("LOAD OBJ RES : " + path);
            }
        }
        // A null from both sources is returned as is, so LoadResToObj callers get null when the
        // asset exists in neither place.
        if (obj == null)
        {
            obj = LoadAssetFormExprtPakge(path);
            if (obj != null)
            {
                Debug.Log("LOAD ASSET BOUND RES : " + path);
            }
        }
        return obj;
    }

    private Object LoadAssetFormExprtPakge(string path)
    {
        Object obj = null;
        path = m_rootAssetResPath + path;
        // EXTRA_NAME already starts with a dot, so no "." is added before it and the file looked
        // for ends in ".unity3d".
        path = string.Format("{0}{1}", path, EXTRA_NAME);
        Debug.Log("load object : " + path);
        // AssetBundle.CreateFromFile opens the bundle synchronously from disk and returns null
        // when it cannot, which the warning branch reports.
        AssetBundle pakge = AssetBundle.CreateFromFile(path);
        if (pakge != null)
        {
            obj = pakge.mainAsset;
            // Unload(false) releases the bundle but keeps objects already loaded from it, so
            // mainAsset stays usable and the same file can be opened again on the next call.
            pakge.Unload(false);
        }
        else
        {
            Debug.LogWarning("ERROR :LOAD ASSET " + path + " NOT EXTRA!!!");
        }
        return obj;
    }
            
    private string GetRootAssetPath()
    {
        string root = string.Empty;
        // Bundles are read from the writable persistent data folder, not the app package; the
        // result ends with a slash so relative paths join without adding one.
        root = Application.persistentDataPath + ROOT_RES_ASSET_PATH;
        return root;
    }

}
