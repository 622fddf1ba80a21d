/*
 * Per-level data for one building, loaded from a BuildingData_{id}_{level} prefab: identity,
 * creation and upgrade costs in four resources, timers and lock state. Building reads and writes
 * these fields directly; finish times are absolute server times and current times are seconds
 * remaining.
 */
using UnityEngine;

public class BuildingData : MonoBehaviour{

    public string m_instanceId;
    public int m_id;
    public string m_name;
    public int m_iconId;
    public int m_modeId;
    public string m_text;
    public int m_level;
    public int m_maxLevel;
    public BUILDING_TYPE m_type;
    public string m_modeStr;
    public int m_createIronNumber;
    public int m_createOilNumber;
    public int m_createLeadNumber;
    public int m_createTaiNumber;

    public int m_buidingIndex;
    public int m_buildNumber;
    public int m_buildNeedTime = 0;
    public int m_upLevelIronNumber;
    public int m_upLevelOilNumber;
    public int m_upLevelLeadNumber;
    public int m_upLevelTaiNumber;
    public int m_upLevelNeedTime = 0;

    public float m_buildPauseAnimationTime = 1f; 
    public float m_currentBuildTime = 0;
    public float m_currentUpLevelTime = 0;

    public long m_finishBuildServerTime;//建造完成的时间（以服务器时间为主）
    public long m_finishUpLevelServerTime;

    public int m_postion;
    /// <summary>
    /// m_postion and m_index are overwritten from the owning slot.
    /// </summary>
    public int m_index;

    public int m_maxBuildNumber = 1;//显示格子数


    public bool m_isLock;
    public int m_unlockLevel;//解锁等级



}
