using UnityEngine;
using System.Collections.Generic;

public class UserBuffer
{
	//buffer只有一个过期时间
	private	List<BufferInfo>		m_bufferList;

	public UserBuffer(){

	}

	public void Init(){
		if(m_bufferList == null)
		{m_bufferList = new List<BufferInfo>();}
		else
		{m_bufferList.Clear();}
	}


	/// <summary>
	/// Replaces the whole list; Init must have run first.
	/// </summary>
	public void LoadBuffer(List<BufferInfo>  bufferList){
		m_bufferList.Clear();
		m_bufferList.AddRange(bufferList);
	}

	
	public BufferInfo GetBufferInfoById(int bufferId){
		if(m_bufferList != null)
		{
			return m_bufferList.Find(s => s.bufferId == bufferId);
		}
		else
			return null;
	}

	/// <summary>
	/// Merges by bufferId: known ids take the new time and end time, unknown ids are appended, and
	/// entries missing from the input are kept.
	/// </summary>
	public void SyncBuffer(List<BufferInfo> bufferList){
		for (int i = 0; i < bufferList.Count; i++) 
		{
			var bufferInfo = bufferList[i];
			var info = GetBufferInfoById(bufferInfo.bufferId);
		
			if(info != null)
			{
				info.time = bufferInfo.time;
				info.endTime = bufferInfo.endTime;
			}
			else
			{
				m_bufferList.Add(bufferInfo);
			}

		}
	}
}
