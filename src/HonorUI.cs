/*
 * Shows the honor awards from AwardHonourConfig, lets the player pick one, confirms its cost and
 * requests the award through UserInfoControl. Start builds one HonorItemUI row per config entry
 * and wires each row's click to OnHonorItemClick, which stores that row in mDrawHonorItem before
 * opening a confirmation dialog. DrawRepute and OnDrawReputeFinished both read that stored row, so
 * the request and the local update apply to the most recently clicked row. After a successful
 * request the local player data is patched and every row refreshes its operate state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声望界面
/// </summary>
public class HonorUI : MonoBehaviour
{
    public UILabel m_titleLabel;                   //标题名
    public UIButton m_closeButton;                 //关闭按钮

    public UILabel m_remarkLabel;                  //声望说明

    public GameObject m_honorContent;              //声望列表内容
    public GameObject m_honorItemFab;              //声望列表项

    /// <summary>
    /// Vertical distance between rows in local units; rows grow downward from y 0.
    /// </summary>
    private const float KYSpacing = 115;

    /// <summary>
    /// Guards Start so the rows are built only once.
    /// </summary>
    private bool mStarted = false;

    /// <summary>
    /// Set on each row click and read by DrawRepute and OnDrawReputeFinished.
    /// </summary>
    private HonorItemUI mDrawHonorItem;              //被选择的声望项

    #region Unity回调
    void Start()
    {
        if (mStarted == false)
        {
            m_titleLabel.text = "声望";
            UIEventListener.Get(m_closeButton.gameObject).onClick = OnCloseButtonClick;

            // Rows must exist before UpdateContent, which walks the children of m_honorContent.
            CreateAwardHonorList();

            UpdateContent();

            mStarted = true;
        }
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 创建授爵位列表项
    /// </summary>
    private void CreateAwardHonorList()
    {
        List<AwardHonourInfo> awardHonoursList = AwardHonourConfig.Instance.m_awardHonoursList;

        // Without a config list no rows are created and the panel stays empty.
        if (awardHonoursList != null)
        {
            float yPos = 0f;
            for (int i = 0;i < awardHonoursList.Count;i++)
            {
                GameObject item = NGUITools.AddChild(m_honorContent, m_honorItemFab);
                item.transform.localPosition = new Vector3(0f, yPos, 0f);
                item.GetComponent<HonorItemUI>().awardHonourInfo = awardHonoursList[i];
                item.GetComponent<HonorItemUI>().onItemClick = OnHonorItemClick;
                // Each row sits KYSpacing below the previous one: row 0 at y 0, row 1 at -115, row
                // 2 at -230.
                yPos -= KYSpacing;
            }
        }
    }

    /// <summary>
    /// 颁授声望
    /// </summary>
    private void DrawRepute()
    {
        // Sends the selected entry's index; the result comes back in OnDrawReputeFinished.
        UserInfoControl.Instance.DrawRepute(mDrawHonorItem.awardHonourInfo.index, OnDrawReputeFinished);
    }

    /// <summary>
    /// 颁授声望请求返回
    /// </summary>
    /// <param name="res_code"></param>
    private void OnDrawReputeFinished(int res_code)
    {
        // Only a zero result code changes local data; any other code leaves it untouched.
        if (res_code == 0)
        {
            //玩家数据更新
            User.m_playerInfo.drawrepute = 1;
            User.m_resource.prestige = User.m_resource.prestige + mDrawHonorItem.awardHonourInfo.rewardPrestige;
            if (mDrawHonorItem.awardHonourInfo.consumeType == 1)
            {
                // The clamp keeps the balance from going negative: with 300 crystal and a cost of
                // 500 the value becomes 0, not -200.
                User.m_resource.crystal.currentValue = (long)Mathf.Clamp(User.m_resource.crystal.currentValue - mDrawHonorItem.awardHonourInfo.consumeNum, 0, User.m_resource.crystal.currentValue);
            }
            else if (mDrawHonorItem.awardHonourInfo.consumeType == 6)
            {
                User.m_resource.gold.currentValue = (long)Mathf.Clamp(User.m_resource.gold.currentValue - mDrawHonorItem.awardHonourInfo.consumeNum, 0, User.m_resource.gold.currentValue);
            }


            // Rows re-evaluate their state from the updated player data.
            UpdateContent();
        }
    }

    /// <summary>
    /// 刷新声望列表界面
    /// </summary>
    private void UpdateContent()
    {
        // Every child of m_honorContent is expected to carry a HonorItemUI.
        for (int i = 0; i < m_honorContent.transform.childCount; i++)
        {
            Transform child = m_honorContent.transform.GetChild(i);
            child.GetComponent<HonorItemUI>().UpdateOperateState();
        }
    }
    #endregion

    #region 回调函数
    /// <summary>
    /// 关闭按钮点击事件
    /// </summary>
    /// <param name="obj"></param>
    private void OnCloseButtonClick(GameObject obj)
    {
        UserInfoControl.Instance.SetControlState(UserInfoControl.ControlState.UserInfo);
    }

    /// <summary>
    /// 爵位点击
    /// </summary>
    /// <param name="Obj"></param>
    private void OnHonorItemClick(GameObject Obj)
    {
        HonorItemUI item = Obj.GetComponent<HonorItemUI>();
        mDrawHonorItem = item;

        // Type 6 is checked against gold and type 1 against crystal; for any other type nothing is
        // shown.
        if (mDrawHonorItem.awardHonourInfo.consumeType == 6)
        {
            // A balance equal to the cost is enough; below it the buy-gold prompt opens instead of
            // the dialog.
            if (User.m_resource.gold.currentValue >= mDrawHonorItem.awardHonourInfo.consumeNum)
            {
                string tipStr = string.Format("花费{0}钻石授勋？",mDrawHonorItem.awardHonourInfo.consumeNum);
                // Confirming the dialog calls DrawRepute for the row stored above.
                CommonUIManager.Instance.m_messageTip.onConfirm = DrawRepute;
                CommonUIManager.Instance.m_messageTip.Show("提示", tipStr, ResStrData.GetString((int)T_STR_DATA.Str_Confirm), ResStrData.GetString((int)T_STR_DATA.Str_Cancel), true);
            }
            else
            {
                MenuUIControl.Instance.ShowBuyGoldTip(mDrawHonorItem.awardHonourInfo.consumeNum, User.m_resource.gold.currentValue);
            }
        }
        else if (mDrawHonorItem.awardHonourInfo.consumeType == 1)
        {
            if (User.m_resource.crystal.currentValue >= mDrawHonorItem.awardHonourInfo.consumeNum)
            {
                string tipStr = string.Format("花费{0}水晶授勋？",mDrawHonorItem.awardHonourInfo.consumeNum);
                CommonUIManager.Instance.m_messageTip.onConfirm = DrawRepute;
                CommonUIManager.Instance.m_messageTip.Show("提示", tipStr, ResStrData.GetString((int)T_STR_DATA.Str_Confirm), ResStrData.GetString((int)T_STR_DATA.Str_Cancel), true);
            }
        }
    }
    #endregion
}
