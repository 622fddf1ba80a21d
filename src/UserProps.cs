/*
 * Inventory of props, each with a string propsId, a template id, a type and a count. LoadBag
 * replaces the whole list, AddProps and UpdateProps add to or set a single entry, and
 * UpdatePropsList sets counts on held ids and then drops zero entries. Lookups return the first
 * match. Init must run before the methods that touch m_propsList without a null check.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UserProps {
	
	/// <summary>
	/// Template ids that UserResource uses to report its commandBook and skillBook counts.
	/// </summary>
	public const int KCommandBookId 			= 601204;
	public const int KSkillBookId				= 601205;

	private List<PropsInfo>		m_propsList;

	public UserProps(){

	}
	public void Init(){
		if(m_propsList == null)
		{m_propsList = new List<PropsInfo>();}
		else
		{m_propsList.Clear();}


	}
	public void LoadBag(List<PropsInfo> propsList){
		m_propsList.Clear();
		m_propsList.AddRange(propsList);
	}
	
	public List<PropsInfo> GetPropsLisyByType(PropsType type){
		// Default returns every prop with a positive count, whatever its type; other types also
		// match propsType as an int. Only the second branch returns null when the list is missing.
		if(type == PropsType.Default)
		{
			return m_propsList.Where(s=>s.propsNum>0).ToList();
		}
		else
		{
			if(m_propsList != null)
			{
			return m_propsList.Where(s=>s.propsType == (int)type && s.propsNum>0).ToList();
			}else
				return null;
		}
	}

	public PropsInfo AddProps(string propsId, int templateId, int propsNum){
		PropsInfo props = GetPropsInfoById(propsId);
		if(props != null)
		{
			// For a held id the count grows by propsNum and the templateId argument is not used.
			props.propsNum += propsNum;
		}
		else
		{	
			props = new PropsInfo();
			props.propsId = propsId;
			props.propsTemplateId = templateId;
			props.propsNum = propsNum;
			m_propsList.Add(props);
		}
		return props;
	}

	/// <summary>
	/// 更新道具，info可能为空
	/// </summary>
	/// <param name="propsId">Props identifier.</param>
	/// <param name="templateId">Template identifier.</param>
	/// <param name="propsNum">Number of props.</param>
	public PropsInfo UpdateProps(string propsId, int templateId, int propsNum){
		PropsInfo props = GetPropsInfoById(propsId);
		// A count of 0 or less removes the entry and returns null. List.Remove just returns false
		// when the id was not held.
		if(propsNum <= 0)
		{
			m_propsList.Remove(props);
			return null;
		}

		if(props != null )
		{
			props.propsNum = propsNum;
		}
		else
		{	
			props = new PropsInfo();
			props.propsId = propsId;
			props.propsTemplateId = templateId;
			props.propsNum = propsNum;
			m_propsList.Add(props);
		}

		return props;
	}

	public PropsInfo GetPropsInfoById(string propsId){
		if(m_propsList != null)
		{
			return m_propsList.Find(s => s.propsId.Equals(propsId));
		}
		else
			return null;
	}

	public PropsInfo GetPropsInfoByTemplateId(int id){
		if(m_propsList != null)
		{
			// When several entries share a template id only the first is found, so counts by
			// template report that entry alone rather than a total.
			return m_propsList.Find(s => s.propsTemplateId == id);
		}
		else
			return null;
		
	}
	/// <summary>
	/// 更新道具列表，只会更新存在的道具
	/// </summary>
	/// <param name="propsList">Props list.</param>
	public void UpdatePropsList(List<PropsInfo> propsList){
		for (int i = 0; i < propsList.Count; i++) 
		{
			var props = GetPropsInfoById(propsList[i].propsId);

			if(props != null)
			{
				// Ids that are not already held are ignored, so this never adds props.
				props.propsNum = propsList[i].propsNum;
			}
		}

		// Every entry at exactly 0 is removed, including entries absent from the input. Negative
		// counts stay. m_propsList is replaced by a new list.
		var deleteProps = m_propsList.Where(s=> s.propsNum == 0).ToList();
		if(deleteProps != null)
		{
			m_propsList = m_propsList.Except(deleteProps).ToList();				
		}
	}
	


	#region 返回特定templateID的物品数量。
	public int GetPropsCountByTemplateId(int templateId){
		if(m_propsList != null)
		{
			var props = GetPropsInfoByTemplateId (templateId);
			if(props != null)
			{
				return props.propsNum; 
			}
		}
		return 0;
	}
	#endregion

	#region 根据templateID更新对应物品的数量。
	/// <summary>
	/// Goes through UpdateProps, so a count of 0 or less removes the first entry with that
	/// template. Nothing is created when no entry has the template.
	/// </summary>
	public void UpdatePropsCountByTemplateId(int templateId, int count){
		if(m_propsList != null)
		{
			var props = GetPropsInfoByTemplateId (templateId);
			if(props != null)
			{
				UpdateProps(props.propsId,templateId,count);
			}
		}
	}
	#endregion



}
