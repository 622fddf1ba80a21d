/*
 * Keeps an estimate of the server clock in seconds since 1970. It stores the gap between a server
 * timestamp and the local clock, then adds that gap to the local clock each time the time is read.
 * GetInstance shares one instance and creates it on a new GameObject when none exists. Awake seeds
 * the gap near zero until SetServerLongTime supplies a real server time.
 */
using UnityEngine;
using System;

public class ServerTimeUtil : MonoBehaviour
{
	static ServerTimeUtil s_instance;
	
	long m_serverNowTime;
	long m_loacalTime;
	long m_spaceTime;
	
	public static ServerTimeUtil GetInstance()
	{
		if(s_instance == null)
		{
			GameObject obj = new GameObject();
			s_instance = obj.AddComponent<ServerTimeUtil>();
			obj.name = "ServerTimeUtil";
			DonotDesotyObjs.GetInstance().AddObj(obj);
		}
	
		return s_instance;
	}
	
	public void SetServerLongTime(long serverTime)
	{
		m_serverNowTime = serverTime;
		m_loacalTime = GetLocalTime();
		// For example, a server time of 1000 against a local time of 990 gives a gap of 10, so a
		// later local time of 1050 reads as 1060.
		m_spaceTime  = m_serverNowTime - m_loacalTime;
	}
	
	public long GetServerTime()
	{
		return (GetLocalTime() + m_spaceTime); 
	}
	
	public long GetLengTime(long serverFinishTime)
	{
		// Returns the seconds left until the given server time. The result is negative once that
		// time has passed.
		return (serverFinishTime - GetServerTime());
	}
	
	public static int GetTimeIntervalFrom1970(DateTime time)
	{
		DateTime dt1970 =System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));
		return (int)((time - dt1970).TotalSeconds);
	}
	
	public static DateTime GetDateTimeFrom1970(int totalTime)
	{
		DateTime dt1970 =System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));
		dt1970 = dt1970.AddSeconds(totalTime);
		return dt1970;
	}
	
	public string GetServerDay()
	{
		return System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(GetServerTime()).ToString("yyyyMMdd");
	}
	
	public long GetLocalTimeMs()
	{
		return GetLocalTime();
	}

	// Use this for initialization
	void Awake () 
	{
		s_instance = this;	
		SetServerLongTime(GetTimeIntervalFrom1970(System.DateTime.Now));
	}
	
	void Start()
	{
		DonotDesotyObjs.GetInstance().AddObj(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnDestroy()
	{
		s_instance = null;
	}
	
	long GetLocalTime()
	{
		switch(CONFIG.PLATFORM)
		{
		case PLATFORM_DEFINED.IOS_DLYD:
				return GetTimeIntervalFrom1970(System.DateTime.Now);
		default:
			return GetTimeIntervalFrom1970(System.DateTime.Now);
		}
	}
}
