/*
 * Shows one avatar texture loaded from "player/body/" plus its name. Taps on the texture are
 * forwarded to onClick with the avatar's own object, not the tapped texture object. A name set
 * before Start is only stored, then loaded in Start. Once started, each non-empty assignment loads
 * at once.
 */
using UnityEngine;

public class RoleAvatar : MonoBehaviour 
{
    public UITexture mAvatarTexture;
    public GameObjDelegate onClick;

    private bool mStarted = false;
    private string mAvatarName;
    /// <summary>
    /// Position of this avatar's name in the owning list's name list; it is only stored here.
    /// </summary>
    private int mAvatarIndex;
	// Use this for initialization
	void Start () 
    {
        if (!mStarted)
        {
            mStarted = true;
            UIEventListener.Get(mAvatarTexture.gameObject).onClick = OnAvatarClick;
            if (!string.IsNullOrEmpty( mAvatarName))
            {
                mAvatarTexture.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER, RES_TYPE.TEXTURE, "player/body/" + mAvatarName);
            }
        }
	}
    public string avatarName
    {
        get { return mAvatarName; }
        set
        {
            mAvatarName = value;
           
            if (!string.IsNullOrEmpty(mAvatarName) && mStarted)
            {
                mAvatarTexture.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER, RES_TYPE.TEXTURE, "player/body/" + mAvatarName);
            }
        }
    }

    public int avatarIndex
    {
        get { return  mAvatarIndex;}
        set { mAvatarIndex = value;}
    }

    public void OnAvatarClick(GameObject obj)
    {
        // With no handler assigned, taps are ignored.
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

}
