/*
 * Shows one guide step and decides what a click does. Both InitData overloads show the mask,
 * highlight and arrow when a rect is given. Without a rect they show the dialog over a black
 * background, and a click on the message advances instead. Clicks go to OnGobjClick. The close
 * button asks for confirmation and, if confirmed, calls GuideCity.ReLoadScene.
 */
using UnityEngine;

public class GuideUI : MonoBehaviour
{
	//指向
	public GuideMaskEffectUI m_MaskEffectUI;
	//引导信息提示
	public GuideMessageInfoUI m_MessageUI;
	
	//点击物体
	public GameObject _clickGobj;
	
	private VoidDelegate _onclickDelegate;
	
	private UIPanel _panel;
	void Awake ()
	{
		
	}
	
	void Update ()
	{
	}
	//需要指定点击位置的引导
	public void InitData (GuideMonoData monoData, RectInt rectInt, GameObject gobj)
	{   
		//设置透明度 ；
		
		GetComponent <UIPanel>().alpha = 0f;
		NGUITools.SetActive (gameObject, true);
		_clickGobj = gobj;
		//点击控件进入下一步
		//提示区域
		if(rectInt!=null)
		{          
			NGUITools.SetActive (this.m_MaskEffectUI.gameObject, true);
			this.m_MaskEffectUI.InitData (rectInt, monoData.m_ArrowPos, OnGobjClick);
			m_MessageUI.InitData (monoData.m_Style, monoData.m_DialogPos, monoData.m_MessageInfo, null);
			m_MessageUI.m_BlackBg.enabled = false;
		}else{
			//不显示黑色区域
			NGUITools.SetActive (this.m_MaskEffectUI.gameObject, false);
			m_MessageUI.InitData (monoData.m_Style, monoData.m_DialogPos, monoData.m_MessageInfo, OnGobjClick);
			m_MessageUI.m_BlackBg.enabled = true;
		}
		
		m_MessageUI.m_OnCloseDelegate = OnCloseClick;
		Init ();
		TweenAlpha.Begin(base.gameObject,1,1f);
	}
	
	public void InitData (GuideMonoData monoData, RectInt rectInt, VoidDelegate gobj)
	{
		NGUITools.SetActive (gameObject, true);
		_clickGobj = null;
		_onclickDelegate = gobj;
		
		if(rectInt!=null)
		{
			NGUITools.SetActive (this.m_MaskEffectUI.gameObject, true);
			m_MaskEffectUI.InitData (rectInt, monoData.m_ArrowPos, OnGobjClick);
			m_MessageUI.InitData (monoData.m_Style, monoData.m_DialogPos, monoData.m_MessageInfo, null);
			m_MessageUI.m_BlackBg.enabled = false;
		}else{
			//不显示黑色区域
			NGUITools.SetActive (this.m_MaskEffectUI.gameObject, false);
			m_MessageUI.InitData (monoData.m_Style, monoData.m_DialogPos, monoData.m_MessageInfo, OnGobjClick);
			m_MessageUI.m_BlackBg.enabled = true;
		}
		
		m_MessageUI.m_OnCloseDelegate = OnCloseClick;
		Init ();
	}
	
	void Init ()
	{
		
	}
	
	void OnGobjClick ()
	{
		
		// Hides the guide, then forwards the click to the target as an OnClick message so the real
		// control reacts. With no target, the delegate runs once and is cleared, so a second click
		// does nothing.
		NGUITools.SetActive (gameObject, false);
		if (_clickGobj != null) {
			_clickGobj.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
			return;
		}		
		if (_onclickDelegate != null) {
			_onclickDelegate ();
			_onclickDelegate = null;
		}
	}
	
	void OnCloseClick ()
	{
		// Hides the guide while the confirmation is shown; cancelling shows it again.
		MessageControl.Instance.m_MessageBoxContent.ShowNorlmalTipMessage ("是否结束新手引导！" , new VoidDelegate(onCloseTipCallBack) , new VoidDelegate(OnCancelCallBack));
		NGUITools.SetActive (gameObject, false);
	}
	
	void OnCancelCallBack()
	{
		NGUITools.SetActive (gameObject, true);
	}
	
	void onCloseTipCallBack()
	{
		GuideDataUtil.Instance.ClearData();

		GuideCity.Instance.ReLoadScene ();
	}
}
