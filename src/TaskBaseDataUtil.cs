/*
 * Loads task definitions and task reward definitions as components on resource prefabs keyed by
 * id, and declares those data components. Each lookup builds a resource path from the id, loads it
 * through ResManager under the TASK data category and returns the component, so the values come
 * from the prefab's serialized fields. TaskStatusData, TaskInfoItem and TaskNetControl call these
 * lookups.
 */
using UnityEngine;

public class TaskBaseDataUtil
{
    public TaskBaseDataUtil()
    {

    }

    public TaskBaseData GetTaskBaseDataById(int taskId)
    {
        // Task id 12 resolves to taskdata/Task_12.
        string path = string.Format("taskdata/Task_{0}", taskId);
        GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.TASK, RES_TYPE.DATA, path);
        TaskBaseData data = prefab.GetComponent<TaskBaseData>();
        return data;
    }

    public TaskRewardBaseData GetTaskRewardDataById(int rewardId)
    {
        // Reward id 7 resolves to taskreward/TaskReward_7; m_RewardId on TaskBaseData selects
        // which one.
        string path = string.Format("taskreward/TaskReward_{0}", rewardId);
        GameObject prefab = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.TASK, RES_TYPE.DATA, path);
        TaskRewardBaseData data = prefab.GetComponent<TaskRewardBaseData>();
        return data;
    }
}

public class TaskBaseData : MonoBehaviour
{
    public int m_Id;                       //任务ID
    public int m_TypeId;                   //任务分类ID
    public string m_Title;                  //任务标题
    public string m_Content;                //任务内容
    public int m_ContentTypeId;            //内容条件ID
    public string m_TargetId;                //目标ID
    public int m_FinishCount;              //完成次数
    public int m_RewardId;                 //任务奖励
    public int m_ProgressShow;             //进度显示
    public int m_EnableStatus;             //可用状态
    public int m_SortIndex;                //显示顺序
    public string m_ClientData;             //附加数据
    public string m_FrontTaskId;            //前置任务Id
    public string m_IconId;             //任务icon
}

public class TaskRewardBaseData : MonoBehaviour
{
    public int m_Id;
    public System.Collections.Generic.List<RewardBaseData> m_RewardList = new System.Collections.Generic.List<RewardBaseData>();
}


/// <summary>
/// Serializable so the reward list on TaskRewardBaseData is stored with the prefab;
/// UITools.AddRewardToUser consumes each entry.
/// </summary>
[System.Serializable]
public class RewardBaseData
{
    public int rewardType;
    public int value;
    public string m_instanceId;
}
