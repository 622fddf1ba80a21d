// Stand-in of NGUI's UIButtonMessage: a click on its object sends the message functionName to the
// target object, with the clicked object as its argument (a view joining a button to a method of
// another script, such as a list's "load more" button).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        target.SendMessage(functionName, gameObject);
    }
}
