/*
 * Spawns m_builtPrefabe at the gun transform's position and rotation, and initializes its Built
 * component with fixed arguments. When m_isFollow is set, only the next spawn gets the main camera
 * attached, because the flag is cleared right after.
 */
using UnityEngine;

public class MakeObject : MonoBehaviour {

	public Transform m_gunTransform;

	public GameObject m_builtPrefabe;

	public float time;

	public bool m_isFollow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Make()
	{
		GameObject builtObj = Instantiate( m_builtPrefabe , m_gunTransform.position , m_gunTransform.rotation ) as GameObject;
		Built data = builtObj.GetComponent<Built>();
		data.setData(1,1,true,null,false,null);
		if( m_isFollow )
		{
			data.SetFollowCamera(true,GameObject.FindWithTag("MainCamera"));
			m_isFollow = false;
		}
	}
}
