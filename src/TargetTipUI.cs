/*
 * Popup showing a selected map object, with action buttons that depend on what the object is. Show
 * stores the object before activating the panel. Awake runs on the first activation, labels and
 * wires the buttons, and calls UpdateContent, so Show must come before the panel is ever active.
 * For players, UpdateContent shows name, level and rank. It swaps the buttons for an enter button
 * on the player's own base, and turns attack into garrison when the target shares the player's
 * army group. Non-player objects get scout and attack without mail. The buttons still active are
 * then centred in a row 140 apart. The scout action asks the player to confirm the diamond cost,
 * then deducts it locally and sends the request through PVPMapControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TargetTipUI : MonoBehaviour 
{

    /// <summary>
    /// Gap between neighbouring action buttons; only the three-button layout uses the constant, and
    /// the other layouts use literals on the same 140 spacing.
    /// </summary>
    private const float KXSpacing = 140;
    public UILabel m_titleLabel;

    public GameObject m_background;

    public UILabel m_targetLabel;

    public UILabel m_coordinateLabel;

    public UILabel m_powerLabel;

    public UILabel m_corpsLabel;

    public GameObject m_otherObj;

    public UIButton m_mailButton;

    public UIButton m_collectButton;

    public UIButton m_scoutButton;

    public UIButton m_attackButton;

    public GameObject m_ownObj;

    public UIButton m_enterButton;

    /// <summary>
    /// This is recomputed on each UpdateContent, and is false only when a player target's name
    /// matches a member of the user's army group.
    /// </summary>
    private bool _isAttack = true;

    private MapObjInfo mMapObjInfo;

    private bool mStarted;


    void Awake() 
    {
        if (mStarted == false)
        {

            m_titleLabel.text = "目标信息";

            m_mailButton.GetComponentInChildren<UILabel>().text = "邮件";

            m_collectButton.GetComponentInChildren<UILabel>().text = "收藏";

            UIEventListener.Get(m_background.gameObject).onClick = OnCloseButtonClick;

            UIEventListener.Get(m_scoutButton.gameObject).onClick = OnScoutButtonClick;

            UIEventListener.Get(m_attackButton.gameObject).onClick = OnAttackButtonClick;

            UIEventListener.Get(m_background.gameObject).onClick = OnCloseButtonClick;

            UIEventListener.Get(m_collectButton.gameObject).onClick = OnCollectButtonClick;

            UIEventListener.Get(m_enterButton.gameObject).onClick = OnEnterButtonClick;

            // On the first Show this runs inside SetActive, and Show then runs UpdateContent once
            // more because mStarted is already true.
            UpdateContent();
            mStarted = true;
        }
    }

    public MapObjInfo mapObjInfo 
    {
        get { return mMapObjInfo; }
    }

    private void UpdateContent() 
    {
        _isAttack = true;
        if (mMapObjInfo.type == MapObjType.Player)
        {
            m_targetLabel.text = string.Format("{0}：(等级.{1}{2})", mMapObjInfo.name, mMapObjInfo.level, RankUpgradeConfig.Instance.GetRankUpgrade(mMapObjInfo.military).rankName);

            m_coordinateLabel.text = string.Format("坐标：({0},{1})", mMapObjInfo.x, mMapObjInfo.y);

            m_powerLabel.text = string.Format("战力：{0}", 999);

            // The target counts as the user's own base when its coordinates equal the user's base
            // coordinates.
            if (mMapObjInfo.x == User.m_map.baseX && mapObjInfo.y == User.m_map.baseY)
            {
                m_ownObj.SetActive(true);

                m_otherObj.SetActive(false);
            }
            else
            {
                m_ownObj.SetActive(false);

                m_otherObj.SetActive(true);
                m_mailButton.gameObject.SetActive(true);
            }
            if (User.s_armyGroupData.m_isHaveArmyGroup)
            {
                IList<ArmyGroupMemberData> tMemberDatas = User.s_armyGroupData.m_merberDatas;
                if (tMemberDatas != null)
                {
                    for (int i = 0; i < tMemberDatas.Count; i++)
                    {
                        // Membership is decided by comparing names only.
                        if (tMemberDatas[i].m_name == mMapObjInfo.name)
                        {
                            _isAttack = false;
                            break;
                        }
                    }
                }
            }
            // The own base hides the action buttons, so the label is looked up among inactive
            // children too.
            if (_isAttack)
            {
                m_attackButton.gameObject.GetComponentsInChildren<UILabel>(true)[0].text = "攻击";
            }
            else
            {
                m_attackButton.gameObject.GetComponentsInChildren<UILabel>(true)[0].text = "驻军";
            }


        }
        else
        {
            // Non-player objects never show the enter button or the mail button.
            m_ownObj.SetActive(false);

            m_otherObj.SetActive(true);
            m_mailButton.gameObject.SetActive(false);
            m_scoutButton.GetComponentInChildren<UILabel>().text = "侦察";
            
            m_targetLabel.text = string.Format("{0}：(等级.{1})", mMapObjInfo.name, mMapObjInfo.level);

            m_coordinateLabel.text = string.Format("坐标 ：({0},{1})", mMapObjInfo.x, mMapObjInfo.y);

            m_attackButton.GetComponentInChildren<UILabel>().text = "攻击";
        }

        // Only buttons active in the hierarchy count, so on the user's own base (m_otherObj
        // hidden) the list is empty and none are moved. The order is fixed: mail, collect, scout,
        // attack.
        List<UIButton> tButList = new List<UIButton>();

        if (m_mailButton.gameObject.activeInHierarchy)
        {
            tButList.Add(m_mailButton);
        }

        if (m_collectButton.gameObject.activeInHierarchy)
        {
            tButList.Add(m_collectButton);
        }

        if (m_scoutButton.gameObject.activeInHierarchy)
        {
            tButList.Add(m_scoutButton);
        }

        if (m_attackButton.gameObject.activeInHierarchy)
        {

            tButList.Add(m_attackButton);
        }

        // The layout centres the row of buttons: one button sits at 0, two at ±70, three at -140,
        // 0 and 140, and four at -210, -70, 70 and 210.
        if (tButList.Count == 1)
        {
            tButList[0].transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (tButList.Count == 2)
        {

            tButList[0].transform.localPosition = new Vector3(-70, 0, 0);

            tButList[1].transform.localPosition = new Vector3(70, 0, 0);

        }
        else if (tButList.Count == 3)
        {
            tButList[0].transform.localPosition = new Vector3(-140, 0, 0);

            tButList[1].transform.localPosition = new Vector3(0, 0, 0);

            tButList[2].transform.localPosition = new Vector3(KXSpacing, 0, 0);
        }
        else if (tButList.Count == 4)
        {
            tButList[0].transform.localPosition = new Vector3(-210, 0, 0);

            tButList[1].transform.localPosition = new Vector3(-70, 0, 0);

            tButList[2].transform.localPosition = new Vector3(70, 0, 0);

            tButList[3].transform.localPosition = new Vector3(210, 0, 0);
        }

    }

    public void Show(MapObjInfo mapObjInfo) 
    {

        mMapObjInfo = mapObjInfo;

        gameObject.SetActive(true);

        if (mStarted == true)
        {
            UpdateContent();
        }
    }

    public void Close() 
    {

        gameObject.SetActive(false);
    }


    private void OnCloseButtonClick(GameObject button) 
    {

        Close();
    }

    private void OnAttackButtonClick(GameObject button)
    {
        if (_isAttack)
        {
            // status 2 blocks the attack and shows a notice instead; on success the attack screen
            // opens and the popup hides.
            if (mMapObjInfo.status != 2)
            {
                MenuUIControl.Instance.ShowArmyAttackPVPUI(mapObjInfo);
                NGUITools.SetActive(gameObject, false);
            }
            else
            {
                CommonUIManager.Instance.m_messageTip.Show("提示", "对方已经开启免战，不可攻击对方基地。");
            }
        }
        else 
        {
            // The garrison screen opens on its first tab while the popup stays open.
            MenuUIControl.Instance.ShowArmyGarrisonPVPUI(mapObjInfo,TabType.Tab1);
        }

    }

    /// <summary>
    /// click collect button
    /// </summary>
    /// <param name="button"></param>
    private void OnCollectButtonClick(GameObject button) 
    {

        // The popup closes, and a notice that the feature is not yet open is shown.
        Close();

        CommonUIManager.Instance.m_messageTip.Show("提示", "此功能暂未开启,敬请期待!");
    }

    /// <summary>
    /// click enter button
    /// </summary>
    /// <param name="button"></param>
    private void OnEnterButtonClick(GameObject button)
    {
            // Entering the own base switches the whole game state to Base.
            GameControl.GetInstance().SetState(GameState.Base);
    }

    /// <summary>
    /// click scout button
    /// </summary>
    /// <param name="button"></param>
    private void OnScoutButtonClick(GameObject button) 
    {

        // status 2 blocks scouting in the same way it blocks attacking.
        if (mMapObjInfo.status != 2)
        {

            if (User.m_resource.gold.currentValue >= mapObjInfo.consume)
            {
                string tTitle = "提示";

                string tContent = string.Format("花费{0}钻石对该地区进行侦察?", mapObjInfo.consume);
                string tCancel = "取消";
                string tConfirm = "确定";
                CommonUIManager.Instance.m_messageTip.Show(tTitle, tContent, tConfirm, tCancel, true);
                // ScoutTarget runs only if the player confirms; the message tip keeps the callback
                // until it is replaced.
                CommonUIManager.Instance.m_messageTip.onConfirm = ScoutTarget;
            }
            else
            {
                // Without enough gold, the buy-gold tip opens with the cost and the current
                // amount.
                MenuUIControl.Instance.ShowBuyGoldTip(mapObjInfo.consume, User.m_resource.gold.currentValue);
            }
        }

        else
        {
            CommonUIManager.Instance.m_messageTip.Show("提示", "对方已经开启免战，不可侦查对方基地。");
        }
    }

    /// <summary>
    /// scout target from server
    /// </summary>
    private void ScoutTarget() 
    {
        // The cost is deducted locally and clamped to the range 0 to the current amount. For
        // example, gold 50 and cost 80 give 0 rather than a negative value.
        User.m_resource.gold.currentValue= (long)Mathf.Clamp(User.m_resource.gold.currentValue - mapObjInfo.consume, 0, User.m_resource.gold.currentValue);

        // The scout request is sent by the target's baseID.
        PVPMapControl.Instance.InvestigateBase(mapObjInfo.baseID);
    }
	
}
