/*
 * Forwards a click to the target object by calling the named method through SendMessage, and does
 * nothing when either is unset.
 */
using UnityEngine;
using System;

public class BuildingOnClick : MonoBehaviour {

    public GameObject obj;
    public string m_funtionName;


    public void OnClick()
    {
        if (obj != null && !String.IsNullOrEmpty(m_funtionName))
        {
            obj.SendMessage(m_funtionName);
        }
    }
}
