/*
 * Pauses and resumes touch handling as a group for the build touch and the two drag planes,
 * reachable through the static s_instance that Awake sets and OnDestroy clears. PauseTouch
 * detaches and disables each component that is currently enabled and flags it. ResumeTouch
 * restores only the flagged components, so any that were already off stay off.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {
    public BuildTouch m_buildTouch;
    /// <summary>
    /// 主视角移动
    /// </summary>
    public DragPlane m_dragPlane;
    /// <summary>
    /// 土地编辑模式
    /// </summary>
    public DragPlane m_landDragPlane;

    public static TouchManager s_instance;
    private bool m_isPauseBuildTouch;
    private bool m_isPauseDragPlane;
    private bool m_isPlauseLandDragPlane;
    /// <summary>
    /// Reports only the build touch's pause flag, not the flags of the drag planes.
    /// </summary>
    public bool IsPausing
    {
        get { return m_isPauseBuildTouch ; }
         
    }
    public void PauseTouch()
    {
        if (m_buildTouch.enabled)
        {
          
            m_buildTouch.PauseTouch();
            m_buildTouch.enabled = false;
            m_isPauseBuildTouch = true;
        }
        if(m_dragPlane.enabled)
        {
            m_dragPlane.PauseTouch();
            m_dragPlane.enabled = false;
            m_isPauseDragPlane = true;
        }

        if (m_landDragPlane.enabled)
        {
            m_landDragPlane.PauseTouch();
            m_landDragPlane.enabled =false ;
            m_isPlauseLandDragPlane = true;
        }
    }
    public void ResumeTouch()
    {
        if (m_isPauseBuildTouch)
        {
            m_buildTouch.ResumeTouch();
            m_buildTouch.enabled = true;
            m_isPauseBuildTouch = false;
        }
        if (m_isPauseDragPlane)
        {
            m_dragPlane.ResumeTouch();
            m_dragPlane.enabled = true;
            m_isPauseDragPlane = false;
        }
        if (m_isPlauseLandDragPlane)
        {
            m_landDragPlane.ResumeTouch();
            m_landDragPlane.enabled =true ;
            m_isPlauseLandDragPlane = false;
        }


    }
	void Awake()
	{
		s_instance = this;
	}

	// Use this for initialization
	void Start () {
		
		m_buildTouch.enabled = true;
		// The land-editing drag plane is not enabled here and keeps its inspector state.
		m_dragPlane.enabled =  true;
     }
	void OnDestroy()
	{		
		s_instance = null;
	}
    
}
