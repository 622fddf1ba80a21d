using UnityEngine;

public class TimeUpdateUtil : MonoBehaviour
{

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Runs in LateUpdate so all queue timers tick after every Update of the frame, once per frame.
    /// </summary>
    void LateUpdate()
    {
        UpdateTime();
    }

    void UpdateTime()
    {
        User.m_userTankData.UpdateTankCreateQueue();
        User.m_userTechnologyData.UpdateTechQueueTime();
        User.m_userTaskExecuteData.UpdateArmyQueueData();
        User.m_userWorkShopData.UpdateTechQueueTime();
    }
}
