/*
 * Counter for one resource kind: current amount, maximum, output and produce time, tagged with a
 * ResourceType. UserResource creates one per kind.
 */
using UnityEngine;

public class ResourceInfo
{
	private long m_currentValue;
	private long m_maxValue;
	private long m_output;
	private long m_produceTime;
	private ResourceType m_type;
	/// <summary>
	/// The only constructor needs a type. The numeric fields start at 0.
	/// </summary>
	public ResourceInfo(ResourceType type)
	{
		m_type = type;
	}
	public long currentValue{
		get{return m_currentValue;}
		set{m_currentValue = value;}
	}

	public long maxVaule{
		get{return m_maxValue;}
		set{m_maxValue = value;}
	}

	public long output{
		get{return m_output;}
		set{m_output = value;}
	}

	public long produceTime{
		get{return m_produceTime;}
		set{m_produceTime = value;}
	}

	public ResourceType	type{
		get{return m_type;}
		set{m_type = value;}
	}
}
