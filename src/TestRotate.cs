using UnityEngine;

/// <summary>
/// The rotation is applied once, from Start, so later target movement is not followed.
/// </summary>
public class TestRotate : MonoBehaviour {

	public Transform target;
	public float rotateTime = 1.0f;
	public float speed = 1.0f;
	public Vector3 old;
	public Transform t;
	
	public Vector3 newDir;
	
	public Vector3 angle;
	
	public Vector3 faceDir;
	Vector3 val = Vector3.zero;
	void Start () 
	{
		old = this.transform.eulerAngles;
		LateUpdate1();

		
	}
	
	void LateUpdate1()
	{
    	Vector3 forward = target.position - transform.position;
    	
    	transform.rotation = Quaternion.FromToRotation(transform.forward,forward) * transform.rotation;
	}

	
	
	
	/// <summary>
	/// Returns a signed angle. For A=(1,0,0), B=(0,0,1) and axis up, the cross is (0,-1,0), the dot
	/// is negative, and the result is -90.
	/// </summary>
	private static float AngleAroundAxis (Vector3 dirA, Vector3 dirB, Vector3 axis) {
	    // Project A and B onto the plane orthogonal target axis
	    dirA = dirA - Vector3.Project(dirA, axis);
	    dirB = dirB - Vector3.Project(dirB, axis);
	
	    // Find (positive) angle between A and B
	    float angle = Vector3.Angle(dirA, dirB);
	
	    // Return angle multiplied with 1 or -1
	    return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
	}
}
