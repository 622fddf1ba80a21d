/*
 * Holds the client's server directory and a random name helper. ServerInfo is a plain record of
 * id, name, address, port and state. ServerManager keeps a list of these plus suggested and
 * last-login ids, and is created as a named GameObject on first Instance access if none has
 * awakened. RandomPlayerNameConfig is likewise loaded from a config resource on demand and returns
 * a random name from its list.
 */
using UnityEngine;
using System.Collections.Generic;

/*
* 服务器信息
*/
public class ServerInfo
{
    private int m_serverId;
    private string m_serverName;        //服务器名称
    private string m_ip;                //ip地址信息
    private int m_port;                 //端口信息
	private ServerState m_state;        //服务器状态信息
	
    public int serverId
    {
        get
        {
            return m_serverId;
        }
        set
        {
			m_serverId = value;
        }
    }
	
	public string serverName
	{
		get
		{
			return m_serverName;
		}
		set
		{
			m_serverName = value;
		}
	}
	
    public string ip
    {
        get
        {
            return m_ip;
        }
        set
        {
            m_ip = value;
        }
    }
	public int port
	{
		get
		{
			return m_port;
		}
		set
		{
			m_port = value;
		}
	}
	
	
	public ServerState state
	{
		get
		{
			return m_state;
		}
		set
	    {
			m_state = value;
	    }
	
	}
	
}
public class RandomPlayerNameConfig : MonoBehaviour
{
    public List<string> m_playerNameList;


    private static RandomPlayerNameConfig s_instance;
    /// <summary>
    /// Awake and OnDestroy keep s_instance pointing at the live component, so Instance loads the
    /// resource again after the object is destroyed.
    /// </summary>
    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    public static RandomPlayerNameConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CONFIG, RES_TYPE.DATA, "RandomPlayerNameConfig");
                if (obj != null)
                {
                    GameObject go = (GameObject)GameObject.Instantiate(obj);
                    go.name = "RandomPlayerNameConfig";
                    s_instance = go.GetComponent<RandomPlayerNameConfig>();
                    DonotDesotyObjs.GetInstance().AddObj(go);
                }
            }
            return s_instance;
        }
    }

    public static void Destroy()
    {
        if (s_instance != null)
        {
            GameObject.Destroy(s_instance.gameObject);
        }
    }

    public string GetRandomPlayerName()
    {
        if (m_playerNameList != null && m_playerNameList.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so Count 3 gives index 0, 1 or 2; a
            // null or empty list returns string.Empty.
            int randomIndex = Random.Range(0, m_playerNameList.Count);
            return m_playerNameList[randomIndex];
        }
        return string.Empty;
    }
}
/*
* 自动加载
*/
public class ServerManager : MonoBehaviour 
{
    private static ServerManager s_instance;

    public int suggestServer;
    public int lastLoginServer; //最后登录服务器

	public List<ServerInfo> serverList;
	
	public ServerInfo m_selectedServerInfo;

	// 构造
	void Awake()
	{
		s_instance = this;
	}
	
	void Start () 
    {
        DonotDesotyObjs.GetInstance().AddObj(gameObject);
	}
	
	void OnDestroy()
	{
		s_instance = null;
	}
	
	public static ServerManager Instance
	{
		get
		{
			if(s_instance == null)
			{
				// AddComponent runs Awake at once, which already sets s_instance; the object is
				// registered with DonotDesotyObjs later, in Start.
				GameObject go = new GameObject();
				s_instance = go.AddComponent<ServerManager>();
				go.name = "ServerManager";
			}
			return s_instance;
		}
	}
	
	/// <summary>
	/// Checks for an instance without creating one, unlike Instance.
	/// </summary>
	public static bool IsAwake
	{
		get
		{
			return s_instance != null;
		}
	}
	
	/// <summary>
	/// Linear search that returns the first entry with a matching id, or null when the list is null
	/// or holds no match.
	/// </summary>
	public ServerInfo GetServerInfo(int serverId)
	{
		if(serverList != null)
		{
			int count = serverList.Count;
			for(int i = 0; i < count; i++)
			{
				ServerInfo info = serverList[i];
				if(info.serverId == serverId)
				{
					return info;
				}
			}
		}
		return null;
	}
	
	public string GetServerURl(int serverId)
	{
		ServerInfo info = GetServerInfo(serverId);
		if(info != null)
		{
			// Formats as ip:port; e.g. ip "host" with port 8000 gives "host:8000", and an unknown
			// id gives an empty string.
			return string.Format("{0}:{1}", info.ip, info.port);
		}
		return string.Empty;
	}
	
	public string GetServerURl(ServerInfo serverInfo)
	{
		if(serverInfo != null)
		{
			return string.Format("{0}:{1}", serverInfo.ip, serverInfo.port);
		}
		return string.Empty;
	}
}
