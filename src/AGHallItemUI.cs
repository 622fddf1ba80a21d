/*
 * Fills one resource row of the donation hall: the cost of a donation in that resource against
 * what the player holds, the donations left, and the experience and offer rewards. The row's
 * resource is its m_type. SetData reads the cost from the offer data at that enum's index and the
 * holding from User.m_resource.
 */
using UnityEngine;

public class AGHallItemUI : MonoBehaviour {

	public UILabel m_needRes;
	public UILabel m_haveRes;
	public UISprite m_haveSprite;
	public UISprite m_noSprite;
	public UILabel m_upExp;
	public UILabel m_upOffer;
	public UILabel m_countLabel;
	public int m_count;
	public ResourceType m_type;
	public UIButton m_okButton;
	public UIButton m_noButton;
	public long m_needResNumber;
	
	private AGHallOfferData m_data;
	
	public void SetData(AGHallOfferData data,int count)
	{
		m_data = data;
		m_count = count;
		long needNumber = 0;
		long haveNumber = 0;
		bool isGold = false;
		
		// A type with no case here leaves both numbers at 0, so the row counts as affordable.
		switch(m_type)
		{
		case ResourceType.Gold:
			needNumber = m_data.m_needRes[(int)m_type];
			haveNumber = User.m_resource.gold.currentValue;
			isGold = true;
			break;
		case ResourceType.Crystal:
			needNumber = m_data.m_needRes[(int)m_type];
			haveNumber = User.m_resource.crystal.currentValue;
			break;
		case ResourceType.Iron:
			needNumber = m_data.m_needRes[(int)m_type];
			haveNumber = User.m_resource.iron.currentValue;
			break;
		case ResourceType.Lead:
			needNumber = m_data.m_needRes[(int)m_type];
			haveNumber = User.m_resource.lead.currentValue;
			break;
		case ResourceType.Oil:
			needNumber = m_data.m_needRes[(int)m_type];
			haveNumber = User.m_resource.oil.currentValue;
			break;
		case ResourceType.Titanium:
			needNumber = m_data.m_needRes[(int)m_type];
			haveNumber = User.m_resource.titanium.currentValue;
			break;
		}
		
		if(haveNumber >= needNumber)
		{
			m_haveSprite.gameObject.SetActive(true);
			m_noSprite.gameObject.SetActive(false);
			m_haveRes.color = new Color(79/255.0f,222/255.0f,255/255.0f);
			m_okButton.gameObject.SetActive(true);
			m_noButton.gameObject.SetActive(false);
		}
		else
		{
			m_haveSprite.gameObject.SetActive(true);
			m_noSprite.gameObject.SetActive(false);
			m_haveRes.color = Color.red;
			m_okButton.gameObject.SetActive(false);
			m_noButton.gameObject.SetActive(true);
		}
		
		// A count of 6 equals AGHallUI.MAX_OFFSET_COUNT. The donate button is hidden even when the
		// player has enough, and the count label shows 6 - 6 = 0.
		if(count == 6)
		{
			m_countLabel.color = Color.red;
			m_okButton.gameObject.SetActive(false);
			m_noButton.gameObject.SetActive(true);
		}
		else
		{
			m_countLabel.color = Color.white;
			// Below the cap, the buttons follow affordability alone. For example, need 500 and
			// have 300 shows m_noButton.
			m_okButton.gameObject.SetActive(haveNumber >= needNumber);
			m_noButton.gameObject.SetActive(haveNumber < needNumber);
		}
		
		m_needRes.text = "" + Util.ConvertIntToKMGString(needNumber);
		m_haveRes.text = "" + Util.ConvertIntToKMGString(haveNumber);
		m_needResNumber = needNumber;
		m_countLabel.text = "" + (AGHallUI.MAX_OFFSET_COUNT - m_count);
		// Gold donations use their own reward pair; every other resource uses m_awardExp and
		// m_awardOffer.
		if(!isGold)
		{
			m_upExp.text = "+" + m_data.m_awardExp;
			m_upOffer.text = "+" + m_data.m_awardOffer;
		}
		else
		{
			m_upExp.text = "+" + m_data.m_goldAwardExp;
			m_upOffer.text = "+" + m_data.m_goldAwardOffer;
		}
		
	}
}
