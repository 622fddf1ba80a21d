/*
 * Builds and refreshes one scrolling task list split into role, base-building and resource
 * sections, each headed by a title object in the same table. InitData must run first: it stores
 * the owning TaskUI, fills the rows and hooks the table's reposition callback, and only after that
 * can RefreshUI re-sync the rows with User.m_userTaskData. Rows are pooled in _TaskInfoItemList
 * and matched by task id, so a refresh reuses existing rows, creates missing ones and destroys
 * rows no longer listed. Jump requests from rows are forwarded to the owning TaskUI, and in guide
 * mode the reposition callback points the guide at a specific row.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 类的说明:
/// 任务界面(建筑、角色、资源)
/// </summary>
public class TaskMainContent : MonoBehaviour
{
    #region Public Variables
    public TaskInfoItem m_TaskInfoItemPrefab;
    /// <summary>
    /// Section headers; each section's rows are placed as siblings directly after their header, so
    /// rows land under the right header only when the headers share m_TaskTable as parent.
    /// </summary>
    public GameObject m_RoleTaskItem;
    public GameObject m_BaseTaskItem;
    public GameObject m_ResTaskItem;
    public UILabel m_RoleTitle;
    public UILabel m_BaseTitle;
    public UILabel m_ResTitle;

    public UITable m_TaskTable;
    public UIScrollView m_TaskScrollView;
    #endregion

    #region 私有变量
    /// <summary>
    /// Stays false until InitData has run; RefreshUI does nothing before then.
    /// </summary>
    private bool _isStart = false;
    private TaskUI _taskUI;
    /// <summary>
    /// Pool of rows under the table; later refreshes find them again by m_TaskId.
    /// </summary>
    private List<TaskInfoItem> _TaskInfoItemList = new List<TaskInfoItem>();
    #endregion


    # region EnumType
    #endregion

    #region MonoBehaviour methods
    void Start()
    {

    }
    #endregion


    #region 公有方法
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="taskUI"></param>
    public void InitData(TaskUI taskUI)
    {

        _taskUI = taskUI;
        Init();

        _isStart = true;
    }

    /// <summary>
    /// 刷新ui
    /// </summary>
    public void RefreshUI()
    {
        // Refreshing is skipped while this object is inactive or before InitData, so rows are only
        // rebuilt after _taskUI and the callback are set.
        if (gameObject.activeSelf && _isStart)
        {
            InitTaskUI();
            if (!GuideDataUtil.m_IsGuide)
            {
                // Outside guide mode the reposition callback is dropped, so this and later layouts
                // neither reset the scroll position nor drive the guide; nothing in this class
                // sets it again.
                m_TaskTable.onReposition = null;
            }
            // Makes the NGUI table lay its children out again on its next update, which is needed
            // because rows may have been added, moved or destroyed.
            m_TaskTable.repositionNow = true;
        }
    }
    #endregion


    #region 私有方法



    private void Init()
    {
        m_RoleTitle.text = "角色任务";
        m_BaseTitle.text = "基地建设";
        m_ResTitle.text = "资源任务";

        // Rows are built before the callback and reposition flag are set, so the first layout
        // already covers every task.
        InitTaskUI();
        m_TaskTable.onReposition = OnTableReposition;
        m_TaskTable.repositionNow = true;
    }
    private void OnTableReposition()
    {
        // The scroll view is reset after each layout, once the rows' final positions are known.
        m_TaskScrollView.ResetPosition();
        if (GuideDataUtil.m_IsGuide)
        {
            // Only guide steps with m_Id 22 and 23 are handled: each looks up the row for a fixed
            // task id (6001 or 2001), measures its get button through the city UI camera, hands
            // that rectangle to the guide and completes the step. Doing this after layout makes
            // the rectangle match the row's final place.
            if (GuideDataUtil.Instance._monoData.m_Id == 22)
            {
                TaskInfoItem task = GetTaskInfoInList(6001);
                RectInt guideRectInt = GuideControl.GetRectIntFromGobj(task.m_TaskGet.gameObject, GuideCity.Instance.m_CityUICamera);
                GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, guideRectInt, task.m_TaskGet.gameObject);
                GuideDataUtil.Instance.StepOver();
            }
            else if (GuideDataUtil.Instance._monoData.m_Id == 23)
            {
                TaskInfoItem task = GetTaskInfoInList(2001);
                RectInt guideRectInt = GuideControl.GetRectIntFromGobj(task.m_TaskGet.gameObject, GuideCity.Instance.m_CityUICamera);
                GuideControl.Instance.InitData(GuideDataUtil.Instance._monoData, guideRectInt, task.m_TaskGet.gameObject);
                GuideDataUtil.Instance.StepOver();
            }
        }
    }

    /// <summary>
    /// 初始化主界面
    /// </summary>
    private void InitTaskUI()
    {
        for (int i = 0; i < _TaskInfoItemList.Count; i++)
        {
            // Mark and sweep: every pooled row is marked dead, the three section passes then reuse
            // rows by task id, and the sweep below destroys rows whose m_IsLive is still false.
            _TaskInfoItemList[i].m_IsLive = false;
        }
        List<TaskStatusData> roleTask = User.m_userTaskData.GetTaskListByMainType(UserTaskData.TaskMainType.Role);
        List<TaskStatusData> baseTask = User.m_userTaskData.GetTaskListByMainType(UserTaskData.TaskMainType.Base);
        List<TaskStatusData> resTask = User.m_userTaskData.GetTaskListByMainType(UserTaskData.TaskMainType.Res);
        InstantiateTaskItem(roleTask, m_RoleTaskItem);
        InstantiateTaskItem(baseTask, m_BaseTaskItem);
        InstantiateTaskItem(resTask, m_ResTaskItem);
        // Removing at i and stepping i back keeps the next row from being skipped; with rows a, b,
        // c and a dead, a is removed at 0, i returns to 0 and b is checked next.
        for (int i = 0; i < _TaskInfoItemList.Count; i++)
        {
            if (!_TaskInfoItemList[i].m_IsLive && _TaskInfoItemList[i] != null)
            {
                NGUITools.Destroy(_TaskInfoItemList[i].gameObject);
                _TaskInfoItemList.RemoveAt(i);
                i--;
            }
        }
    }


    /// <summary>
    /// 生成任务条目
    /// </summary>
    private void InstantiateTaskItem(List<TaskStatusData> taskData, GameObject upTrans)
    {
        // Walking the list backwards and inserting each row right after the header leaves rows in
        // list order: for tasks A, B, C under a header at index 2, C goes to 3, then B to 3 (C
        // moves to 4), then A to 3.
        for (int i = taskData.Count - 1; i >= 0; i--)
        {
            //将单个任务生成
            TaskInfoItem taskInfoItem = GetTaskInfoInList(taskData[i].m_TaskId);
            if (taskInfoItem == null)
            {
                // A task with no pooled row gets a new prefab instance parented to the table and
                // added to the pool.
                GameObject taskObj = NGUITools.AddChild(m_TaskTable.gameObject, m_TaskInfoItemPrefab.gameObject);
                taskInfoItem = taskObj.GetComponent<TaskInfoItem>();
                _TaskInfoItemList.Add(taskInfoItem);
            }
            taskInfoItem.InitData(taskData[i]);
            // The jump callback is assigned on reused rows as well as new ones.
            taskInfoItem.onTargetJump = OnTargetJump;
            // The header's index is read on every pass because moving rows from above it shifts
            // it.
            int index = upTrans.transform.GetSiblingIndex();
            taskInfoItem.transform.SetSiblingIndex(index + 1);
        }
    }
    /// <summary>
    /// 从任务id获取任务信息
    /// </summary>
    /// <param name="taskId"></param>
    /// <returns></returns>
    private TaskInfoItem GetTaskInfoInList(int taskId)
    {
        // List.Find returns the first row with this task id, or null when none matches, which
        // tells callers to create a row.
        TaskInfoItem info = _TaskInfoItemList.Find(s => s.m_TaskId == taskId);
        return info;
    }

    /// <summary>
    /// 清除单位数据
    /// </summary>
    private void ClearTaskItem()
    {
        // Destroys every pooled row and empties the pool; a null pool is replaced by a new empty
        // list instead.
        if (_TaskInfoItemList == null)
        {
            _TaskInfoItemList = new List<TaskInfoItem>();
            return;
        }
        else
        {
            for (int i = 0; i < _TaskInfoItemList.Count; i++)
            {
                if (_TaskInfoItemList[i] != null)
                {
                    NGUITools.Destroy(_TaskInfoItemList[i].gameObject);
                }
            }
            _TaskInfoItemList.Clear();
        }
    }

    /// <summary>
    /// 任务跳转
    /// </summary>
    private void OnTargetJump(object data)
    {
        // The payload is cast to TaskBaseData; any other type makes the cast throw
        // InvalidCastException.
        _taskUI.TargetJump((TaskBaseData)data);
    }
    #endregion
}
