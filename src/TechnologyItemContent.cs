/*
 * Shows one technology row and turns its button clicks into requests on the owning list. InitData
 * stores the owner and the level data, draws the row and wires the four buttons; RefreshUI redraws
 * only after that has happened. Init looks up this technology's queue entry and picks a layout:
 * locked by research centre level, ready to upgrade, running, or waiting. While running, Update
 * moves the progress bar and countdown every frame from the queue entry's remaining time. Cost and
 * time checks read TechBaseData, which holds the next level's data.
 */
using UnityEngine;
/// <summary>
/// 科技条目显示
/// </summary>
public class TechnologyItemContent : MonoBehaviour
{
    public UISprite m_TechIcon;

    public UILabel m_TechName;
    public UILabel m_RemainingTime;
    public UILabel m_LabelWait;

    public UISlider m_ProgressSlider;

    public UILabel m_LabelLimit;

    public UIButton m_ButtonCancel;
    public UIButton m_ButtonSpeedUp;
    public UIButton m_ButtonInfo;
    public UIButton m_ButtonBuild;

    private UserTechLevelData _userTechLevelData;
    private UserTechQueueData _userTechQueueData;

    private TechnologyContent _technologyContent;

    private bool _isStart;
    private bool _isUpdateSlider;

    void Start()
    {

    }

    void Update()
    {
        UpdateSliderTime();
    }

    public void InitData(TechnologyContent technologyContent, UserTechLevelData userTechLevelData)
    {
        _technologyContent = technologyContent;
        _userTechLevelData = userTechLevelData;

        Init();

        UIEventListener.Get(m_ButtonBuild.gameObject).onClick = OnBuildButtonClick;  //升级按钮
        UIEventListener.Get(m_ButtonInfo.gameObject).onClick = OnInfoButtonClick;  //信息按钮
        UIEventListener.Get(m_ButtonCancel.gameObject).onClick = OnCancelButtonClick;  //取消按钮
        UIEventListener.Get(m_ButtonSpeedUp.gameObject).onClick = OnSpeedUpButtonClick;  //加速按钮

        _isStart = true;
    }

    public void RefreshUI()
    {
        if (gameObject.activeSelf && _isStart)
        {
            Init();
        }
    }

    private void Init()
    {
        // Re-read on each redraw, since the queue list gains and loses entries as network
        // responses arrive.
        _userTechQueueData = User.m_userTechnologyData.GetUserTechQueueData(_userTechLevelData.eType);
        TechnologyBaseData baseData = _userTechLevelData.TechBaseData;
        Building centerBuilding = City.s_instance.GetBuilding(BUILDING_TYPE.SCIENCE_SCHOOL);
        if (baseData != null)
        {
            NGUIAltasManager.Instance.SetSprite(ref m_TechIcon, NGUIAltasManager.IconType.Technology, baseData.m_IconId);
			
		    if (_userTechQueueData == null)
			{
				m_TechName.text = string.Format("{0} (等级.{1})", baseData.m_TName,_userTechLevelData.Level.ToString());
				
				bool btnBuildState = true;
				//科研中心等级满足要求
				if (baseData.m_CenterLevel <= centerBuilding.m_data.m_level)
				{
					// Ready layout: info, build, progress bar and time label visible, with no
					// cancel or speed-up button.
					ButtonActive(false, false, true, true, true, true);
					m_ProgressSlider.value = 0f;
                    // Build stays disabled when resources, reputation or centre level fail the
                    // check, and also when the technology is already at its top level.
                    btnBuildState = Util.CanBuild(baseData.m_CenterLevel, baseData.m_Reputation,
                        baseData.m_NeedIron, baseData.m_NeedOil, baseData.m_NeedLead, baseData.m_NeedTitanium, baseData.m_NeedCrystal
                        , centerBuilding.m_data.m_level);
					if (_userTechLevelData.m_IsMaxLevel)
					{
						btnBuildState = false;
					}
					// With nothing queued, the time label shows the full upgrade time divided by
					// the normalising speed constant and rounded up.
					int buildTime = Mathf.CeilToInt(baseData.m_UpgradeTime / UITools.NORMALIZE_TECHSPEED);
					m_RemainingTime.text = Util.ConvertIntToHMSString(buildTime);
					_isUpdateSlider = false;
				}
				else
				{
					// Locked layout: the slider is off, so the limit label takes its place and
					// shows the required centre level.
					ButtonActive(false, false, true, true, false, true);
					m_LabelLimit.text = string.Format("需要{0}级科研中心", baseData.m_CenterLevel);
					btnBuildState = false;
				}
				
				m_ButtonBuild.isEnabled = btnBuildState;
			}
			else
			{
				int currentLevel = _userTechLevelData.Level;
				m_TechName.text = string.Format("{0} 等级.{1}[31F805]→等级.{2}", baseData.m_TName, currentLevel, currentLevel + 1);
				// Status 0 is a running upgrade: progress and countdown are drawn at once and then
				// kept moving by Update.
				if (_userTechQueueData.Status == 0)
				{
					_isUpdateSlider = true;
					UpdateSliderTime();
					ButtonActive(true, true, false, false, true, true);
				}
				else if (_userTechQueueData.Status == 1)
				{
					// Status 1 is a queued entry: an empty bar, only the cancel button, and the
					// wait label in place of the time.
					m_ProgressSlider.value = 0f;
					_isUpdateSlider = false;
					m_LabelWait.text = "等待中";
					ButtonActive(true, false, false, false, true, false);
				}
			}
		}
    }

