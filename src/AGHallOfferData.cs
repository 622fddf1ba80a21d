/*
 * Holds one donation tier's costs and rewards. ProData parses the string costs into m_needRes,
 * which is indexed by ResourceType value.
 */
using UnityEngine;

public class AGHallOfferData : MonoBehaviour {

	public int m_count;
	public string[] m_needResStr;
	public long[] m_needRes;
	public int m_awardExp;
	public int m_awardOffer;
	public int m_awardMoney;
	public int m_awardShengWang;
	public int m_arwardTool;

	public int m_goldAwardExp;
	public int m_goldAwardOffer;
	public int m_goldAwardMoney;
	public int m_goldAwardShengWang;
	public int m_goldArwardTool;

	public void ProData()
	{
		m_needRes = new long[m_needResStr.Length];
		// The loop starts at 1, so m_needRes[0] keeps its default 0.
		for (int i = 1; i < m_needResStr.Length;i ++)
		{
			m_needRes[i] = long.Parse(m_needResStr[i]);
		}
	}

}
