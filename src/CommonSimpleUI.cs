/*
 * Two popup panels. TaskArmyInfoMessageUI shows a moving army's status, time left and load, plus
 * one TaskArmyInfoItem row per tank group; it rebuilds the rows on every InitData and destroys
 * them on close. TechnologyInfoMessageUI lists a technology level's requirements in up to five
 * NeedItem slots, followed by a buff line. Its InitData stores the data and arms the _isStart
 * guard, after which RefreshUI can redraw the panel while it is active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 部队信息
/// </summary>
public class TaskArmyInfoMessageUI : MonoBehaviour
{
	public TaskArmyInfoItem m_TskArmyItemPrefab;

	public CommonBgUI m_CommonBgUI;
	public UILabel m_LabelArmyStatusTitle;
	public UILabel m_LabelRemainingTimeTitle;
	public UILabel m_LabelResTitle;
	public UILabel m_LabelArmyTitle;

	public UITable m_ArmyTable;

	private ArmyQueueData _armyQueueData;
	private List<TaskArmyInfoItem> _taskArmyItemList;

	// Use this for initialization
	void Start()
	{

	}

    /// <summary>
    /// Activates the panel before filling it and rebinds the close button on each call; assigning
    /// onClick replaces any earlier handler rather than adding a second one.
    /// </summary>
    public void InitData(ArmyQueueData armyQueueData)
	{
        NGUITools.SetActive(this.gameObject, true);
		_armyQueueData = armyQueueData;
		Init();

        UIEventListener onClick = UIEventListener.Get(m_CommonBgUI.m_CloseObj);
        onClick.onClick = this.OnClose;
	}
	
	private void Init()
	{
        m_CommonBgUI.m_MainTitle.text = "部队详情";

        string statusText = string.Empty;
		// Types other than March, Collect and Exit leave the status text empty.
		switch (_armyQueueData.taskArmyType)
		{
			case TaskArmyItem.TaskArmyType.March:
				statusText = "行军";
				break;
			case TaskArmyItem.TaskArmyType.Collect:
				statusText = "采集";
				break;
			case TaskArmyItem.TaskArmyType.Exit:
				statusText = "返回";
				break;
		}

		// The [31F805] prefix is NGUI colour markup applied to the value part of each label.
		m_LabelArmyStatusTitle.text = string.Format("部队状态：[31F805]{0}", statusText);
		m_LabelRemainingTimeTitle.text = string.Format("剩余时间：[31F805]{0}", Util.ConvertIntToHMSString(_armyQueueData.RemainingTime));
		m_LabelResTitle.text = string.Format("载重：[31F805]{0}", Util.ConvertIntToKMGString(_armyQueueData.load));
		m_LabelArmyTitle.text = "部队";

		// Rows from a previous InitData are destroyed first, so reopening the panel does not stack
		// rows.
		ClearArmyItem();

		_taskArmyItemList = new List<TaskArmyInfoItem>();
		for (int i = 0; i < _armyQueueData.armyDataList.Count; i++)
		{
			GameObject tankItem = Instantiate(m_TskArmyItemPrefab.gameObject) as GameObject;
			// Local position and scale are reset after reparenting, so each row sits at the table
			// origin at unit scale before the table lays it out.
			tankItem.transform.parent = m_ArmyTable.transform;
			tankItem.transform.localPosition = Vector3.zero;
			tankItem.transform.localScale = Vector3.one;

			TaskArmyInfoItem taskArmyItem = tankItem.GetComponent<TaskArmyInfoItem>();
			taskArmyItem.InitData(_armyQueueData.armyDataList[i]);

			_taskArmyItemList.Add(taskArmyItem);
		}

		// Asks the UITable to lay out the new rows on its next update.
		m_ArmyTable.repositionNow = true;
	}

	private void ClearArmyItem()
	{
		if (_taskArmyItemList != null)
		{
			for (int i = 0; i < _taskArmyItemList.Count; i++)
			{
				// Rows whose objects were already destroyed elsewhere are skipped.
				if (_taskArmyItemList[i] != null)
				{
					NGUITools.Destroy(_taskArmyItemList[i].gameObject);
				}
			}

			_taskArmyItemList.Clear();
		}
	}

    private void OnClose(GameObject gobj)
    {
		// Rows are destroyed and the data dropped before hiding, so the next InitData starts from
		// an empty table.
		ClearArmyItem();
		_armyQueueData = null;
        NGUITools.SetActive(this.gameObject, false);
    }
}



/// <summary>
/// 科技信息
/// </summary>
public class TechnologyInfoMessageUI : MonoBehaviour
{
	public UILabel m_LabelType;
	public UILabel m_LabelNeed;
	public UILabel m_LabelOwn;

	public NeedItem[] m_NeedItemArray;

	public UITable m_NeedItemTable;

	public UISprite m_BuffSprite;
	public UILabel m_BuffLabel;

	public GameObject m_BuffParent;

	private TechnologyBaseData _techBaseData;
	private Building _building;

	/// <summary>
	/// Stays false until InitData runs, so Init returns early if RefreshUI is called first.
	/// </summary>
	private bool _isStart;
	
	// Use this for initialization
	void Start()
	{

	}

	public void InitData(TechnologyBaseData techBaseData, Building building)
	{
		_techBaseData = techBaseData;
		_building = building;
		_isStart = true;

		NGUITools.SetActive(this.gameObject, true);

		// The five slots are created once, on first use, when none were assigned in the scene.
		if(m_NeedItemArray==null || m_NeedItemArray.Length==0)
		{
			m_NeedItemArray = UITools.InstantiateNeedItem(m_NeedItemTable, null, 5, false);
		}

		Init();
	}

	public void RefreshUI()
	{
		// Redraws only while the panel is shown; a hidden panel picks up new values on its next
		// InitData.
		if (this.gameObject.activeSelf)
		{
			Init();
		}
	}

	private void Init()
	{
		if(!_isStart)
		{
			return;
		}

		BuildingData buildingData = _building.m_data;
		m_LabelType.text = ResStrData.GetString(ResStr_Index.ST_TEXT_TYPE);

		m_LabelNeed.text = ResStrData.GetString(ResStr_Index.ST_TEXT_NEED);
		m_LabelOwn.text = ResStrData.GetString(ResStr_Index.ST_TEXT_OWN);

		// index is the next free slot; each requirement shown fills one slot and advances it.
		int index = 0;
		// Activates every slot first; the call after the last requirement then hides the slots
		// from index onward. For example, with only crystal and iron as extra needs, index ends at
		// 3 and slots 3 and 4 are hidden.
		SetNeedItemArrayActive(index, true);
		// Slot 0 always shows the building level the technology requires against this building's
		// current level.
		m_NeedItemArray[index].Init(NeedItemType.Build, string.Empty, ResStrData.GetString(ResStr_Index.ST_TECHNOLOGY_NAME), _techBaseData.m_CenterLevel, buildingData.m_level);
		index++;

		if (_techBaseData.m_Reputation > 0)
		{
			// Prestige is compared as a level derived from the user's prestige total, not as the
			// raw total.
			int userLevel = PrestigeUpgradeConfig.Instance.GetPrestigeLevel(User.m_resource.prestige);

			m_NeedItemArray[index].Init(NeedItemType.Build, UITools.GetNguiAtlasResourecsSpriteName(12), "声望", _techBaseData.m_Reputation, userLevel);
			index++;
		}

		if (_techBaseData.m_NeedCrystal > 0)
		{
			long current = User.m_resource.crystal.currentValue;
			m_NeedItemArray[index].Init(NeedItemType.Resouce, UITools.GetSpriteNameFromRescourceType(ResourceType.Crystal),
				ResStrData.GetString(ResStr_Index.ST_RES_CRYSTAL), _techBaseData.m_NeedCrystal, current);
			index++;
		}

		if (_techBaseData.m_NeedIron > 0)
		{
			long current = User.m_resource.iron.currentValue;
			m_NeedItemArray[index].Init(NeedItemType.Resouce, UITools.GetSpriteNameFromRescourceType(ResourceType.Iron),
				ResStrData.GetString(ResStr_Index.ST_RES_IRON), _techBaseData.m_NeedIron, current);
			index++;
		}

		if (_techBaseData.m_NeedOil > 0)
		{
			long current = User.m_resource.oil.currentValue;
			m_NeedItemArray[index].Init(NeedItemType.Resouce, UITools.GetSpriteNameFromRescourceType(ResourceType.Oil),
				ResStrData.GetString(ResStr_Index.ST_RES_OIL), _techBaseData.m_NeedOil, current);
			index++;
		}

		// Lead and titanium are checked against the slot count, so with five slots they are
		// dropped once earlier requirements have filled all five.
		if (_techBaseData.m_NeedLead > 0 && index < 5)
		{
			long current = User.m_resource.lead.currentValue;
			m_NeedItemArray[index].Init(NeedItemType.Resouce, UITools.GetSpriteNameFromRescourceType(ResourceType.Lead),
				ResStrData.GetString(ResStr_Index.ST_RES_LEAD), _techBaseData.m_NeedLead, current);
			index++;
		}

		if (_techBaseData.m_NeedTitanium > 0 && index < 5)
		{
			long current = User.m_resource.titanium.currentValue;
			m_NeedItemArray[index].Init(NeedItemType.Resouce, UITools.GetSpriteNameFromRescourceType(ResourceType.Titanium),
				ResStrData.GetString(ResStr_Index.ST_RES_TITANIUM), _techBaseData.m_NeedTitanium, current);
			index++;
		}
		
		SetNeedItemArrayActive(index, false);

		m_NeedItemTable.repositionNow = true;
		
		string content = GetBuffContentByType(_techBaseData);
		m_BuffLabel.text = content;
		NGUIAltasManager.Instance.SetSprite(ref m_BuffSprite, NGUIAltasManager.IconType.Technology, _techBaseData.m_IconId);
	}

	/// <summary>
	/// Sets every slot from index to the end of the array; an index at or past the length changes
	/// nothing.
	/// </summary>
	private void SetNeedItemArrayActive(int index, bool active)
	{
		for(int i=index; i< m_NeedItemArray.Length; i++)
		{
			NGUITools.SetActive(m_NeedItemArray[i].gameObject, active);
		}
	}

	/// <summary>
	/// Chooses the text template by m_Type (1 to 17) and fills it with m_BuffValue divided by
	/// m_Level, then scaled by 0.01. For example, 500 at level 5 gives 100, which shows as 1. Type
	/// 15 also fills a second value from m_BuffValue2 the same way; any other type returns an empty
	/// string.
	/// </summary>
	private string GetBuffContentByType(TechnologyBaseData data)
	{
		int count = data.m_Level;
		string content = string.Empty;

		switch (data.m_Type)
		{
			case 1:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_IRON_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 2:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_TANK_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 3:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_GUN_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 4:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_OIL_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 5:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_DESTROYER_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 6:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_ARMOR_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 7:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_LEAD_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 8:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_SELFGUN_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 9:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_BURST_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 10:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_TITANIUM_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 11:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_ROCKCAR_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 12:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_ROCK_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 13:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_BUILD_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 14:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_CRYSTAL_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 15:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_WAREHOUSE_INFO), data.m_BuffValue / count * 0.01f, data.m_BuffValue2 / count * 0.01f);
				break;
			case 16:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_BATTLEEXP_INFO), data.m_BuffValue / count * 0.01f);
				break;
			case 17:
				content = string.Format(ResStrData.GetString(ResStr_Index.ST_TECH_SPEED_INFO), data.m_BuffValue / count * 0.01f);
				break;
		}

		return content;
	}
}
