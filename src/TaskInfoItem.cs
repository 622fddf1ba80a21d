/*
 * Renders one row of the task list: icon, title, a status-dependent progress text and one of three
 * controls for going to the target, claiming the reward or marking it done. InitData stores the
 * task, copies its id to m_TaskId, sets m_IsLive, renders and wires the three buttons; RefreshUI
 * re-renders only after that and while active. Going to the target is delegated to whatever
 * onTargetJump the owning list assigns, while claiming goes to TaskNetControl except during guide
 * steps.
 */
using UnityEngine;

public class TaskInfoItem : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Title;
    public UILabel m_Progress;
    public UIButton m_TaskInfoButton;
    public UIButton m_TaskGo;
    public UISprite m_TaskFinish;
    public UIButton m_TaskGet;

    private TaskStatusData _taskStatusData;

    private bool _isStart;

    /// <summary>
    /// Optional callback given the row's TaskBaseData when the go button is clicked; left null, the
    /// click does nothing.
    /// </summary>
    public ObjectDelegate onTargetJump = null;

    public bool m_IsLive = false;

    public int m_TaskId = 0;

    void Start()
    {

    }

    public void InitData(TaskStatusData data)
    {
        m_IsLive = true;
        _taskStatusData = data;
        m_TaskId = _taskStatusData.m_TaskId;
        Init();
        UIEventListener.Get(m_TaskGo.gameObject).onClick = OnTaskGoButtonClick;
        UIEventListener.Get(m_TaskGet.gameObject).onClick = OnTaskGetButtonClick;
        UIEventListener.Get(m_TaskInfoButton.gameObject).onClick = OnTaskInfoButtonClick;
        _isStart = true;    
    }

    public void RefreshUI()
    {
        if (gameObject.activeSelf && _isStart)
        {
            Init();
        }
    }

    private void Init()
    {
        NGUIAltasManager.Instance.SetSprite(ref m_Icon, NGUIAltasManager.IconType.Task, _taskStatusData.m_TaskBaseData.m_IconId);
        m_Title.text = _taskStatusData.m_TaskBaseData.m_Title;
        // Status 0 shows the go button, 1 the get button and 2 the finish sprite; other values
        // change nothing.
        switch (_taskStatusData.m_Status)
        {
            case 0:
                string str = string.Empty;
                // m_ProgressShow 0 gives a fixed text without numbers, 1 and 2 give count over
                // finish count such as 3/10, and any other value leaves the label empty.
                switch (_taskStatusData.m_TaskBaseData.m_ProgressShow)
                {
                    case 0:
                        str = "进度：未完成";
                        break;
                    case 1:
                        str = string.Format("进度：{0}/{1}", _taskStatusData.m_Count, _taskStatusData.m_TaskBaseData.m_FinishCount);
                        break;
                    case 2:
                        str = string.Format("进度：{0}/{1}", _taskStatusData.m_Count, _taskStatusData.m_TaskBaseData.m_FinishCount);
                        break;
                }
                m_Progress.text = str;
                SetButtonActive(true, false, false);
                break;
            case 1:
                m_Progress.text = "进度：已完成";
                SetButtonActive(false, true, false);
                break;
            case 2:
                m_Progress.text = "进度：已领取奖励";
                SetButtonActive(false, false, true);
                break;
            default:
                break;
        }
    }

    void SetButtonActive(bool go, bool get, bool finish)
    {
        NGUITools.SetActive(m_TaskGo.gameObject, go);
        NGUITools.SetActive(m_TaskGet.gameObject, get);
        NGUITools.SetActive(m_TaskFinish.gameObject, finish);
    }

    private void OnTaskInfoButtonClick(GameObject gobj)
    {
        MessageControl.Instance.m_TaskRewardMessageUI.InitData(_taskStatusData);
    }

    private void OnTaskGoButtonClick(GameObject gobj)
    {
        if (onTargetJump != null)
        {
            onTargetJump(_taskStatusData.m_TaskBaseData);
        }
    }

    private void OnTaskGetButtonClick(GameObject gobj)
    {
        // During the guide no finish request is sent: steps 23 and 24 show the reward from local
        // reward data and advance the guide, and any other guide step ignores the click.
        if (GuideDataUtil.m_IsGuide)
        {
            if (GuideDataUtil.Instance._monoData.m_Id == 23)
            {
                TaskRewardBaseData rewardDataT3 = BuildBaseDataUtil.Inst.m_TaskBaseDataUtil.GetTaskRewardDataById(_taskStatusData.m_TaskBaseData.m_RewardId);
                MessageControl.Instance.ShowRewardTipUI(rewardDataT3.m_RewardList, "任务完成，您获得");
                GuideCity.Instance.ShowStep23();
            }
            else if (GuideDataUtil.Instance._monoData.m_Id == 24)
            {
                TaskRewardBaseData rewardDataT2 = BuildBaseDataUtil.Inst.m_TaskBaseDataUtil.GetTaskRewardDataById(_taskStatusData.m_TaskBaseData.m_RewardId);
                MessageControl.Instance.ShowRewardTipUI(rewardDataT2.m_RewardList, "任务完成，您获得");
                GuideCity.Instance.ShowStep24();
            }
            return;
        }
        // TaskNetControl ignores this while an earlier claim is still waiting for its reply.
        NetManager.Instance.TaskNet.RequestTaskFinish(_taskStatusData.m_TaskId);
    }
}
