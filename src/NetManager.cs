/*
 * Gives the program one lazily created NetManager object that hosts a network control component
 * for each game feature and exposes them through read-only properties. The first read of Instance
 * creates a new GameObject, adds this component to it and registers the object with
 * DonotDesotyObjs. Adding the component runs Awake at once, which attaches the seven feature
 * controls to the same GameObject before Instance returns. Callers then reach a feature through a
 * property such as RefitFactoryNet.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class NetManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Holds the single instance, which stays null until Instance is first read and is only
    /// assigned in that getter.
    /// </summary>
    static NetManager s_instance = null;
    public static NetManager Instance
    {
        get
        {
            // Later reads return the stored component, so this property creates only one
            // NetManager object.
            if (s_instance == null)
            {
                GameObject go = new GameObject();
                go.name = "NetManager";
                s_instance = go.AddComponent<NetManager>();
                DonotDesotyObjs.GetInstance().AddObj(go);
            }
            return s_instance;
        }
    }




    TankFactoryNetControl m_TankFactoryNet = null;
    TechnologyNetControl m_TechnologyNet = null;
    TaskArmyNetControl m_TaskArmyNetControl = null;
    MailSystemNetControl m_MailSystemNetControl = null;
    WorkShopNetControl m_WorkShopNetControl = null;
    RefitFactoryNetControl m_RefitFactoryNet = null;
    TaskNetControl m_TaskNetControl = null;
    


    public TankFactoryNetControl TankFactoryNet
    {
        get { return m_TankFactoryNet; }
    }


    public TechnologyNetControl TechnologyNet
    {
        get { return m_TechnologyNet; }
    }

    public TaskArmyNetControl TaskArmyNet
    {
        get { return m_TaskArmyNetControl; }
    }
    public MailSystemNetControl MailSystemNet
    {
        get { return m_MailSystemNetControl; }
    }

    public WorkShopNetControl WorkShopNet
    {
        get { return m_WorkShopNetControl; }
    }

    public RefitFactoryNetControl RefitFactoryNet
    {
        get { return m_RefitFactoryNet; }
    }

	public TaskNetControl TaskNet
	{
		get { return m_TaskNetControl; }
	}
    // Use this for initialization
    void Awake()
    {
        // Every control is added to this same GameObject, so they share its lifetime. Adding a
        // control runs its own Awake; for RefitFactoryNetControl, that Awake registers its server
        // response handlers.
        if (m_TankFactoryNet == null)
        {
            m_TankFactoryNet = gameObject.AddComponent<TankFactoryNetControl>();
        }

        if (m_TechnologyNet == null)
        {
            m_TechnologyNet = gameObject.AddComponent<TechnologyNetControl>();
        }
        if (m_TaskArmyNetControl == null)
        {
            m_TaskArmyNetControl = gameObject.AddComponent<TaskArmyNetControl>();
        }
        if (m_MailSystemNetControl == null)
        {
            m_MailSystemNetControl = gameObject.AddComponent<MailSystemNetControl>();
        }
        if (m_WorkShopNetControl == null)
        {
            m_WorkShopNetControl = gameObject.AddComponent<WorkShopNetControl>();
        }
        if (m_RefitFactoryNet == null)
        {
            m_RefitFactoryNet = gameObject.AddComponent<RefitFactoryNetControl>();
        }
        if (m_TaskNetControl == null)
        {
            m_TaskNetControl = gameObject.AddComponent<TaskNetControl>();
        }
        
    }
}
