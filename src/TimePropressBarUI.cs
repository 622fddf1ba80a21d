using UnityEngine;

/// <summary>
/// Holds a UISlider and current and total time values, all public for inspector assignment.
/// </summary>
public class TimePropressBarUI : MonoBehaviour
{
    public UISlider m_Slider;
    public float m_CurrentTime;
    public float m_TotalTime;

    void Start()
    {

    }

    void UpdateTime()
    {
    }

    void Update()
    {
    }
}
