/*
 * Shows one lost tank as an icon and a "name（count）" label, looking up the tank's properties by
 * its id whenever InitData is called. When the data is null or the id is unknown, the icon is
 * hidden and the label cleared.
 */
using UnityEngine;
using System;

public class RaidsTankItemUI : MonoBehaviour
{
    public UISprite m_tankIcon;
    public UILabel m_tankNameLabel;

    private TankFormationData _tankData;

    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="data"></param>
    public void InitData(TankFormationData data)
    {
        _tankData = data;
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        if (_tankData != null)
        {
            TankPropertyInfo tankData = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_tankData.TankId);
            if (null != tankData)
            {
                m_tankIcon.gameObject.SetActive(true);
                // The name comes from the looked-up property info, but the icon id is read from
                // the data's own m_tankPropertyInfo.
                NGUIAltasManager.Instance.SetSprite(ref m_tankIcon, NGUIAltasManager.IconType.Tank, _tankData.m_tankPropertyInfo.m_IconId);
                m_tankNameLabel.text = string.Format("{0}（{1}）", tankData.TankName, _tankData.Count);
                return;
            }
        }
        NGUITools.SetActive(m_tankIcon.gameObject, false);
        m_tankNameLabel.text = string.Empty;
    }
}
