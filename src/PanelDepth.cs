/*
 * Moves a panel and all panels under it to a new depth as a group, keeping their relative order;
 * RefreshPanel, run in OnEnable, gathers what SetDepth needs.
 */
using UnityEngine;

/// <summary>
/// 设置panel的depth,用于滑动panel ngui bug
/// </summary>
[ExecuteInEditMode]
public class PanelDepth : MonoBehaviour
{
	public int m_TargetDepth = 0;

	public int m_PanelDepth = 0;
	public int m_MaxDepth = 0;

	public UIPanel[] m_AllPanel = null;

	void OnEnable()
	{
		RefreshPanel();
	}

	void OnDisable()
	{
		m_AllPanel = null;
	}

	void Start()
	{
		SetDepth(m_TargetDepth);
	}

	public void RefreshPanel()
	{
		m_PanelDepth = gameObject.GetComponent<UIPanel>().depth;
		m_AllPanel = gameObject.GetComponentsInChildren<UIPanel>(true);
	}

	public void SetDepth(int depth)
	{
		// All panels, this one included, move by one offset: going from 2 to 10, a child at 5
		// becomes 13. m_MaxDepth keeps the highest result.
		int target = depth - m_PanelDepth;
		m_PanelDepth = depth;
		m_MaxDepth = m_PanelDepth;
		for (int i = 0; i < m_AllPanel.Length; i++)
		{
			m_AllPanel[i].depth += target;
			if (m_MaxDepth < m_AllPanel[i].depth)
			{
				m_MaxDepth = m_AllPanel[i].depth;
			}
		}
	}
}
