/*
 * Creation panel for a new army group. CreateAction reads the name and intro and turns two toggles
 * into a join type and a payment type, where 0 means resources and 1 means gold. It sends the
 * request through m_armyGroupUI.m_net only if the name is non-empty and the player can afford the
 * chosen payment. CreateCallBack handles the server answer: on success it deducts the same costs
 * locally and switches to the group info view, and on failure it shows a banner. OpenUI and
 * CloseUI both reset the toggles to their default states.
 */
using UnityEngine;

public class CreateArmyGroupUI : MonoBehaviour
{
    public ArmyGroupUI m_armyGroupUI;
    //名字
    public UILabel m_nameLabel;
    public UILabel m_textLabel;
    //创建条件
    public UILabel m_addConditionLabel1;
    public UILabel m_addConditionLabel2;
    public UILabel m_resConditionLabel;

    public UIToggle m_toggle1;
    public UIToggle m_toggle2;
    public UIToggle m_toggle3;
    public UIToggle m_toggle4;

    //资源创建
    public ResourceType[] m_costType;
    /// <summary>
    /// This array runs parallel to m_costType: entry i is the amount of resource m_costType[i], so
    /// it must be at least as long.
    /// </summary>
    public int[] m_costNumber;
    //金币创建
    public int m_costGoldNumber;

    public void OpenUI(ArmyGroupUI armyGroupUI)
    {
        // The reset leaves toggle 1 and toggle 3 checked, so a reopened panel defaults to join
        // type 0 and resource payment.
        m_toggle1.value = true;
        m_toggle2.value = false;
        m_toggle3.value = true;
        m_toggle4.value = false;

        m_armyGroupUI = armyGroupUI;
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        m_toggle1.value = true;
        m_toggle2.value = false;
        m_toggle3.value = true;
        m_toggle4.value = false;
        
        this.gameObject.SetActive(false);
    }

    //点击创建
    public void CreateAction()
    {
        string name = m_nameLabel.text;
        string intro = m_textLabel.text;
        // A checked toggle 1 gives join type 0, and an unchecked one gives 1.
        int addType = m_toggle1.isChecked ? 0 : 1;
        int isRes = m_toggle3.isChecked ? 0 : 1;
        string tishiText = string.Empty;
        if (CheckName(name))
        {
                if (CheckRes(isRes))
                {
                    // Only the request is sent here. Resources are not deducted until
                    // CreateCallBack reports success.
                    m_armyGroupUI.m_net.StartCreateArmyGroup(name, intro, addType, isRes);
                }
                else
                {
                    tishiText = "[FF0000]创建失败，资源不足";
                    CommonUIManager.Instance.m_bannerTip.ShowMessage(tishiText);
                }
        }
        else
        {
            tishiText = "[FF0000]创建失败，名字不符合规则";
            CommonUIManager.Instance.m_bannerTip.ShowMessage(tishiText);
        }
      
    }

    //军团创建回调
    public void CreateCallBack(bool isSuncess,int code,int needType)
    {
        if (isSuncess)
        {
            //needType对应 0资源创建，1金币创建
            if (needType == 0)
            {
                // Each listed resource is reduced by its paired amount. For example, types {Iron,
                // Oil} with amounts {500, 200} take 500 iron and 200 oil. Types outside the four
                // cases are skipped, as in CheckRes.
                for (int i = 0; i < m_costType.Length; ++i)
                {
                    ResourceType type = m_costType[i];
                    switch (type)
                    {
                        case ResourceType.Iron:
                            User.m_resource.iron.currentValue -= m_costNumber[i];
                            break;
                        case ResourceType.Oil:
                            User.m_resource.oil.currentValue -= m_costNumber[i];
                            break;
                        case ResourceType.Lead:
                            User.m_resource.lead.currentValue -= m_costNumber[i];
                            break;
                        case ResourceType.Crystal:
                            User.m_resource.crystal.currentValue -= m_costNumber[i];
                            break;
                    }
                }
            }
            else
            { 
                // Gold payment deducts the single m_costGoldNumber.
                User.m_resource.gold.currentValue -= m_costGoldNumber;
            }
            m_armyGroupUI.ShowArmyGruopInforUI();

        }
        else
        {
            string text = string.Empty;
            // Code 161 shows the duplicate-name message. Every other failure code shows the
            // resource-shortage message.
            if (code == 161)
            {
                text = "[FF0000]创建失败，名字重复，请修改后再创建";
            }
            else
            {
                text = "[FF0000]军团创建失败，资源不足";
                
            }
            CommonUIManager.Instance.m_bannerTip.ShowMessage(text);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only null or empty names are rejected, so a name made of spaces passes.
    /// </summary>
    bool CheckName(string name)
    {
        if(string.IsNullOrEmpty(name))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Stops at the first shortfall. With iron 300 against a cost of 500, res becomes false and the
    /// loop breaks before checking oil. An empty m_costType returns true, and unlisted types never
    /// affect the result.
    /// </summary>
    bool CheckRes(int needType)
    {
        bool res = true;
        //needType对应 0资源创建，1金币创建
        if (needType == 0)
        {
            for (int i = 0; i < m_costType.Length; ++i)
            {
                ResourceType type = m_costType[i];
                switch (type)
                {
                    case ResourceType.Iron:
                        if (User.m_resource.iron.currentValue < m_costNumber[i])
                        {
                            res = false;
                        }
                        break;
                    case ResourceType.Oil:
                        if (User.m_resource.oil.currentValue < m_costNumber[i])
                        {
                            res = false;
                        }
                        break;
                    case ResourceType.Lead:
                        if (User.m_resource.lead.currentValue < m_costNumber[i])
                        {
                            res = false;
                        }
                        break;
                    case ResourceType.Crystal:
                        if (User.m_resource.crystal.currentValue < m_costNumber[i])
                        {
                            res = false;
                        }
                        break;
                }

                if (!res)
                {
                    break;
                }
            }
        }
        else 
        {
            // Gold payment compares only gold against m_costGoldNumber.
            if (User.m_resource.gold.currentValue < m_costGoldNumber)
            {
                res = false;
            }
        }

        return res;
    }
}
