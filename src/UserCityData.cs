/*
 * Keeps the city camera's position, rotation, distance and object position, saved per user as
 * Vector3 text and parsed back by StringToVector3. m_changeCamera becomes true when distance or
 * object position is set through a property, or when a stored state loads. Nothing here sets it
 * back to false.
 */
using UnityEngine;

public class UserCityData {

	public bool  m_changeCamera = false;
	public Vector3 m_cameraPosition = Vector3.zero;
	public Vector3 m_cameraEulerAngles = Vector3.zero;
	private float m_cameraDistance = 0.0f;
	private Vector3 m_cameraObjPostion = Vector3.zero;


	public float CameraDistance{
		get{ return m_cameraDistance; }
		set{ 
			   m_changeCamera = true;
			   m_cameraDistance = value;
		}
	}

	public Vector3 CameraObjPostion{
		get{ return m_cameraObjPostion; }
		set{ 
			m_changeCamera = true;
			m_cameraObjPostion = value;
		}
	}


	public void Init(){


	}

	public void SaveSetting(){
		// The position text is written under both CityCameraC and CityCameraP. LoadSetting uses
		// CityCameraC only to test whether anything was saved, and reads the position from
		// CityCameraP.
		string positionStr = string.Empty +  m_cameraPosition;
		FileManager.SetUserConfig(positionStr,"CityCameraC");
		FileManager.SetUserConfig(positionStr,"CityCameraP");
		string eulerAnglesStr = string.Empty +  m_cameraEulerAngles;
		FileManager.SetUserConfig(eulerAnglesStr,"CityCameraT");
		// These getters have no side effects; only the setters raise the change flag.
		string disStr = string.Empty +  CameraDistance;
		FileManager.SetUserConfig(disStr,"CityCameraD");
		string objStr = string.Empty +  CameraObjPostion;
		FileManager.SetUserConfig(objStr,"CityCameraO");
	}

	public void LoadSetting(){
		string cameraState = FileManager.GetUserConfig("CityCameraC");
		if(!string.IsNullOrEmpty(cameraState))
		{
			m_changeCamera = true;
			string positionStr = FileManager.GetUserConfig("CityCameraP");
			string eulerAnglesStr = FileManager.GetUserConfig("CityCameraT");
			string disStr = FileManager.GetUserConfig("CityCameraD");
			string objStr = FileManager.GetUserConfig("CityCameraO");

			m_cameraPosition = StringToVector3(positionStr);
			m_cameraEulerAngles = StringToVector3(eulerAnglesStr);
			// The backing fields are assigned directly, bypassing the setters; the flag was
			// already set above.
			m_cameraDistance = float.Parse(disStr);
			m_cameraObjPostion = StringToVector3(objStr);
		}
	}


	/// <summary>
	/// Expects text like "(1.0, 2.0, 3.0)". The code drops the first and last characters, splits on
	/// commas and parses three floats, giving x=1, y=2, z=3. The space after each comma is allowed
	/// because float.Parse accepts leading white space.
	/// </summary>
	public Vector3 StringToVector3(string str){
		str = str.Substring(1,str.Length-1);//去掉 ( 
		str = str.Substring(0,str.Length-1);//去掉 )
		string[] vectorStr = str.Split(new char[ 1 ] {','});
		float x = float.Parse(vectorStr[0]);
		float y = float.Parse(vectorStr[1]);
		float z = float.Parse(vectorStr[2]);
		
		Vector3 result = new Vector3(x,y,z);
		return result;
	}
}
