/*
 * Draws one formation slot from a shared TankFormationData entry. A null entry or a TankId of 0
 * shows the empty background. Any other entry shows the tank's icon, name and count. The owning
 * content writes the entry directly and then calls RefreshUI, and RemoveData clears the entry in
 * place so the owner's totals see the change.
 */
using UnityEngine;

public class FormationTankItem : MonoBehaviour
{
    public UISprite m_SpriteBackground;
    public GameObject m_TankContentGobj;
    public UISprite m_TankIcon;
    public UILabel m_TankName;
    public UILabel m_TankCount;
    public UISprite m_TankRemoveX;

    /// <summary>
    /// Public so the owning content can set TankId and Count directly before calling RefreshUI.
    /// </summary>
    public TankFormationData _tankFormationData;
    private bool _isStart = false;

    private void Start()
    {

    }

    public void InitData(TankFormationData tankFormationData)
    {
        _tankFormationData = tankFormationData;
        Init();
        _isStart = true;
    }

    public void RefreshUI()
    {
        if (_isStart)
        {
            Init();
        }
    }

    private void Init()
    {
        // A TankId of 0 marks an empty slot.
        if (_tankFormationData == null || _tankFormationData.TankId == 0)
        {
            SetUIActive(true, false);
            return;
        }

        SetUIActive(false, true);

        // The icon comes from the entry's own property info, and the name comes from a lookup by
        // TankId.
        NGUIAltasManager.Instance.SetSprite(ref m_TankIcon, NGUIAltasManager.IconType.Tank, _tankFormationData.m_tankPropertyInfo.m_IconId);
        TankPropertyInfo tankPropertyInfo = BuildBaseDataUtil.Inst.m_TankDataUtil.GetPropertyInfoById(_tankFormationData.TankId);
        m_TankName.text = tankPropertyInfo.TankName;
        m_TankCount.text = _tankFormationData.Count.ToString();
    }

    /// <summary>
    /// Clears the shared entry itself rather than dropping the reference. The owner's working list
    /// therefore sees the empty slot.
    /// </summary>
    public void RemoveData()
    {
        _tankFormationData.Clear();
        RefreshUI();
    }

    private void SetUIActive(bool backActive, bool tankActive)
    {
        NGUITools.SetActive(m_SpriteBackground.gameObject, backActive);
        NGUITools.SetActive(m_TankContentGobj, tankActive);
    }
}
