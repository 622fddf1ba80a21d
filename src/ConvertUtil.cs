/*
 * Divides the time by 60 and rounds up, so 61 gives 2, 60 gives 1 and 0 gives 0.
 */
using UnityEngine;

public class ConvertUtil
{
	public ConvertUtil () { }

	public static int ConvertTimeToGold(int time)
	{
		float goldFloat = time / 60.0f;
		return Mathf.CeilToInt(goldFloat);
	}
}
