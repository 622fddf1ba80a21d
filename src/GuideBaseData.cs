using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;


/// <summary>
/// Holds the guide steps on a prefab component; GuideDataUtil loads it and walks the list in order,
/// one step at a time.
/// </summary>
public class GuideBaseData : MonoBehaviour{

	public List<GuideMonoData> m_DicGuideData = new List<GuideMonoData>();
}



[Serializable]
public class GuideMonoData
{
	public int m_Id;
	public string m_MessageInfo;
	public int m_Style;
	public int m_DialogPos;
	public int m_ArrowPos;
	public string m_Data;



}
