/*
 * Keeps one root GameObject alive across scene loads; objects passed to AddObj are parented under
 * it and so survive scene loads too.
 */
using UnityEngine;

public class DonotDesotyObjs : MonoBehaviour
{

    private static DonotDesotyObjs s_instance;

    private Transform m_thisTransform;

    public static DonotDesotyObjs GetInstance ()
    {
        // AddComponent runs Awake, which already sets s_instance. Once DestorySelf's destruction
        // takes effect, Unity's null check passes again and a fresh root is built.
        if (s_instance == null)
        {
            GameObject obj = new GameObject();
            obj.AddComponent<DonotDesotyObjs>();
            obj.name = "DonotDesotyObjs";
            s_instance = obj.GetComponent<DonotDesotyObjs>();
            DontDestroyOnLoad(obj);
        }
        return s_instance;
    }

    public void AddObj (GameObject obj)
    {
        obj.transform.parent = this.transform;
    }

    public void DestorySelf ()
    {
        Destroy(s_instance.gameObject);
    }

    void Awake ()
    {
        Init();
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Init ()
    {
        m_thisTransform = transform;
        // A component added any other way also claims s_instance here, but only GetInstance marks
        // its object DontDestroyOnLoad.
        s_instance = this;
    }
}
