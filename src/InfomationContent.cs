using UnityEngine;

/// <summary>
/// Shows a fixed text string; RefreshUI has nothing to update.
/// </summary>
public class InfomationContent : MonoBehaviour 
{

	public UILabel m_InfomationLabel;

	// Use this for initialization
	void Start () {
	
	}
	public void InitData(string value)
	{

		m_InfomationLabel.text = value;

		

	}

	public void RefreshUI()
	{
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
