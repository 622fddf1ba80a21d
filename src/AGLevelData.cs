/*
 * A per-type level table holding experience and number arrays and a level cap.
 */
using UnityEngine;

public class AGLevelData : MonoBehaviour {

	public int m_type;
	public int m_maxLevel;
	public int[] m_exp;
	public int[] m_number;
}
