/*
 * Wires the three bottom buttons to their handlers and switches between the panel groups for city
 * mode and land mode. The map button first toggles City's mode and then swaps the panels to match,
 * so the panels follow the mode the city was just set to. During the guide, if the current step id
 * matches, it then shows that step's pointer.
 */
using UnityEngine;

/// <summary>
/// 主界面底部按钮栏：关卡、世界（郊外）、任务。主城和郊外两种模式下显示不同的部分。
/// </summary>
public class MainBottomUI : MonoBehaviour
{
    //关卡
    public UIButton m_battleLevelButton;
    //世界：主城和郊外之间切换
    public UIButton m_mapButton;
    //任务
    public UIButton m_taskButton;

    //主城模式下显示的部分
    public GameObject m_mainMenuObj;
    //郊外模式下显示的部分
    public GameObject m_landObj;

    void Start()
    {
        UIEventListener.Get(m_battleLevelButton.gameObject).onClick = OnBattleLevelButtonClick;
        UIEventListener.Get(m_mapButton.gameObject).onClick = OnMapButtonClick;
        UIEventListener.Get(m_taskButton.gameObject).onClick = OnTaskButtonClick;
    }

    /// <summary>
    /// 郊外模式：藏起主城的部分，显示郊外的部分
    /// </summary>
    public void ChangeModeLand()
    {
        // Each mode method sets both objects, so either call leaves exactly one group active
        // whatever the state was before.
        NGUITools.SetActive(m_mainMenuObj, false);
        NGUITools.SetActive(m_landObj, true);
    }

    /// <summary>
    /// 主城模式：藏起郊外的部分，显示主城的部分
    /// </summary>
    public void ChangeModeMainMenu()
    {
        NGUITools.SetActive(m_landObj, false);
        NGUITools.SetActive(m_mainMenuObj, true);
    }

    void OnBattleLevelButtonClick(GameObject gobj)
    {
        MenuUIControl.Instance.ShowBattleLevel();
    }

    /// <summary>
    /// In the city it goes out to the land; in the land it comes back to the city.
    /// </summary>
    void OnMapButtonClick(GameObject gobj)
    {
        // Any mode other than LAND counts as the city, so that branch switches to LAND.
        if (City.s_instance.GetCityMode() == City.MODE.LAND)
        {
            City.s_instance.SetCityMode(City.MODE.CITY);
            ChangeModeMainMenu();
            // 引导用代码：回到主城后指向任务按钮
            if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 21)
            {
                // This runs only while guiding and only at step id 21, after the city mode and the
                // panels have already switched.
                GuideCity.Instance.ShowStep21();
            }
        }
        else
        {
            City.s_instance.SetCityMode(City.MODE.LAND);
            ChangeModeLand();
            // 引导用代码：到了郊外指向第一块空地
            if (GuideDataUtil.m_IsGuide && GuideDataUtil.Instance._monoData.m_Id == 14)
            {
                // Same rule for step id 14: it runs only after switching to land mode and showing
                // the land panel.
                GuideCity.Instance.ShowStep14();
            }
        }
    }

    void OnTaskButtonClick(GameObject gobj)
    {
        MenuUIControl.Instance.ShowTaskUI();
    }
}
