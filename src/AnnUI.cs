using UnityEngine;

/// <summary>
/// Panel that only toggles its own visibility.
/// </summary>
public class AnnUI : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OpenUI(){
		this.gameObject.SetActive(true);
	}
	
	public void CloseUI(){
		this.gameObject.SetActive(false);
	}
}
