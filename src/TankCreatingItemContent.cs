/*
 * One row of the production queue: shows a queued tank batch's name, count, icon and a countdown
 * bar, and offers cancel and gold speed-up. InitData binds the row to a queue entry and wires the
 * buttons; Update then redraws the countdown each frame and destroys the row when the time hits
 * zero. Both buttons open a confirmation box first and only report to the owner through
 * onCancelClick and onSpeedUpClick once the player confirms.
 */
using UnityEngine;

public class TankCreatingItemContent : MonoBehaviour
{
	public delegate void StringDelegate(string args0, string args1);

	public delegate void ThirdArgsDelegate(string args0, string args1, int args2);

	public UISprite m_Icon;

	public UILabel m_NameLabel;

	public UISlider m_UpgradeSlider;

	public UILabel m_UpgradeSliderTimeLabel;

	public UILabel m_WaitLabel;

	public UIButton m_CancelButton;

	public UIButton m_SpeedUpButton;

	/// <summary>
	/// Set true by Init; the per-frame countdown runs only while this is set and an entry is bound.
	/// </summary>
	private bool _isUpdateSlider;

	/// <summary>
	/// Queue entry shown by this row; the countdown reads its remaining and total times live.
	/// </summary>
	public TankCreatingQueueData _tankCreatingQueueData;

	public StringDelegate onCancelClick;

	public ThirdArgsDelegate onSpeedUpClick;

	private void Start()
	{
	}

	private void Update()
	{
		UpdateSliderTime();
	}

	public void InitData(TankCreatingQueueData creatingQueueData)
	{
		_tankCreatingQueueData = creatingQueueData;
		UIEventListener uIEventListener = UIEventListener.Get(m_CancelButton.gameObject);
		uIEventListener.onClick = OnCancelButtonClick;
		uIEventListener = UIEventListener.Get(m_SpeedUpButton.gameObject);
		uIEventListener.onClick = OnSpeedUpButtonClick;
		Init();
	}

	/// <summary>
	/// Status picks the buttons: 0 enables cancel and speed-up with the countdown, 1 enables only
	/// cancel and shows the waiting label instead of the time, any other value disables both.
	/// </summary>
	private void Init()
	{
		m_NameLabel.text = $"{_tankCreatingQueueData.TankPropertyInfo.TankName}*{_tankCreatingQueueData.Count}";
		// Icon comes from the tank atlas by the tank's icon id.
		NGUIAltasManager.Instance.SetSprite(ref m_Icon, NGUIAltasManager.IconType.Tank, _tankCreatingQueueData.TankPropertyInfo.m_IconId);
		_isUpdateSlider = true;
		// Drawn at once so the bar is right before the first Update.
		UpdateSliderTime();
		if (_tankCreatingQueueData.Status == 0)
		{
			SetStateButton(cancel: true, speed: true, wait: false);
		}
		else if (_tankCreatingQueueData.Status == 1)
		{
			SetStateButton(cancel: true, speed: false, wait: true);
			m_WaitLabel.text = "等待中";
		}
		else
		{
			SetStateButton(cancel: false, speed: false, wait: false);
		}
	}

	private void SetStateButton(bool cancel, bool speed, bool wait)
	{
		m_CancelButton.isEnabled = cancel;
		m_SpeedUpButton.isEnabled = speed;
		NGUITools.SetActive(m_WaitLabel.gameObject, wait);
		// The waiting label and the time label are never shown together.
		NGUITools.SetActive(m_UpgradeSliderTimeLabel.gameObject, !wait);
	}

	private void OnCancelButtonClick(GameObject gobj)
	{
		MessageControl.Instance.m_MessageBoxContent.ShowBuildCancel(OnCancelConfirm);
	}

	private void OnCancelConfirm()
	{
		if (onCancelClick != null)
		{
			onCancelClick(_tankCreatingQueueData.BuildingInstId, _tankCreatingQueueData.QueueInstId);
		}
	}

	/// <summary>
	/// The gold cost shown in the confirmation is taken from the remaining time when the button is
	/// pressed.
	/// </summary>
	private void OnSpeedUpButtonClick(GameObject gobj)
	{
		int gold = ConvertUtil.ConvertTimeToGold(_tankCreatingQueueData.RemainingTime);
		MessageControl.Instance.m_MessageBoxContent.ShowGoldSpeedUpAutoCheck(gold, OnSpeedUpMessageCallBack);
	}

	private void OnSpeedUpMessageCallBack()
	{
		// Rechecked after confirmation, since the entry may have left the running state while the
		// box was open.
		if (_tankCreatingQueueData != null && _tankCreatingQueueData.Status == 0)
		{
			// Recomputed because time passed while the box was open, so the charge matches the
			// time left now.
			int gold = ConvertUtil.ConvertTimeToGold(_tankCreatingQueueData.RemainingTime);
			// Strictly greater: gold exactly equal to the cost still shows the not-enough message.
			if (User.m_resource.gold.currentValue > gold)
			{
				if (onSpeedUpClick != null)
				{
					onSpeedUpClick(_tankCreatingQueueData.BuildingInstId, _tankCreatingQueueData.QueueInstId, gold);
				}
			}
			else
			{
				MessageControl.Instance.m_MessageBoxContent.ShowGoldNotEnoughMessage(gold);
			}
		}
	}

	private void UpdateSliderTime()
	{
		if (_tankCreatingQueueData == null)
		{
			_isUpdateSlider = false;
		}
		else if (_isUpdateSlider)
		{
			SliderTime();
		}
	}

	private void SliderTime()
	{
		float fill = 1f;
		int remaining = 0;
		// Fill is the elapsed share; with total 600 and 150 remaining it is 1 - 0.25 = 0.75.
		fill = 1f - (float)_tankCreatingQueueData.RemainingTime / (float)_tankCreatingQueueData.TotalTime;
		remaining = _tankCreatingQueueData.RemainingTime;
		m_UpgradeSlider.value = fill;
		m_UpgradeSliderTimeLabel.text = Util.ConvertIntToHMSString(remaining);
		if (remaining == 0)
		{
			// A finished row removes itself; the owner's list skips it by Unity's null check on
			// destroyed objects.
			NGUITools.Destroy(base.gameObject);
		}
	}
}
