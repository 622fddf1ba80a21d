/*
 * Holds one tank kind's count data for a city army box, spawns that tank's 3D model as its child,
 * tags the box as Buildings and opens the tank info message on click.
 */
using UnityEngine;

public class CityArmyTank : MonoBehaviour
{
    private TankCountData m_data;

    public void SetData( TankCountData data )
    {
        m_data = data;

        GameObject go = Instantiate( ResManager.GetInstance().LoadResToGameObj( RES_FUNC_TYPE.TANK_MODE, RES_TYPE.DATA, data.TankPropInfo.m_mode3d ), transform.position, transform.rotation ) as GameObject;
        go.transform.parent = transform;
        gameObject.tag = "Buildings";
    }

    public void OnClick()
    {
        MessageControl.Instance.ShowTankInfoMessageUI( m_data.TankPropInfo );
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
