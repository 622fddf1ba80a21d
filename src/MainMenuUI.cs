/*
 * Drives the main-screen HUD and a battle-power breakdown panel. Start wires every click handler,
 * builds the ordered list of right-hand queue buttons, closes the right panel and fills the
 * one-time labels. From then on, LateUpdate re-reads the static User data each frame to update
 * resource bars, queue badges and timers, and the march and garrison status buttons. PowerUPUI
 * registers itself as a static instance in Awake, creates one PowerItemUI row per entry, and on
 * OpenUI fills each row with a ratio and averages all rows into an overall bar. ResUI maps a 0–1
 * value into a sub-range of its bar, and MapObjInfo only carries map object fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuUI : MonoBehaviour
{
    /// <summary>
    /// Local Y of the lowest visible right-hand button. Each button above it adds KYSpacing, so
    /// three visible buttons land at -284, -213 and -142.
    /// </summary>
    private const float KMinYOffset = -284.0f;
    private const float KYSpacing = 71.0f;

    public GameObject m_userObj;
    public UITexture m_userPic;
    public UILabel m_nameLabel;

    public UIProgressBar m_expProgress;
    public UIProgressBar m_energyProgress;
    public PropertyUI m_battlePower;

    public UIButton m_vipButton;

    public GameObject m_resObj;
    public GameObject m_goldObj;
    public UILabel m_goldLabel;

    public ResUI m_crystal;
    public ResUI m_iron;
    public ResUI m_oil;
    public ResUI m_lead;
    public ResUI m_titanium;

    //右侧操作按钮容器
    public FuncButtonUI m_rightOperateButton;
    /// <summary>
    /// Container for the right-hand queue buttons, toggled by m_rightOperateButton. Its
    /// TweenPosition children are animated in UpdateRightOperateActive.
    /// </summary>
    public GameObject m_rightOperateObj;
    public UIButton m_buildSiteButton;
    public FuncButtonUI m_produceTankButton;
    public FuncButtonUI m_buildingButton;
    public FuncButtonUI m_stButton;
    public FuncButtonUI m_producePropsButton;

    public GameObject m_statusChildObj;
    public FuncButtonUI m_marchButton;
    public FuncButtonUI m_attackedButton;
    public FuncButtonUI m_garrisonButton;
    /// <summary>
    /// UITable on m_statusChildObj, cached in Start so LateUpdate can set repositionNow when the
    /// march or garrison button appears.
    /// </summary>
    UITable _statusChildObj;

    public UIButton m_shopButton;

    public UIButton m_arrowButton;
    public GameObject m_arrowChildObj;
    public UIButton m_loginRewardButton;
    public UIButton m_activityButton;
    public UIButton m_lotteryButton;
    public UIButton m_dailyButton;
    public ActivityUI m_activityUI;

    /// <summary>
    /// Order matters: UpdateOperateList walks this list from the end, so the props button sits
    /// lowest and the build-site button highest.
    /// </summary>
    List<GameObject> m_rightButtonList;

    /// <summary>
    /// Records whether the tank button was last shown, so its visibility and layout change only on
    /// a transition. The other queue buttons read activeSelf instead.
    /// </summary>
    private bool _produceTankActive = false;
    private bool _stButtonActive = false;
    private bool _producePropsActive = false;
    private bool _buildingButtonActive = false;

    /// <summary>
    /// Cleared while the opening tweens run, set again by OnOperateMoveFinish or when the panel
    /// closes.
    /// </summary>
    private bool _rightOperateMoveOver = true;

    // Use this for initialization
    void Start()
    {
        //设置按钮点击回调
        UIEventListener.Get(m_userObj).onClick = OnUserInfoClick;
        UIEventListener.Get(m_resObj).onClick = OnResClick;
        UIEventListener.Get(m_vipButton.gameObject).onClick = OnVipbuttonClick;
        UIEventListener.Get(m_battlePower.gameObject).onClick = OnBattlePowerClick;
        UIEventListener.Get(m_goldObj.gameObject).onClick = OnGoldClick;
        //右侧
        UIEventListener.Get(m_rightOperateButton.gameObject).onClick = OnRightOpeButtonClick;
        UIEventListener.Get(m_buildSiteButton.gameObject).onClick = OnBuildSiteButtonClick;
        UIEventListener.Get(m_produceTankButton.gameObject).onClick = OnProduceTankButtonClick;
        UIEventListener.Get(m_buildingButton.gameObject).onClick = OnBuildingButtonClick;
        UIEventListener.Get(m_stButton.gameObject).onClick = OnSTButtonClick;
        UIEventListener.Get(m_producePropsButton.gameObject).onClick = OnProducePropsButtonClick;

        UIEventListener.Get(m_loginRewardButton.gameObject).onClick = OnLoginRewardButtonClick;
        UIEventListener.Get(m_activityButton.gameObject).onClick = OnActivityButtonClick;
        UIEventListener.Get(m_lotteryButton.gameObject).onClick = OnLotteryButtonClick;
        UIEventListener.Get(m_dailyButton.gameObject).onClick = OnDailyButtonClick;

        // The list is filled in a fixed order because that order sets the vertical stacking in
        // UpdateOperateList.
        m_rightButtonList = new List<GameObject>();
        m_rightButtonList.Add(m_buildSiteButton.gameObject);
        m_rightButtonList.Add(m_produceTankButton.gameObject);
        m_rightButtonList.Add(m_buildingButton.gameObject);
        m_rightButtonList.Add(m_stButton.gameObject);
        m_rightButtonList.Add(m_producePropsButton.gameObject);

        //左侧
        UIEventListener.Get(m_arrowButton.gameObject).onClick = OnArrowButtonClick;
        UIEventListener.Get(m_shopButton.gameObject).onClick = OnShopButtonClick;
        UIEventListener.Get(m_marchButton.gameObject).onClick = OnMarchButtonClick;
        UIEventListener.Get(m_garrisonButton.gameObject).onClick = OnGarrisonButtonClick;

        _statusChildObj = m_statusChildObj.GetComponent<UITable>();

        // Starts with the right panel closed, which also shows the status column and plays its
        // tweens.
        UpdateRightOperateActive(false);

        //描绘UI
        UpdateContent();
    }

    /// <summary>
    /// Runs every frame after all Update calls, so User data changed earlier in the frame is shown
    /// at once.
    /// </summary>
    void LateUpdate()
    {
        UpdateLeftOperateUI();

        // Battle power is re-read every frame. UpdateContent only sets its title text.
        m_battlePower.m_content.text = Util.ConvertIntToKMGString(User.m_userTankData.m_TankMaxPower);

        // Resources refresh every frame. Name, picture and VIP sprite are set only through
        // UpdateContent, and only Start calls it.
        RefreshContent();
    }

    /// <summary>
    /// One-time fill of the identity labels, followed by a first resource refresh.
    /// </summary>
    void UpdateContent()
    {
        m_nameLabel.text = string.Format("{0} 等级.{1}", User.m_playerInfo.playerName, User.m_playerInfo.level);
        m_userPic.mainTexture = TGImageCache.GetUserImage(User.m_playerInfo.userPic);
        m_battlePower.m_title.text = "战斗力";
        UpdateVip();

        RefreshContent();
    }

    void RefreshContent()
    {
        //经验
        m_expProgress.value = (float)User.m_playerInfo.exp / (float)(UserLevelConfig.Instance.GetLevelExp(User.m_playerInfo.level));

        //金币
        m_goldLabel.text = Util.ConvertIntToKMGString(User.m_resource.gold.currentValue);

        //体力
        m_energyProgress.value = User.m_resource.physical / 20f;

        //水晶
        m_crystal.m_textLabel.text = Util.ConvertIntToKMGString(User.m_resource.crystal.currentValue);
        // Each bar is current over max, cast to float so integer division does not truncate. For
        // example, 500 of 2000 gives 0.25.
        m_crystal.m_progressBar.value = (float)User.m_resource.crystal.currentValue / (float)User.m_resource.crystal.maxVaule;

        //铁
        m_iron.m_textLabel.text = Util.ConvertIntToKMGString(User.m_resource.iron.currentValue);
        m_iron.m_progressBar.value = (float)User.m_resource.iron.currentValue / (float)User.m_resource.iron.maxVaule;

        //油
        m_oil.m_textLabel.text = Util.ConvertIntToKMGString(User.m_resource.oil.currentValue);
        m_oil.m_progressBar.value = (float)User.m_resource.oil.currentValue / (float)User.m_resource.oil.maxVaule;

        //铅
        m_lead.m_textLabel.text = Util.ConvertIntToKMGString(User.m_resource.lead.currentValue);
        m_lead.m_progressBar.value = (float)User.m_resource.lead.currentValue / (float)User.m_resource.lead.maxVaule;

        //钛合金
        m_titanium.m_textLabel.text = Util.ConvertIntToKMGString(User.m_resource.titanium.currentValue);
        m_titanium.m_progressBar.value = (float)User.m_resource.titanium.currentValue / (float)User.m_resource.titanium.maxVaule;
    }

    //更新左侧操作按钮
    void UpdateLeftOperateUI()
    {
        // Count and TotalCount are reused as out values for each queue query. TipCount adds up the
        // badge numbers of all right-hand buttons to produce the badge on the toggle button.
        int Count = 0;
        int TotalCount = 0;
        long TipCount = 0;
        //练兵场
        TankCreatingQueueData data = User.m_userTankData.GetCanProduceCount(out Count, out TotalCount);
        // A TotalCount of 0 means the queue offers nothing, so the button is hidden. Layout is
        // redone only when it was shown before.
        if (TotalCount == 0)
        {
            if (_produceTankActive)
            {
                NGUITools.SetActive(m_produceTankButton.gameObject, false);
                // Re-stacks the visible buttons right after a visibility change, so no gap is left
                // where the hidden button was.
                UpdateOperateList();
                _produceTankActive = false;
            }
        }
        else
        {
            if (!_produceTankActive)
            {
                NGUITools.SetActive(m_produceTankButton.gameObject, true);
                UpdateOperateList();
                _produceTankActive = true;
            }
            // When Count differs from TotalCount, the difference is shown and counted. For
            // example, Count 1 and TotalCount 3 give the title "1/3", a badge of 2 and TipCount
            // +2.
            if (TotalCount == 0 || Count != TotalCount)
            {
                m_produceTankButton.m_titleLabel.text = string.Format("{0}/{1}", Count, TotalCount);
                m_produceTankButton.m_tipObj.SetActive(true);
                m_produceTankButton.m_tipLabel.text = (TotalCount - Count).ToString();
                TipCount += (TotalCount - Count);
            }
            else
            {
                m_produceTankButton.m_tipObj.SetActive(false);
                // With Count equal to TotalCount, the title switches to the remaining time of the
                // queue entry returned by the query.
                m_produceTankButton.m_titleLabel.text = Util.ConvertIntToHMSString(data.RemainingTime);
            }
        }

        //科技院
        UserTechQueueData ut_data = User.m_userTechnologyData.GetCanTechUpgradeCount(out Count, out TotalCount);
        // The science button is hidden every frame while it has no slots, without re-stacking the
        // others.
        if (TotalCount == 0)
        {
            NGUITools.SetActive(m_stButton.gameObject, false);
        }
        else
        {
            // It is re-shown and re-stacked only on the frame it goes from hidden to visible,
            // detected by activeSelf.
            if (!m_stButton.gameObject.activeSelf)
            {
                NGUITools.SetActive(m_stButton.gameObject, true);
                UpdateOperateList();
            }
            if (TotalCount == 0 || Count != TotalCount)
            {
                m_stButton.m_titleLabel.text = string.Format("{0}/{1}", Count, TotalCount);
                m_stButton.m_tipObj.SetActive(true);
                m_stButton.m_tipLabel.text = (TotalCount - Count).ToString();
                TipCount += (TotalCount - Count);
            }
            else
            {
                m_stButton.m_tipObj.SetActive(false);
                m_stButton.m_titleLabel.text = Util.ConvertIntToHMSString(ut_data.RemainingTime);
            }
        }

        //军工厂
        WorkShopPropQueueData wq_data = User.m_userWorkShopData.GetCanProduceCount(out Count, out TotalCount);
        // Same pattern as the science queue, using the workshop data.
        if (TotalCount == 0)
        {
            NGUITools.SetActive(m_producePropsButton.gameObject, false);
        }
        else
        {
            if (!m_producePropsButton.gameObject.activeSelf)
            {
                NGUITools.SetActive(m_producePropsButton.gameObject, true);
                UpdateOperateList();
            }
            if (TotalCount == 0 || Count != TotalCount)
            {
                m_producePropsButton.m_titleLabel.text = string.Format("{0}/{1}", Count, TotalCount);
                m_producePropsButton.m_tipObj.SetActive(true);
                m_producePropsButton.m_tipLabel.text = (TotalCount - Count).ToString();
                TipCount += (TotalCount - Count);
            }
            else
            {
                m_producePropsButton.m_tipObj.SetActive(false);
                // The workshop entry exposes its timer through m_RemainingTime rather than
                // RemainingTime.
                m_producePropsButton.m_titleLabel.text = Util.ConvertIntToHMSString(wq_data.m_RemainingTime);
            }
        }

        // The building title always shows the current and maximum build queue values.
        m_buildingButton.m_titleLabel.text = string.Format("{0}/{1}", User.m_resource.m_buildQueue.currentValue, User.m_resource.m_buildQueue.maxVaule);
        // Free build slots. For example, max 2 and current 1 give a badge of 1. This value is
        // separate from TotalCount.
        long totalCount = User.m_resource.m_buildQueue.maxVaule - User.m_resource.m_buildQueue.currentValue;
        // This branch is the only place the building button is shown. When no slot is free, just
        // its badge is hidden.
        if (totalCount > 0)
        {
            if (!m_buildingButton.gameObject.activeSelf)
            {
                NGUITools.SetActive(m_buildingButton.gameObject, true);
                UpdateOperateList();
            }
            m_buildingButton.m_tipObj.SetActive(true);
            m_buildingButton.m_tipLabel.text = totalCount.ToString();
            TipCount += totalCount;
        }
        else
        {
            m_buildingButton.m_tipObj.SetActive(false);
        }

        //右侧显示
        if (TipCount > 0)
        {
            // The toggle badge carries the summed free slots of every queue button.
            m_rightOperateButton.m_tipObj.SetActive(true);
            m_rightOperateButton.m_tipLabel.text = TipCount.ToString();
        }
        else
        {
            m_rightOperateButton.m_tipObj.SetActive(false);
        }

        //状态列显示

        ArmyQueueData a_data = User.m_userTaskExecuteData.GetMianUIShowData(out Count, out TotalCount);
        // The march button shows only with a nonzero Count and a returned entry. Its timer updates
        // only for status 0, so any other status keeps the last text.
        if (Count != 0 && a_data != null)
        {
            NGUITools.SetActive(m_marchButton.gameObject, true);
            // Asks the table to re-layout on every frame the march button is shown.
            _statusChildObj.repositionNow = true;
            if (a_data.status == 0)
            {
                m_marchButton.m_tipLabel.text = Util.ConvertIntToHMSString(a_data.RemainingTime);
            }
        }
        else
        {
            NGUITools.SetActive(m_marchButton.gameObject, false);
        }

        if (User.m_userTaskExecuteData.m_MyGarrisonCount > 0)
        {
            // Reads activeSelf before SetActive, so a reposition is requested only on the frame
            // the garrison button goes from hidden to shown.
            _statusChildObj.repositionNow = !m_garrisonButton.gameObject.activeSelf;
            NGUITools.SetActive(m_garrisonButton.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_garrisonButton.gameObject, false);
        }

    }

    //管理动态操作界面上浮显示
    void UpdateOperateList()
    {
        // Stacks the right-hand buttons bottom-up from KMinYOffset, giving each visible one the
        // next slot.
        float YOffset = KMinYOffset;
        // Walks backward so the last list entry takes the lowest slot.
        for (int i = m_rightButtonList.Count - 1; i >= 0; i--)
        {
            GameObject tempG = m_rightButtonList[i];
            // activeInHierarchy is false for every button while m_rightOperateObj is inactive, so
            // calls made while the panel is closed move nothing.
            if (tempG.activeInHierarchy)
            {
                tempG.transform.localPosition = new Vector3(0.0f, YOffset, 0.0f);
                // The offset advances only after a visible button, so hidden ones leave no gap.
                // For example, two visible buttons sit at -284 and -213.
                YOffset += KYSpacing;
            }
        }
    }

    void OnUserInfoClick(GameObject Obj)
    {
        UserInfoControl.Instance.ShowUserInfo();
    }

    //显示仓库
    void OnResClick(GameObject obj)
    {
        UserInfoControl.Instance.ShowStorage();
    }

    void OnVipbuttonClick(GameObject obj)
    {
        //显示VIP福利界面
        MenuUIControl.Instance.ShowVip();
    }

    void OnBattlePowerClick(GameObject obj)
    {
        PowerUPUI.s_instance.OpenUI();
    }


    /// <summary>
    /// Toggles the right panel from its current hierarchy state.
    /// </summary>
    void OnRightOpeButtonClick(GameObject obj)
    {
        if (m_rightOperateObj.activeInHierarchy)
        {
            UpdateRightOperateActive(false);
        }
        else
        {
            UpdateRightOperateActive(true);
        }
    }

    /// <summary>
    /// Opening animates the right buttons into stacked slots. Closing parks them at -365, below the
    /// lowest slot. The status column is always set to the opposite of the right panel.
    /// </summary>
    void UpdateRightOperateActive(bool isActive)
    {
        m_rightOperateObj.SetActive(isActive);
        if (isActive)
        {
            //顺序动画
            TweenPosition[] tems = m_rightOperateObj.GetComponentsInChildren<TweenPosition>();
            // GetComponentsInChildren skips inactive objects by default, so hidden queue buttons
            // get no slot and the visible ones pack upward from KMinYOffset.
            float yOffset = KMinYOffset;
            for (int i = tems.Length - 1; i >= 0; i--)
            {
                _rightOperateMoveOver = false;
                tems[i].ResetToBeginning();
                // The finish callback is added only when the list is empty, so repeated openings
                // do not add it again.
                if (tems[i].onFinished.Count == 0)
                {
                    tems[i].onFinished.Add(new EventDelegate(OnOperateMoveFinish));
                }
                tems[i].to = new Vector3(0.0f, yOffset, 0.0f);
                // Each tween restarts from its start value and runs 0.25 s to its slot.
                tems[i].duration = 0.25f;
                tems[i].PlayForward();
                yOffset += KYSpacing;
            }
        }
        else
        {
            _rightOperateMoveOver = true;
            for (int i = 0; i < m_rightOperateObj.transform.childCount; i++)
            {
                // Every child, active or not, is parked at the same Y while the panel is closed.
                m_rightOperateObj.transform.GetChild(i).localPosition = new Vector3(0.0f, -365.0f, 0.0f);
            }

        }

        //状态按钮显示状态
        if (!isActive)
        {
            // Status tweens run only on closing, spaced at twice KYSpacing, so two buttons go to
            // -284 and -142.
            TweenPosition[] Tstatus = m_statusChildObj.GetComponentsInChildren<TweenPosition>();
            float YOffsetStatus = KMinYOffset;
            for (int i = 0; i < Tstatus.Length; i++)
            {
                Tstatus[i].ResetToBeginning();
                Tstatus[i].to = new Vector3(0.0f, YOffsetStatus, 0.0f);
                Tstatus[i].PlayForward();
                YOffsetStatus += 71.0f * 2.0f;
            }
        }
        // The status column shows only while the right panel is closed.
        m_statusChildObj.SetActive(!isActive);

    }

    void OnOperateMoveFinish()
    {
        _rightOperateMoveOver = true;
    }

    #region 左侧操作按钮响应函数
    /// <summary>
    /// Toggles the left drop-down from its current hierarchy state.
    /// </summary>
    void OnArrowButtonClick(GameObject obj)
    {
        if (m_arrowChildObj.activeInHierarchy)
        {
            UpdateLeftOperateActive(false);
        }
        else
        {
            UpdateLeftOperateActive(true);
        }
    }

    void OnMarchButtonClick(GameObject gobj)
    {
        //行军队列
        MenuUIControl.Instance.ShowArmyDefendUI(TabType.Tab2);
    }

    /// <summary>
    /// Opening drops the tweened children downward in 65-unit steps, starting from the last
    /// component found, and plays a scale tween. Closing stacks them at the origin. The arrow
    /// sprites follow the state.
    /// </summary>
    void UpdateLeftOperateActive(bool isActive)
    {
        m_arrowChildObj.SetActive(isActive);
        if (isActive)
        {
            //顺序动画
            TweenPosition[] tems = m_arrowChildObj.GetComponentsInChildren<TweenPosition>();
            float yOffset = -65.0f;
            for (int i = tems.Length - 1; i >= 0; i--)
            {
                tems[i].ResetToBeginning();
                tems[i].to = new Vector3(0.0f, yOffset, 0.0f);
                tems[i].duration = 0.25f;
                tems[i].PlayForward();
                // Offsets run -65, -130, -195, and so on, so the last component found sits nearest
                // the arrow.
                yOffset -= 65.0f;
            }

            // Takes the first TweenScale under m_arrowChildObj, so one must exist there or tscale
            // is null.
            TweenScale tscale = m_arrowChildObj.GetComponentInChildren<TweenScale>();
            tscale.ResetToBeginning();
            tscale.duration = 0.25f;
            tscale.PlayForward();
        }
        else
        {
            //为了使关闭的时候按钮重叠在一起,重置坐标
            for (int i = 0; i < m_arrowChildObj.transform.childCount; i++)
            {
                Transform child = m_arrowChildObj.transform.GetChild(i);
                // Only children with a TweenPosition are reset, which leaves the rest where they
                // are.
                if (child.GetComponent<TweenPosition>())
                {
                    child.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                }
            }
        }
        // The arrow points up while open and down while closed.
        if (isActive)
        {
            m_arrowButton.normalSprite = "ui_main_arrowtop";
            m_arrowButton.hoverSprite = "ui_main_arrowtop";
            m_arrowButton.pressedSprite = "ui_main_arrowtop_click";
            m_arrowButton.disabledSprite = "ui_main_arrowtop";
        }
        else
        {
            m_arrowButton.normalSprite = "ui_main_arrowdown";
            m_arrowButton.hoverSprite = "ui_main_arrowdown";
            m_arrowButton.pressedSprite = "ui_main_arrowdown_click";
            m_arrowButton.disabledSprite = "ui_main_arrowdown";
        }
    }

    void OnShopButtonClick(GameObject obj)
    {
        MenuUIControl.Instance.ShowShop();
    }

    /// <summary>
    /// A build slot can be bought only while the build queue max is below the VIP entry's
    /// buildingNum. Gold is checked locally against 100 before the request, and the result arrives
    /// in OnBuildSiteFinished.
    /// </summary>
    void OnBuildSiteButtonClick(GameObject obj)
    {
        VipInfo info = VipConfig.Instance.GetVipInfoByIndex(User.m_playerInfo.vip);
        if (User.m_resource.m_buildQueue.maxVaule < info.buildingNum)
        {
            if (User.m_resource.gold.currentValue >= 100)
            {
                CommonNetwork.GetInstance().BuyBuildWorker(OnBuildSiteFinished);
            }
            else
            {
                CommonUIManager.Instance.m_messageTip.Show("提示", "钻石不够", "确定");
            }
        }
        else
        {
            // The message names the next VIP level as info.vipIndex + 1.
            CommonUIManager.Instance.m_messageTip.Show("提示", string.Format("需要达到VIP{0}，才能购买下一个建造位！", info.vipIndex + 1), "确定");
        }
    }

    /// <summary>
    /// A res_code of 0 counts as success. Any other value shows the failure message.
    /// </summary>
    void OnBuildSiteFinished(int res_code)
    {
        if (res_code == 0)
        {
            CommonUIManager.Instance.m_messageTip.Show("提示", "购买建筑位成功", "确定");
        }
        else
        {
            CommonUIManager.Instance.m_messageTip.Show("提示", "购买建筑位失败", "确定");
        }
    }

    /// <summary>
    /// Opens the building UI for the tank school on Tab2. The science and factory handlers do the
    /// same for their buildings.
    /// </summary>
    void OnProduceTankButtonClick(GameObject obj)
    {
        //显示练兵场界面
        Building buildingData = City.s_instance.GetBuilding(BUILDING_TYPE.TANK_SCHOOL);
        BuildingUIControl.Instance.InitData(buildingData, TabType.Tab2);
    }

    void OnBuildingButtonClick(GameObject obj)
    {
        //显示建筑界面
        UserInfoControl.Instance.ShowUserBuild();
    }

    void OnSTButtonClick(GameObject obj)
    {
        //显示科学院
        Building buildingData = City.s_instance.GetBuilding(BUILDING_TYPE.SCIENCE_SCHOOL);
        BuildingUIControl.Instance.InitData(buildingData, TabType.Tab2);
    }

    void OnProducePropsButtonClick(GameObject obj)
    {
        Building buildingData = City.s_instance.GetBuilding(BUILDING_TYPE.DEVICE_FACTORY);
        BuildingUIControl.Instance.InitData(buildingData, TabType.Tab2);
    }

    #endregion

    /// <summary>
    /// The sprite name is the prefix plus the VIP number, so VIP 3 gives "ui_main_vip3".
    /// disabledSprite is left unchanged.
    /// </summary>
    void UpdateVip()
    {
        //vip图片更换

        m_vipButton.normalSprite = "ui_main_vip" + User.m_playerInfo.vip;
        m_vipButton.hoverSprite = "ui_main_vip" + User.m_playerInfo.vip;
        m_vipButton.pressedSprite = "ui_main_vip" + User.m_playerInfo.vip;
    }

    //登录奖励
    void OnLoginRewardButtonClick(GameObject obj)
    {
        CommonUIManager.Instance.m_messageTip.Show("提示", "此功能暂未开启,敬请期待!");
    }

    //活动
    void OnActivityButtonClick(GameObject obj)
    {
        m_activityUI.OpenUI();
    }

    //抽奖
    void OnLotteryButtonClick(GameObject obj)
    {
        CommonUIManager.Instance.m_messageTip.Show("提示", "此功能暂未开启,敬请期待!");
    }

    //每日任务
    void OnDailyButtonClick(GameObject obj)
    {
        CommonUIManager.Instance.m_messageTip.Show("提示", "此功能暂未开启,敬请期待!");
    }

    #region 资源按钮点击

    //金币购买
    void OnGoldClick(GameObject obj)
    {
        MenuUIControl.Instance.ToBuyGold();
    }

    void OnGarrisonButtonClick(GameObject gobj)
    {
        //军团驻防
        MenuUIControl.Instance.ShowJuntuanArmyUI();
    }

    #endregion
}

/// <summary>
/// One row of the power panel. InitStr stores str2 as a format template, and SetData fills it and
/// shows the percentage.
/// </summary>
public class PowerItemUI : MonoBehaviour
{
    public UISprite m_Icon;

    public UILabel m_upTitle;

    public UILabel m_downTitle;

    public UILabel m_value;

    public UIProgressBar m_bar;

    /// <summary>
    /// Set in InitStr. OnCllick calls it without a null check, so InitStr must run first.
    /// </summary>
    private VoidDelegate m_callBack;

    public string m_resStr;

    public void InitStr(string str1, string str2, string iconStr, VoidDelegate onClick)
    {
        m_upTitle.text = str1;
        m_resStr = str2;
        m_Icon.spriteName = iconStr;
        m_downTitle.text = str2;
        m_callBack = onClick;
    }

    public void SetData(float percent, string value)
    {
        float percentValue = percent * 100;
        // "{0:F}" prints two decimals, so a percent of 0.4567 becomes "45.67%".
        m_value.text = string.Format("{0:F}", percentValue) + "%";
        m_bar.value = percent;
        // m_resStr is used as a composite format, so the value goes into its {0} placeholder.
        m_downTitle.text = string.Format(m_resStr, value);
    }

    public void OnCllick()
    {
        m_callBack();
    }

    void Start()
    {
    }

    void Update()
    {
    }

}

/// <summary>
/// Battle-power breakdown panel. Awake builds the rows, and OpenUI computes each ratio and passes
/// it through SetItemData, which also recomputes the overall average.
/// </summary>
public class PowerUPUI : MonoBehaviour
{
    /// <summary>
    /// The enum values index m_uis and m_values, so they must match the cases in InitItemStr.
    /// </summary>
    public enum POWER : int
    {
        LEADER = 0,
        SKILL = 1,
        SAT = 2,
        ARMY_QUITLY = 3,
        ARMY_NUMBER = 4,
    }

    /// <summary>
    /// Assigned in Awake. MainMenuUI opens the panel through it.
    /// </summary>
    public static PowerUPUI s_instance;

    public GameObject m_powerItemFab;

    /// <summary>
    /// Number of rows created, and the divisor of the overall average.
    /// </summary>
    public int m_number;

    public UILabel m_title;
    public UILabel m_text;
    public UILabel m_powerText;
    public UIProgressBar m_bar;
    public UIScrollView m_scorll;
    public UILabel m_curProgressLabel;

    private PowerItemUI[] m_uis;

    private Transform m_thisTransfrom;

    /// <summary>
    /// Latest percentage per row. It is allocated on the first OpenUI, so SetItemData needs OpenUI
    /// to have run before it.
    /// </summary>
    private float[] m_values;

    public void OpenUI()
    {
        if (m_values == null)
        {
            m_values = new float[m_number];
        }

        SetData(User.m_userTankData.m_TankMaxPower);

        float progress = 0;
        long powerNum = 0;

        //领军能力百分比
        progress = User.m_playerInfo.commandLevel / (float)User.m_playerInfo.level;
        powerNum = User.m_resource.commandBook;
        SetItemData(POWER.LEADER, progress, "" + powerNum);

        //技能百分比
        progress = User.m_skill.totalLevel / (float)(12 * User.m_playerInfo.level);
        powerNum = User.m_resource.skillBook;
        SetItemData(POWER.SKILL, progress, "" + powerNum);

        //SAT百分比
        int totalSat = User.m_userTechnologyData.GetTankTechTotalLevel();
        // Tech progress measures total tank tech level against 8 per point of prestige. Zero
        // prestige is shown as 0%.
        progress = User.m_resource.prestige != 0 ? totalSat / (8f * User.m_resource.prestige) : 0;
        powerNum = 0;
        SetItemData(POWER.SAT, progress, "" + powerNum);

        //兵强百分比
        float tempPower = User.m_userTankData.m_TankFormationMinPower;
        float allPower = User.m_userTankData.m_TankFactoryCanMaxPower;
        // Formation power over the strongest factory power, with a zero max shown as 0.
        progress = allPower != 0 ? tempPower / allPower : 0;
        TankPropertyInfo tankInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(User.m_userTankData.m_TankFactoryCanMaxPowerTankId);
        string tname = string.Empty;
        if (tankInfo != null)
        {
            tname = tankInfo.TankName;
        }
        SetItemData(POWER.ARMY_QUITLY, progress, tname);

        //兵数百分比
        int allArmyNumName = User.m_userTankData.m_TankMaxPowerArmyCount;

        int levelTroops = UserLevelConfig.Instance.GetLevelTroopsNum(User.m_playerInfo.level);
        int commandTroops = CommandUpgradeConfig.Instance.GetCommandTroopsNum(User.m_playerInfo.commandLevel);
        int rankTroops = RankUpgradeConfig.Instance.GetRankUpgrade(User.m_resource.military).troopsNum;

        // The troop cap is the sum of the three sources times 6. For example, 100 + 50 + 50 gives
        // 1200, and 600 troops give 0.5.
        int nowNum = (levelTroops + commandTroops + rankTroops) * 6;

        if (nowNum != 0)
        {
            progress = allArmyNumName / (float)nowNum;
        }
        else
        {
            progress = 0;
        }
        // Remaining troop room. It turns negative if the army count exceeds the cap.
        powerNum = nowNum - allArmyNumName;
        SetItemData(POWER.ARMY_NUMBER, progress, "" + powerNum);

        // Re-lays the grid after the rows change.
        UIGrid ug = m_thisTransfrom.GetComponent<UIGrid>();
        ug.Reposition();

        // The first child is the panel root. CloseUI hides the same child.
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// The template receives both the raw power and its abbreviated form as {0} and {1}.
    /// </summary>
    public void SetData(long power)
    {
        m_title.text = ResStrData.GetString(ResStr_Index.ST_POWER_UP_TITLE);
        m_text.text = ResStrData.GetString(ResStr_Index.ST_POWER_UP_TEXT_1);
        string str = ResStrData.GetString(ResStr_Index.ST_POWER_UP_TEXT_2);
        string temps = Util.ConvertIntToKMGString(power);
        m_powerText.text = string.Format(str, power, temps);
    }

    /// <summary>
    /// Updates one row, then sets the overall bar to the mean of all stored values. For example,
    /// 0.5, 0.5, 1, 0.2 and 0.3 sum to 2.5, giving 0.5 and "50%". A sum of 0 leaves the bar and
    /// label unchanged.
    /// </summary>
    public void SetItemData(POWER type, float percent, string number)
    {
        int tempndex = (int)type;
        m_uis[tempndex].SetData(percent, number);
        m_values[tempndex] = percent;

        float tempValue = 0;
        for (int i = 0; i < m_number; i++)
        {
            tempValue += m_values[i];
        }

        if (tempValue != 0)
        {
            m_bar.value = tempValue / m_number;
            m_curProgressLabel.text = (int)(m_bar.value * 100.0f) + "%";
        }
        // The SAT row's lower text is hidden once its ratio reaches 1.
        if (type == POWER.SAT && percent >= 1)
        {
            m_uis[tempndex].m_downTitle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The first child of the scroll view is the grid that holds the rows. It is cached before
    /// InitItemStr uses it.
    /// </summary>
    void Awake()
    {
        s_instance = this;

        m_thisTransfrom = m_scorll.transform.GetChild(0);

        InitItemStr();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    //初始化项目
    void InitItemStr()
    {
        m_uis = new PowerItemUI[m_number];
        for (int i = 0; i < m_number; i++)
        {
            // Created at the grid's pose, then parented. Parenting keeps world scale, so
            // localScale is forced back to one.
            GameObject g = Instantiate(m_powerItemFab, m_thisTransfrom.position, m_thisTransfrom.rotation) as GameObject;
            g.transform.parent = m_thisTransfrom;
            g.transform.localScale = Vector3.one;
            m_uis[i] = g.GetComponent<PowerItemUI>();

            // The loop index is cast to the enum. Both army rows share the GotoAmy callback.
            switch ((POWER)i)
            {
                case POWER.LEADER:
                    {
                        string title = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_UP_1);
                        string text = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_DOWN_1);
                        m_uis[i].InitStr(title, text, "4101", GotoLeader);
                    }
                    break;
                case POWER.SKILL:
                    {
                        string title = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_UP_2);
                        string text = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_DOWN_2);
                        m_uis[i].InitStr(title, text, "4102", GotoSkill);
                    }
                    break;
                case POWER.SAT:
                    {
                        string title = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_UP_3);
                        string text = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_DOWN_3);
                        m_uis[i].InitStr(title, text, "4103", GotoSat);
                    }
                    break;
                case POWER.ARMY_QUITLY:
                    {
                        string title = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_UP_4);
                        string text = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_DOWN_4);
                        m_uis[i].InitStr(title, text, "4108", GotoAmy);
                    }
                    break;
                case POWER.ARMY_NUMBER:
                    {
                        string title = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_UP_5);
                        string text = ResStrData.GetString(ResStr_Index.ST_POWER_UP_ITEM_DOWN_5);
                        m_uis[i].InitStr(title, text, "4109", GotoAmy);
                    }
                    break;
            }
        }

        UIGrid ug = m_thisTransfrom.GetComponent<UIGrid>();
        ug.Reposition();
    }

    //去领军界面
    void GotoLeader()
    {
        // Each Goto handler closes this panel before opening its target screen.
        CloseUI();
        UserInfoControl.Instance.ShowUserInfo();
    }

    //去技能界面
    void GotoSkill()
    {
        CloseUI();
        UserInfoControl.Instance.ShowUserSkill();
    }

    //去SAT
    void GotoSat()
    {
        CloseUI();
        Building buildingData = City.s_instance.GetBuilding(BUILDING_TYPE.SCIENCE_SCHOOL);
        BuildingUIControl.Instance.InitData(buildingData, TabType.Tab2);
    }

    //去兵营
    void GotoAmy()
    {
        CloseUI();
        Building buildingData = City.s_instance.GetBuilding(BUILDING_TYPE.TANK_SCHOOL);
        BuildingUIControl.Instance.InitData(buildingData, TabType.Tab2);
    }
}

/// <summary>
/// Maps a 0–1 progress into the bar range 0.07–0.74, so 0.5 gives 0.07 + 0.67 × 0.5 = 0.405.
/// </summary>
public class ResUI : MonoBehaviour
{
    public UILabel m_textLabel;
    public UIProgressBar m_progressBar;

    private const float KStartProgress = 0.07f;
    private const float KEndProgress = 0.74f;

    private float mProgress;

    /// <summary>
    /// Until Start runs, SetProgress only stores the value. Start then applies it once.
    /// </summary>
    private bool mStarted;

    void Start()
    {
        if (!mStarted)
        {
            UpdateContent();
            mStarted = true;
        }
    }

    void UpdateContent()
    {
        m_progressBar.value = KStartProgress + (KEndProgress - KStartProgress) * mProgress;
    }

    public void SetProgress(float progress)
    {
        mProgress = progress;

        if (mStarted)
        {
            UpdateContent();
        }
    }
}

/// <summary>
/// Plain data holder for a map object's id, grid position, type and stats.
/// </summary>
public class MapObjInfo
{
    public int baseID;
    public int x;
    public int y;
    public MapObjType type;
    public int level;
    public int military;
    public string name;
    public int status;
    public int consume;
}
