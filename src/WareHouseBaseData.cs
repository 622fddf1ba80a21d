/*
 * Holds per-level warehouse capacity and protected capacity, read as a component from loaded data
 * objects.
 */
using UnityEngine;

public class WareHouseBaseData : MonoBehaviour
{
    public int m_Level;                       //当前等级
    public int m_ResVolume;                   //仓库容量
    public int m_ProtectVolume;               //仓库保护容量
}
