/*
 * Keeps a visibility flag in step with the object's active state. ShowBase and CloseBase write the
 * flag, and isShow reads it.
 */
using UnityEngine;

public class BaseTip : MonoBehaviour
{
    private bool mIsShow = false;
	private bool mHasPause = false;
	
	// Use this for initialization
	void Start () 
    {
        
	}
	
	public void ShowBase()
    {
        mIsShow = true;
		NGUITools.SetActive(gameObject,mIsShow);		
        
	}
	
	public void CloseBase()
    {
        mIsShow = false;
        NGUITools.SetActive(gameObject,mIsShow);   
	}
	
	public bool isShow
    {
        get
        {
            return mIsShow;
        }
    }
}
