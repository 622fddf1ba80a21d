/*
 * Popup showing a task's text, progress and reward list. InitData shows the panel, fills it, and
 * makes a click anywhere on it close the panel. Each fill destroys the previous reward rows and
 * adds one RewardItem per entry in the task's reward data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务奖励 
/// </summary>
public class TaskRewardMessageUI : MonoBehaviour
{
	public RewardItem m_RewardItemPrefab;

	public UILabel m_UITitle;
	public UILabel m_TaskInfo;
	public UILabel m_TaskProgress;

	public UITable m_TaskTable;
	public UITable m_RewardTable;
	public UIScrollView m_ScrollView;
	
	private TaskStatusData _taskStatusData;

	private List<RewardItem> _rewardItemList;

	private bool _isStart;
	// Use this for initialization
	void Start()
	{

	}

	public void InitData(TaskStatusData data)
	{
		NGUITools.SetActive(this.gameObject, true);

		_taskStatusData = data;
		Init();

		_isStart = true;

		UIEventListener.Get(this.gameObject).onClick = OnCloseUI;
	}

	private void Init()
	{
		m_UITitle.text = "任务奖励";
		m_TaskInfo.text = _taskStatusData.m_TaskBaseData.m_Content;

		// Unfinished tasks show either a not-finished text or the count over the target, depending
		// on m_ProgressShow. Finished and claimed tasks show fixed texts, and other status values
		// leave the previous text in place.
		switch (_taskStatusData.m_Status)
		{
			//0未完成  1已完成  2奖励已领取
			case 0:
				string content = string.Empty;
				switch (_taskStatusData.m_TaskBaseData.m_ProgressShow)
				{
					case 0:
						content = "进度：未完成";
						break;
					case 1:
						content = string.Format("进度：{0}/{1}", _taskStatusData.m_Count, _taskStatusData.m_TaskBaseData.m_FinishCount);
						break;
					case 2:
						content = string.Format("进度：{0}/{1}", _taskStatusData.m_Count, _taskStatusData.m_TaskBaseData.m_FinishCount);
						break;
				}
				m_TaskProgress.text = content;
				break;
			case 1:
				m_TaskProgress.text = "进度：已完成";
				break;
			case 2:
				m_TaskProgress.text = "进度：已领取奖励";
				break;
		}

		ClearItem();

		TaskRewardBaseData baseData = BuildBaseDataUtil.Inst.m_TaskBaseDataUtil.GetTaskRewardDataById(_taskStatusData.m_TaskBaseData.m_RewardId);
		for (int i = 0; i < baseData.m_RewardList.Count; i++)
		{
			GameObject go = NGUITools.AddChild(m_RewardTable.gameObject, m_RewardItemPrefab.gameObject);
			RewardItem rewardItem = go.GetComponent<RewardItem>();
			rewardItem.InitData(baseData.m_RewardList[i]);

			_rewardItemList.Add(rewardItem);
		}

		m_TaskTable.onReposition = OnTableReposition;

		// Lays the rewards out immediately rather than on the next update.
		m_RewardTable.Reposition();
	}

	private void OnTableReposition()
	{
	}

	private void ClearItem()
	{
		// The list is created on first use, so the first call has nothing to destroy.
		if (_rewardItemList == null)
		{
			_rewardItemList = new List<RewardItem>();
			return;
		}

		for (int i = 0; i < _rewardItemList.Count; i++)
		{
			if (_rewardItemList[i] != null)
			{
				NGUITools.Destroy(_rewardItemList[i].gameObject);
			}
		}

		_rewardItemList.Clear();
	}

	private void OnCloseUI(GameObject gobj)
	{
		CloseUI();
	}

	public void CloseUI()
	{
		// Only hides the panel; the reward rows stay until the next Init clears them.
		NGUITools.SetActive(this.gameObject, false);
	}
}
