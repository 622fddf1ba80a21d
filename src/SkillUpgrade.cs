using UnityEngine;

/// <summary>
/// One row of the trainer upgrade table, where each rate is a bonus for the unit types named beside
/// it.
/// </summary>
[System.Serializable]
public class SkillUpgrade
{
    public int level;//训练官等级
    public int consume;//战勋消耗

    public int precisionRate;//精准加成（火炮、战列、轰炸）
    public int dodgeRate;//闪避加成（坦克、战列）
    public int critRate;//暴击加成（战列、火箭、轰炸）
    public int armorRate;//护甲（战列、弓弩、火箭）
    public int artilleryRate;//火炮加成
    public int piercingRate;//穿刺加成
    public int burstRate;//伤害加成
    public int rocketRate;//火箭加成
    public int tankMTRate;//坦克伤害加成
    public int destroyerMTRate;//战列伤害加成
    public int rocketcarMTRate;//火箭伤害加成
    public int artilleryMTRate;//火炮伤害加成
}

/// <summary>
/// One row of the player level table.
/// </summary>
[System.Serializable]
public class LevelConfig
{
    public int level;
    public int exp;
    public int troopsNum;
}
