/*
 * Shows one chapter star reward as an item icon, a star threshold and an amount. Values passed to
 * InitData before Start are only stored and applied in Start, while later calls redraw at once, so
 * the calling order does not matter.
 */
using UnityEngine;

public class BattleLevelRewardUI : MonoBehaviour {
    public UILabel m_rewardNumLabel;
    public UILabel m_starLabel;
    public UITexture m_propsIcon;

    private int mPropsTemplateId;
    private int mPropsNum;
    private int mStar;
    private bool mStarted = false;

	void Start () {
        if (!mStarted)
        {
            UpdateContent();
            mStarted = true;
        }
	}

    private void UpdateContent()
    {
        GameObject propsData = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.PROPS, RES_TYPE.DATA, RES_PATH.PROPS_DATA + mPropsTemplateId.ToString());
        if (propsData != null)
        {
            PropsTemplate propsTemplate = propsData.GetComponent<PropsTemplate>();
            // When the props data fails to load, the icon keeps its previous texture, but both
            // labels are still updated.
            m_propsIcon.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, propsTemplate.iconId.ToString());
        }
        m_starLabel.text = mStar.ToString();
        // A count of 5 is shown as "x5".
        m_rewardNumLabel.text = string.Format("x{0}", mPropsNum);
    }

    public void InitData(int templateId, int propsNum, int star)
    {
        mPropsTemplateId = templateId;
        mPropsNum = propsNum;
        mStar = star;
        if (mStarted)
        {
            UpdateContent();
        }

    }
}
