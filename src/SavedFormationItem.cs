using UnityEngine;

/// <summary>
/// 已保存编队的item
/// </summary>
public class SavedFormationItem : MonoBehaviour
{
	/// <summary>
	/// 标题
	/// </summary>
	public UILabel m_LabelTitle;
	/// <summary>
	/// 覆盖按钮
	/// </summary>
	public UIButton m_ButtonCover;
	/// <summary>
	/// 读条按钮
	/// </summary>
	public UIButton m_ButtonRead;
	/// <summary>
	/// 充能按钮
	/// </summary>
	public UIButton m_ButtonCharge;

	public UILabel m_LabelCover;
	public UILabel m_LabelRead;
	public UILabel m_LabelCharge;

	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// Empty: no data is set up yet for a saved formation item.
	/// </summary>
	public void InitData()
	{

	}

	private void Init()
	{

	}
}
