/*
 * One row of the bag list that shows an item's icon, name, count and description, and picks which
 * use buttons appear from the item's use rule. PropsListUI assigns propsInfo; the setter redraws
 * only after Start, and Start draws whatever was assigned before it. Use sends a count of one to
 * ShopPropsControl.UseProps, and batch use opens the batch panel through
 * ShopPropsControl.BatchUserProps.
 */
using UnityEngine;

public class PropsItemUI : MonoBehaviour
{
	//道具背包信息
	public UITexture m_propsIcon;
	public UILabel m_nameLabel;
	public UILabel m_numLabel;
	public UILabel m_desLabel;
	public UIButton m_useButton;
	public UIButton m_batchButton;


	PropsInfo mPropsInfo;

	bool mStarted = false;

	// Use this for initialization
	void Start ()
	{
		if (!mStarted) {
			UIEventListener.Get (m_batchButton.gameObject).onClick = OnBatchUseButtonClick;
			UIEventListener.Get (m_useButton.gameObject).onClick = OnUseButtonClick;
			UpdateContent ();
			mStarted = true;
		}
	}

	void UpdateContent ()
	{
		// Nothing is drawn while there is no item or template, so the row keeps its current look.
		if (mPropsInfo != null && mPropsInfo.propsTemplate != null) {
			// The icon texture is looked up by the template's icon id as a string key;
			// MakePixelPerfect then sizes the widget to that texture.
			m_propsIcon.mainTexture = ResManager.GetInstance ().LoadResToTexture (RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, mPropsInfo.propsTemplate.iconId.ToString ());
			m_propsIcon.MakePixelPerfect ();
			m_nameLabel.text = propsInfo.propsTemplate.name;
			m_numLabel.text = string.Format ("数量：{0}", propsInfo.propsNum);
			m_desLabel.text = propsInfo.propsTemplate.des;

			// NONE hides both buttons, ONLY_ONE shows only single use, and any other rule shows
			// both.
			if (mPropsInfo.propsTemplate.useRule == PropsUseRule.NONE) {
				//物品不可使用
				m_useButton.gameObject.SetActive (false);
				m_batchButton.gameObject.SetActive (false);
			} else if (mPropsInfo.propsTemplate.useRule == PropsUseRule.ONLY_ONE) {
				//物品只可使用一次
				m_useButton.gameObject.SetActive (true);
				m_batchButton.gameObject.SetActive (false);
			} else {
				//物品可批量使用
				m_useButton.gameObject.SetActive (true);
				m_batchButton.gameObject.SetActive (true);
			}
		}
	}

	public PropsInfo propsInfo {
		get { return mPropsInfo; }

		set { 
			mPropsInfo = value;
			// Before Start the value is only stored; Start's UpdateContent picks it up.
			if (mStarted) {
				UpdateContent ();
			}
		}
	}

	void OnBatchUseButtonClick (GameObject obj)
	{
		ShopPropsControl.Instance.BatchUserProps (mPropsInfo, UpdateContent);
	}

	void OnUseButtonClick (GameObject obj)
	{
		ShopPropsControl.Instance.UseProps (propsInfo, 1);
	}
}
