/*
 * Fills the army section of a battle report: header labels for the attacker and defender columns,
 * then one row for each BattleTank in each side's formation. InitData stores the MailBattleLog and
 * runs Init. Init first destroys the rows of any earlier call through ClearItem, then instantiates
 * the row prefab under the attack or defend table. The two row lists are the only shared state.
 * ClearItem destroys their rows and nulls the lists, and OnDisable calls it too, so hiding the
 * panel drops every row.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLogArmyInfoItem : MonoBehaviour {

    public BattleLogArmyItem m_BattleLogArmyItemPrefab;

	public UILabel m_Title;


    public UILabel m_AttackTitle;
    public UILabel m_A_ArmyName;
    public UILabel m_A_ArmyCount;
    public UILabel m_A_ArmyLoss;
    public UILabel m_A_ArmyRemain;

    public UILabel m_DefendTitle;
    public UILabel m_D_ArmyName;
    public UILabel m_D_ArmyCount;
    public UILabel m_D_ArmyLoss;
    public UILabel m_D_ArmyRemain;

    public UITable m_AttackTable;
    public UITable m_DefendTable;
    public UITable m_ArmyTable;



	// Use this for initialization
	void Start () {
	
	}

    private MailBattleLog _mailBattleLog;

    /// <summary>
    /// Rows created for the attacker side. The list is null until Init runs and becomes null again
    /// after ClearItem.
    /// </summary>
    List<BattleLogArmyItem> _attackArmyItemList;
    List<BattleLogArmyItem> _defendArmyItemList;
    void OnDisable()
    {
        // After the panel is hidden, the next InitData rebuilds the rows from the report it is
        // given.
        ClearItem();
    }

    public void InitData(MailBattleLog mailBattleLog)
    {
        _mailBattleLog = mailBattleLog;
        Init();
    }

    void Init()
    {
        m_Title.text = ResStrData.GetString(objStr.MAIL_DETAIL_DETAIL);
        // The localized attacker string is a format with one slot, which is filled with the
        // attacker's name.
        m_AttackTitle.text = string.Format(ResStrData.GetString(objStr.MAIL_DETAIL_ATTACKER), _mailBattleLog.attackName);
        m_A_ArmyName.text = ResStrData.GetString(objStr.MAIL_DETAIL_UNIT_NAME);
        m_A_ArmyCount.text = ResStrData.GetString(objStr.MAIL_DETAIL_UNIT_AMOUNT);
        m_A_ArmyLoss.text = ResStrData.GetString(objStr.MAIL_DETAIL_UNIT_LOSSES);
        m_A_ArmyRemain.text = ResStrData.GetString(objStr.MAIL_DETAIL_UNIT_REST);

        m_DefendTitle.text = string.Format(ResStrData.GetString(objStr.MAIL_DETAIL_DEFENDER), _mailBattleLog.defendName);
        m_D_ArmyName.text = ResStrData.GetString(objStr.MAIL_DETAIL_UNIT_NAME);
        m_D_ArmyCount.text = ResStrData.GetString(objStr.MAIL_DETAIL_UNIT_AMOUNT);
        m_D_ArmyLoss.text = ResStrData.GetString(objStr.MAIL_DETAIL_UNIT_LOSSES);
        m_D_ArmyRemain.text = ResStrData.GetString(objStr.MAIL_DETAIL_UNIT_REST);

        // The old rows are destroyed before new lists replace the old ones, so no earlier row is
        // left in the tables without a list entry.
        ClearItem();
        _attackArmyItemList = new List<BattleLogArmyItem>();
        _defendArmyItemList = new List<BattleLogArmyItem>();

        BattleTank[] attackArr = _mailBattleLog.attackFormationArr;
        BattleTank[] defendArr = _mailBattleLog.defendFormationArr;

        for (int i = 0; i < attackArr.Length; i++)
        {
            // Setting transform.parent keeps the world transform, so local position and scale are
            // reset right after to place the row in the table's space.
            GameObject attackGameObject = (GameObject)Instantiate(m_BattleLogArmyItemPrefab.gameObject);
            attackGameObject.transform.parent = m_AttackTable.transform;
            attackGameObject.transform.localPosition = Vector3.zero;
            attackGameObject.transform.localScale = Vector3.one;
            BattleLogArmyItem attackLogArmyItem = attackGameObject.GetComponent<BattleLogArmyItem>();
            attackLogArmyItem.InitData(attackArr[i]);
            _attackArmyItemList.Add(attackLogArmyItem);
        }

        for (int i = 0; i < defendArr.Length; i++)
        {
            GameObject defendGameObject = (GameObject)Instantiate(m_BattleLogArmyItemPrefab.gameObject);
            defendGameObject.transform.parent = m_DefendTable.transform;
            defendGameObject.transform.localPosition = Vector3.zero;
            defendGameObject.transform.localScale = Vector3.one;
            BattleLogArmyItem defendLogArmyItem = defendGameObject.GetComponent<BattleLogArmyItem>();
            defendLogArmyItem.InitData(defendArr[i]);
            _defendArmyItemList.Add(defendLogArmyItem);
        }

        // Both row tables are laid out before m_ArmyTable, so its layout runs after their row
        // counts have changed.
        m_AttackTable.Reposition();
        m_DefendTable.Reposition();
        m_ArmyTable.Reposition();
    }

    void ClearItem()
    {
        if (_attackArmyItemList != null)
        {
            for (int i = 0; i < _attackArmyItemList.Count; i++)
            {
                // A row already destroyed elsewhere compares equal to null in Unity and is
                // skipped.
                if (_attackArmyItemList[i] != null)
                {
                    NGUITools.Destroy(_attackArmyItemList[i].gameObject);
                }
            }
            _attackArmyItemList = null;
        }
        if (_defendArmyItemList != null)
        {
            for (int i = 0; i < _defendArmyItemList.Count; i++)
            {
                if (_defendArmyItemList[i] != null)
                {
                    NGUITools.Destroy(_defendArmyItemList[i].gameObject);
                }
            }
            _defendArmyItemList = null;
        }
    }
}
