/*
 * Popup listing prop rows for one resource type. InitData picks four prop ids for the type,
 * creates a PropUseItem for each id under the table, and binds the two buttons. Both buttons close
 * the popup, which destroys the rows, and call the stored callback once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源使用弹出的ui
/// </summary>
public class ResoucesAddUI : MonoBehaviour
{

	public PropUseItem m_PropUseItemPrefab;

	public UILabel m_LabelTitle;

	public UIScrollView m_ScrollView;
	public UITable m_Table;

	public UIButton m_ButtonCancel;
	public UIButton m_ButtonConfirm;

	public UILabel m_LabelCancel;
	public UILabel m_LabelConfirm;

	private List<PropUseItem> _propsUseList = new List<PropUseItem>();

	private int[] _propsArr;

	public VoidDelegate onAddFinish;

	// Use this for initialization
	void Start()
	{

	}

	public void InitData(string iconId, VoidDelegate onDelegate)
	{
		// The icon id is mapped to the type number that GetProductArryByType expects.
		int type = UITools.GetProductTypeById(iconId);
		InitData(type, onDelegate);
	}

	public void InitData(int type, VoidDelegate onDelegate)
	{
		onAddFinish = onDelegate;
		_propsArr = GetProductArryByType(type);
		Init();

		UIEventListener.Get(m_ButtonCancel.gameObject).onClick = OnButtonCancelClick;
		UIEventListener.Get(m_ButtonConfirm.gameObject).onClick = OnButtonConfirmClick;
	}

	private void Init()
	{
		NGUITools.SetActive(this.gameObject, true);

		m_LabelTitle.text = "资源补充";
		m_LabelCancel.text = "取消";
		m_LabelConfirm.text = "确定";

		// Rows are appended to the existing list and are removed only by CloseUI.
		for (int i = 0; i < _propsArr.Length; i++)
		{
			GameObject go = NGUITools.AddChild(m_Table.gameObject, m_PropUseItemPrefab.gameObject);
			PropUseItem propUseItem = go.GetComponent<PropUseItem>();
			propUseItem.InitData(_propsArr[i]);

			_propsUseList.Add(propUseItem);
		}

		// Once the table has laid out the rows, the scroll view is reset to its start.
		m_Table.onReposition = OnTableRepositionFinish;
		m_Table.repositionNow = true;
	}

	private void ClearItem()
	{
		for (int i = 0; i < _propsUseList.Count; i++)
		{
			if (_propsUseList[i].gameObject != null)
			{
				NGUITools.Destroy(_propsUseList[i].gameObject);
			}
		}

		_propsUseList.Clear();
	}

	private void OnTableRepositionFinish()
	{
		m_ScrollView.ResetPosition();
	}

	private void OnButtonCancelClick(GameObject gobj)
	{
		CloseUI();

		// The callback is cleared after it runs, so it fires at most once per InitData.
		if (onAddFinish != null)
		{
			onAddFinish();
			onAddFinish = null;
		}
	}

	private void OnButtonConfirmClick(GameObject gobj)
	{
		CloseUI();

		if (onAddFinish != null)
		{
			onAddFinish();
			onAddFinish = null;
		}
	}

	public void CloseUI()
	{
		NGUITools.SetActive(this.gameObject, false);
		ClearItem();
	}

	/// <summary>
	/// Types 1 to 5 each map to a fixed set of four prop template ids, listed in the same order for
	/// every type.
	/// </summary>
	private int[] GetProductArryByType(int type)
	{
		int[] arr = new int[4];

		switch (type)
		{
			case 1:
				arr[0] = 601030;
				arr[1] = 601025;
				arr[2] = 601015;
				arr[3] = 601010;
				break;
			case 2:
				arr[0] = 601031;
				arr[1] = 601026;
				arr[2] = 601016;
				arr[3] = 601011;
				break;
			case 3:
				arr[0] = 601032;
				arr[1] = 601027;
				arr[2] = 601017;
				arr[3] = 601012;
				break;
			case 4:
				arr[0] = 601033;
				arr[1] = 601028;
				arr[2] = 601018;
				arr[3] = 601013;
				break;
			case 5:
				arr[0] = 601034;
				arr[1] = 601029;
				arr[2] = 601019;
				arr[3] = 601014;
				break;
		}

		return arr;
	}
}
