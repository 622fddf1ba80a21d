/*
 * Lazily loaded singleton that holds per-level SkillUpgrade rows. On first access, Instance loads
 * the config/SkillUpgradeConfig prefab, clones it and registers the clone with DonotDesotyObjs; a
 * failed load yields null. GetSkillEffect picks one bonus field from a level's row according to
 * SkillType, and GetSkillUpgradeConsume returns that row's consume. Both index by level starting
 * at 0, unlike the 1-based lookup in CommandUpgradeConfig, and return 0 when the level is outside
 * the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Skill upgrade config.
/// </summary>
public class SkillUpgradeConfig : MonoBehaviour {

    /// <summary>
    /// skills upgrade data.
    /// </summary>
    public List<SkillUpgrade> m_skillUpgradeData;

    /// <summary>
    /// manager instance.
    /// </summary>
    private static SkillUpgradeConfig s_instance = null;

	void Awake () {
        // Awake runs during Instantiate, so s_instance is already set before the Instance getter
        // assigns it.
        s_instance = this;
	}

    void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static SkillUpgradeConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.USER, RES_TYPE.DATA, "config/SkillUpgradeConfig");
                if (obj != null)
                {
                    GameObject clone = (GameObject)GameObject.Instantiate(obj);
                    s_instance = clone.GetComponent<SkillUpgradeConfig>();
                    clone.name = "SkillUpgradeConfig";
                    DonotDesotyObjs.GetInstance().AddObj(clone);
                }
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Destroy gameObject.
    /// </summary>
    public static void Destroy()
    {
        if (s_instance != null)
        {
            // The destruction is deferred, and OnDestroy clears s_instance afterwards.
            GameObject.Destroy(s_instance.gameObject);
        }
    }

    /// <summary>
    /// Gets the skill effect.
    /// </summary>
    /// <returns>The skill effect.</returns>
    /// <param name="level">Level.</param>
    public int GetSkillEffect(int level, SkillType skillType)
    {
        // With 5 rows, levels 0 to 4 are valid, while -1 or 5 skips to the return of 0.
        if (m_skillUpgradeData != null && level < m_skillUpgradeData.Count && level >= 0)
        {
            SkillUpgrade skillUpgrade = m_skillUpgradeData[level];
            // Each SkillType case returns its matching rate field, and a type with no case falls
            // through to 0.
            switch(skillType)
            {
                case SkillType.Armor:
                    return skillUpgrade.armorRate;
                case SkillType.Artillery:
                    return skillUpgrade.artilleryRate;
                case SkillType.Artillery_MT:
                    return skillUpgrade.artilleryMTRate;
                case SkillType.Burst:
                    return skillUpgrade.burstRate;
                case SkillType.Crit:
                    return skillUpgrade.critRate;
                case SkillType.Destroyer_MT:
                    return skillUpgrade.destroyerMTRate;
                case SkillType.Dodge:
                    return skillUpgrade.dodgeRate;
                case SkillType.Piercing:
                    return skillUpgrade.piercingRate;
                case SkillType.Precision:
                    return skillUpgrade.precisionRate;
                case SkillType.Rocket:
                    return skillUpgrade.rocketRate;
                case SkillType.Rocketcar_MT:
                    return skillUpgrade.rocketcarMTRate;
                case SkillType.Tank_MT:
                    return skillUpgrade.tankMTRate;
            }
        }
        return 0;
    }

    /// <summary>
    /// Gets the skill upgrade consume.
    /// </summary>
    /// <returns>The skill upgrade consume.</returns>
    /// <param name="level">Level.</param>
    public int GetSkillUpgradeConsume(int level)
    {

        // Uses the same 0-based range as GetSkillEffect. For example, level 2 reads the third
        // row's consume.
        if (m_skillUpgradeData != null && level < m_skillUpgradeData.Count && level >= 0)
        {
            SkillUpgrade skillUpgrade = m_skillUpgradeData[level];
            return skillUpgrade.consume;
        }
        return 0;
    }
}
