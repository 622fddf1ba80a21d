/*
 * Holds the used/unused markers and three tool objects for one score reward entry, and shows or
 * hides that entry.
 */
using UnityEngine;

public class ArnaScoreItemUI : MonoBehaviour {

    public GameObject m_use;
    public GameObject m_notUse;
    public GameObject m_tool1Obj;
    public GameObject m_tool2Obj;
    public GameObject m_tool3Obj;

    public void SetData()
    {

    }

    public void OpenUI()
    {
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }
}
