/*
 * Renders one extra-reward progress row from a TaskStatusData: a title, a count label, a slider
 * and a status-dependent set of controls. InitData must run first; it stores the data, renders,
 * wires the info, go and get buttons, and marks the item started so RefreshUI can re-render later
 * from the same object. Claiming goes through TaskNetControl, which refreshes the task list after
 * a successful reply.
 */
using UnityEngine;

public class OtherRewardItem : MonoBehaviour
{
    public UILabel m_TitleLabel;
    public UISlider m_ProgresSlider;
    public UILabel m_ProgressLabel;
    public UIButton m_Info;
    public UIButton m_TaskGo;
    public UISprite m_TaskFinish;
    public UIButton m_TaskGet;

    private TaskStatusData _taskStatusData;

    private bool _isStart;

    void Start()
    {

    }

    public void InitData(TaskStatusData data)
    {
        _taskStatusData = data;
        Init();
        UIEventListener.Get(m_TaskGo.gameObject).onClick = OnTaskGoButtonClick;
        UIEventListener.Get(m_TaskGet.gameObject).onClick = OnTaskGetButtonClick;
        UIEventListener.Get(m_Info.gameObject).onClick = OnTaskInfoButtonClick;
        _isStart = true;
    }

    public void RefreshUI()
    {
        // Skipped until InitData has run, since Init needs _taskStatusData, and skipped while the
        // object is inactive.
        if (gameObject.activeSelf && _isStart)
        {
            Init();
        }
    }

    private void Init()
    {
        m_TitleLabel.text = "完成下列任务可获得额外奖励";
        m_ProgressLabel.text = string.Format("{0}/{1}", _taskStatusData.m_Count, _taskStatusData.m_TaskBaseData.m_FinishCount);
        // The count is cast to float before dividing, so 3 of 5 gives 0.6 rather than integer 0.
        m_ProgresSlider.value = (float)_taskStatusData.m_Count / _taskStatusData.m_TaskBaseData.m_FinishCount;
        // Status values other than 0, 1 and 2 leave the controls as they were.
        switch (_taskStatusData.m_Status)
        {
            case 0:
                SetButtonActive(true, false, false);
                break;
            case 1:
                SetButtonActive(false, true, false);
                break;
            case 2:
                SetButtonActive(false, false, true);
                break;
            default:
                break;
        }
    }

    void SetButtonActive(bool go,bool get,bool finish)
    {
        NGUITools.SetActive(m_TaskGo.gameObject, false);
        NGUITools.SetActive(m_TaskGet.gameObject, get);
        NGUITools.SetActive(m_TaskFinish.gameObject, finish);
    }

    private void OnTaskInfoButtonClick(GameObject gobj)
    {
        MessageControl.Instance.m_TaskRewardMessageUI.InitData(_taskStatusData);
    }

    private void OnTaskGoButtonClick(GameObject gobj)
    {
        
    }

    private void OnTaskGetButtonClick(GameObject gobj)
    {
        NetManager.Instance.TaskNet.RequestTaskFinish(_taskStatusData.m_TaskId);
    }
}
