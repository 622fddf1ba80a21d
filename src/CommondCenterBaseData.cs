using UnityEngine;
/// <summary>
/// Per-level command center values read from a data prefab.
/// </summary>
public class CommondCenterBaseData : MonoBehaviour
{
	//指挥部生命数值  等级
	public int level;

	//资源产出
	public int production;

	//能仓量
	public int volume;
}
