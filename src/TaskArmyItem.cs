/*
 * Displays one army or garrison queue: the target name, level and coordinates, a state icon, a
 * timer or collection progress, and speed-up or recall buttons. Init picks the layout from the
 * queue type and the task type. While the status is 0, Update refreshes the slider every frame.
 * When the data is null, the row has TaskArmyContent rebuild and then destroys itself.
 */
using UnityEngine;

public class TaskArmyItem : MonoBehaviour
{
	public UISprite m_SpriteFlag;
	public UISprite m_SpriteTarget;
	public UISprite m_SpriteReturn;
	public UISprite m_SpriteGarrison;
	public UILabel m_LabelTargetName;
	public UILabel m_LabelTargetInfo;
	public UILabel m_LabelTimeTitle;
	public UILabel m_LabelTimeValue;
	public UISlider m_UpgradeSlider;
	public UIButton m_ButtonInfo;
	public UIButton m_ButtonSpeedUp;
	public UIButton m_ButtonBack;


	//队列状态
	public enum TaskArmyType
	{
		March = 1, // 行军过去的时候 
		Collect = 2, // 采集
		Exit = 3, // 撤退
		Other = 4
	}

	ArmyQueueData _armyQueueData;
	bool _isStart;
	bool _isUpdateSlider;

	TaskArmyContent _taskArmyContent;
	void Start ()
	{

	}

	public void InitData (TaskArmyContent taskContent, ArmyQueueData armyQueueData)
	{
		_taskArmyContent = taskContent;
		_armyQueueData = armyQueueData;

		Init();

		_isStart = true;
		UIEventListener.Get(m_ButtonInfo.gameObject).onClick = OnButtonInfoClick;
		UIEventListener.Get(m_ButtonSpeedUp.gameObject).onClick = OnButtonSpeedUpClick;
		UIEventListener.Get(m_ButtonBack.gameObject).onClick = OnButtonBackClick;
	}

	/// <summary>
	/// A null entry fills nothing; UpdateSliderTime then removes the row.
	/// </summary>
	void Init ()
	{
		if(_armyQueueData != null) {
			m_LabelTargetName.text = string.Format("{0}", _armyQueueData.targetName);
			m_LabelTargetInfo.text = string.Format("Lv{0} ({1},{2})", _armyQueueData.targetLevel,
			                                       _armyQueueData.posX, _armyQueueData.posY);

			// Type 0 maps March, Collect and Exit to icons 1, 2 and 3. Collect shows the back
			// button instead of speed-up and fills its progress at once, even when the status is
			// not 0.
			if(_armyQueueData.m_QueueType == 0) {
				switch(_armyQueueData.taskArmyType) {
				case TaskArmyType.March:
					SetUIActive(1, true, true);
					m_LabelTimeTitle.text = ResStrData.GetString(ResStr_Index.ST_ARMY_ADWANCETIME);
					// This raw number is replaced by an hours-minutes-seconds string when the
					// status is 0, because UpdateSliderTime then runs in the same call.
					m_LabelTimeValue.text = _armyQueueData.RemainingTime.ToString();
					break;
					
				case TaskArmyType.Collect:
					SetUIActive(2, false, true);
					m_LabelTimeTitle.text = ResStrData.GetString(ResStr_Index.ST_ARMY_GETRES);
					SliderTime();
					break;
					
				case TaskArmyType.Exit:
					SetUIActive(3, true, true);
					m_LabelTimeTitle.text = ResStrData.GetString(ResStr_Index.ST_ARMY_BACKTIME);
					m_LabelTimeValue.text = _armyQueueData.RemainingTime.ToString();
					break;
				}
			}
			else if(_armyQueueData.m_QueueType == 1) { // 驻防队列
				switch(_armyQueueData.taskArmyType) {
				case TaskArmyType.March:
					SetUIActive(1, true, true);
					m_LabelTimeTitle.text = ResStrData.GetString(ResStr_Index.ST_ARMY_ADWANCETIME);
					m_LabelTimeValue.text = _armyQueueData.RemainingTime.ToString();
					break;
					
				// For a garrison, Collect and Exit both show the garrison icon, a back button and
				// a fixed title text, while Other shows the return icon with a timer.
				case TaskArmyType.Collect:
				case TaskArmyType.Exit:
					SetUIActive(4, false, true);
					m_LabelTimeTitle.text = "防御中......";
					break;
					
				case TaskArmyType.Other:
					SetUIActive(3, true, true);
					m_LabelTimeTitle.text = ResStrData.GetString(ResStr_Index.ST_ARMY_BACKTIME);
					m_LabelTimeValue.text = _armyQueueData.RemainingTime.ToString();
					break;
				}
			}

			if(_armyQueueData.status == 0) { // 0正常 1已超时
				_isUpdateSlider = true;
				UpdateSliderTime();
			}
			else {
				_isUpdateSlider = false;
			}
		}

	}

