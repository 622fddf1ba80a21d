/*
 * Shows the guide's message box. InitData stores the style, position index, text and background
 * callback. Init then places or hides the portrait, moves the box to the chosen anchor and wires
 * the background and close clicks.
 */
using UnityEngine;

public class GuideMessageInfoUI : MonoBehaviour {

	public Transform[] m_PosArray;
	public UISprite m_SpriteUser;
	public UILabel m_LabelInfo;
	
	public UISprite m_SpriteBg;
	public UIButton m_ButtonClose;
	public UISprite m_BlackBg;
	
	/// <summary>
	/// GuideUI assigns this after InitData; until it is set, the close button does nothing.
	/// </summary>
	public VoidDelegate m_OnCloseDelegate;
	private VoidDelegate _onGobjdelegate;
	/// <summary>
	/// 0 puts the portrait on the left, 1 on the right and 2 hides it; any other value leaves the
	/// portrait as it was.
	/// </summary>
	private int _style;
	/// <summary>
	/// Index into m_PosArray; a value out of range makes Init throw.
	/// </summary>
	private int _pos;
	private string _info;
	
	public void InitData (int style, int pos, string info, VoidDelegate args)
	{
		_style = style;
		_pos = pos;
		_info = info;
		_onGobjdelegate = args;
		
		Init ();
	}
	
	void Init ()
	{
		switch (_style) {
		case 0:
			NGUITools.SetActive (this.m_SpriteUser.gameObject, true);
			m_SpriteUser.transform.localPosition = new Vector3 (-210, 67, 0);
			break;
		case 1:
			NGUITools.SetActive (this.m_SpriteUser.gameObject, true);
			m_SpriteUser.transform.localPosition = new Vector3 (210, 67, 0);
			break;
		case 2:
			NGUITools.SetActive (this.m_SpriteUser.gameObject, false);
			break;
		}
		
		transform.localPosition = m_PosArray [_pos].transform.localPosition;
		
		m_LabelInfo.text = _info;
		
		UIEventListener.Get (m_SpriteBg.gameObject).onClick = OnGobjClick;
		UIEventListener.Get (m_ButtonClose.gameObject).onClick = OnCloseClick;
	}
	
	void OnGobjClick (GameObject gobj)
	{
		if (_onGobjdelegate != null) {
			_onGobjdelegate ();
		}
	}
	
	void OnCloseClick (GameObject gobj)
	{
		if (m_OnCloseDelegate != null) {
			m_OnCloseDelegate ();
		}
	}
}
