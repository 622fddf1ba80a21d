using UnityEngine;

/// <summary>
/// This script makes it possible to use the standard On/Off event notification mechanism to tween colors.
/// </summary>

public class UIPlayToggleTweenColor : MonoBehaviour
{
	/// <summary>
	/// Tween target.
	/// </summary>

	public TweenColor m_Target;

	UIToggle _toggle;

	/// <summary>
	/// Whether the tweeners will be tweening forward or in reverse.
	/// </summary>

	public bool m_Forward = true;

	void Awake()
	{
		_toggle = this.gameObject.GetComponent<UIToggle>();
	}

	/// <summary>
	/// When a UIToggle is present, its value picks the direction. Otherwise the stored flag
	/// alternates on each call.
	/// </summary>
	public void PlayToggle()
	{
		if(_toggle != null) {
			m_Forward = _toggle.value;
		}

		if (m_Target != null) {
			m_Target.enabled = true;

			if (m_Forward) {
				m_Target.PlayForward();
			} else {
				m_Target.PlayReverse();
			}
			// After the toggle is read, this flip is overwritten on the next call.
			m_Forward = !m_Forward;
		}
	}
}
