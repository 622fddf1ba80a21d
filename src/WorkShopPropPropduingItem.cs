/*
 * One row in the in-progress list, showing a queue entry's icon, name × count and either a
 * countdown slider or a waiting label. Each frame it redraws the slider from the entry's remaining
 * and total time. When the entry reference is null it asks the owning content to rebuild the list.
 * Cancel and speed-up first open a confirmation dialog; once confirmed, the owning content sends
 * the request.
 */
using UnityEngine;

public class WorkShopPropPropduingItem : MonoBehaviour 
{
    public UISprite m_Icon;

    public UILabel m_NameLabel;

    public UISlider m_UpgradeSlider;

    public UILabel m_UpgradeSliderTimeLabel;

    public UILabel m_LabelWait;

    public UIButton m_CancelButton;

    public UIButton m_SpeedUpButton;

    /// <summary>
    /// True only for producing entries. Update redraws the slider only while it is set.
    /// </summary>
    private bool _isUpdateSlider;

    /// <summary>
    /// The same object as in the shared queue list, so time changes made by UpdateTechQueueTime
    /// show here without rebinding.
    /// </summary>
    public WorkShopPropQueueData _propQueueData;

    private WorkShopProduingContent _productingContent;

    // Use this for initialization
    void Start ()
    {
	}

    void Update()
    {
        UpdateSliderTime();
    }

    public void InitData(WorkShopProduingContent productingContent, WorkShopPropQueueData creatingQueueData)
    {
        _productingContent = productingContent;
        _propQueueData = creatingQueueData;
        UIEventListener.Get(m_CancelButton.gameObject).onClick = OnCancelButtonClick;
        UIEventListener.Get(m_SpeedUpButton.gameObject).onClick = OnSpeedUpButtonClick;
        Init();
    }

    private void Init()
    {
        NGUIAltasManager.Instance.SetSprite(ref m_Icon, NGUIAltasManager.IconType.Prop, _propQueueData.PropTemplateInfo.iconId.ToString());
        // The name is shown as "name*count", for example a prop ordered 5 times shows its name
        // followed by "*5".
        m_NameLabel.text = string.Format("{0}*{1}",_propQueueData.PropTemplateInfo.name,_propQueueData.m_Count);


        if (_propQueueData.m_Status == 0)
        {
            _isUpdateSlider = true;
            SetLabelTimeActive(true);
            UpdateSliderTime();
            NGUITools.SetActive(m_SpeedUpButton.gameObject, true);
        }
        else if (_propQueueData.m_Status == 1)
        {
            _isUpdateSlider = false;
            SetLabelTimeActive(false);
            m_LabelWait.text =  "等待中";
            NGUITools.SetActive(m_SpeedUpButton.gameObject, false);
        }
        else
        {
            _isUpdateSlider = false;
        }
    }

    private void SetLabelTimeActive(bool time)
    {
        NGUITools.SetActive(m_UpgradeSliderTimeLabel.gameObject, time);
        // The countdown and the wait label are mutually exclusive.
        NGUITools.SetActive(m_LabelWait.gameObject, !time);
    }

    /// <summary>
    /// 取消道具制作
    /// </summary>
    /// <param name="gobj"></param>
    private void OnCancelButtonClick(GameObject gobj)
    {
        MessageControl.Instance.m_MessageBoxContent.ShowBuildCancel(OnCancelConfirm);
    }

    private void OnCancelConfirm()
    {
        _productingContent.NetProduceCancel(_propQueueData.m_BuildInstId, _propQueueData.m_QueueId);
    }

    /// <summary>
    /// 提升速度
    /// </summary>
    /// <param name="gobj"></param>
    private void OnSpeedUpButtonClick(GameObject gobj)
    {
        // The gold price is computed from the remaining time when the button is clicked.
        int gold = ConvertUtil.ConvertTimeToGold(_propQueueData.m_RemainingTime);
        MessageControl.Instance.m_MessageBoxContent.ShowGoldSpeedUpAutoCheck(gold, OnSpeedUpMessageCallBack);
    }

    private void OnSpeedUpMessageCallBack()
    {
        // The status is checked again on confirm because the entry may have finished while the
        // dialog was open. The price is recalculated from the time left now.
        if (_propQueueData != null && _propQueueData.m_Status == 0)
        {
            int gold = ConvertUtil.ConvertTimeToGold(_propQueueData.m_RemainingTime);
            // The player's gold must be strictly greater than the price. Holding exactly the price
            // shows the not-enough message.
            if (User.m_resource.gold.currentValue > gold)
            {
                _productingContent.NetProduceFinish(_productingContent._workShopUI._building.m_data.m_instanceId, _propQueueData.m_QueueId, gold);
            }
            else
            {
                MessageControl.Instance.m_MessageBoxContent.ShowGoldNotEnoughMessage(gold);
            }
        }
    }

    private void UpdateSliderTime()
    {
        if (_propQueueData == null)
        {
            _isUpdateSlider = false;
            // The owning content rebuilds every row.
            _productingContent.RefreshUI();
            return;
        }

        if (_isUpdateSlider)
        {
            SliderTime();
        }
    }

    private void SliderTime()
    {
        float sliderValue = 1;
        int remainningTime = 0;

        // The fraction of the order already done. For example, 30 left of 120 total gives 1 − 0.25
        // = 0.75.
        sliderValue = 1 - ((float)_propQueueData.m_RemainingTime / (float)_propQueueData.m_TotalTime);
        remainningTime = _propQueueData.m_RemainingTime;

        m_UpgradeSlider.value = sliderValue;
        m_UpgradeSliderTimeLabel.text = Util.ConvertIntToHMSString(remainningTime);
    }
}
