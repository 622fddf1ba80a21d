/*
 * Keeps the user's task statuses and answers task queries for the UI. AnylizeTaskJsonData replaces
 * the whole list from a server task array and recounts, per main type, the tasks with status 1;
 * the getters filter the list by m_TypeId against TaskMainType, with Role, Base and Res grouped as
 * the main line, and sort by m_SortIndex. Each TaskStatusData loads its TaskBaseData lazily on
 * first access, so filtering by type may trigger resource loads.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UserTaskData
{
    public enum TaskMainType
    {
        Role = 1,
        Base = 2,
        Res = 3,
        Fazhan = 4,
        Zhandou = 5,
        Juntuan = 6,
        Tequan = 7,
    }
    /// <summary>
    /// Replaced wholesale on each parse; the getters return separate lists from FindAll that share
    /// the same TaskStatusData objects.
    /// </summary>
    private List<TaskStatusData> _userTaskData = new List<TaskStatusData>();

    /// <summary>
    /// 主线任务数量
    /// </summary>
    public int m_AllMainTaskCount = 0;
    /// <summary>
    /// 支线任务总数量
    /// </summary>
    public int m_AllNormalTaskCount = 0;

    /// <summary>
    /// 城市发展任务数量
    /// </summary>
    public int m_FazhanCount = 0;
    /// <summary>
    /// 战斗与战术任务数量
    /// </summary>
    public int m_ZhandouCount = 0;
    /// <summary>
    /// 军团类任务数量
    /// </summary>
    public int m_JuntuanCount = 0;
    /// <summary>
    /// 特权任务数量
    /// </summary>
    public int M_TequanCount = 0;

    public UserTaskData()
	{

	}

    public void UserTankData()
    {

    }

    /// <summary>
    /// Linear scan returning the first match, or null when the id is absent.
    /// </summary>
    public TaskStatusData GetTaskStatusDataById(int taskId)
    {
        TaskStatusData data = null;
        for (int i = 0; i < _userTaskData.Count; i++)
        {
            if (_userTaskData[i].m_TaskId == taskId)
            {
                data = _userTaskData[i];
                break;
            }
        }
        return data;
    }

    /// <summary>
    /// 获取主线任务
    /// </summary>
    /// <returns></returns>
    public List<TaskStatusData> GetMainTask()
    {
        List<TaskStatusData> tempData = _userTaskData.FindAll(
            (s) =>
            {
                return s.m_TaskBaseData.m_TypeId == (int)TaskMainType.Role ||
                        s.m_TaskBaseData.m_TypeId == (int)TaskMainType.Base ||
                        s.m_TaskBaseData.m_TypeId == (int)TaskMainType.Res;
            }
        );
        // List.Sort is not stable, so tasks with equal m_SortIndex may come back in any order.
        tempData.Sort((left, right) =>
        {
            return left.m_TaskBaseData.m_SortIndex.CompareTo(right.m_TaskBaseData.m_SortIndex);
        });
        return tempData;
    }

    /// <summary>
    /// 根据类型获取任务列表
    /// </summary>
    /// <returns></returns>
    public List<TaskStatusData> GetTaskListByMainType(TaskMainType type)
    {
        List<TaskStatusData> tempData = _userTaskData.FindAll(
            (s) =>
            {
                return s.m_TaskBaseData.m_TypeId == (int)type;
            }
        );
        tempData.Sort((left, right) =>
        {

            return left.m_TaskBaseData.m_SortIndex.CompareTo(right.m_TaskBaseData.m_SortIndex);
        });
        return tempData;
    }

    public void RefreshUnFinishTaskCount()
    {
        int mainRoleCount = GetUnFinishTaskCount(TaskMainType.Role);
        int mainBaseCount = GetUnFinishTaskCount(TaskMainType.Base);
        int mainResCount = GetUnFinishTaskCount(TaskMainType.Res);

        // For example 1 Role, 2 Base and 0 Res tasks with status 1 give m_AllMainTaskCount 3;
        // m_AllNormalTaskCount sums the other four types the same way.
        m_AllMainTaskCount = mainRoleCount + mainBaseCount + mainResCount;

        m_FazhanCount = GetUnFinishTaskCount(TaskMainType.Fazhan);
        m_ZhandouCount = GetUnFinishTaskCount(TaskMainType.Zhandou);
        m_JuntuanCount = GetUnFinishTaskCount(TaskMainType.Juntuan);
        M_TequanCount = GetUnFinishTaskCount(TaskMainType.Tequan);

        m_AllNormalTaskCount = m_FazhanCount + m_ZhandouCount + m_JuntuanCount + M_TequanCount;
    }

    private int GetUnFinishTaskCount(TaskMainType type)
    {
        List<TaskStatusData> tempData = _userTaskData.FindAll(
            (s) =>
            {
                // Counts tasks of the given type whose m_Status is 1.
                return s.m_TaskBaseData.m_TypeId == (int)type && s.m_Status == 1;
            }
        );
        return tempData.Count;
    }

    /// <summary>
    /// 获取一条完成了的任务
    /// </summary>
    public TaskStatusData GetOneFinishedMainTask()
    {
        // Find returns the first status-1 main-line task in list order, which follows the server
        // array, not m_SortIndex.
        TaskStatusData tempData = _userTaskData.Find(
            (s) =>
            {
                return (s.m_TaskBaseData.m_TypeId == (int)TaskMainType.Role || 
                        s.m_TaskBaseData.m_TypeId == (int)TaskMainType.Base || 
                        s.m_TaskBaseData.m_TypeId == (int)TaskMainType.Res) && s.m_Status == 1;
            }
        );

        if (tempData != null)
        {
            return tempData;
        }
        else
        {
            // With none at status 1, falls back to the Base task with the lowest m_SortIndex
            // regardless of status; the result is null only when there are no Base tasks either.
            List<TaskStatusData> dic = GetTaskListByMainType(TaskMainType.Base);
            if (dic != null && dic.Count > 0)
            {
                return dic[0];
            }
        }

        return null;
    }

    public void AnylizeTaskJsonData(JsonData data)
    {
        if (data != null)
        {
            List<TaskStatusData> tempList = new List<TaskStatusData>();
            for (int i = 0; i < data.Count; i++)
            {
                JsonData taskData = data[i];
                int taskId = JsonUtil.GetKeyToInt(taskData, "questid");
                int currentCount = JsonUtil.GetKeyToInt(taskData, "target");
                int taskStatus = JsonUtil.GetKeyToInt(taskData, "status");

                // Existing objects are reused by id before the old list is dropped, so their
                // cached TaskBaseData survives; the lookup therefore has to run before the Clear
                // below.
                TaskStatusData statusData = GetTaskStatusDataById(taskId);
                if (statusData == null)
                {
                    statusData = new TaskStatusData();
                    statusData.m_TaskId = taskId;
                }
                statusData.m_Count = currentCount;
                statusData.m_Status = taskStatus;

                tempList.Add(statusData);
            }

            // Tasks absent from the new array disappear; a null array leaves the list and counts
            // untouched.
            _userTaskData.Clear();
            _userTaskData = tempList;

            RefreshUnFinishTaskCount();
        }
    }
}

public class TaskStatusData
{
    public TaskStatusData()
    {
    }

    private int _taskId;
    public int m_TaskId
    {
        get { return _taskId; }
        set { _taskId = value; }
    }

    private TaskBaseData _taskBaseData;
    public TaskBaseData m_TaskBaseData
    {
        get
        {
            // Loaded once from the resource for _taskId; setting m_TaskId afterwards does not
            // reload it.
            if (_taskBaseData == null)
            {
                _taskBaseData = BuildBaseDataUtil.Inst.m_TaskBaseDataUtil.GetTaskBaseDataById(_taskId);
            }
            return _taskBaseData;
        }
    }
    public int m_Count;
    /// <summary>
    /// The task views switch on 0, 1 and 2, and status 1 is what the counts and the main-task
    /// lookup select.
    /// </summary>
    public int m_Status;
}
