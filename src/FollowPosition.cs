using UnityEngine;

/// <summary>
/// Copies the target's position, and optionally its facing, every frame; targetTransform must be
/// set before the first Update.
/// </summary>
public class FollowPosition : MonoBehaviour 
{

	public Transform targetTransform;
	private Transform thisTransform;
	public bool faceForward;

	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		thisTransform.position = targetTransform.position;
		
		if(faceForward)
		{
			
			thisTransform.forward = targetTransform.forward;			
		}
	}
}
