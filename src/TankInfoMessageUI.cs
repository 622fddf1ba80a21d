/*
 * Fills the tank detail popup from a TankPropertyInfo and the player's TankCountData for the same
 * Id, then activates it. Base stats come from tankInfo, and each green "+" part is the player's
 * Addition_ value minus that base. The description takes a buff value read from a prefab whose
 * name is built from Passive_skills1. Init must run after _tankInfo is set; InitData does both in
 * that order.
 */
using UnityEngine;

/// <summary>
/// 坦克详细信息界面
/// </summary>
public class TankInfoMessageUI : MonoBehaviour {
    public UISprite m_TankIcon;
    public UILabel m_NameLabel;
    public UILabel m_CurrentCount;
    public UILabel m_Descreption;

    public UILabel m_TitleCount;//"数量：";
    public UILabel m_TitleAttack;//"攻击：";
    public UILabel m_TitleHp;//"血量：";
    public UILabel m_TitlePrecise;//"命中：";
    public UILabel m_TitleDodge;//"闪避：";
    public UILabel m_TitleCritical;//"暴击：";
    public UILabel m_TitleArmor;//"护甲：";
    public UILabel m_TitleBreakout;//"破甲：";
    public UILabel m_TitleProtection;//"防护：";
    public UILabel m_TitleResouces;// "载重";

    public UILabel m_Attack;
    public UILabel m_Hp;

    public UISprite m_AttackTypeSprite;
    public UILabel m_AttackType;

    public UILabel m_Precise;
    public UILabel m_Dodge;
    public UILabel m_Critical;
    public UILabel m_Armor;
    public UILabel m_BreakOut;
    public UILabel m_Protection;
    public UILabel m_Resouces;

    // 数据
    private TankPropertyInfo _tankInfo;
    /// <summary>
    /// Refetched on every Init and used without a null check, so the tank Id must have count data.
    /// </summary>
    private TankCountData _tankCountData;

    void Start() {
    }

    /// <summary>
    /// 初始化显示数据
    /// </summary>
    public void InitData(TankPropertyInfo tankInfo) {
        _tankInfo = tankInfo;
        Init();
        NGUITools.SetActive(gameObject, true);
    }

    private void Init() {
        _tankCountData = User.m_userTankData.GetTankCountData(_tankInfo.Id);

        // 显示icon
        NGUIAltasManager.Instance.SetSprite(ref m_TankIcon, NGUIAltasManager.IconType.Tank, _tankInfo.m_IconId);
        // 显示名字
        m_NameLabel.text = _tankInfo.TankName;
        // 显示当前数量
        m_CurrentCount.text = _tankCountData.Count.ToString();

        // 加载buff的数值
        string buffStr = _tankInfo.Passive_skills1.Substring(2);
        // Drops the first two characters of Passive_skills1 to build the prefab name
        // "Buffer_"+rest, so the field needs at least two characters or Substring throws. A
        // missing prefab or Buff component leaves buffvalue at 0.
        GameObject buffObj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUFF, RES_TYPE.DATA, "Buffer_" + buffStr);
        int buffvalue = 0;
        if (buffObj != null) {
            Buff buff = buffObj.GetComponent<Buff>();
            if (buff != null) {
                buffvalue = buff.m_useValue;
            }
        }
        // 显示描述内容
        string typeStr = UIStrConfig.GetAttackTypeDesByType(_tankInfo.Attack_type);
        // Buff value is divided by 100 and rounded up, e.g. 250 becomes 3. It fills {0} of the
        // attack-type description, and the load volume fills {1}.
        m_Descreption.text = string.Format(typeStr, Mathf.CeilToInt(buffvalue / 100f), _tankInfo.Resouces_volume);

        // 显示坦克属性
        m_TitleCount.text = ResStrData.GetString(ResStr_Index.ST_TANKFACTORY_CURRENTCOUNT);
        m_TitleAttack.text = ResStrData.GetString(ResStr_Index.ST_TANK_ATTACK);
        m_TitleHp.text = ResStrData.GetString(ResStr_Index.ST_TANK_HP);
        m_TitlePrecise.text = ResStrData.GetString(ResStr_Index.ST_TANK_PRECISE);
        m_TitleDodge.text = ResStrData.GetString(ResStr_Index.ST_TANK_DODGE);
        m_TitleCritical.text = ResStrData.GetString(ResStr_Index.ST_TANK_CRITICAL);
        m_TitleArmor.text = ResStrData.GetString(ResStr_Index.ST_TANK_ARMOR);
        m_TitleBreakout.text = ResStrData.GetString(ResStr_Index.ST_TANK_BREAKOUT);
        m_TitleProtection.text = ResStrData.GetString(ResStr_Index.ST_TANK_PROTECTION);
        m_TitleResouces.text = "载重";

        //显示坦克加成属性
        m_Attack.text = string.Format("{0}[31F805]+{1}", _tankInfo.Attack.ToString(), Mathf.CeilToInt(_tankCountData.Addition_Attack - _tankInfo.Attack));
        m_Hp.text = string.Format("{0}[31F805]+{1}", _tankInfo.Hp.ToString(), Mathf.CeilToInt(_tankCountData.Addition_Hp - _tankInfo.Hp));

        // 设置图标
        NGUIAltasManager.Instance.SetSprite(ref m_AttackTypeSprite, NGUIAltasManager.IconType.Skill, "attack_" + _tankInfo.Attack_type);
        // 攻击类型
        m_AttackType.text = UIStrConfig.GetAttackTypeByType(_tankInfo.Attack_type);

        // m_Precise, m_Dodge, m_Critical, m_Armor, m_BreakOut, m_Protection
        m_Precise.text = string.Format("{0}%[31F805]+{1:0.##}%", (_tankInfo.Precise * 0.01).ToString(), (_tankCountData.Addition_Precise * 100 - _tankInfo.Precise * 0.01f));
        // Like the Precise line above, these base stats are in hundredths of a percent while the
        // Addition_ values are fractions. Example: Dodge 500 shows "5%"; Addition_Dodge 0.08 gives
        // 8 − 5 = 3, so "+3%".
        m_Dodge.text = string.Format("{0}%[31F805]+{1:0.##}%", (_tankInfo.Dodge * 0.01).ToString(), (_tankCountData.Addition_Dodge * 100 - _tankInfo.Dodge * 0.01f));
        m_Critical.text = string.Format("{0}%[31F805]+{1:0.##}%", (_tankInfo.Critical * 0.01f).ToString(), (_tankCountData.Addition_Critical * 100 - _tankInfo.Critical * 0.01f));
        m_Armor.text = string.Format("{0}%[31F805]+{1:0.##}%", (_tankInfo.Armor * 0.01f).ToString(), (_tankCountData.Addition_Armor * 100 - _tankInfo.Armor * 0.01f));
        m_BreakOut.text = string.Format("{0:0.##}", _tankCountData.Addition_BreakOut.ToString());
        m_Protection.text = string.Format("{0:0.##}", _tankCountData.Addition_protect.ToString());

        m_Resouces.text = string.Format("{0}", _tankInfo.Resouces_volume);
    }
}
