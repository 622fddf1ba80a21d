/*
 * Switches between the player info, rank, honor and storage panels, and relays player actions to
 * the UserNetwork on the same GameObject. A static instance set in Awake lets the network handlers
 * call back into it when replies arrive. Each Show method first picks the visible panel and then
 * tells the info panel which view to open. The Finish methods refresh the panels after a reply has
 * updated the player data.
 */
using UnityEngine;

public class UserInfoControl : MonoBehaviour {

    public enum ControlState 
    {
        UserInfo,   //界面为玩家个人信息
        Rank,       //界面为最高记录
        Honor,      //界面为荣誉称号
        Storage,    //界面为仓库
        Exit
    }
    
    public UserInfoUI m_userInfoUI;
    public RankUI m_rankUI;
    public HonorUI m_honorUI;
    public StorageUI m_storageUI;
    public GameObject m_tip;



    private UserNetwork m_netWork;
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one the network handlers reach.
    /// </summary>
    private static UserInfoControl s_instance;
    void Awake()
    {
        s_instance = this;
        // Needs a UserNetwork on the same GameObject, or every relay method fails.
        m_netWork = GetComponent<UserNetwork>();
    }

    void Start()
    {
    }

    public static UserInfoControl Instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// 设置个界面之间转换开关
    /// </summary>
    /// <param name="state"></param>
    public void SetControlState(ControlState state)
    {
        // All four panels are hidden first so that at most one is visible. Exit hides them all and
        // leaves m_tip as it is.
        m_honorUI.gameObject.SetActive(false);
        m_userInfoUI.gameObject.SetActive(false);
        m_rankUI.gameObject.SetActive(false);
        m_storageUI.gameObject.SetActive(false);
        switch (state)
        {
            case ControlState.UserInfo:
                m_userInfoUI.gameObject.SetActive(true);
                break;
            case ControlState.Rank:
                m_rankUI.gameObject.SetActive(true);
                break;
            case ControlState.Honor:
                m_honorUI.gameObject.SetActive(true);
                break;
            case ControlState.Storage:
                m_storageUI.gameObject.SetActive(true);
                break;
            case ControlState.Exit:
                break;
        }
    }

    /// <summary>
    /// 展示用户信息
    /// </summary>
    public void ShowUserInfo()
    {
        SetControlState(ControlState.UserInfo);
        m_userInfoUI.ShowUserDetail();
    }


    /// <summary>
    /// 展示用户技能
    /// </summary>
    public void ShowUserSkill()
    {
        SetControlState(ControlState.UserInfo);
        m_userInfoUI.ShowUserSkill();
    }

    /// <summary>
    /// 展示用户建筑
    /// </summary>
    public void ShowUserBuild()
    {
        SetControlState(ControlState.UserInfo);
        m_userInfoUI.ShowBuild();
    }

    /// <summary>
    ///展示装备仓库 
    /// </summary>
    public void ShowStorage()
    {
        SetControlState(ControlState.Storage);
    }
 
    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        SetControlState(ControlState.Exit);
    }


    /// <summary>
    /// 升级技能
    /// </summary>
    /// <param name="type"></param>
    public void UpgradeSkill(int type)
    {
        m_netWork.UpgradeSkill(type);
    }

    /// <summary>
    /// 一键升级技能
    /// </summary>
    public void AutoUpgradeSkill()
    {
        m_netWork.AutoUpgradeSkill();
       
    }

    /// <summary>
    /// 技能重置
    /// </summary>
    public void ResetSkill()
    {
        m_netWork.ResetSkill();
    }

    /// <summary>
    /// 升级技能完成
    /// </summary>
    public void UpgradeSkillFinish()
    {
        m_userInfoUI.m_skillUI.RefreshList();
    }

    public void ShowSkillUpgradeTip(SkillType skillType,int level)
    {
        // The skill data prefab is found by the enum's integer value, so a skill type with value 3
        // loads "skillData/skill_3".
        GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.USER, RES_TYPE.DATA, "skillData/skill_" + (int)skillType);
        SkillInfo info = obj.GetComponent<SkillInfo>();
        string tip = string.Format("恭喜您!{0}升级到{1}级", info.skillName, level);
        CommonUIManager.Instance.m_bannerTip.ShowMessage(tip);
    }

    /// <summary>
    /// 升级统帅
    /// </summary>
    public void UpgradeCommand()
    {
        m_netWork.UpgradeCommand();
    }

    public void UpgradeCommandFinish(int res_code)
    {
        if (res_code == 0)
        {
            m_userInfoUI.m_detailUI.UpdateCommand();
            // The network handler sets commandLevel before calling this, so the config is read at
            // the new level itself, not at level + 1 as the tip does.
            CommandUpgrade info = CommandUpgradeConfig.Instance.GetCommandUpgrade(User.m_playerInfo.commandLevel);
            if (info != null)
            {
                CommonUIManager.Instance.m_messageTip.Show("恭喜您升级成功！", string.Format("恭喜！您成功将统率升到了{0}级，您的额外带兵量增加至{1}。",User.m_playerInfo.commandLevel,info.troopsNum));
            }
        }
        else
        {
            // Any nonzero result code shows this banner.
            CommonUIManager.Instance.m_bannerTip.ShowMessage("升级失败");
        }
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    public void BuyPhysical()
    {
        m_netWork.BuyPhysical(BuyPhysicalFinished);
    }

    private void BuyPhysicalFinished(int res_code)
    {
        // This runs only after a successful purchase, because the network handler invokes the
        // callback only when the result code is 0.
        m_userInfoUI.m_detailUI.UpdateContent();
    }

    public void DrawRepute(int id,IntDelegate callBack)
    {
        // The callback receives the raw result code, and the network handler calls it on failure
        // as well as success.
        m_netWork.DrawRepute(id, callBack);
    }




}
