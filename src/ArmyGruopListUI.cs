/*
 * Drives the army-group browsing list. OpenUI stores the owning ArmyGroupUI, requests a list
 * through its network object (filtered by the toggle), and shows the panel. ShowList expects
 * m_armyGroupData and m_maxCount to be filled first. It builds one row per entry, marks rows whose
 * id is in m_addEnterData as already applied, lays out the grid and closes the find panel. Join
 * and cancel results arrive in AddEnterArmyGroupCallBack, which shows a banner and refreshes
 * through ArmyGroupUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyGruopListUI : MonoBehaviour
{
    public ArmyGroupUI m_armyGroupUI;
    public IList<ArmyGroupData> m_armyGroupData;
	public IList<int> m_addEnterData;
    public GameObject m_itemFab;
    public int m_maxCount;
    private int m_curShowCount;
    public Transform m_scrollViewRoot;
    public UIGrid m_grid;
    public ShowArmyItemDataUI m_showItemUI;
    public FindArmyGroupUI m_findUI;
    public UIToggle m_isAddEnterListToggle;
    private bool m_isFull =false;
    public float m_tishiWaitTime = 3.0f;

    public void OpenUI(ArmyGroupUI armyGroupUI)
    {
        // The reference must be stored before UpdataListUI, because the list request goes through
        // m_armyGroupUI.m_net.
        this.m_armyGroupUI = armyGroupUI;
        UpdataListUI();
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        ClearData();
        this.gameObject.SetActive(false);
    }

    public void ClearData()
    {
        m_armyGroupData = null;
		m_addEnterData = null; 
        m_maxCount = 0;
        // Destroys every spawned row under the scroll root, so the next ShowList starts from an
        // empty grid.
        Util.DestoryChilds(m_scrollViewRoot);
        m_grid.enabled = true;
    }

    //显示数据
    public void ShowList()
    {
        // m_maxCount must not exceed m_armyGroupData.Count, or the indexer below throws.
        for (int i = m_curShowCount; i < m_maxCount; ++i)
        {
            GameObject obj = Instantiate(m_itemFab) as GameObject;
            // Reparenting keeps the world transform, so local scale and position are reset to make
            // each row sit at the grid origin until Reposition places it.
            obj.transform.parent = m_scrollViewRoot;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;

            ArmyGroupItemUI item = obj.GetComponent<ArmyGroupItemUI>();
            ArmyGroupData data = m_armyGroupData[i];
			bool isAdd = false;
			// A linear scan of applied ids. For example, with ids {4, 9}, a group with m_id 9 gets
			// isAdd true. A null list leaves every row unapplied.
			if(m_addEnterData != null) 
			{
				for(int j = 0; j < m_addEnterData.Count; j++) 
				{
					if(data.m_id == m_addEnterData[j]) 
					{
						isAdd = true;
						break;
					}
				}
			}

            item.ShowData(data.m_ranking, data.m_name, data.m_number, data.m_battlePower,isAdd, data,this);
        }

        // Runs once after all rows exist, so the layout is computed a single time.
        m_grid.Reposition();


        m_findUI.CloseUI();


    }
    public void ShowNextList()
    {
    }

    //申请加入军团
    public void AddEnterArmyGroup(bool add, int index)
    {
        
    }

    //参加军团申请回调
    public void AddEnterArmyGroupCallBack(bool add,bool isEnter,string name)
    {
        m_showItemUI.CloseUI();
        // Wraps the group name in colour markup and then switches back, so the name stands out
        // inside the formatted banner text.
        name = "[70FF0A]" + name + "[FFFFFF]";
        if (add)
        {
            // A direct join sets the membership flag and hands ResetDataUI to the banner with a
            // 3-second duration instead of calling it right away.
            if (isEnter == true)
            {
                string text = "您已经加入了{0}军团";
                text = string.Format(text,name);
                User.s_armyGroupData.m_isHaveArmyGroup = true;
                CommonUIManager.Instance.m_bannerTip.ShowMessage(text, 3f, m_armyGroupUI.ResetDataUI);
            }
            else
            {
                string text = "您申请加入{0}军团\n请耐心等待审批";
                text = string.Format(text, name);
                CommonUIManager.Instance.m_bannerTip.ShowMessage(text);
                m_armyGroupUI.UpdateListData();
            }
            
        }
        else
        {
            // This is the cancel path, and it refreshes the list the same way a pending
            // application does.
            string text = "您已经取消了{0}军团的申请";
            text = string.Format(text, name);
            CommonUIManager.Instance.m_bannerTip.ShowMessage(text);
            m_armyGroupUI.UpdateListData();
        }
    }

	public void ShowCanEnterArmyGroup(bool isCanEnter) 
	{
		// A checked toggle requests list mode 1 and an unchecked one requests mode 0.
		// FindArmyGroupUI uses mode 2 with its search text.
		m_armyGroupUI.m_net.StartListArmyGroup(isCanEnter == true ? 1 : 0,string.Empty);
	}
	        
    //打开军团信息UI
    public void OpenShowItemUI(ArmyGroupData data, bool isApply)
    {
        m_showItemUI.SetData(data, isApply);
        m_showItemUI.OpenUI();
    }

    //点击军团查找
    public void OpenFindUI()
    {
        m_findUI.OpenUI();
    }

    /// <summary>
    /// Re-requests the list from the toggle's current state. The find panel also calls this when
    /// its input is empty.
    /// </summary>
    public void UpdataListUI()
    {
        ShowCanEnterArmyGroup(m_isAddEnterListToggle.isChecked);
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
