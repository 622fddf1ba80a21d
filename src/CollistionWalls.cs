/*
 * Builds four walls from one prefab around this object: back and front sit half the depth away
 * along z, and bottom and top sit half the height away along y.
 */
using UnityEngine;

public class CollistionWalls : MonoBehaviour {
	public float m_x;
	public float m_z;
	public float m_y;
	public GameObject m_wallFab;
	
	void Awake(){
		GameObject goBack = Instantiate(m_wallFab, transform.position, transform.rotation) as GameObject;
		// For example, m_z = 10 puts the back wall 5 units behind the centre and the front wall 5
		// units ahead, each scaled to m_x by m_y.
		goBack.transform.position -= new Vector3(0,0,m_z / 2);
		goBack.transform.localScale = new Vector3(m_x,m_y,1);
		
		GameObject goForword = Instantiate(m_wallFab, transform.position, transform.rotation) as GameObject;
		goForword.transform.position += new Vector3(0,0,m_z / 2);
		goForword.transform.localScale = new Vector3(m_x,m_y,1);
		
		GameObject goDown = Instantiate(m_wallFab, transform.position, transform.rotation) as GameObject;
		goDown.transform.position -= new Vector3(0,m_y / 2,0);
		goDown.transform.localScale = new Vector3(m_x,1,m_z);
		
		GameObject goUp = Instantiate(m_wallFab, transform.position, transform.rotation) as GameObject;
		goUp.transform.position += new Vector3(0,m_y / 2,0);
		goUp.transform.localScale = new Vector3(m_x,1,m_z);
		
	}
	
	void Start () {
	}
	
	void Update () {
	
	}
}
