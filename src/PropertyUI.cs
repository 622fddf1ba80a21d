using UnityEngine;

/// <summary>
/// Holds a title label and a content label set in the inspector; it has no logic of its own.
/// </summary>
public class PropertyUI : MonoBehaviour 
{
    public UILabel m_title;
    public UILabel m_content;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
