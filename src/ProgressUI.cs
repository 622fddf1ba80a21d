using UnityEngine;

/// <summary>
/// Picks a whole count between 1 and m_MaxCount by slider or buttons, shows it in a label and
/// reports each change through onValueChange. Every path ends in UpdateSliderValue, which clamps
/// the value and moves the slider to match.
/// </summary>
public class ProgressUI : MonoBehaviour
{
	public UILabel m_Label;

	public UISlider m_Slider;

	public int m_MaxCount = 100;

	/// <summary>
	/// Called after every change, including the one InitData makes, so set it before InitData to
	/// get the initial value.
	/// </summary>
	public VoidDelegate onValueChange;

	public int m_CurrentValue = 1;

	private void Start()
	{
	}

	/// <summary>
	/// A max below 1 becomes 1, and the count starts at the maximum.
	/// </summary>
	public void InitData(int max)
	{
		m_MaxCount = max;
		m_MaxCount = ((m_MaxCount >= 1) ? m_MaxCount : 1);
		m_CurrentValue = m_MaxCount;
		UpdateSliderValue();
	}

	private void Update()
	{
	}

	public void SetCurrentProgressValue()
	{
		if (m_Slider != null)
		{
			float value = m_Slider.value;
			// Turns the slider position into a count; with max 8 a slider at 0.3 gives round(2.4)
			// = 2, and the slider then snaps to 2/8 = 0.25.
			m_CurrentValue = Mathf.RoundToInt(value * m_MaxCount);
			UpdateSliderValue();
		}
	}

	public void ButtonDecrease()
	{
		// No bound here; UpdateText clamps it, so decreasing from 1 stays at 1.
		m_CurrentValue--;
		UpdateSliderValue();
	}

	public void ButtonIncrease()
	{
		m_CurrentValue++;
		UpdateSliderValue();
	}

	private void UpdateText()
	{
		// Clamping lives here, so every path through UpdateSliderValue keeps the count within
		// 1..m_MaxCount.
		m_CurrentValue = Mathf.Clamp(m_CurrentValue, 1, m_MaxCount);
		if (m_Label != null)
		{
			// Label text uses NGUI color tags before the caption and before the number.
			m_Label.text = "[51E7F8]数量：[31F805]" + m_CurrentValue;
		}
	}

	private void UpdateSliderValue()
	{
		UpdateText();
		if (m_Slider != null)
		{
			float num = (float)m_CurrentValue / (float)m_MaxCount;
			m_Slider.value = num;
		}
		if (onValueChange != null)
		{
			onValueChange();
		}
	}
}
