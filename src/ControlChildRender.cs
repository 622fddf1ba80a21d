/*
 * Debug on-screen buttons for the cell grid that toggle every child's renderer and whether each
 * child's CellBox shows its tank.
 */
using UnityEngine;

public class ControlChildRender : MonoBehaviour {
	
	Renderer[] m_renders;
	bool m_isRender;
	bool m_isShowTank;
	
	void OnGUI(){
		int totalSpace = 11;
		int heght = 60;
		// The screen width is split into 11 columns; the two buttons take the first two, starting
		// half a column in, and are 60 pixels tall at the bottom edge.
		int width = Screen.width / totalSpace;
		int x = width / 2;
		int y = Screen.height - heght;
		
		string content = "show";
		if(m_isRender){
			content = "hide";
		}
		
		if(GUI.Button(new Rect(x,y,width,heght), content)){
			SetRender(!m_isRender, m_isShowTank);
		}
		
		content = "show tank";
		x += width;
		if(m_isShowTank){
			content = "hide tank";
		}
		if(GUI.Button(new Rect(x,y,width,heght), content)){
			SetRender(m_isRender, !m_isShowTank);
		}
	}
	
	void Start () {
		
	}
	
	public void SetRender(bool display, bool isShowTank){
		m_isRender = display;	
		m_isShowTank = isShowTank;
		
		int index = 0;
		// Every child must carry a CellBox and a renderer.
		foreach(Transform child in transform){
			index++;
			CellBox  cell  = child.GetComponent<CellBox>();
			
			if(m_isShowTank){
				cell.ShowTank();
			}else{
				cell.HideTank();
			}
			
			child.gameObject.renderer.enabled = m_isRender;
			UnityEngine.Debug.Log("indeX = " + index);
		}
	}
	
	void Update () {
		
	}
}
