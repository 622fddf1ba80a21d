/*
 * Acts as the root of the group screen and holds the network handler, the sub-screens and the
 * static tables. Awake binds the shared data, loads the level tables and six donation tables, and
 * sets s_self. OpenUI fetches data through ArmyGroupNet with ShowMenu as the callback. ShowMenu
 * then shows either the have-group view or the join list, depending on m_data.m_isHaveArmyGroup.
 */
using UnityEngine;

public class ArmyGroupUI : MonoBehaviour
{
    /// <summary>
    /// This static reference is set in Awake, so other code can reach the screen once it is loaded.
    /// </summary>
    public static ArmyGroupUI s_self;

    public ArmyGroupData m_data;
    public ArmyGroupNet m_net;
    public ArmyGruopListUI m_listUI;
    public CreateArmyGroupUI m_createUI;
    public bool m_isGetSelfDataOk;

    public GameObject m_noJuntunRoot;

    //3.有军团时的UI初始化
    public ArmyGrupHaveUI m_haveUI;
    public GameObject m_menuObj;

    private bool m_isOpenGroup = false;
    private bool m_isOpenList = true;

    public AGLevelData m_levelData;
    public AGSCLevelData m_scLevelData;
    /// <summary>
    /// There are six donation reward tables, and ArmyGroupNet indexes them by how many donations
    /// have been made of a resource.
    /// </summary>
    public AGHallOfferData[] m_offerDatas; 

    public UIToggle m_t1;
    public UIToggle m_t2;
    //军团界面主入口函数
    public void ResetDataUI()
    {
        // All sub-screens are closed before the data is fetched again, so ShowMenu starts from a
        // clean state.
        m_haveUI.CloseAllUI();
        m_listUI.CloseUI();
        m_createUI.CloseUI();
        OpenUI();
    }

    public void OpenUI()
    {
        m_net.StartGetArmyGroupData(ShowMenu);
    }

  
    public void CloseUI()
    {
        m_listUI.CloseUI();
        m_createUI.CloseUI();
        m_menuObj.SetActive(false);
    }

    public void ShowMenu()
    {
        m_menuObj.SetActive(true);

        if (m_data.m_isHaveArmyGroup)
        {
            Debug.Log("you have armyGroup!");
            ShowArmyGruopInforUI();
            m_noJuntunRoot.SetActive(false);
        }
        else
        {
            m_haveUI.CloseAllUI();
            m_haveUI.gameObject.SetActive(false);
            // The toggles are reset so the join list tab is selected when the player has no group.
            m_t1.value = true;
            m_t2.value = false;
            ShowArmyGruopList();
            m_noJuntunRoot.SetActive(true);
        }
    }

    public void ShowArmyGruopList()
    {
        m_createUI.CloseUI();
        m_listUI.OpenUI(this);
    }

    public void ShowCreateArmyGroupUI()
    {
        m_createUI.OpenUI(this);
        m_listUI.CloseUI();
    }

    public void UpdateListData()
    {
        m_listUI.UpdataListUI();
    }

    public void ShowArmyGruopInforUI()
    {
        m_noJuntunRoot.SetActive(false);
        m_haveUI.gameObject.SetActive(true);
        m_haveUI.ShowInforUI();
    }

    public AGSCLevelData GetSCLevelData()
    {
        if(m_scLevelData == null)
        {
            // The table is loaded once from resources and cached, and later calls return the
            // cached component.
            m_scLevelData = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.ARMYGROUP, RES_TYPE.DATA, "sc/AGSCLevelDatas").GetComponent<AGSCLevelData>();
        }
        return m_scLevelData;
    }

    void Start()
    {
        // Fetches data at startup with the empty Update as the callback, so only the data and the
        // loaded flag change and no view is opened.
        m_net.StartGetArmyGroupData(Update);
    }

    void Update()
    {

    }

   

   
    private void Awake()
    {
        m_data = User.s_armyGroupData;

        s_self = this;

        // A table assigned in the inspector is kept, and the resource load runs only when none is
        // set.
        if (m_levelData == null)
        {
            m_levelData = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.ARMYGROUP, RES_TYPE.DATA, "level/AGLevelDatas").GetComponent<AGLevelData>();
        }

        GetSCLevelData();

        m_offerDatas = new AGHallOfferData[6];
        for(int i = 0; i < 6; i++)
        {
            // The resources are numbered from 1, so row i comes from the file with suffix i + 1.
            // ProData runs on each table right after loading.
            m_offerDatas[i] = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.ARMYGROUP, RES_TYPE.DATA, "juanxian/AGLevelDatas_" + (i + 1)).GetComponent<AGHallOfferData>();
            m_offerDatas[i].ProData();
        }
    }

    private void Destroy()
    {
        s_self = null;
    }

 

}
