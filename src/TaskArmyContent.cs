/*
 * Lists the user's army and garrison queues as one table of TaskArmyItem rows, with army queues
 * first. When both are empty it shows an empty panel whose button closes the army UI and opens
 * building info. InitData must run before OnEnable or RefreshUI rebuild anything. Each rebuild
 * destroys the old rows, reads both lists again from User and updates the army UI's task count.
 * Rows call RefreshUI when their data is gone.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 已出队的军队任务界面，恢复任务界面
/// </summary>
public class TaskArmyContent : MonoBehaviour {
	public TaskArmyItem m_TaskArmyItemPrefab;

	public GameObject m_QueueGobj;
	public UIScrollView m_TaskArmyScrollView;
	public UITable m_TaskArmyTable;

	public GameObject m_NoneQueueGobj;
	public UILabel m_LabelNone;
	public UILabel m_LabelButtonGo;
	public UIButton m_ButtonGo;

	List<ArmyQueueData> _armyQueueDataList;
	List<ArmyQueueData> _garrisonQueueDataList;
	List<TaskArmyItem> _taskArmyItemList;

	bool _isStart;

	ArmyUI _armyUI;
	void Start () {

	}

	private void OnEnable() {
		RefreshUI();
	}

	private void OnDisable() {

	}
	
	public void InitData (ArmyUI armyUI) {
		_armyUI = armyUI;
		Init();
		// The first build from InitData leaves the task title count unchanged; only RefreshUI
		// updates it.
		_isStart = true;
		UIEventListener.Get(m_ButtonGo.gameObject).onClick = OnNoneButtonGoClick;
	}

	public void RefreshUI() {
		if(gameObject.activeSelf && _isStart) {
			Init();
			_armyUI.TaskTitleCount();
		}
	}

	void Init() {
		ClearArmyItem();

		_armyQueueDataList = User.m_userTaskExecuteData.ArmyQueueDataList;
		_garrisonQueueDataList = User.m_userTaskExecuteData.GarrisonQueueDataList;
		// A non-empty list in either queue shows the table, and only when both are empty does the
		// empty panel appear.
		if(_armyQueueDataList.Count > 0 || _garrisonQueueDataList.Count > 0) {
			SetQueueActive(true, false);
			_taskArmyItemList = new List<TaskArmyItem>();
			for(int i=0; i<_armyQueueDataList.Count; i++) {
				GameObject tempGameObj = (GameObject)Instantiate(m_TaskArmyItemPrefab.gameObject);
				tempGameObj.transform.parent = m_TaskArmyTable.transform;
				tempGameObj.transform.localPosition = Vector3.zero;
				tempGameObj.transform.localScale = Vector3.one;
				TaskArmyItem tempArmyItem = tempGameObj.GetComponent<TaskArmyItem>();
				tempArmyItem.InitData(this, _armyQueueDataList[i]);
				_taskArmyItemList.Add(tempArmyItem);
			}

			for(int i=0; i<_garrisonQueueDataList.Count; i++) {
				GameObject tempGameObj = (GameObject)Instantiate(m_TaskArmyItemPrefab.gameObject);
				tempGameObj.transform.parent = m_TaskArmyTable.transform;
				tempGameObj.transform.localPosition = Vector3.zero;
				tempGameObj.transform.localScale = Vector3.one;
				TaskArmyItem tempArmyItem = tempGameObj.GetComponent<TaskArmyItem>();
				tempArmyItem.InitData(this, _garrisonQueueDataList[i]);
				_taskArmyItemList.Add(tempArmyItem);
			}

			// Requests a layout of the new rows, and the scroll position is left as it is.
			m_TaskArmyTable.repositionNow = true;
		}
		else {
			// This branch does not recreate the row list, so the list stays cleared by
			// ClearArmyItem, or stays null if no rows were ever built.
			SetQueueActive(false, true);
			m_LabelNone.text = "没有任务";
			m_LabelButtonGo.text = ResStrData.GetString(ResStr_Index.ST_TEXT_DIRECT);
		}
	}

	void OnNoneButtonGoClick (GameObject gobj) {
		_armyUI.CloseUI();
		GameControl.GetInstance().SetState(GameState.BUILDING_INFO);
	}

	void SetQueueActive(bool queue, bool none) {
		NGUITools.SetActive(m_QueueGobj, queue);
		NGUITools.SetActive(m_NoneQueueGobj, none);
	}

	void ClearArmyItem() {
		if(_taskArmyItemList != null) {
			for(int i=0; i<_taskArmyItemList.Count; i++) {
				if(_taskArmyItemList[i] != null) {
					NGUITools.Destroy(_taskArmyItemList[i].gameObject);
				}
			}
			_taskArmyItemList.Clear();
		}
	}
}
