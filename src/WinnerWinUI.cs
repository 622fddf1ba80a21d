/*
 * Fills the victory panel: the experience and m_resultP amounts, up to two reward items with icon,
 * name and count, and, in PVE battles, three star slots revealed one at a time. Each section is a
 * child transform with "tile" and "Label" children that SetData fills and activates; sections with
 * no value are left as they were.
 */
using UnityEngine;
using System.Collections;

public class WinnerWinUI : MonoBehaviour {

	public Transform m_expTr;
	public Transform m_shengwangTr;
	public Transform m_toolsTr1;
	public Transform m_toolsTr2;
	public Transform m_startTr;


	private int m_startNumber;
	private int m_startMaxNumber;

	public float m_waitTime = 2.0f;
	public float m_starTime = 1.0f;

	public void SetData(BattleResultGiftData data)
	{
		int exp = data.m_resultExp;
		int SW = data.m_resultP;
		string tileStr = "tile";
		string numberStr = "Label";

		UILabel title;
		UILabel number;

		// A zero or negative amount leaves the section's visibility unchanged.
		if(exp > 0)
		{
			tileStr = "tile";
			numberStr = "Label";
			title = m_expTr.FindChild(tileStr).gameObject.GetComponent<UILabel>();
			number = m_expTr.FindChild(numberStr).gameObject.GetComponent<UILabel>();
			number.text = "" + exp;
			m_expTr.gameObject.SetActive(true);
		}

		if(SW > 0)
		{
			m_shengwangTr.gameObject.SetActive(true);
			title = m_shengwangTr.FindChild(tileStr).gameObject.GetComponent<UILabel>();
			number = m_shengwangTr.FindChild(numberStr).gameObject.GetComponent<UILabel>();
			number.text = "" + SW;
		}

		if(data.m_itemIds != null)
		{
			// There are only two item slots. Item ids past the second are ignored, and a shorter
			// array stops the loop early.
			for (int j = 0 ;j < 2;j ++)
			{
				if(data.m_itemIds.Length <= j)
				{
					break;
				}

				Transform itemTr = m_toolsTr1;
				if(j == 1)
				{
					itemTr = m_toolsTr2;
				}
				int id = data.m_itemIds[j];
				int n = data.m_itemNumbers[j];
				GameObject itemRes = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.PROPS, RES_TYPE.DATA,RES_PATH.PROPS_DATA + id);
				// An id with no props data skips its slot.
				if(itemRes != null)
				{
					PropsTemplate itemTemplate = itemRes.GetComponent<PropsTemplate>();
					UITexture icon = itemTr.GetComponent<UITexture>();
					icon.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, itemTemplate.iconId.ToString());
					title = itemTr.FindChild(tileStr).gameObject.GetComponent<UILabel>();
					number = itemTr.FindChild(numberStr).gameObject.GetComponent<UILabel>();
					title.text = itemTemplate.name;
					number.text = "" + n;
					itemTr.gameObject.SetActive(true);
				}
			}
		}
		gameObject.SetActive(true);

		if(BattleData.GetInstance().M_mode == BattleData.BATTLE_MODE.PVE)
		{
			StartCoroutine(SetStarNumber(BattleData.GetInstance().m_battleStar));
		}


	}

	public void ShowUI()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Closing also tells the scene object tagged Map that the game is over.
	/// </summary>
	public void CloseUI()
	{
		gameObject.SetActive(false);
		GameObject.FindWithTag("Map").GetComponent<MapBatlle1>().SetGameOver();
	}

	/// <summary>
	/// Shows child "i" for each earned star and "i_1" for each unearned one, waiting m_starTime
	/// between them. For example, 2 stars shows 1, then 2, then 3_1.
	/// </summary>
	private IEnumerator SetStarNumber(int number)
	{
		m_startNumber = number;
		int i = 1;
		while (i <= 3)
		{
			if(m_startNumber >= i)
			{
				m_startTr.Find(i + "").gameObject.SetActive(true);
			} 
			else
			{
				m_startTr.Find(i + "_1").gameObject.SetActive(true);
			}
			
			yield return new WaitForSeconds(m_starTime);
			i ++;
		}

	}

}
