/*
 * One row in the prop list: icon, name, owned count and per-unit create time for one definition.
 * InitData binds the row to a definition and to the owning content and fills it. RefreshUI refills
 * it while active. AddToggleClick wires the row so that clicking it hides the list and opens the
 * detail panel for this prop.
 */
using UnityEngine;

public class WorkShopPropItem : MonoBehaviour
{
    public UISprite m_Icon;

    public UILabel m_NameLabel;

    public UILabel m_CurrentCountTitleLabel;

    public UILabel m_CountValueLabel;

    public UILabel m_PerCreationTimeLabel;

    public UISprite m_SpriteTime;

    public GameObject m_ToggleButton;

    private WorkShopPropBaseData _propInfo;

    private WorkShopPropContent _productionContent;

    /// <summary>
    /// The player's holding of this prop, or null when none is held.
    /// </summary>
    private PropsInfo _propCountData;

    private bool isStart = false;

    void Start()
    {

    }

    /// <summary>
    /// 初始化设置
    /// </summary>
    /// <param name="propInfo"></param>
    public void InitData(WorkShopPropBaseData propInfo, WorkShopPropContent productionContent)
    {
        _propInfo = propInfo;
        _productionContent = productionContent;

        Init();
        isStart = true;
    }

    public void RefreshUI()
    {
        if (!this.gameObject.activeSelf)
            return;

        if (isStart)
        {
            Init();
        }
    }

    private void Init()
    {
        int ownCount = 0;
        // When the player holds the prop, the count and template come from that holding. Otherwise
        // the count stays 0 and the template is loaded from resources by prop id.
        _propCountData = User.m_props.GetPropsInfoByTemplateId(_propInfo.m_Id);

        PropsTemplate tplData = null;
        if(_propCountData != null)
        {
            ownCount = _propCountData.propsNum;
            tplData = _propCountData.propsTemplate;
        }
        else
        {
            GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.PROPS, RES_TYPE.DATA, RES_PATH.PROPS_DATA + _propInfo.m_Id.ToString());
            if(obj != null)
            {
                tplData = obj.GetComponent<PropsTemplate>();
            }
        }

        // When no template is found, the labels and icon keep whatever they showed before.
        if (tplData != null)
        {
            NGUIAltasManager.Instance.SetSprite(ref m_Icon,
                NGUIAltasManager.IconType.Prop, tplData.iconId.ToString());

            m_NameLabel.text = tplData.name;

            m_CurrentCountTitleLabel.text = "当前数量：";

            m_CountValueLabel.text = ownCount.ToString();

            m_PerCreationTimeLabel.text = Util.ConvertIntToHMSString(_propInfo.m_CreateTime);
        }
    }

    /// <summary>
    /// 添加 Toggle点击
    /// </summary>
    public void AddToggleClick()
    {
        // Without a content owner nothing is bound, so the detail panel's copy of this row does
        // not react to clicks here.
        if (_productionContent != null)
        {
            UIEventListener.Get(m_ToggleButton).onClick = OnToggleClick;
        }
    }

    /// <summary>
    /// 设置按钮的响应
    /// </summary>
    /// <param name="gobj"></param>
    private void OnToggleClick(GameObject gobj)
    {
        if (_productionContent != null)
        {
            // The list is closed first, which also turns off its collider, and then the detail
            // panel is opened with this row's definition.
            _productionContent.CloseScrollView();
            _productionContent.ShowTankCreationInfoUI(_propInfo);
        }
    }

    void Update()
    {

    }
}
