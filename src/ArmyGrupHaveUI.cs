/*
 * Home page for a player who already belongs to an army group; it switches among six sub-panels so
 * that only one is open at a time. Every Show method first closes all six through CloseAllUI, then
 * sets the left toggle bar, and for the first three views the right button bar, before opening its
 * own panel. Start opens the info view by default. StartReUpdateArmyGroup refetches group data
 * over m_ui.m_net and, in its callback, lands on the member list.
 */
using UnityEngine;

//已有军团主页
public class ArmyGrupHaveUI : MonoBehaviour
{
    public ArmyGroupUI m_ui;

    public ArmyGroupInforUI m_inforUI;                      //军团信息
    public ArmyGroupFcUI m_fcUI;                            //军团功能
    public ArmyGroupRankUI m_rankUI;                        //军团主页	成就排行
    public ArmyGroupMemberListUI m_memberListUI;            //军团主页	成员列表
    public AGContributeUI m_contributeUI;                   //军团主页	成就列表
    public AGAplyForListUI m_apllyForUI;                    //军团主页  申请列表

    public GameObject m_rightButtonRoot;
    public GameObject m_leftToggleRoot;

    public void SetLeftToggle(bool isUse)
    {
        m_leftToggleRoot.SetActive(isUse);
    }
    public void ShowInforUI()
    {
        CloseAllUI();
        SetLeftToggle(true);
        m_rightButtonRoot.SetActive(true);
        m_inforUI.OpenUI();
    }

    public void ShowFunctionUI()
    {
        CloseAllUI();
        SetLeftToggle(true);
        m_rightButtonRoot.SetActive(false);
        m_fcUI.OpenUI();
    }

    public void ShowListUI()
    {
        CloseAllUI();
        SetLeftToggle(true);
        m_rightButtonRoot.SetActive(false);
        m_rankUI.OpenUI();
    }

    public void ShowMemberListUI()
    {
        CloseAllUI();
        // The member, contribute and apply views hide the left toggles and leave m_rightButtonRoot
        // in whatever state the previous view set.
        SetLeftToggle(false);
        m_memberListUI.OpenUI();
    }

    public void ShowContributeListUI()
    {
        CloseAllUI();
        SetLeftToggle(false);
        m_contributeUI.OpenUI();
    }

    public void ShowApplyForListUI()
    {
        CloseAllUI();
        SetLeftToggle(false);
        m_apllyForUI.OpenUI();
    }

    //申请批准回调
    public void StartReUpdateArmyGroup()
    {
        // ReUpdateArmyGroupCallBack is passed as the continuation, so the member list is rebuilt
        // only after the group data has been fetched.
        m_ui.m_net.StartGetArmyGroupData(ReUpdateArmyGroupCallBack);
    }

    public void ReUpdateArmyGroupCallBack()
    {
        CloseAllUI();
        ShowMemberListUI();
    }

    //关闭所有UI
    public void CloseAllUI()
    {
        m_inforUI.CloseUI();
        m_fcUI.CloseUI();
        m_rankUI.CloseUI();
        m_memberListUI.CloseUI();
        m_contributeUI.CloseUI(); 
        m_apllyForUI.CloseUI();
    }
    // Use this for initialization
    void Start()
    {
        ShowInforUI();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
