/*
 * Renders one reward cell, an icon texture and a description label, from a PropsInfo. Before Start
 * has run, the propsInfo setter only stores the value; after that it redraws on every assignment.
 * Data set before the cell starts is therefore drawn once by Start.
 */
using UnityEngine;

#region reward props ui
public class RewardPropsUI : MonoBehaviour
{
    /// <summary>
    /// Fixed texture names for experience and prestige cells, which have no template of their own
    /// to supply an icon id.
    /// </summary>
    private const string KExpTextureName = "ui_battle_exp";
    private const string KPrestigeTextureName = "ui_battle_shengwang";

    public UITexture m_Icon;
    public UILabel m_desLabel;

    private PropsInfo mPropsInfo;
    private bool mStarted;

    #region UI method
    void Start()
    {
        if (!mStarted)
        {
            UpdateContent();
            mStarted = true;
        }
    }
    #endregion

    #region public method
    /// <summary>
    /// Sets the props info.
    /// </summary>
    public PropsInfo propsInfo
    {
        set
        {
            mPropsInfo = value;
            if (mStarted)
            {
                UpdateContent();
            }
        }
    }

    /// <summary>
    /// Updates the content.
    /// </summary>
    void UpdateContent()
    {
        if (mPropsInfo != null)
        {
            if (mPropsInfo.category == PropsCategory.Props)
            {
                m_Icon.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, mPropsInfo.propsTemplate.iconId.ToString());
                // Item cells show "name (count)" only for a positive count, otherwise the bare
                // template name.
                if (mPropsInfo.propsNum > 0)
                {
                    m_desLabel.text = string.Format("{0} ({1})", mPropsInfo.propsTemplate.name, mPropsInfo.propsNum);
                }
                else
                {
                    m_desLabel.text = mPropsInfo.propsTemplate.name;
                }
            }
            else if (mPropsInfo.category == PropsCategory.Exp)
            {
                m_Icon.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, KExpTextureName);
                m_desLabel.text = string.Format("{0} ({1})", "经验", mPropsInfo.propsNum);
            }
            else if (mPropsInfo.category == PropsCategory.Prestige)
            {
                m_Icon.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, KPrestigeTextureName);
                m_desLabel.text = string.Format("{0} ({1})", "声望", mPropsInfo.propsNum);
            }
            // Runs for every non-null info. A category matching none of the branches keeps its
            // previous icon and label but still has its widget resized to the texture's native
            // pixel size.
            m_Icon.MakePixelPerfect();
        }
    }
    #endregion

}
#endregion
