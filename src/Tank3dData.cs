/*
 * SetData must run before Install. Install splits the part-name list, instantiates the body from a
 * resource path chosen by body type and model quality, and parents it at zero local position and
 * rotation. It then creates one TankPart object for each remaining name and lets it attach itself
 * to the body. Finally it finds the gun and turret mount points on the body by name; GetAttackTr
 * and GetTurretTR return null until Install has run, or when a mount point is not found.
 */
using UnityEngine;

/// <summary>
/// 3d部件坦克：按部件模型名装出车身，其余部件挂到车身的挂点上（TankModePointName）。
/// </summary>
public class Tank3dData : MonoBehaviour
{
    public bool m_isUse;        //是否使用3d部件模型
    public Transform m_body;    //车身，Install后才有

    private string m_partModeName;  //部件模型名，以;分隔：车身;装甲;履带;炮;炮塔
    private int m_type;             //坦克类型
    private int m_bodyType;         //车身类型，决定模型目录（1轻 2中 3重）
    private Transform m_attackTr;   //炮的挂点，下面每个子物体是一门炮
    private Transform m_turretTr;   //炮塔的挂点

    public void SetData(string partModeName, int type, int bodyType)
    {
        m_partModeName = partModeName;
        m_type = type;
        m_bodyType = bodyType;
    }

    /// <summary>
    /// 装配：先生成车身，再把其他部件交给TankPart挂到车身的挂点上
    /// </summary>
    public void Install()
    {
        // Needs a TankData component on the same GameObject; its high-model flag chooses the
        // resource folder.
        bool isHightMode = GetComponent<TankData>().m_isHightMode;
        string[] names = m_partModeName.Split(CONST_DATA.SPLIT_SEMICOLON);

        int bodyIndex = (int)TankPartData.TYPE.BODY;
        string path = RES_PATH.GetTank3dModeResPath(m_bodyType, bodyIndex, isHightMode);
        // If the resource is missing, Resources.Load returns null and Instantiate throws.
        GameObject body = GameObject.Instantiate(Resources.Load(path + names[bodyIndex], typeof(GameObject))) as GameObject;
        m_body = body.transform;
        m_body.parent = transform;
        m_body.localPosition = Vector3.zero;
        m_body.localEulerAngles = Vector3.zero;

        // Parts start after the body's index, and each remaining name's index is passed to
        // TankPart as its part index.
        for (int i = bodyIndex + 1; i < names.Length; i++)
        {
            GameObject partObj = new GameObject(CONST_DATA.TANK_PART_FAB_NAME + i);
            TankPart part = partObj.AddComponent<TankPart>();
            part.ProData(m_body, names[i], i, m_bodyType);
        }

        // Transform.Find searches the body's children by name and returns null when none matches.
        m_attackTr = m_body.Find(TankModePointName.NAMES[(int)TankPartData.TYPE.GUN]);
        m_turretTr = m_body.Find(TankModePointName.NAMES[(int)TankPartData.TYPE.TURRET]);
    }

    /// <summary>
    /// 炮的挂点，子物体是各门炮
    /// </summary>
    public Transform GetAttackTr()
    {
        return m_attackTr;
    }

    public Transform GetTurretTR()
    {
        return m_turretTr;
    }
}
