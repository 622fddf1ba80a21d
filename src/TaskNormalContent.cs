/*
 * Shows one tab of tasks at a time (development, combat, legion, privilege), with a count badge on
 * each tab and a separate reward item for some content types. InitData sets titles, counts and the
 * default Fazhan tab, then wires the four tab clicks and marks the panel started so RefreshUI can
 * run. _uiType records the tab last shown: RefreshUI redraws that tab reusing pooled rows by task
 * id, while a tab click first destroys every row and rebuilds. Each rebuild hooks the table's
 * reposition to reset the scroll view, and row jump requests go to the owning TaskUI.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 类的说明:
/// 任务界面(发展、战斗、军团、特权)
/// </summary>
public class TaskNormalContent : MonoBehaviour
{
    #region Public Variables
    public TaskInfoItem m_TaskInfoItemPrefab;
    public CommonToggleUI m_Fazhan;
    public CommonToggleUI m_Zhandou;
    public CommonToggleUI m_Juntuan;
    public CommonToggleUI m_Tequan;
    /// <summary>
    /// Receives tasks whose content type id is 39 to 42 instead of giving them a row in the table.
    /// </summary>
    public OtherRewardItem m_ORItem;

    public UITable m_TaskTable;
    public UIScrollView m_TaskScrollView;
    #endregion

    #region 私有变量
    private bool _isStart = false;
    private TaskUI _taskUI;
    private List<TaskInfoItem> _TaskInfoItemList = new List<TaskInfoItem>();
    /// <summary>
    /// Tab currently shown; RefreshUI redraws this one.
    /// </summary>
    private UserTaskData.TaskMainType _uiType = UserTaskData.TaskMainType.Fazhan;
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
        // Click handlers are attached after Init, so the first view is built before any click can
        // replace it.
        UIEventListener.Get(m_Fazhan.gameObject).onClick = OnFazhanToggleClick;
        UIEventListener.Get(m_Zhandou.gameObject).onClick = OnZhandouToggleClick;
        UIEventListener.Get(m_Juntuan.gameObject).onClick = OnJuntuanToggleClick;
        UIEventListener.Get(m_Tequan.gameObject).onClick = OnTequanToggleClick;
        _isStart = true;
    }

    /// <summary>
    /// 刷新ui
    /// </summary>
    public void RefreshUI()
    {
        // Skipped while inactive or before InitData; otherwise counts are updated and the
        // remembered tab is redrawn without clearing the pool.
        if (gameObject.activeSelf && _isStart)
        {
            InitTaskCount();
            ShowTaskUI(_uiType);
        }
    }
    #endregion


    #region 私有方法



    private void Init()
    {
        m_Fazhan.m_TitleLabel.text = "发展";
        m_Zhandou.m_TitleLabel.text = "战斗";
        m_Juntuan.m_TitleLabel.text = "军团";
        m_Tequan.m_TitleLabel.text = "特权";

        InitTaskCount();

        // Toggle states match the Fazhan list built below, so the highlighted tab and the content
        // agree at start.
        m_Fazhan.m_ToggleObj.Set(true);
        m_Zhandou.m_ToggleObj.Set(false);
        m_Juntuan.m_ToggleObj.Set(false);
        m_Tequan.m_ToggleObj.Set(false);

        ShowTaskUI(UserTaskData.TaskMainType.Fazhan);
    }


    /// <summary>
    /// 初始化标签计数
    /// </summary>
    private void InitTaskCount()
    {
        // A tab's badge is shown only for a count above zero, while its label text is always
        // updated; a count of 0 hides the badge but still writes "0" to the label.
        SetToggleActive(
            User.m_userTaskData.m_FazhanCount > 0,
            User.m_userTaskData.m_ZhandouCount > 0,
            User.m_userTaskData.m_JuntuanCount > 0,
            User.m_userTaskData.M_TequanCount > 0);
        m_Fazhan.m_TipLabel.text = User.m_userTaskData.m_FazhanCount.ToString();

        m_Zhandou.m_TipLabel.text = User.m_userTaskData.m_ZhandouCount.ToString();
        m_Juntuan.m_TipLabel.text = User.m_userTaskData.m_JuntuanCount.ToString();
        m_Tequan.m_TipLabel.text = User.m_userTaskData.M_TequanCount.ToString();
    }

    /// <summary>
    /// 设置标签激活
    /// </summary>
    /// <param name="fazhan"></param>
    /// <param name="zhandou"></param>
    /// <param name="juntuan"></param>
    /// <param name="tequan"></param>
    private void SetToggleActive(bool fazhan, bool zhandou, bool juntuan,bool tequan)
    {
        NGUITools.SetActive(m_Fazhan.m_TipObj, fazhan);
        NGUITools.SetActive(m_Zhandou.m_TipObj, zhandou);
        NGUITools.SetActive(m_Juntuan.m_TipObj, juntuan);
        NGUITools.SetActive(m_Tequan.m_TipObj, tequan);
    }

    /// <summary>
    /// 显示任务界面
    /// </summary>
    /// <param name="type"></param>
    private void ShowTaskUI(UserTaskData.TaskMainType type)
    {
        // Stored first so that RefreshUI later redraws the same tab.
        _uiType = type;
        List<TaskStatusData> taskData = User.m_userTaskData.GetTaskListByMainType(type);
        // Every pooled row is marked dead; rows reused below are expected to be live again, and
        // the sweep after the loop destroys the rest.
        for (int i = 0; i < _TaskInfoItemList.Count; i++)
        {
            _TaskInfoItemList[i].m_IsLive = false;
        }
        for (int i = taskData.Count - 1; i >= 0; i--)
        {
            int contentTypeId = taskData[i].m_TaskBaseData.m_ContentTypeId;
            // Tasks with content type 39, 40, 41 or 42 skip the table and go to m_ORItem, so any
            // pooled row with their id stays dead and is swept. Because the loop runs backwards,
            // when several such tasks exist m_ORItem ends up showing the one with the lowest list
            // index, e.g. index 1 of matches at 1 and 4.
            if (contentTypeId == 39 || contentTypeId == 40 || contentTypeId == 41 || contentTypeId == 42)
            {
                m_ORItem.InitData(taskData[i]);
                continue;
            }
            //将单个任务生成
            TaskInfoItem taskInfoItem = GetTaskItemInList(taskData[i].m_TaskId);
            if (taskInfoItem == null)
            {
                GameObject taskObj = NGUITools.AddChild(m_TaskTable.gameObject, m_TaskInfoItemPrefab.gameObject);
                taskInfoItem = taskObj.GetComponent<TaskInfoItem>();
                _TaskInfoItemList.Add(taskInfoItem);
            }
            taskInfoItem.InitData(taskData[i]);
            taskInfoItem.onTargetJump = OnTargetJump;

        }
        for (int i = 0; i < _TaskInfoItemList.Count; i++)
        {
            // Removing at i and stepping i back keeps the following row from being skipped.
            if (!_TaskInfoItemList[i].m_IsLive && _TaskInfoItemList[i] != null)
            {
                NGUITools.Destroy(_TaskInfoItemList[i].gameObject);
                _TaskInfoItemList.RemoveAt(i);
                i--;
            }
        }
        // The callback is set on every rebuild, so each layout resets the scroll view.
        m_TaskTable.onReposition = OnTableReposition;
        m_TaskTable.repositionNow = true;
    }


    private void OnTableReposition()
    {
        m_TaskScrollView.ResetPosition();
    }
    /// <summary>
    /// 从任务id获取任务信息
    /// </summary>
    /// <param name="taskId"></param>
    /// <returns></returns>
    private TaskInfoItem GetTaskItemInList(int taskId)
    {
        // Returns the first row with this task id, or null when none matches.
        TaskInfoItem item = _TaskInfoItemList.Find(s => s.m_TaskId == taskId);
        return item;
    }

    /// <summary>
    /// 清除单位数据
    /// </summary>
    private void ClearItem()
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
    /// 点击发展标签
    /// </summary>
    /// <param name="gobj"></param>
    private void OnFazhanToggleClick(GameObject gobj)
    {
        // The pool is emptied first, so the new tab is built entirely from fresh prefab instances
        // rather than rows from the previous tab.
        ClearItem();
        ShowTaskUI(UserTaskData.TaskMainType.Fazhan);
    }
    /// <summary>
    /// 点击战斗标签
    /// </summary>
    /// <param name="gobj"></param>
    private void OnZhandouToggleClick(GameObject gobj)
    {
        ClearItem();
        ShowTaskUI(UserTaskData.TaskMainType.Zhandou);
    }
    /// <summary>
    /// 点击军团标签
    /// </summary>
    /// <param name="gobj"></param>
    private void OnJuntuanToggleClick(GameObject gobj)
    {
        ClearItem();
        ShowTaskUI(UserTaskData.TaskMainType.Juntuan);
    }
    /// <summary>
    /// 点击特权标签
    /// </summary>
    /// <param name="gobj"></param>
    private void OnTequanToggleClick(GameObject gobj)
    {
        ClearItem();
        ShowTaskUI(UserTaskData.TaskMainType.Tequan);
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
