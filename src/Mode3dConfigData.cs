/*
 * Builds a 3D model instance from configuration: Init loads and instantiates the model prefab
 * through ResManager, then builds one material per m_maDatas entry and assigns them to the
 * instance's renderer. Each material is a clone of the loaded material, with textures bound to the
 * shader property names in the s_propertyNames row picked by the entry's m_shderIndex. GetMode3d
 * returns null until Init has run.
 */
using UnityEngine;

public class Mode3dConfigData : MonoBehaviour 
{
	public const string MA_PATH = "material";
	public const string FBX_PATH = "mode3d";
	public const string TEXTURE_PATH = "texture";
	public const string SAVE_FAB_PATH = "data";
	public const string ROOT_RES_PATH = "Assets/Editor/Resource_pakge/";
	public string m_modeName;
	public MaterialConfigData[] m_maDatas;
	public string m_resPath;
	public string m_modeSubPath;
	private GameObject m_mode;
	private Material[] m_ma;

	public static bool S_CREATE_MODE_DATA_STATE = false;
	/// <summary>
	/// Each row pairs with the same index in s_supprtShaderType and s_propertyLength; for example,
	/// index 1 binds _MainTex and _Illum, with length 2, and single-texture rows pad with an empty
	/// string.
	/// </summary>
	public static string[,] s_propertyNames = new string[,] {{ "_MainTex", "_BumpMap" }, {"_MainTex", "_Illum" }, {"_MainTex", string.Empty }, {"_Diffuse", "_Normals" }, {"_MainTex", string.Empty }};
	public static int[] s_propertyLength = new int[] { 2, 2, 1, 2, 1 };
	public static string[] s_supprtShaderType = new string[] { "Mobile/Bumped Specular", "Self-Illumin/Diffuse", "Mobile/Diffuse", "Shader Forge/Examples/Vertex Animation", "Diffuse" };

	private void Awake () 
	{
	}

	public void Init()
	{
		InitMode();
		m_ma = new Material[m_maDatas.Length];
		for(int kIter = 0;kIter < m_maDatas.Length;kIter++)
		{
			InitMa(kIter, m_maDatas[kIter]);
		}
		// Array order decides the slot: entry k of m_maDatas becomes the renderer's material k.
		m_mode.renderer.materials = m_ma;

	}

	public GameObject GetMode3d()
	{
		return m_mode;
	}

	private void InitMode()
	{
		string path = m_resPath + m_modeSubPath + "/" + m_modeName;
		Debug.Log("load mode : " + path);
		GameObject fab = ResManager.GetInstance().LoadResToObj(RES_TYPE.MODE_3D, path) as GameObject;

		// The instance copies this object's position and rotation but is not parented to it.
		m_mode = Instantiate(fab, transform.position, transform.rotation) as GameObject;		
	}


	
	private void InitMa(int index, MaterialConfigData data)
	{
		Debug.Log(data.m_name);
		string path = m_resPath + "/" + data.m_name;
		Debug.Log("load material : " + path);
		Object material = ResManager.GetInstance().LoadResToObj(RES_TYPE.MATRAIL, path);

		// Cloning keeps SetTexture from changing the loaded shared material.
		m_ma[index] = Instantiate(material) as Material;
		int texCount = data.m_texture.Length;
		for(int kIter = 0;kIter < texCount;kIter++)
		{
			path = m_resPath + "/" + data.m_texture[kIter];
			// Texture k goes to column k of the row, so shader index 3 sets _Diffuse, then
			// _Normals; a third texture would exceed the two columns and throw.
			m_ma[index].SetTexture(s_propertyNames[data.m_shderIndex,kIter],ResManager.GetInstance().LoadResToObj(RES_TYPE.TEXTURE, path) as Texture);
		}
	}

	private Object LoadAsset(string path)
	{
		path = path.Replace("Assets/",string.Empty);
		path = string.Format("file://{0}/{1}.unity3d", Application.dataPath, path);
		Debug.Log("load object : " + path);
		WWW tex = new WWW(path);	
		Object obj = tex.assetBundle.mainAsset;
		return obj;
	}
}

[System.Serializable]
public class MaterialConfigData
{
	public string m_name;
	public string m_shderType;
	public int m_shderIndex;
	public string[] m_texture;
}
