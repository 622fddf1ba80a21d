using UnityEngine;
 
/// <summary>
/// 指挥部等级 军事研究所等级 技术学院等级
/// </summary>
public class CommondInfo
{
	private int id;
	/// <summary>
	/// Gets or sets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public int Id
	{
		get { return id; }
		set { id = value; }
	}

	//建筑Level
	private int level;
	/// <summary>
	/// Gets or sets the level.
	/// </summary>
	/// <value>The level.</value>
	public int Level
	{
		get { return level; }
		set { level = value; }
	}
}
