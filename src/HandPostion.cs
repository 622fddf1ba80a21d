/*
 * Makes one Transform follow this object's position while held and puts it back when released.
 * Hand saves the target's position and angles and copies this object's rotation onto it; Update
 * then moves it here each frame until LeaveHand restores the saved pose.
 */
using UnityEngine;

public class HandPostion : MonoBehaviour {

    public Transform m_obj;
	private Vector3 m_resPostion;
	private Vector3 m_reseulerAngles;
	private bool m_isStart;
	
	// Use this for initialization
	private Transform thisTransform;
	void Start () {
		thisTransform = transform;
	}

	// Update is called once per frame
	void Update () {
	    if (m_isStart && m_obj != null)
        {
            m_obj.position = thisTransform.position;
        }
	}

    public void Hand(Transform obj)
    {
		m_obj = obj;
        m_isStart = true;
        m_resPostion = obj.position;
        m_reseulerAngles = obj.eulerAngles;
        m_obj.eulerAngles = thisTransform.eulerAngles;
    }

    public void LeaveHand()
    {
        m_isStart = false;
		m_obj.position = m_resPostion;
        m_obj.eulerAngles = m_reseulerAngles;
    }
}
