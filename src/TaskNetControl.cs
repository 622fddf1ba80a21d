/*
 * Handles task replies from the room server and the single outstanding finish claim. Start
 * registers the two response handlers; ResponseTaskData loads the task list into
 * User.m_userTaskData and fires onTaskData, and ResponseTaskFinish pays out the claimed reward,
 * fires onTaskFinish and re-requests the task list so views pick up new statuses.
 * RequestTaskFinish allows one claim at a time through _netData_Task, which both the reply and
 * regained focus clear.
 */
using UnityEngine;
using LitJson;

public class TaskNetControl : MonoBehaviour
{
    private const int GET_USER_TASK_RESPONSE = 1091;
    private const int FINISH_USER_TASK_RESPONSE = 1093;

    public VoidDelegate onTaskData;
    public VoidDelegate onTaskFinish;

    private NetData_Task _netData_Task;
    // The claim the next reply is for. Focus clears only _netData_Task, so a reply that comes
    // after it still pays this claim.
    private NetData_Task _claimedTask;

    void Start()
    {
        // Handlers are passed by name as strings, so renaming either method means updating these
        // strings.
        NetworkUtil.RegisterResponseMethod(GET_USER_TASK_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseTaskData");
        NetworkUtil.RegisterResponseMethod(FINISH_USER_TASK_RESPONSE, SERVER_TYPE.ROOM, this, "ResponseTaskFinish");
    }

    /// <summary>
    /// Lets a new claim go when the app regains focus, so a response lost while backgrounded
    /// cannot block further claims.
    /// </summary>
    private void OnApplicationFocus(bool args)
    {
        if (args)
        {
            _netData_Task = null;
        }
    }

    public void RequestTaskData()
    {
        TaskNet.NetGetTask();
    }

    private void ResponseTaskData(JsonData data)
    {
        int resValue = JsonUtil.GetKeyToInt(data, "res_code");
        if (resValue == 0)
        {

            JsonData questArr = JsonUtil.GetKeyToJsondata(data, "dataArr");
            User.m_userTaskData.AnylizeTaskJsonData(questArr);
            if (onTaskData != null)
            {
                onTaskData();  

                // Until SyncData.m_LOADOVER is true, every subscriber is dropped after the first
                // reply, so listeners added during loading are called once.
                if (!SyncData.m_LOADOVER)
                {
                    onTaskData = null;
                }
            }
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resValue);
        }
    }

    public void RequestTaskFinish(int taskId)
    {
        // A second claim before the reply is silently dropped; the caller gets no feedback.
        if (_netData_Task == null)
        {
            NetData_Task data = new NetData_Task();
            data.questid = taskId;
            _netData_Task = _claimedTask = data;
            TaskNet.NetFinishTask(data);
        }
    }

    private void ResponseTaskFinish(JsonData data)
    {
        int resValue = JsonUtil.GetKeyToInt(data, "res_code");
        if (resValue == 0)
        {
            if (_claimedTask != null)
            {
                TaskStatusData statusData = User.m_userTaskData.GetTaskStatusDataById(_claimedTask.questid);
                // Reward amounts come from the local reward definition of the claimed task, while
                // items come from the reply's item array.
                TaskRewardBaseData rewardData = BuildBaseDataUtil.Inst.m_TaskBaseDataUtil.GetTaskRewardDataById(statusData.m_TaskBaseData.m_RewardId);
                
                JsonData propsArr = JsonUtil.GetKeyToJsondata(data, "item");

                for (int i = 0; i < rewardData.m_RewardList.Count; i++)
                {
                    UITools.AddRewardToUser(rewardData.m_RewardList[i]);
                }

                for (int i = 0; i < propsArr.Count; i++)
                {
                    string instanceId = JsonUtil.GetKeyToString(propsArr[i], "inst");
                    int tempId = JsonUtil.GetKeyToInt(propsArr[i], "tempid");
                    int cnt = JsonUtil.GetKeyToInt(propsArr[i], "cnt");

                    // An item instance id already owned adds cnt to its count; an unknown one
                    // creates a new entry with its template id.
                    PropsInfo info = User.m_props.GetPropsInfoById(instanceId);
                    if (info != null)
                    {
                        info.propsNum += cnt;
                    }
                    else
                    {
                        User.m_props.AddProps(instanceId, tempId, cnt);
                    }
                }

                MessageControl.Instance.ShowRewardTipUI(rewardData.m_RewardList, "任务完成，您获得");
            }
            if (onTaskFinish != null)
            {
                onTaskFinish();               
            }
            RequestTaskData();
        }
        else
        {
            MessageControl.Instance.m_MessageBoxContent.AnalyzeErrorResCode(resValue);
        }
        // Runs on error replies too, so a failed claim also frees the slot for the next one.
        _netData_Task = _claimedTask = null;
    }
}
