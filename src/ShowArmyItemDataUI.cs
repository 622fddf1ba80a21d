/*
 * Detail popup for one army group. SetData copies an ArmyGroupData into the labels and picks which
 * join-type label to show. It also builds the requirements line, using colour tags to flag a level
 * or battle-power requirement the current player does not meet, and picks one of two buttons from
 * isApply. ApplySign repeats the checks before sending a join request, and CancelApply sends the
 * same request with false. Both read m_data, so SetData must run first.
 */
using UnityEngine;

public class ShowArmyItemDataUI : MonoBehaviour
{
    public UILabel m_name;
    public UILabel m_rank;
    public UILabel m_leadName;
    public UILabel m_level;
    public UILabel m_number;
    public UILabel m_addText1;
    public UILabel m_addText2;
    public UILabel m_addText3;

    public UILabel m_armyGroupIntro;
    public ArmyGroupUI m_ui;
    public GameObject m_button1;
    public GameObject m_button2;

    ArmyGroupData m_data;
    bool m_isApply;
    public void SetData(ArmyGroupData data,bool isApply)
    {
        m_data = data;
        m_name.text = m_data.m_name;
        // Shows the count as current over maximum, for example "12/30".
        m_number.text = m_data.m_number.ToString() + "/" + m_data.m_maxNumber;
        m_rank.text = m_data.m_ranking.ToString();
        m_leadName.text = m_data.m_headName;
        m_level.text = m_data.m_rank.ToString();
        //加入类型
        //addType对应为0自由进入，1申请审核，2截止邀请
        if (m_data.m_addType > 0)
        {
            // Any addType above 0 shows the second label, and only 0 shows the first.
            m_addText1.gameObject.SetActive(false);
            m_addText2.gameObject.SetActive(true);
        }
        else
        {
            m_addText1.gameObject.SetActive(true);
            m_addText2.gameObject.SetActive(false);
        }
        //加入需求
        string topLeft = "[4fdefc]";
        // Starts as "none" and is replaced or extended only when the group has a level or
        // battle-power requirement.
        m_addText3.text = topLeft + "无";
        if (m_data.m_needRank > 0)
        {
            if (User.m_playerInfo.level >= m_data.m_needRank)
            {
                m_addText3.text = topLeft + "LV" + m_data.m_needRank;
            }
            else
            {
                // An unmet level is tagged with the failure colour and followed by the normal tag,
                // so a battle-power requirement the player meets that is appended after it returns
                // to the normal colour.
                m_addText3.text = "[ff0000]LV" + m_data.m_needRank + topLeft;
            }

            if(m_data.m_needbtpower>0)
            {
                if(User.m_playerInfo.battlePower>=m_data.m_needbtpower)
                {
                    // Battle power is appended right after the level text, with no separator.
                    m_addText3.text += "战斗力" + m_data.m_needbtpower;
                }
                else
                {
                    m_addText3.text += "[ff0000]战斗力" + m_data.m_needbtpower;
                }
            }
        }
        else
        {
            // With no level requirement, the battle-power text alone replaces "none".
            if (m_data.m_needbtpower > 0)
            {
                if (User.m_playerInfo.battlePower >= m_data.m_needbtpower)
                {
                    m_addText3.text = topLeft + "战斗力" + m_data.m_needbtpower;
                }
                else
                {
                    m_addText3.text = "[ff0000]战斗力" + m_data.m_needbtpower;  
                }
            }
        }
        //军团介绍
        m_armyGroupIntro.text = m_data.m_intro;

        // Only m_button1 is null-checked; m_button2 is expected to be set whenever m_button1 is.
        if (m_button1 != null)
        {
            if (isApply)
            {
                m_button1.SetActive(false);
                m_button2.SetActive(true);
            }
            else
            {
                m_button1.SetActive(true);
                m_button2.SetActive(false);
            }
        }
       
    }

    public void OpenUI()
    {
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }
    public void ApplySign()
    {
       // The checks run in order: capacity, then level, then battle power. Only the first failure
       // is shown; for example, 30 of 30 members shows the full message even if the level is also
       // too low.
       if (m_data.m_number < m_data.m_maxNumber)
       {
           if (User.m_playerInfo.level < m_data.m_needRank)
           {
               CommonUIManager.Instance.m_messageTip.Show("提示", "您未达到军团要求等级,请选择其它军团加入");
           }
           else if (User.m_playerInfo.battlePower < m_data.m_needbtpower)
           {
               CommonUIManager.Instance.m_messageTip.Show("提示", "您未达到军团要求战力,请选择其它军团加入");
           }
           else
           {
               // True marks an application, and the group name travels with the request.
               m_ui.m_net.StartAddEnterArmyGroup(m_data.m_id, true, m_data.m_name);
           }
       }
       else
       {
           CommonUIManager.Instance.m_messageTip.Show("提示", "此军团人数己满,请选择其它军团加入");
       }
    }

    public void CancelApply()
    {
        m_ui.m_net.StartAddEnterArmyGroup(m_data.m_id, false, m_data.m_name);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
