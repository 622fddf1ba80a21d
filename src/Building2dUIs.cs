/*
 * Singleton container and factory for Building2dUI overlays. MakeUI instantiates the prefab under
 * this transform, gives it the 2D camera and appends it to m_list, where callers look it up by
 * index. Two flags control hiding: m_isCloseStae marks an explicit close, and m_isDistanceHide
 * marks a distance-based hide. Showing by distance restores the container only if it was hidden by
 * distance and not explicitly closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Building2dUIs : MonoBehaviour {

    public GameObject m_build2dUIFab;
    public Camera m_2dCamera;

    public List<Building2dUI> m_list;

    private Transform m_thisTransform;
    public static Building2dUIs s_instance;
    public bool m_isDistanceHide;
    public bool m_isCloseStae;

    void Awake () 
    {
        s_instance = this;
        m_thisTransform = transform;
    }
	
	// Use this for initialization
	void Start () {
	    
	}

    void Update ()
    {
        
    }

    public Building2dUI MakeUI()
    {
        if (m_list == null)
        {
            m_list = new List<Building2dUI>();
        }
        // The prefab spawns at the container's pose; after parenting, its local scale is reset to
        // one.
        GameObject obj = (GameObject)GameObject.Instantiate(m_build2dUIFab, m_thisTransform.position, m_thisTransform.rotation);
        Building2dUI newUI = obj.GetComponent<Building2dUI>();
        newUI.m_camera = m_2dCamera;
        m_list.Add(newUI);
        obj.transform.parent = m_thisTransform;
        obj.transform.localScale = Vector3.one;
        return newUI;
    }

    public Building2dUI GetUI(int index)
    {
        return m_list[index];
    }

    public void RemoveUI(int index)
    {
        GameObject.Destroy(m_list[index].gameObject);
        // RemoveAt shifts later entries down, so stored indices move; removing index 1 from four
        // entries turns the old index 2 into 1.
        m_list.RemoveAt(index);
    }

    public void CloseBuild2dUI()
    {
        this.gameObject.SetActive(false);
        m_isCloseStae = true;
        // An explicit close also disables the 2D camera, which a distance hide leaves running.
        m_2dCamera.gameObject.SetActive(false);
    }

    public void OpenBuild2dUI()
    {
        m_isCloseStae = false;
        this.gameObject.SetActive(true);
        // Only overlays still in use are reopened, which also moves them back to their buildings.
        foreach(Building2dUI ui in m_list)
        {
            if (ui.m_isUse)
            {
                ui.Open2dUI();
            }
        }
        m_2dCamera.gameObject.SetActive(true);
    }

    public void DistanceHidewBulid2dUI()
    {
        m_isDistanceHide = true;
        this.gameObject.SetActive(false);
    }

    public void DistanceShowBulid2dUI()
    {
        if (m_isDistanceHide && m_isCloseStae == false)
        {
            m_isDistanceHide = false;
            this.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        // Clears the static reference so it does not point at a destroyed object.
        s_instance = null;
    }
}
