/*
 * Component fields for one skill's name, type, effect, remark, level values, upgrade cost and icon
 * id, plus a buffer record with id and times.
 */
using UnityEngine;

/// <summary>
/// 显示游戏加入的技能
/// </summary>
public class SkillInfo : MonoBehaviour {

	public string skillName; 
	public SkillType skillType; 
	public string skillEffect; 
	public string skillRemark; 
	
	public int level;
	public int levelEffect;
	public int upgradeConsume;
	
	public int iconId;
	// Use this for initialization
	void Start () {
	
	}
}

public class BufferInfo
{
	public int bufferId;
	public long time;
	public long endTime;
}
