/*
 * Spawns two 2 by 3 grids of hidden cells from one prefab, one under the player root and one under
 * the enemy root. MakeCell places each cell by row and column, using the prefab's own scale plus
 * the configured gap as spacing, and names it from its index.
 */
using UnityEngine;


public class CreateMapCells : MonoBehaviour {
	public GameObject m_cellPreFabs;
	
	public GameObject m_playerObj;
	public GameObject m_enemyObj;
	
	public float m_spaceX = 2;
	public float m_spaceZ = 2;

	void Awake(){
		
		// For each side, indexes run from 1 to 6 row by row.
		int i = 0;
		
		for (int row = 0; row < 2; row++) {
			
			for (int col = 0; col < 3; col++) {
					i++;
					MakeCell (row, col,i, true);
			}
		}
		
		 i = 0;
		
		for (int row = 0; row < 2; row++) {
			
			for (int col = 0; col < 3; col++) {
					i++;
					MakeCell (row, col,i, false);
			}
		}
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	}

	void MakeCell(float row, float col, int index, bool isPlayer){
		
		GameObject m_go = Instantiate(m_cellPreFabs) as GameObject;
		if(isPlayer){
			m_go.name = "cell_" + index;
			// For example, a prefab x scale of 1 with m_spaceX 2 gives 3 units per column, so
			// column 2 sits 6 units along x from the root.
			float spaceX = m_go.transform.localScale.x + m_spaceX;
			float spaceZ = m_go.transform.localScale.z + m_spaceZ;
			
			m_go.renderer.enabled = false;
			
			float x = 0;
			float z = 0;
			
			
			if(!isPlayer){
				z -= row * spaceZ;

			}else{
				
				z += row * spaceZ;
			}
			x += col * spaceX;
			
			
			Vector3 pos = new Vector3(x,0,z);
			m_go.transform.parent = m_playerObj.transform;
			m_go.transform.position = m_playerObj.transform.position + pos;
		}else{
			// Enemy names are mirrored: index 1 becomes cell_6 and index 6 becomes cell_1.
			m_go.name = "cell_" + (7 - index);
			float spaceX = m_go.transform.localScale.x + m_spaceX;
			float spaceZ = m_go.transform.localScale.z + m_spaceZ;
			
			m_go.renderer.enabled = false;
			
			float x = 0;
			float z = 0;
			
			
			if(!isPlayer){
				z -= row * spaceZ;

			}else{
				
				z += row * spaceZ;
			}
			x += col * spaceX;
			
			
			// Enemy rows step toward negative z, while player rows step toward positive z.
			Vector3 pos = new Vector3(x,0,z);
			m_go.transform.parent = m_enemyObj.transform;
			m_go.transform.position = m_enemyObj.transform.position + pos;
		}
	
	}
}
