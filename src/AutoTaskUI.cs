/*
 * Shows one main-line task in a clickable box and, on click, either claims it or jumps to its
 * target. OnEnable subscribes Init to TaskNetControl.onTaskData and renders at once, so the box
 * re-renders after each task-data reply while enabled; OnDisable removes the subscription. Init
 * asks UserTaskData for a task and hides the box when none comes back. The click handler reads the
 * task chosen by the most recent Init.
 */
using UnityEngine;

public class AutoTaskUI : MonoBehaviour
{
    public GameObject m_Box2DGobj;
    public UILabel m_LabelTaskTitle;
    public UILabel m_LabelTaskContent;
    public UISprite m_SpriteFinish;
    public UISprite m_SpriteQM;

    private TaskStatusData _taskStatusData;

    private void OnEnable()
    {
        // Before SyncData.m_LOADOVER is set, TaskNetControl drops every onTaskData subscriber
        // after firing it, this one included.
        NetManager.Instance.TaskNet.onTaskData += Init;
        InitData();
    }

    private void OnDisable()
    {
        if (NetManager.Instance != null)
        {
            NetManager.Instance.TaskNet.onTaskData -= Init;
        }
    }

    public void InitData()
    {
        Init();
    }

    private void Init()
    {
        _taskStatusData = User.m_userTaskData.GetOneFinishedMainTask();
        if (_taskStatusData != null)
        {
            ShowUI();
            m_LabelTaskTitle.text = "任务";
            m_LabelTaskContent.text = _taskStatusData.m_TaskBaseData.m_Title;

            SetSpriteActive();
       
            // Plain assignment replaces the previous handler, so repeated Init calls never stack
            // click handlers.
            UIEventListener.Get(m_Box2DGobj).onClick = OnAutoTaskCLick;
        }
        else
        {
            CloseUI();
        }
    }

    private void SetSpriteActive()
    {
        if (_taskStatusData.m_Status == 1)
        {
            NGUITools.SetActive(m_SpriteFinish.gameObject, true);
            NGUITools.SetActive(m_SpriteQM.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(m_SpriteFinish.gameObject, false);
            NGUITools.SetActive(m_SpriteQM.gameObject, true);
        }
    }

    void OnAutoTaskCLick(GameObject gobj)
    {
        if (_taskStatusData.m_Status == 1)
        {
            MenuUIControl.Instance.ShowTaskUI(TabType.Tab1);
            NetManager.Instance.TaskNet.RequestTaskFinish(_taskStatusData.m_TaskId);
        }
        else
        {
            TaskUI.TargetJumpByTask(_taskStatusData.m_TaskBaseData);
        }
    }

    public void CloseUI()
    {
        NGUITools.SetActive(m_Box2DGobj,false);
    }

    public void ShowUI()
    {
        NGUITools.SetActive(m_Box2DGobj, true);
    }
}