    private void UpdateSliderTime()
    {
        // The locked branch of Init leaves the flag as it was, so this check keeps a stale flag
        // from reaching SliderTime when there is no queue entry.
        if (_userTechQueueData == null && _isUpdateSlider)
        {
            _isUpdateSlider = false;
        }
        if (_isUpdateSlider)
        {
            SliderTime();
        }
    }

    private void SliderTime()
    {
        float result = 1f;
        int remaintime = 0;
        // Fraction done is one minus remaining over total; for example, 30 left of 120 gives 1 -
        // 0.25 = 0.75.
        result = 1 - ((_userTechQueueData.RemainingTime * 1.0f) / _userTechQueueData.m_TotalTime);
        remaintime = _userTechQueueData.RemainingTime;
        m_ProgressSlider.value = result;
        m_RemainingTime.text = Util.ConvertIntToHMSString(remaintime);
    }

    private void OnBuildButtonClick(GameObject gobj)
    {
        _technologyContent.SendTechUpgrade(_userTechLevelData.eType);
    }

    private void OnInfoButtonClick(GameObject gobj)
    {
        MessageControl.Instance.ShowTechInfoMessageUI(_userTechLevelData.TechBaseData,_technologyContent._TechnologyUI._building);
    }

    private void OnCancelButtonClick(GameObject gobj)
    {
        MessageControl.Instance.m_MessageBoxContent.ShowBuildCancel(OnCancelConfirm);
    }

    private void OnCancelConfirm()
    {
        _technologyContent.SendTechCancel(_userTechLevelData.eType);
    }

    void OnSpeedUpButtonClick(GameObject gobj)
    {
        // The cost shown in the dialog is taken from the remaining time at the moment of the
        // click.
        int gold = ConvertUtil.ConvertTimeToGold(_userTechQueueData.RemainingTime);
        MessageControl.Instance.m_MessageBoxContent.ShowGoldSpeedUpAutoCheck(gold, OnSpeedUpMessageCallBack); ;
    }

    private void OnSpeedUpMessageCallBack()
    {
        // Checked again after the dialog closes because the row may no longer have a running
        // entry, and the cost is recomputed from the time left now.
        if (_userTechQueueData != null && _userTechQueueData.Status == 0)
        {
            int gold = ConvertUtil.ConvertTimeToGold(_userTechQueueData.RemainingTime);
            // Gold must exceed the cost strictly: with 100 gold and a cost of 100 the not-enough
            // message is shown instead.
            if (User.m_resource.gold.currentValue > gold)
            {
                _technologyContent.SendTechFinish(_userTechLevelData.eType, gold);
            }
            else
            {
                MessageControl.Instance.m_MessageBoxContent.ShowGoldNotEnoughMessage(gold);
            }
        }
    }
    /// <summary>
    /// 按钮显示开关
    /// </summary>
    /// <param name="cancel">取消按钮</param>
    /// <param name="speedup">加速按钮</param>
    /// <param name="info">信息按钮</param>
    /// <param name="build">建造按钮</param>
    /// <param name="slider">进度条</param>
    ///  <param name="time">剩余时间</param>
    private void ButtonActive(bool cancel, bool speedup, bool info, bool build, bool slider, bool time)
    {
        // Each flag shows or hides one control; the limit label is always the opposite of the
        // slider, and the wait label the opposite of the time label.
        NGUITools.SetActive(m_ButtonCancel.gameObject, cancel);
        NGUITools.SetActive(m_ButtonSpeedUp.gameObject, speedup);
        NGUITools.SetActive(m_ButtonInfo.gameObject, info);
        NGUITools.SetActive(m_ButtonBuild.gameObject, build);
        NGUITools.SetActive(m_ProgressSlider.gameObject, slider);
        NGUITools.SetActive(m_LabelLimit.gameObject, !slider);
        NGUITools.SetActive(m_RemainingTime.gameObject, time);
        NGUITools.SetActive(m_LabelWait.gameObject, !time);
    }
}
