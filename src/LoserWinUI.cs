/*
 * End-of-battle panel with a title and five text/button-label pairs. Every action button calls
 * CloseUI, which ends the battle through the map.
 */
using UnityEngine;

public class LoserWinUI : MonoBehaviour {

    public UILabel m_title;
    public UILabel m_actionText1;
    public UILabel m_actionButtonText1;
    public UILabel m_actionText2;
    public UILabel m_actionButtonText2;
    public UILabel m_actionText3;
    public UILabel m_actionButtonText3;
    public UILabel m_actionText4;
    public UILabel m_actionButtonText4;
    public UILabel m_actionText5;
    public UILabel m_actionButtonText5;

    public void ShowUI()
    {
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        // This does not hide the panel itself; it requires an object tagged "Map" that has a
        // MapBatlle1 component and calls SetGameOver on it.
        GameObject.FindWithTag("Map").GetComponent<MapBatlle1>().SetGameOver();
    }

    public void OnClickAction1()
    {
        CloseUI();
    }

    public void OnClickAction2()
    {
        CloseUI();
    }

    public void OnClickAction3()
    {
        CloseUI();
    }

    public void OnClickAction4()
    {
        CloseUI();
    }

    public void OnClickAction5()
    {
        CloseUI();
    }
}
