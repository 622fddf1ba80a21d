/*
 * Sends the two task requests to the room server: a task-list fetch with no payload and a finish
 * request carrying a NetData_Task; replies arrive in TaskNetControl.
 */
using UnityEngine;

public class TaskNet
{
    private const int GET_USER_TASK_REQUEST = 1090;
    private const int FINISH_USER_TASK_REQUEST = 1092;

    /// <summary>
    /// 获取任务数据
    /// </summary>
    public static void NetGetTask()
    {
        NetworkUtil.SendHideData(GET_USER_TASK_REQUEST, SERVER_TYPE.ROOM, null);
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    public static void NetFinishTask(NetData_Task netData)
    {
        NetworkUtil.SendData(new NetworkRequestData(FINISH_USER_TASK_REQUEST, SERVER_TYPE.ROOM, netData, 0));
    }
}

public class NetData_Task
{
    public int questid;
}
