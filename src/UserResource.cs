/*
 * Holds resource counters as ResourceInfo objects plus plain int balances. Init creates each
 * missing counter with its type and keeps existing ones; Clear nulls them so the next Init builds
 * fresh ones. queue is neither created nor cleared here. commandBook and skillBook are not stored:
 * each read asks User.m_props for the current count.
 */
using UnityEngine;

public class UserResource {

	public ResourceInfo	crystal; 
	public ResourceInfo	iron;
	public ResourceInfo	oil;
	public ResourceInfo	lead; 
	public ResourceInfo	titanium;

	public int commandBook {
		get{
			// Needs User.m_props to exist. Returns 0 when no prop has the template.
			return User.m_props.GetPropsCountByTemplateId(UserProps.KCommandBookId);
		}
	}

	public int skillBook {
		get{
			return User.m_props.GetPropsCountByTemplateId(UserProps.KSkillBookId);
		}
	}

	//存储防守域的资源
	
	public int protectRes;
	//体力
	public int physical;
	//声望
	public int prestige;
	//当日所有军团入侵后产生的军饷
	public int dailyMilitary;
	//玩家获取的军饷
	public int totalMilitary;
	//玩家可用领取的军饷
	public int military;

	//金币
	public ResourceInfo gold;
	//队列数量
	public ResourceInfo queue;
	//建造队列数量
	public ResourceInfo	m_buildQueue;
	//红包通知
	private int luckyMoney;

	public void Init(){
		if(crystal == null)
		crystal  = new ResourceInfo(ResourceType.Crystal);
		if(iron == null)
		iron     = new ResourceInfo(ResourceType.Iron);
		if(oil == null)
		oil      = new ResourceInfo(ResourceType.Oil);
		if(lead == null)
		lead     = new ResourceInfo(ResourceType.Lead);
		if(titanium == null)
		titanium = new ResourceInfo(ResourceType.Titanium);
		if(gold == null)
		gold 	 = new ResourceInfo(ResourceType.Gold);
		if(m_buildQueue == null)
		{
			m_buildQueue = new ResourceInfo(ResourceType.BuildQuene);
			// The build queue count is set to 0 only when the object is first created; an existing
			// queue keeps its value.
			m_buildQueue.currentValue = 0;
		}
	}

	public void Clear(){
		gold = null;
		crystal = null;
		iron = null;
		oil = null;
		lead = null;
		titanium = null;
		m_buildQueue = null;

	}

	/// <summary>
	/// Subtraction stops at zero. Gold 100 minus 30 leaves 70; minus 100 or 150 leaves 0, because
	/// the else branch also covers the equal case. Types with no case, such as BuildQuene, are left
	/// untouched.
	/// </summary>
	public void CostRescource(ResourceType type,long number)
	{
		switch(type)
		{
		case ResourceType.Gold:
			// Works on the shared User.m_resource instance rather than on this object.
			if(User.m_resource.gold.currentValue > number)
			{
				User.m_resource.gold.currentValue -=number;
			}
			else
				User.m_resource.gold.currentValue = 0;
			break;
		case ResourceType.Crystal:
			if(User.m_resource.crystal.currentValue > number)
			{
				User.m_resource.crystal.currentValue -= number;
			}
			else
				User.m_resource.crystal.currentValue = 0;
			break;
		case ResourceType.Iron:

			if(User.m_resource.iron.currentValue > number)
			{
				User.m_resource.iron.currentValue -= number;
			}
			else
				User.m_resource.iron.currentValue = 0;
			break;
		case ResourceType.Lead:
			if(User.m_resource.lead.currentValue > number)
			{
				User.m_resource.lead.currentValue -= number;
			}
			else
				User.m_resource.lead.currentValue = 0;
			break;
		case ResourceType.Oil:
			if(User.m_resource.oil.currentValue > number)
			{
				User.m_resource.oil.currentValue -= number;
			}
			else
				User.m_resource.oil.currentValue = 0;
			break;
		case ResourceType.Titanium:
			if(User.m_resource.titanium.currentValue > number)
			{
				User.m_resource.titanium.currentValue -= number;
			}
			else
				User.m_resource.titanium.currentValue = 0;
			break;
		}
	}
}
