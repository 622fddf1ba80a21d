using UnityEngine;

/// <summary>
/// Inspector holder for a user id and a formation id; it does no work.
/// </summary>
public class TestUserFormation : MonoBehaviour
{

	public int mUserId;
	public int mFormationId;

	public TestUserFormation ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
