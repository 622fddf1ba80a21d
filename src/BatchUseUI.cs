/*
 * Lets the player choose how many of one owned item to use at once, then sends that count to
 * ShopPropsControl.UseProps. Show stores the item, resets the count to zero and activates the
 * panel. The plus and minus buttons and the slider change useNum, and UpdateUseNum clamps it to
 * 0..owned and enables the buttons to match. Buttons set the slider to count/owned and the slider
 * sets count = round(owned*value), so the two stay in step; clicking the background collider hides
 * the panel.
 */
using UnityEngine;

public class BatchUseUI : MonoBehaviour
{
	public GameObject m_collider;
	public UILabel m_nameLabel;
	public UISprite m_icon;
	public UILabel m_desLabel;

	public UIButton m_addButton;
	public UIButton m_subButton;
	public UILabel m_useNumLabel;
	public UIProgressBar m_numProgress;
	public UIButton m_useButton;

	PropsInfo mPropsInfo;
	int useNum;
	/// <summary>
	/// Guards Start so the click listeners are wired only once.
	/// </summary>
	bool mStarted = false;

	// Use this for initialization
	void Start ()
	{
		if (!mStarted) {
			m_useButton.gameObject.GetComponentInChildren<UILabel>().text = "使用";
			UIEventListener.Get (m_addButton.gameObject).onClick = OnAddButtonClick;
			UIEventListener.Get (m_subButton.gameObject).onClick = OnSubButtonClick;
			UIEventListener.Get (m_useButton.gameObject).onClick = OnUserButtonClick;
			UIEventListener.Get (m_collider).onClick = OnBackgroundClick;
			UpdateContent ();
			mStarted = true;
		}
	}

	void UpdateContent ()
	{
		// The slider gets one step per possible count (0..owned), so dragging lands on whole counts.
		m_numProgress.numberOfSteps = mPropsInfo.propsNum + 1;
		m_nameLabel.text = mPropsInfo.propsTemplate.name;
		m_desLabel.text = mPropsInfo.propsTemplate.des;
		useNum = 0;
		// The slider starts at 0 to match the count that was just reset.
		m_numProgress.value = (float)useNum / (float)mPropsInfo.propsNum;
		UpdateUseNum ();
	}

	void UpdateUseNum ()
	{
		// Clamping happens before the label is drawn, so a count pushed past either end is pulled
		// back first; e.g. with 3 owned, useNum 4 becomes 3 and the plus button is disabled.
		if (useNum >= mPropsInfo.propsNum) {
			useNum = mPropsInfo.propsNum;
			m_addButton.isEnabled = false;
		} else {
			m_addButton.isEnabled = true;
		}

		if (useNum <= 0) {
			useNum = 0;
			m_subButton.isEnabled = false;
		} else {
			m_subButton.isEnabled = true;
		}

		// Use is enabled only for a positive count, so a count of zero cannot be sent from here.
		if(useNum > 0){
			m_useButton.isEnabled = true;
		}
		else
		{
			m_useButton.isEnabled = false;
		}

		// Uses NGUI inline color tags: the caption in one color and "count/owned" in another.
		m_useNumLabel.text = string.Format ("[{0}]数量[-][{1}]{2}/{3}[-]", "40CEFE",
		                                    "70FF0A", useNum, mPropsInfo.propsNum);
	}

	public void Show (PropsInfo propsInfo)
	{
		mPropsInfo = propsInfo;
		UpdateContent ();
		gameObject.SetActive (true);
	}

	void OnAddButtonClick (GameObject obj)
	{
		useNum ++;
		UpdateUseNum ();
		// The slider is set after clamping, so it shows the clamped count.
		m_numProgress.value = (float)useNum / (float)mPropsInfo.propsNum;
	}

	void OnSubButtonClick (GameObject obj)
	{
		Debug.Log("kkkk");
		useNum --;
		UpdateUseNum ();
		m_numProgress.value = (float)useNum / (float)mPropsInfo.propsNum;
	}

	public void OnNumVauleChange ()
	{
		// Maps the slider position back to a whole count; e.g. with 4 owned, value 0.6 gives
		// round(2.4) = 2.
		useNum = Mathf.RoundToInt (mPropsInfo.propsNum * m_numProgress.value);
		UpdateUseNum ();
	}

	void OnUserButtonClick (GameObject obj)
	{
		ShopPropsControl.Instance.UseProps (mPropsInfo, useNum);
	}

	void OnBackgroundClick (GameObject obj)
	{
		gameObject.SetActive (false);
	}
}