	/// <summary>
	/// The flag selects which one of the four icons is shown, and speedUp shows either the speed-up
	/// button or the back button, never both.
	/// </summary>
	void SetUIActive(int flag, bool speedUp, bool time) {
		NGUITools.SetActive(m_SpriteTarget.gameObject, flag.Equals(1));
		NGUITools.SetActive(m_SpriteFlag.gameObject, flag.Equals(2));
		NGUITools.SetActive(m_SpriteReturn.gameObject, flag.Equals(3));
		NGUITools.SetActive(m_SpriteGarrison.gameObject, flag.Equals(4));
		NGUITools.SetActive(m_ButtonSpeedUp.gameObject, speedUp);
		NGUITools.SetActive(m_ButtonBack.gameObject, !speedUp);
		NGUITools.SetActive(m_LabelTimeTitle.gameObject, time);
		NGUITools.SetActive(m_LabelTimeValue.gameObject, time);
	}

	void Update() {
		UpdateSliderTime();
	}

	void UpdateSliderTime() {
		// The row is hidden first so the parent's rebuild can lay out without it, and is then
		// destroyed.
		if(_armyQueueData == null) {
			NGUITools.SetActive(gameObject, false);
			_taskArmyContent.RefreshUI();
			NGUITools.Destroy(gameObject);
			return;
		}

		if(_isUpdateSlider) {
			SliderTime();
		}
	}

	void SliderTime() {
		float value = 1;
		int time = 0;
		// Progress is the elapsed share; for example, 30 remaining out of a total of 120 gives
		// 0.75.
		value = 1 - _armyQueueData.RemainingTime * 1f / _armyQueueData.totalTime;
		time = _armyQueueData.RemainingTime;
		m_UpgradeSlider.value = value;
		if(_armyQueueData.taskArmyType == TaskArmyType.Collect) {
			// For collection, the label shows that share of maxgive, so 0.75 of 2000 shows
			// 1500/2000, while other types show the remaining time.
			long tempCutCrystal = (long)(_armyQueueData.maxgive * value);
			m_LabelTimeValue.text = string.Format("{0}/{1}", Util.ConvertIntToKMGString(tempCutCrystal),
			                                      Util.ConvertIntToKMGString(_armyQueueData.maxgive));
		}
		else {
			m_LabelTimeValue.text = Util.ConvertIntToHMSString(time);
		}
	}
	
	void OnButtonInfoClick (GameObject gobj) {
		MessageControl.Instance.ShowTaskArmyInfoMessageUI(_armyQueueData);
	}

	void OnButtonSpeedUpClick (GameObject gobj) {
		// The gold cost is the remaining time divided by 60 and rounded up, so 61 gives 2. The
		// confirm callback computes it again from the remaining time at that moment.
		int gold = ConvertUtil.ConvertTimeToGold(_armyQueueData.RemainingTime);
		MessageControl.Instance.m_MessageBoxContent.ShowGoldSpeedUpAutoCheck(gold, OnSpeedUpConfirmCallBack);
	}

	void OnSpeedUpConfirmCallBack () {
		// Only a queue with status 0 can be sped up, and if gold is short a message naming the
		// cost is shown instead of a request.
		if(_armyQueueData.status == 0) { //0正常 1已超时
			int gold = ConvertUtil.ConvertTimeToGold(_armyQueueData.RemainingTime);
			if(User.m_resource.gold.currentValue < gold) {
				MessageControl.Instance.m_MessageBoxContent.ShowGoldNotEnoughMessage(gold);
			}
			else {
				if(_armyQueueData.m_QueueType == 0) {
					NetManager.Instance.TaskArmyNet.RequestTroopsUpdate(_armyQueueData.ququeId, 1, gold);
				}
				else if(_armyQueueData.m_QueueType == 1) {
					NetManager.Instance.TaskArmyNet.RequestUpdateGarrion(_armyQueueData.ququeId, 0, 1, gold);
				}
			}
		}
	}

	void OnButtonBackClick (GameObject gobj) {
		// A normal queue with status 0 asks for confirmation before calling back, while any other
		// status calls it back at once. A garrison is recalled without confirmation.
		if(_armyQueueData.m_QueueType == 0) {
			if(_armyQueueData.status == 0) { //0正常 1已超时
				MessageControl.Instance.m_MessageBoxContent.ShowTankCollectOverMessage(TroopsBack);
			}
			else {
				TroopsBack();
			}
		}
		else if(_armyQueueData.m_QueueType == 1) {
			// 召回驻防军队
			NetManager.Instance.TaskArmyNet.RequestUpdateGarrion(_armyQueueData.ququeId, 0, 2, 0);
		}
	}

	void TroopsBack () {
		NetManager.Instance.TaskArmyNet.RequestTroopsUpdate(_armyQueueData.ququeId, 2);
	}
}
