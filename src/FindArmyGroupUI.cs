/*
 * Search box for army groups. Non-empty input requests list mode 2 with the typed text; empty
 * input falls back to the toggle-filtered list through the list panel. Opening and closing both
 * clear the input.
 */
using UnityEngine;

public class FindArmyGroupUI : MonoBehaviour
{
    public UILabel m_inputText;
    public ArmyGroupUI m_ui;

    public void OpenUI()
    {
        m_inputText.text = string.Empty;
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        m_inputText.text = string.Empty;
        this.gameObject.SetActive(false);
    }

    public void FindArmyGroup()
    {
        if (!string.IsNullOrEmpty(m_inputText.text))
        {
            m_ui.m_net.StartListArmyGroup(2,m_inputText.text);
        }
        else
        {
            m_ui.m_listUI.UpdataListUI();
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
}
