/*
 * Shows the player's tanks in the city. Each tank kind with a non-zero count gets a box instance
 * under a slot child chosen from its tank id, plus a number label from a block of 24 labels
 * reserved once in the shared Building2dUIs list. ShowArmy first closes the labels and destroys
 * the boxes from the previous call, then rebuilds them from User.m_userTankData.
 */
using UnityEngine;

public class CityArmy : MonoBehaviour
{
    public Building2dUIs m_2duis;
    public GameObject m_cityArmyBoxFab;

    private Transform m_thisTransform;
    private int m_startIndex;
    private int m_count;

    private bool m_isShowDebugMenu = false;
    private bool m_isInited = false;

    public void ShowArmy()
    {
        if ( null == m_thisTransform )
        {
            m_thisTransform = transform;
        }

        if ( !m_isInited )
        {
            Init();
        }

        Cleaer();

        m_count = 0;
        for ( int i = 0; i < User.m_userTankData.TankCountDataList.Count; i++ )
        {
            TankCountData countData = User.m_userTankData.TankCountDataList[ i ];
            if ( countData.Count > 0 )
            {
                m_count++;
                ProTank( countData );
            }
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

    void OnGUI()
    {
        if (m_isShowDebugMenu)
        {
            int width = 120;
            int x = 10;
            int y = 10;
            int space = 80;

            if (GUI.Button(new Rect(x, y, width, space), "显示坦克"))
            {
                ShowArmy ();
            }
        }
    }

    #region init

    private void Init()
    {
        m_isInited = true;
        m_2duis = Building2dUIs.s_instance;
        // Remembers where this object's labels start in the shared list; label slot n is
        // m_startIndex + n.
        m_startIndex = m_2duis.m_list.Count;

        // Also raises m_count to 24, so the first clear closes all of the new labels.
        for ( int i = 0; i < 24; i++ )
        {
            m_count++;
            m_2duis.MakeUI();
        }
    }

    #endregion
    #region Cleaer.

    private void Cleaer()
    {
        for ( int n = 0; n < m_count; n++ )
        {
            m_2duis.m_list[ m_startIndex + n ].CloseUI();
        }

        // Destroys the objects three levels below this transform, where ProTank parents the boxes;
        // Destroy takes effect at frame end, so the child counts stay stable during the loops.
        for ( int i = 0; i < m_thisTransform.childCount; i++ )
        {
            Transform t_1 = m_thisTransform.GetChild( i );
            for ( int j = 0; j < t_1.childCount; j++ )
            {
                Transform t_2 = t_1.GetChild( j );
                for ( int k = 0; k < t_2.childCount; k++ )
                {
                    Transform t_3 = t_2.GetChild( k );
                    Destroy( t_3.gameObject );
                }
            }
        }
    }

    #endregion
    #region data control

    private void ProTank( TankCountData tank )
    {
        // Slot path from the id: tank 3025 gives last digit 5 and 3025 / 1000 = 3, so the path is
        // t_5/3/.
        int no = tank.TankId % 10;
        int level = tank.TankId / 1000;

        string name = "t_" + no + "/" + level + "/";

        Transform pt = m_thisTransform.FindChild( name );
        GameObject cityTank = Instantiate( m_cityArmyBoxFab, pt.position, pt.rotation ) as GameObject;
        CityArmyTank data = cityTank.GetComponent<CityArmyTank>();

        cityTank.transform.parent = pt;
        cityTank.transform.localScale = Vector3.one;

        data.SetData( tank );
        // m_count was already incremented for this tank, so m_count - 1 is its label slot.
        m_2duis.m_list[ m_startIndex + m_count - 1 ].m_uiTr = cityTank.transform;
        m_2duis.m_list[ m_startIndex + m_count - 1 ].ShowNumber( tank.Count );
    }

    #endregion
}
