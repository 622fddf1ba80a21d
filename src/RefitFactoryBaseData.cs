//创建坦克界面的单位数据
using UnityEngine;
using System.Collections.Generic;

public class RefitFactoryBaseData : MonoBehaviour 
{
    /// <summary>
    /// RefitContent reads this list in InitData, creating one item per entry.
    /// </summary>
    public List<TankFactoryLimit> m_RefitLimitList = new List<TankFactoryLimit>();
}
