using UnityEngine;

/// <summary>
/// One grid cell in a tank table and the tank placed in it.
/// </summary>
public class CellBox : MonoBehaviour {

	public GameObject m_tank;

	//cell's index in table
	public int m_cellIndex;

	//tank position
	public int m_Position;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void DestoryTank()
	{
		// Destroys the tank object, but m_tank still holds the destroyed reference afterwards.
		Destroy( m_tank );
	}

	public void ShowTank()
	{
		m_tank.SetActive( true );
	}

	public void HideTank()
	{
		m_tank.SetActive( false );
	}
}
