/*
 * Draws one tank row of an army. When the TankFormationData's TankId resolves to tank properties,
 * the icon, name, count and their backgrounds are shown. Otherwise, including when the data is
 * null, the icon, count and background are hidden and the name is cleared.
 */
using UnityEngine;

/// <summary>
/// 行军中的部队信息item
/// </summary>
public class TaskArmyInfoItem : MonoBehaviour
{
	public UISprite m_TankIcon;
	public UILabel m_TankName;

	public GameObject m_tankBgObj;
	public GameObject m_tankNumObj;

	public UILabel m_TankCount;

	private TankFormationData _tankData;
	// Use this for initialization
	void Start()
	{

	}

	public void InitData(TankFormationData data)
	{
		_tankData = data;
		Init();
	}

	private void Init()
	{
		if (_tankData != null)
		{
			TankPropertyInfo tankInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_tankData.TankId);
			if (tankInfo != null)
			{
                m_TankIcon.gameObject.SetActive(true);
                m_tankNumObj.SetActive(true);

                NGUITools.SetActive(m_tankBgObj, true);

                // The icon id comes from the data's own property info, while the name comes from
                // the looked-up tankInfo.
                NGUIAltasManager.Instance.SetSprite(ref m_TankIcon, NGUIAltasManager.IconType.Tank, _tankData.m_tankPropertyInfo.m_IconId);
				m_TankName.text = tankInfo.TankName;
				m_TankCount.text = _tankData.Count.ToString();
				return;
			} 
		}

        NGUITools.SetActive(m_TankIcon.gameObject, false);

        NGUITools.SetActive(m_tankNumObj.gameObject, false);
        NGUITools.SetActive(m_tankBgObj, false);
        m_TankName.text = string.Empty;
	}
}
