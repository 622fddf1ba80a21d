using UnityEngine;
using System.Collections;
using System.IO;

public class TGImageCache : MonoBehaviour 
{
    private static string ImageCachePath = "ImageCache";
	private UITexture mTexture;
    private string mImageURL;
   
    private string mDirPath;
    private string mFilePath;
    private bool mStarted;
    private  bool mDownLoading;

	// Use this for initialization
	void Start () 
	{
		if (!mStarted)
		{
			mTexture=gameObject.GetComponent<UITexture>();
			CreateImageCacheDir();
			ShowImage();
			mStarted = true;
		}
	}
    private void CreateImageCacheDir()
    {
        mDirPath=Path.Combine(GetDataPath(),ImageCachePath);
        if(!Directory.Exists(mDirPath))
        {
            Directory.CreateDirectory(mDirPath);
        }
    }
    public string imageURL
    {
        get
        {
            return mImageURL;
        }
        set
        {
            mImageURL=value;
            // Before Start, the URL is only stored, and Start shows it once the texture and
            // directory are ready.
            if(mStarted)
            {

            ShowImage();
            }
        }
    }

	private bool IsLocalImage()
	{
		if(imageURL.StartsWith("http://")||imageURL.StartsWith("https://"))
		{
			return false;
		}
		return true;
	}

    private string GetDataPath()
    {
        string dataPath=string.Empty;
        return dataPath;
    }

    private Texture2D LoadImageFromDisk(string filePath)
    {
        FileStream fileStream=new FileStream(filePath,FileMode.Open,FileAccess.Read);
        byte[] bytes=new byte[fileStream.Length];
        fileStream.Read(bytes,0,(int)fileStream.Length);
        // The 1x1 texture is only a starting size; LoadImage resizes it to the decoded image.
        Texture2D texture=new Texture2D(1,1);
        texture.LoadImage(bytes);
        return texture;
    }

    private void SaveImage(Texture2D texture)
    {
        byte[] bytes=texture.EncodeToPNG();
    }

    private IEnumerator DownloadImage()
    {
        // Only one download runs at a time, and another ShowImage during a download does not start
        // a second one.
        if(!mDownLoading)
        {
            mDownLoading=true;
            WWW www=new WWW(mImageURL);
            yield return www;
            // On an error or a missing texture, the current texture stays and the flag is cleared
            // so a later ShowImage can retry.
            if(www.error==null&&www.texture!=null)
            {
                ShowImage(www.texture);
                SaveImage(www.texture);
                mDownLoading=false;
            }
            else
            {
                mDownLoading=false;
            }
        }
    }
    public void ShowImage()
    {
        // A null or empty URL, or one ending in "/", shows nothing and leaves the current texture.
        if(!string.IsNullOrEmpty(mImageURL)&&!mImageURL.EndsWith("/"))
        {
			if(IsLocalImage())
			{
				Texture texture=ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER,RES_TYPE.TEXTURE,mImageURL);
				// If the resource is not found, the texture already shown is kept.
				if(null!=texture)
				{
					ShowImage(texture);
				}
			}
			else
			{
				// The cache file name is derived from the whole URL, so each distinct URL gets its
				// own cache entry.
				mFilePath=Path.Combine(mDirPath,StringUtil.GetMd5_16(mImageURL));
				if(File.Exists(mFilePath))
				{
					ShowImage(LoadImageFromDisk(mFilePath));
				}
				else
				{
					StartCoroutine(DownloadImage());
				}
			}
        }
    }
    public void ShowImage(string url)
    {
        // Goes through the property, so before Start this only stores the URL.
        imageURL=url;
    }
    private void ShowImage(Texture texture)
    {
            mTexture.mainTexture=texture;
    }

	public static Texture GetNpcImage(string npcIcon)
	{
		// The icon name is appended to a fixed folder, e.g. "x" becomes "npc/head/x".
		string npcImageURL="npc/head/"+npcIcon;
		Texture texture=ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER,RES_TYPE.TEXTURE,npcImageURL);
		return texture;
    }
	
	public static Texture GetNpcBodyImage(string npcIcon)
	{
		string npcImageURL="npc/body/"+npcIcon;
		Texture texture=ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER,RES_TYPE.TEXTURE,npcImageURL);
		return texture;
	}

    public static Texture GetUserImage(string userIcon)
    {
        string userImageURL = "player/head/" + userIcon;
        Texture texture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER, RES_TYPE.TEXTURE, userImageURL);
        return texture;
    }

    public static Texture GetUserBodyImage(string userIcon)
    {
        string userImageURL = "player/body/" + userIcon;
        Texture texture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.USER, RES_TYPE.TEXTURE, userImageURL);
        return texture;
    }
}
