/*
 * Holds one resource building level's hourly output, capacity and resource type.
 */
using UnityEngine;

public class ResDataMono : MonoBehaviour
{
	
	public int m_Level;
	public int m_Res;
	public int m_Volume;
	public ResourceType m_ResType = ResourceType.Iron;
	
}
