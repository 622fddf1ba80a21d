/*
 * Draws a debug launcher with IMGUI. Its toggles write straight into the static CONFIG and
 * DEBUG_TRACE flags on every OnGUI pass, a grid picks a server, and OK stores the chosen address
 * as NetworkUtil.m_loginUrl and loads the "Start" scene.
 */
using UnityEngine;

public class DebugConfig : MonoBehaviour
{
    private int m_serverIndex = 0;
    private string[] m_serverName = new string[] { "InternetTest", "Program", "local"};
    private string[] m_serverList = new string[] { "203.0.113.10:9770", "203.0.113.10:9770", "203.0.113.10:9770", "203.0.113.10:9770"};

    void Start()
    {
    }

    void Update()
    {

    }

    void OnGUI()
    {
        int pos_x = 100;
        int pos_y = 100;
        CONFIG.CLOSE_NET_WORK = GUI.Toggle(new Rect(pos_x, pos_y, 100, 30), CONFIG.CLOSE_NET_WORK, "关闭网络");
        CONFIG.IS_SHOW_NEWBIE = GUI.Toggle(new Rect(pos_x + 120, pos_y, 150, 30), CONFIG.IS_SHOW_NEWBIE, "是否显示新手引导");

        pos_y += 80;
        DEBUG_TRACE.DEBUG_NET_COMMAND = GUI.Toggle(new Rect(pos_x, pos_y, 200, 30), DEBUG_TRACE.DEBUG_NET_COMMAND, "客户端模拟网络返回");

        pos_y += 80;
        // The grid index selects a name and, at the same position, the address in m_serverList.
        m_serverIndex = GUI.SelectionGrid(new Rect(pos_x, pos_y, 300, 30), m_serverIndex, m_serverName, m_serverName.Length);

        pos_y += 80;
        if (GUI.Button(new Rect(pos_x, pos_y, 100, 60), "OK"))
        {
            NetworkUtil.m_loginUrl = m_serverList[m_serverIndex];
			Application.LoadLevel("Start");
        }
    }
}
