using UnityEngine;

/// <summary>
/// It's a CommonUIManager Script.(全局UI管理)
/// </summary>
public class CommonUIManager : MonoBehaviour {
	
	//Just like MessageTip's Show with 3 seconds.
	public const float KShowBannerTime = 3;
	
	//Prefab for MessageBox.(弹框预设)
    public MessageTip m_messageTip;
	
	//Prefab for RichMessageTip.(富文本消息提示, 当需要在显示文本消息是加上图像或者按钮时使用)
    public RichMessageTip m_richMessageTip;
	
	//Prefab for WaitingTip.(等待中的控制UI)
    public WaitingTip m_waitingTip;
	
	//Prefab for NetworkTip.(网络信息提示UI)
    public NetworkTip m_networkTip;
	
	//Prefab for BannerTip.(小弹框)
    public BannerMessageTip m_bannerTip;

    //Prefab for ConformOKMessageBox
    public ConformOKMessageBox m_okMessageBox;
	
    private static CommonUIManager s_instance;
    /// <summary>
    /// The last Awake wins. OnDestroy clears the field so Instance can load the prefab again.
    /// </summary>
    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Loads and instantiates the prefab from Resources on first use. If the prefab is missing,
    /// this returns null and later callers will try again.
    /// </summary>
    public static CommonUIManager Instance {
			get {
				if (null == s_instance) {
					GameObject messageFab = (GameObject)Resources.Load ("UI/Common/CommonUIManager", typeof(GameObject));
					
					Debug.Log("messageFab = " + messageFab);
					
					if (null != messageFab) {
						GameObject instanceObj = (GameObject)GameObject.Instantiate (messageFab);
						instanceObj.name = "CommonUIManager";
						s_instance = instanceObj.GetComponent<CommonUIManager> ();
						instanceObj.transform.localPosition = new Vector3 (-10, 0, 0);
						DonotDesotyObjs.GetInstance().AddObj(instanceObj);
					}
					
				
				}

				return s_instance;
			}
        }

        public void ShowDiamondNotEnough(int diamond)
        {
            string titleStr = ResStrData.GetString(ResStr_Index.ST_DIAMOND_NO_ENOUTH_TITLE);
            string contentStr = ResStrData.GetString(ResStr_Index.ST_DIAMOND_NO_ENOUTH_TEXT);
            // ST_DIAMOND_NO_ENOUTH_TEXT is used as a format string with the diamond count as {0}.
            contentStr = string.Format(contentStr, diamond);
            // Goes through Instance rather than this, so the shared popup is used even when called
            // on another copy.
            Instance.m_messageTip.onConfirm = OnDiamondNotEnoughConfirm;
            Instance.m_messageTip.Show(titleStr, contentStr);
        }

        private void OnDiamondNotEnoughConfirm()
        {
            m_messageTip.Close();
        }
}
