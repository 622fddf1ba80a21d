/*
 * A reward popup shown after using an item: one line gives the count and name opened, and a grid
 * holds one entry per reward, built from a prefab for each reward type. Show stores the data and
 * activates the popup; if it has started it redraws now, otherwise Start draws on first
 * activation. Each redraw destroys the previous grid container, found by name, and builds a new
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureBoxUI : MonoBehaviour
{
	const float KYSpacing = 100f;
	const float KXSpacing = 200f;
	const string KRewardItemListName = "RewardItemList";
	public UILabel m_titleLabel; 
	public UILabel m_contentLabel;
	public UIScrollView m_scrollView;
	public GameObject m_scrollContent;
	public UIButton m_confirmButton;

	public GameObject m_rewardPropsFab;
	public GameObject m_tankFab;

	int mUsePropsNum;
	string mUsePropsName;
	List<object> mRewardList;

	Transform mScrollContentTrans;
	bool mStarted = false;

	// Use this for initialization
	void Start ()
	{
		if (!mStarted) {
			mScrollContentTrans = m_scrollContent.transform;
			m_titleLabel.text = "使用提示";
			UIEventListener.Get (m_confirmButton.gameObject).onClick = OnConfirmButtonClick;
			UpdateContent ();
			mStarted = true;
		}
	}

	void UpdateContent ()
	{
		m_contentLabel.text = string.Format ("您开启了{0}个{1}，获得如下物品：", mUsePropsNum, mUsePropsName);
		// DestroyImmediate removes the old container at once rather than at frame end, so the old
		// and new grids never exist together.
		Transform rewardCacheTrans = mScrollContentTrans.Find (KRewardItemListName);
		if (rewardCacheTrans != null) {
			DestroyImmediate (rewardCacheTrans.gameObject);
		}

		if (mRewardList != null && mRewardList.Count > 0) {
			float posY = 0;
			float posX = 0;
			GameObject rewardObj = NGUITools.AddChild (m_scrollContent);
			rewardObj.name = KRewardItemListName;
			for (int i = 0; i < mRewardList.Count; i ++) {
				object obj = mRewardList [i];
				// Types must match exactly; any other object gets no entry but still uses up a
				// grid slot.
				if (obj.GetType () == typeof(PropsInfo)) {
					GameObject prpopsObj = NGUITools.AddChild (rewardObj, m_rewardPropsFab);
					prpopsObj.transform.localPosition = new Vector3 (posX, posY, 0);
					prpopsObj.GetComponent<RewardPropsUI> ().propsInfo = (PropsInfo)obj;
				}
				else if (obj.GetType () == typeof(TankFormationData)) {
					GameObject tankObj = NGUITools.AddChild (rewardObj, m_tankFab);
					tankObj.transform.localPosition = new Vector3 (posX, posY, 0);
					tankObj.GetComponent<TaskArmyInfoItem> ().InitData ((TankFormationData)obj);
				}

				// Trace: i=0 at x 0, i=1 at 200, i=2 at 400, then the row wraps to y -100; i=3 at
				// 0, i=4 at 200, wrap again. So the first row holds three entries and later rows
				// hold two.
				posX += KXSpacing;
				if (i != 0 && i % 2 == 0) {
					posX = 0;
					posY -= KYSpacing;
				}
			}
		}
	}
	/// <summary>
	/// Shows the box use content.
	/// </summary>
	/// <param name="usePropsNum">Use props number.</param>
	/// <param name="usePropsName">Use props name.</param>
	/// <param name="rewardList">Reward list. ( PropsInfo or TankFormationData )</param>
	public void Show (int usePropsNum, string usePropsName, List<object> rewardList)
	{
		mUsePropsNum = usePropsNum;
		mUsePropsName = usePropsName;
		mRewardList = rewardList;
		if (mStarted) {
			UpdateContent ();
		}
		gameObject.SetActive (true);
	}

	void OnConfirmButtonClick (GameObject obj)
	{
		// Confirm only hides the popup; the stored data stays until the next Show.
		gameObject.SetActive (false);
	}
}
