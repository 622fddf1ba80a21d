using UnityEngine;

public class TestDongLoad : MonoBehaviour {
	public GameObject m_fab;

	// Use this for initialization
	void Start () {
		// Resources.Load returns null if "xiniu02" is not under a Resources folder. Instantiate
		// then throws.
		m_fab = Instantiate(Resources.Load("xiniu02",typeof(GameObject))) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
