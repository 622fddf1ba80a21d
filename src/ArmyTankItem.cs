/*
 * Shows one tank type's stock in a formation list and tracks how many of it are picked. InitData
 * must run first, because Init, SetSelectCount, Select and UnSelect all read the stored
 * TankCountData. Every change goes through SetSelectCount, which caps the pick at the stock and
 * redraws the labels.
 */
using UnityEngine;

/// <summary>
/// 部队坦克的item
/// </summary>
public class ArmyTankItem : MonoBehaviour
{
	/// <summary>
	/// 坦克图
	/// </summary>
	public UISprite m_TankIcon;
	/// <summary>
	/// 坦克数量
	/// </summary>
	public UILabel m_TankCount;
	/// <summary>
	/// 坦克名字
	/// </summary>
	public UILabel m_TankName;

	public GameObject m_SelectedEffect;
	public UILabel m_TankSelectCount;

	public TankCountData _tankCountData;

	private int _selectCount;
	private int _currentCount;

	private bool _isStart;
	private bool _isSelect;

	public int m_MaxCount;

	/// <summary>
	/// 选择的数量
	/// </summary>
	public int SelectCount
	{
		get { return _selectCount; }
	}

	// Use this for initialization
	void Start()
	{

	}

	public void InitData(TankCountData tankCountData)
	{
		_tankCountData = tankCountData;
		Init();

		_isStart = true;
	}

	private void Init()
	{
		NGUIAltasManager.Instance.SetSprite(ref m_TankIcon, NGUIAltasManager.IconType.Tank, _tankCountData.TankPropInfo.m_IconId);
		m_TankName.text = _tankCountData.TankPropInfo.TankName;

		SetSelectCount(0);
	}

	private void RefreshUI()
	{
		m_TankCount.text = _currentCount.ToString();

		// The picked-count label is written only while selected; when unselected, the whole
		// selected effect is hidden instead.
		if (_isSelect)
		{
			NGUITools.SetActive(m_SelectedEffect, true);
			m_TankSelectCount.text = _selectCount.ToString();
		}
		else
		{
			NGUITools.SetActive(m_SelectedEffect, false);
		}
	}

	/// <summary>
	/// Picks above the stock are capped, and the rest is shown as remaining. With Count 10, a
	/// request of 15 stores 10 and shows 0 left, while a request of 4 stores 4 and shows 6.
	/// </summary>
	public void SetSelectCount(int selectCount)
	{
		if (selectCount <= _tankCountData.Count)
		{
			_selectCount = selectCount;
		}
		else
		{
			_selectCount = _tankCountData.Count;
		}

		_currentCount = _tankCountData.Count - _selectCount;

		RefreshUI();
	}

	/// <summary>
	/// m_MaxCount gets the same cap as the pick, so both end at the smaller of maxCount and the
	/// stock.
	/// </summary>
	public void Select(int maxCount)
	{
		_isSelect = true;

		if (maxCount <= _tankCountData.Count)
		{
			m_MaxCount = maxCount;
		}
		else
		{
			m_MaxCount = _tankCountData.Count;
		}

		SetSelectCount(maxCount);
	}

	public void UnSelect()
	{
		_isSelect = false;
		SetSelectCount(0);
	}
}
