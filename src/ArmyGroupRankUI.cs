/*
 * Shows the group ranking list inside the have-group view. OpenUI asks ArmyGroupNet for list
 * option 0. The reply handler calls ClearData, fills m_armyGroupData and m_maxCount, and then
 * calls ShowList. ShowList creates one item per entry, resets the scroll view and closes the
 * search panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyGroupRankUI : MonoBehaviour
{
    public ArmyGroupUI m_armyGroupUI;
    public IList<ArmyGroupData> m_armyGroupData;
    public GameObject m_itemFab;
    /// <summary>
    /// This count is set by ArmyGroupNet from the received array and is the upper bound for
    /// ShowList.
    /// </summary>
    public int m_maxCount;
    public Transform m_scrollViewRoot;
    public UIGrid m_grid;

    public ShowArmyItemDataUI m_showItemUI;
    public FindArmyGroupUI m_findUI;

    private int m_curShowCount;
    private bool m_isFull;

    public void OpenUI()
    {
        gameObject.SetActive(true);
        m_armyGroupUI.m_net.StartListArmyGroup(0, string.Empty);
    }
    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
 
    public void ClearData()
    {
        m_armyGroupData = null;
        m_maxCount = 0;
        // Old item objects are destroyed before new ones are added, and the grid is enabled again
        // so Reposition lays out the new items.
        Util.DestoryChilds(m_scrollViewRoot);
        m_grid.enabled = true;
    }

    public void ShowList()
    {
        // Items are created from index m_curShowCount up to m_maxCount, each placed under the
        // scroll root at unit scale and the origin before the grid lays them out.
        for (int i = m_curShowCount; i < m_maxCount; i++)
        {
            GameObject obj = Instantiate(m_itemFab) as GameObject;
            obj.transform.parent = m_scrollViewRoot;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            
            ArmyGroupItemUI inforUI = obj.GetComponent<ArmyGroupItemUI>();
            ArmyGroupData agData = m_armyGroupData[i];
            inforUI.ShowData(agData.m_ranking, agData.m_name, agData.m_number, agData.m_battlePower, false, agData, null, this);
        }
        // The scroll view is taken from the grid's parent object, so the grid must sit directly
        // under a UIScrollView.
        UIScrollView scrollView = m_grid.transform.parent.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
        m_grid.Reposition();

        m_findUI.CloseUI();
    }

    public void ShowNextList()
    {        
    }

    public void OpenShowItemUI(ArmyGroupData data, bool isApply)
    {
        m_showItemUI.SetData(data, isApply);
        m_showItemUI.OpenUI();
    }

    public void OpenFindUI()
    {
        m_findUI.OpenUI();
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
