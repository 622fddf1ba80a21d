/*
 * Popup that shows one map object's name and coordinates beside category toggles. Show stores the
 * object and activates the popup, and a click on the background hides it again. The labels are
 * filled by Start on first activation, or by Show once the popup has started.
 */
using UnityEngine;

public class CollectTipUI : MonoBehaviour 
{
	public UILabel m_titleLabel;

	public GameObject m_background;

	public UILabel m_playerLabel;

	public UILabel m_locationLabel;

	public UILabel m_typeLabel;

	public UIToggle m_enemyToggle;
	
	public UIToggle m_friendToggle;
	
	public UIToggle m_resToggle;

	public UIButton m_saveButton;

	private MapObjInfo mMapObjInfo;

	private bool mStarted;

	void Start () 
	{
		if (!mStarted)
		{
			m_titleLabel.text = "收藏";
			m_typeLabel.text = "分       类";

			UIEventListener.Get(m_background).onClick = OnCloseButtonClick;

			UpdateContent();

			mStarted = true;
		}
	}

	public MapObjInfo mapObjInfo
	{
		get
		{
			return mMapObjInfo;
		}
	}

	void UpdateContent()
	{
		m_playerLabel.text = string.Format("信息：{0}", mMapObjInfo.name);
		m_locationLabel.text = string.Format("坐标：({0}/{1})", mMapObjInfo.x, mMapObjInfo.y);
	}

	/// <summary>
	/// The object must be set before the first activation, because Start reads it through
	/// UpdateContent; later calls refresh the labels here directly.
	/// </summary>
	public void Show(MapObjInfo mapObjInfo)
	{
		mMapObjInfo = mapObjInfo;

		gameObject.SetActive (true);

		if (mStarted)
		{
			UpdateContent();
		}
	}

	private void OnCloseButtonClick(GameObject button)
	{
		Close();
	}

	private void Close()
	{
		gameObject.SetActive(false);
	}
}
