/*
 * Detail panel for one prop. It works out how many the player can afford, seeds the quantity
 * control with that number, and shows the total time and the per-resource needs for the chosen
 * quantity. InitData binds the buttons, creates four need slots if there are none, and fills the
 * panel. After that, RefreshUI refills it while active. Every change on the quantity control
 * updates the time label and the needs. The create button sends the chosen quantity through the
 * owning content.
 */
using UnityEngine;
using System.Collections.Generic;


public class WorkShopPropInfo : MonoBehaviour
{

    public WorkShopPropItem m_WorkShopPropItem;

    public UILabel m_TypeLabel;

    public UILabel m_NeedLabel;

    public UILabel m_OwnLabel;

    public NeedItem[] m_NeedItemArray;

    public UITable m_NeedItemTable;

    public ProgressUI m_ProgressUI;

    public UILabel m_CreateTotalTime;

    public UIButton m_CreateButton;

    private WorkShopPropBaseData _propInfo;

    private WorkShopPropContent _productionContent;

    /// <summary>
    /// Upper limit on the starting quantity that CanCreateCount sets.
    /// </summary>
    private int _maxCreateCount = 100;

    private int _currentCreateCount = 0;

    private bool _isCanCreate = false;

    private bool _isStart = false;

    /// <summary>
    /// 打开
    /// </summary>
    /// <param name="propInfo"></param>
    public void InitData(WorkShopPropBaseData propInfo, WorkShopPropContent productionContent)
    {
        _propInfo = propInfo;
        _productionContent = productionContent;

        UIEventListener.Get(m_WorkShopPropItem.m_ToggleButton).onClick = OnToggleClick;

        UIEventListener.Get(m_CreateButton.gameObject).onClick = OnCreateButtonClick;

        if (m_NeedItemArray == null || m_NeedItemArray.Length == 0)
        {
            // Four need slots are created once and reused. Only the first two are filled; the
            // other two are hidden.
            m_NeedItemArray = UITools.InstantiateNeedItem(m_NeedItemTable, null, 4, false);
        }

        Init();


        _isStart = true;
    }

    public void RefreshUI()
    {
        if (!this.gameObject.activeSelf)
            return;

        if (_isStart)
        {
            Init();
        }
    }

    /// <summary>
    /// 显示道具的所有信息
    /// </summary>
    private void Init()
    {
        if (_propInfo != null)
        {
            m_WorkShopPropItem.InitData(_propInfo, _productionContent);
            PropsTemplate tplData = null;
            GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.PROPS, RES_TYPE.DATA, RES_PATH.PROPS_DATA + _propInfo.m_Id.ToString());
            if(obj != null)
            {
                tplData = obj.GetComponent<PropsTemplate>();
            }

            m_TypeLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_TYPE);

            m_NeedLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_NEED);

            m_OwnLabel.text = ResStrData.GetString(ResStr_Index.ST_TEXT_OWN);

            // This must run before m_ProgressUI.InitData, because it sets the starting quantity
            // and whether creation is allowed.
            CanCreateCount();

            // The handler is attached before InitData, so any value change raised while seeding
            // also updates the labels.
            m_ProgressUI.onValueChange = UpdateTimeValue;
            m_ProgressUI.InitData(_currentCreateCount);

            RefreshNeedItemUI();

            m_CreateButton.isEnabled = _isCanCreate;
        }
    }

    private void RefreshNeedItemUI()
    {
        // The second cost is paid in items with the skill-book template id, so their held count is
        // the amount shown as owned.
        int tankBlueprints = User.m_props.GetPropsCountByTemplateId(UserProps.KSkillBookId);

        // Each need shows per-unit cost × current quantity against what the player holds. For
        // example, a crystal cost of 50 at quantity 3 shows 150.
        m_NeedItemArray[0].Init(NeedItemType.Resouce, UITools.GetSpriteNameFromRescourceType(ResourceType.Crystal), ResStrData.GetString(ResStr_Index.ST_RES_CRYSTAL),
            _propInfo.m_Crystal * m_ProgressUI.m_CurrentValue, User.m_resource.crystal.currentValue);

        m_NeedItemArray[1].Init(NeedItemType.Resouce, "1205", "技能书",
            _propInfo.m_Honor * m_ProgressUI.m_CurrentValue, tankBlueprints);

        NGUITools.SetActive(m_NeedItemArray[2].gameObject, false);

        NGUITools.SetActive(m_NeedItemArray[3].gameObject, false);

        m_NeedItemTable.repositionNow = true;
    }

    /// <summary>
    /// 展示信息的窗口
    /// </summary>
    /// <param name="gobj"></param>
    private void OnToggleClick(GameObject gobj)
    {
        if (_productionContent != null)
        {
            _productionContent.CloseTankInfo();
        }
    }

    /// <summary>
    /// 更新时间值
    /// </summary>
    private void UpdateTimeValue()
    {
        // Total time for the chosen quantity, create time × quantity. For example, 30 × 4 gives
        // 120.
        m_CreateTotalTime.text = Util.ConvertIntToHMSString(_propInfo.m_CreateTime * m_ProgressUI.m_CurrentValue);
        RefreshNeedItemUI();
    }

    /// <summary>
    /// 点击创建按钮
    /// </summary>
    /// <param name="gobj"></param>
    private void OnCreateButtonClick(GameObject gobj)
    {
        // Sends this prop's id and the quantity currently on the control.
        _productionContent.NetPropProduce(_propInfo.m_Id, m_ProgressUI.m_CurrentValue);
    }

    /// <summary>
    /// 最大可生产数量
    /// </summary>
    private void CanCreateCount()
    {
        // Collects the affordable count for each cost and starts the quantity at the smallest one.
        // For example, 500 crystal at 120 each gives 4 and 3 items at 1 each gives 3, so the
        // quantity starts at 3. Above 100 it is capped at 100. At 0 it is set to 1 and the create
        // button is disabled.
        List<int> tmpLineNums = new List<int>();
        // A zero cost is treated as 1 so the division cannot be by zero; a free crystal cost then
        // limits the count to the crystal held, while a free item cost sets no limit.
        long crystal = _propInfo.m_Crystal == 0 ? 1 : _propInfo.m_Crystal;
        int honor = _propInfo.m_Honor == 0 ? 1 : _propInfo.m_Honor;
        tmpLineNums.Add((int)(User.m_resource.crystal.currentValue / crystal));
        int techBlueprint = User.m_props.GetPropsCountByTemplateId(UserProps.KSkillBookId);
        if (_propInfo.m_Honor != 0)
            tmpLineNums.Add(techBlueprint / honor);
        // Ascending sort, so index 0 holds the smallest count. The crystal entry is always added,
        // so index 0 exists.
        tmpLineNums.Sort((left, right) =>
        {
            if (left > right)
                return 1;
            else if (left == right)
                return 0;
            return -1;
        });

        long minNum = tmpLineNums[0];

        _isCanCreate = true;

        if (minNum > _maxCreateCount)
        {
            _currentCreateCount = _maxCreateCount;
        }
        else if (minNum == 0)
        {
            _currentCreateCount = 1;
            _isCanCreate = false;
        }
        else
        {
            _currentCreateCount = (int)minNum;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }


}
