/*
 * Keeps a debug button alive across scene loads. When pressed, it logs each camera in
 * UICamera.list with its depth, then the current and main UI cameras, each as parent name and
 * object name.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {

    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 80, 100, 30), "Camera"))
        {
            if (UICamera.list.size > 0)
            {
                for (int i = 0; i < UICamera.list.size; i++) 
				{
					GameObject gobj = UICamera.list[i].gameObject;
					// Reading transform.parent.name expects every listed camera object to have a
					// parent.
					Debug.Log(i + "List:" + gobj.transform.parent.name + "/" + gobj.name);
					Debug.Log(i + "ListDepth:" + UICamera.list[i].camera.depth);
				}

            }
            UICamera currentUiCamera = UICamera.current;
            Camera MainCamera = UICamera.mainCamera;
            if (currentUiCamera != null)
            {
                Debug.Log("CurrentCamera:" + currentUiCamera.transform.parent.name + "/" + currentUiCamera.gameObject.name);
            }
            if (MainCamera != null)
            {
                Debug.Log("MainCamera:" + MainCamera.transform.parent.name + "/" + MainCamera.gameObject.name);
            }
        }
    }

}
