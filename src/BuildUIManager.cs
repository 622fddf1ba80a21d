/*
 * Per-building controller that takes one Building2dUI from the shared Building2dUIs factory and
 * forwards open/close calls for the progress bar, icons and info to it. Init2dUI must run before
 * any other call, because every method uses m_2dUI. Each open call points the overlay at this
 * object's transform so it follows the building on screen. While m_isStartTime is set, Update
 * recomputes the build or upgrade progress every frame from the building's remaining time.
 */
using UnityEngine;

public class BuildUIManager : MonoBehaviour
{

    /// <summary>
    /// The lowest value the progress bar is given, so it never draws as completely empty.
    /// </summary>
    private const float MIN_PERCENT = 0.01f;

    private UISlider m_prossSlider;
    private UILabel m_timeLabel;
    private Building2dUIs m_2dUIs;
    private Transform m_UICamera3dTransform;
    private Transform m_thisTransform;
    private Building m_build;
    private DateT m_dateT;
    private bool m_isUpLevel;
    private bool m_isStartTime;
    private Building2dUI m_2dUI;
    private int m_index;

    public void Init2dUI(Building2dUIs uIs)
    {
        m_2dUIs = uIs;
        m_2dUI = m_2dUIs.MakeUI();
        m_prossSlider = m_2dUI.m_processBar;
        m_timeLabel = m_2dUI.m_timelabel;
        m_timeLabel.gameObject.SetActive(false);
    }

    public void OpenSlider(Building build, bool isUpLevel)
    {
        m_build = build;
        m_2dUI.SetBuilding(m_build);
        m_index = m_build.m_index;
        // OpenSlider can run before Start, so the transform is cached here as well.
        if (m_thisTransform == null)
        {
            m_thisTransform = transform;
        }
        m_2dUI.m_uiTr = m_thisTransform;
        m_2dUI.Open2dUI();
        m_prossSlider.gameObject.SetActive(true);
        this.gameObject.SetActive(true);
        m_isUpLevel = isUpLevel;
        m_isStartTime = true;
        // A single DateT is created on first use and reused every frame for the time label.
        if (m_dateT == null)
        {
            m_dateT = new DateT();
        }
    }

    public void CloseSlider()
    {
        m_2dUI.CloseProcessBar();
        m_prossSlider.gameObject.SetActive(false);
        m_isStartTime = false;
    }

    public void CloseAllMenu()
    {
        this.gameObject.SetActive(false);
        m_isStartTime = false;
    }

    public void OpenEmptyIcon(Building build)
    {
        m_2dUI.m_uiTr = m_thisTransform;
        m_build = build;
        m_2dUI.SetBuilding(m_build);
        m_2dUI.Open2dUI();
    }

    public void CloseEmptyIcon()
    {
        m_2dUI.CloseIcon();
    }

    /// <summary>
    /// Uses the m_build set by an earlier OpenSlider, OpenEmptyIcon or OpenInfor call.
    /// </summary>
    public void ShowUIIcon(Texture image,VoidDelegate callBack)
    {
        m_2dUI.m_uiTr = m_thisTransform;
        m_2dUI.SetBuilding(m_build);
        m_2dUI.Open2dUI();
        m_2dUI.OpenShowIcon(image, callBack);
    }

    public void ShowCreateIcon(VoidDelegate callBack)
    {
        m_2dUI.m_uiTr = m_thisTransform;
        m_2dUI.SetBuilding(m_build);
        m_2dUI.Open2dUI();
        m_2dUI.OpenCreateIcon(callBack);
    }

    public void CloseCreateIcon()
    {
        m_2dUI.CloseCreateIcon();
    }

    public bool IsShowEmptyIcon()
    {
        // Reports whether the clickable icon on the overlay is active.
        return m_2dUI.m_showIcon.gameObject.activeSelf;
    }

    public void OpenInfor(Building build)
    {
        m_build = build;
        m_2dUI.m_uiTr = m_thisTransform;
        m_2dUI.Open2dUI();
        m_2dUI.SetBuilding(build);
        m_2dUI.OpenInfor(m_build.m_data.m_name, m_build.m_data.m_level);
    }

    public void CloseInfor()
    {
        m_2dUI.CloseInfor();
    }

    void Start()
    {
        m_thisTransform = transform;
        // Requires an object tagged "UICamera3d"; FindWithTag returns null when none exists, and
        // reading transform then throws.
        m_UICamera3dTransform = GameObject.FindWithTag("UICamera3d").transform;
    }

    void Update()
    {
        UpdateUI();
    }

    void UpdateCamera()
    {
        m_thisTransform.eulerAngles = m_UICamera3dTransform.eulerAngles;
    }

    void UpdateUI()
    {
        if (m_isStartTime)
        {
            UpdateProssBar();
        }
    }

    void UpdateProssBar()
    {
        
        float percent;
        long aTime;
        if(m_isUpLevel)
        {
            // Progress is one minus the remaining fraction; for example, 30 seconds left of 120
            // gives 1 - 0.25 = 0.75.
            percent = 1 - m_build.m_data.m_currentUpLevelTime * 1.0f / m_build.m_data.m_upLevelNeedTime;
            aTime = (long)m_build.m_data.m_currentUpLevelTime;
            m_dateT.Init(aTime);            
        }
        else
        {
            percent = 1 - m_build.m_data.m_currentBuildTime * 1.0f/ m_build.m_data.m_buildNeedTime;
            aTime = (long)m_build.m_data.m_currentBuildTime;
            m_dateT.Init(aTime);
        }
        // A negative remaining time hides the slider, but the bar value and label are still
        // written on this frame.
        if (aTime < 0)
        {
            this.CloseSlider();
        }
        // At the start, for example 120 of 120 left, the percent is 0 and is clamped to 0.01.
        if (percent < MIN_PERCENT)
            percent = MIN_PERCENT;
        m_prossSlider.value = percent;
        m_timeLabel.text = m_dateT.SmartToString();
    }

}
